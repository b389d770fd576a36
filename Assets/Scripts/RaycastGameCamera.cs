/*
 * Applies the same three-second gaze countdown to end-of-level buttons. Replay reloads the current
 * scene, Next loads scene 4 only when the saved Level is at least 3, and Home loads scene 0. OnGUI
 * shows the remaining seconds in two side-by-side labels.
 */
using UnityEngine;

public class RaycastGameCamera : MonoBehaviour {
		public GUIStyle textStyle;
		float time = 0;
		// Use this for initialization
		void Start () {
		// Font size scales with screen width: 2.5% of a 1920-pixel width gives 48.
		textStyle.fontSize=(int)(Screen.width * 0.025f);
				time = 0;
		}
	
		// Update is called once per frame
		void Update () {
				RaycastHit hit;
				Vector3 rayOrigin = camera.ScreenToWorldPoint (new Vector3 (Screen.width / 2, Screen.height / 2, 0));
				
				if (Physics.Raycast (rayOrigin, transform.forward, out hit, 10)) {
						
						if (hit.collider.name.Equals ("Replay")) {
								if (time == 0)
										time = Time.timeSinceLevelLoad + 3;
						} else if (hit.collider.name.Equals ("Next")) {
								if (time == 0)
										time = Time.timeSinceLevelLoad + 3;
						} else if (hit.collider.name.Equals ("Home")) {
								if (time == 0)
										time = Time.timeSinceLevelLoad + 3;
						} else {
								time = 0;
						}
						
						// Logs the name of whatever the ray hits, every frame.
						print (hit.collider.name);
						if (time < Time.timeSinceLevelLoad && time != 0) {
								if (hit.collider.name.Contains ("Replay")) {
										Application.LoadLevel (Application.loadedLevel);
								} 
								if (hit.collider.name.Contains ("Next")) {
						// When Level is below 3, Next only resets the countdown, so holding the
						// gaze there starts another 3-second wait.
						if(PlayerPrefs.GetInt("Level")>=3)
						{
										Application.LoadLevel (4);
						}
								} 
								if (hit.collider.name.Contains ("Home")) {
										Application.LoadLevel (0);
								}
								time = 0;
						}
						
				} else {
						time = 0;
				}
				
				Debug.DrawLine (rayOrigin, hit.point, Color.green);
		}
		void OnGUI ()
		{
				if (time != 0) {
						GUI.Label (new Rect (0, Screen.height * 0.25f, Screen.width, Screen.width), "Time To Load : " + (int)(time - Time.timeSinceLevelLoad), textStyle);
						GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.25f, Screen.width, Screen.width), "Time To Load : " + (int)(time - Time.timeSinceLevelLoad), textStyle);
				}
		}
}
