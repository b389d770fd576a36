using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdsManager.ShowBanner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0f, 100F, 100F), "Admob Interstial"))
						AdsManager.ShowAdmobInterstitial ();
		if (GUI.Button(new Rect(0,120,100F, 100F), "leadbolt"))
						AdsManager.ShowLeadboltInterstial ();
		if (GUI.Button(new Rect(0, 240f, 100F, 100F), "hyzape"))
						AdsManager.ShowHeyzapInterstitial ();
	}
}
