// Stand-in of the ad services (AdMob, Leadbolt, Heyzap) that the game asks for ads: each call logs
// which ad was asked for; no ad network is called.
using UnityEngine;

public static class AdsManager
{
	public static void ShowAdmobInterstitial ()
	{
		Debug.Log ("Ad asked for: AdMob interstitial");
	}

	public static void ShowBanner ()
	{
		Debug.Log ("Ad asked for: banner");
	}

	public static void ShowLeadboltInterstial ()
	{
		Debug.Log ("Ad asked for: Leadbolt interstitial");
	}

	public static void ShowHeyzapInterstitial ()
	{
		Debug.Log ("Ad asked for: Heyzap interstitial");
	}
}
