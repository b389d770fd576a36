/*
 * Half a second after start, asks AdsManager for an AdMob interstitial and a banner.
 */
using UnityEngine;

public class SimpleAdScript : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
				Invoke ("AdsMethod", 0.5f);	
		
		}

		void AdsMethod ()
		{
				AdsManager.ShowAdmobInterstitial ();
				AdsManager.ShowBanner ();
		}
	
}
