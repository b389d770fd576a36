/*
 * Runs a gaze-driven main menu. Each frame a ray is cast from the centre of the camera view along
 * its forward axis, and holding that ray on a button for three seconds triggers the button. The
 * menu panel handles the start, more and share buttons; start swaps in the level-selection panel,
 * which loads a scene. The time field holds the deadline, with zero meaning no countdown, and
 * OnGUI reads it to show the seconds left.
 */
using UnityEngine;

public class RaycastCamera : MonoBehaviour
{
		float time = 0;
		public GameObject menuUI;
		public GameObject sceneSelectioUI;
		public GameObject loading;
		public GUIStyle textStyle;
		public GameObject NotSupported;
		// Use this for initialization
		void Start ()
		{
				time = 0;

				loading.SetActive (false);
				menuUI.SetActive (true);
				sceneSelectioUI.SetActive (false);
				textStyle.fontSize = (int)(Screen.width * 0.05f);
				// The gyroscope warning stays hidden in the Windows editor even when no gyroscope
				// is present.
				if (!SystemInfo.supportsGyroscope && Application.platform != RuntimePlatform.WindowsEditor) {
						NotSupported.SetActive (true);
				} else {
						NotSupported.SetActive (false);
				}
				// Children 1 to 3 of the selection panel show unlocked art once the saved Level
				// reaches their index. For example, Level 2 unlocks children 1 and 2 and leaves
				// child 3 locked. Child 0 is not changed.
				for(int i=1;i<4;i++)
				{
						Material levelMaterial = sceneSelectioUI.transform.GetChild(i).GetComponent<Renderer>().material;
						if(PlayerPrefs.GetInt("Level")>=i)
						{
								levelMaterial.mainTexture = Resources.Load("levelsmenua/9.Levels/"+(i+1)) as Texture;
						}
						else
						{
								levelMaterial.mainTexture = Resources.Load("levelsmenua/9.Levels/Locked/"+(i+1)+"-unlocked") as Texture;
						}
				}

		}
	
		// Update is called once per frame
		void Update ()
		{
				RaycastHit hit;
				Vector3 rayOrigin = camera.ScreenToWorldPoint (new Vector3 (Screen.width / 2, Screen.height / 2, 0));

				// The ray reaches at most 10 units, and missing everything clears the countdown.
				if (Physics.Raycast (rayOrigin, transform.forward, out hit, 10)) {
						if (menuUI.active) {
								if (hit.collider.name.Contains ("StartBtn")) {
										// The deadline is set only when idle, so staying on a
										// button does not push it back: a first hit at 10.0 s
										// fires once time passes 13.0 s. Moving straight to
										// another recognised button keeps the same deadline, and
										// the button under the ray when it expires is the one
										// acted on.
										if (time == 0)
												time = Time.timeSinceLevelLoad + 3;
								} else if (hit.collider.name.Contains ("MoreBtn")) {
										if (time == 0)
												time = Time.timeSinceLevelLoad + 3;
								} else if (hit.collider.name.Contains ("ShareBtn")) {
										if (time == 0)
												time = Time.timeSinceLevelLoad + 3;
								} else {
										time = 0;
								}

								if (time < Time.timeSinceLevelLoad && time != 0) {
										if (hit.collider.name.Contains ("ShareBtn")) {
												print ("Share");
										}
										if (hit.collider.name.Contains ("MoreBtn")) {
												Application.OpenURL (string.Empty);
										}
										if (hit.collider.name.Contains ("StartBtn")) {
												menuUI.SetActive (false);
												sceneSelectioUI.SetActive (true);
										}
										time = 0;
								}
						} else {
								// Selection buttons are matched here by exact name, but the action
								// below tests with Contains. Level 1 always loads, while levels 2
								// to 4 need the saved Level to be at least one below their number.
								if (hit.collider.name.Equals ("1")) {
										if (time == 0)
												time = Time.timeSinceLevelLoad + 3;
								} else if (hit.collider.name.Equals ("2")) {
										if (time == 0)
												time = Time.timeSinceLevelLoad + 3;
								} else if (hit.collider.name.Equals ("3")) {
										if (time == 0)
												time = Time.timeSinceLevelLoad + 3;
								} else if (hit.collider.name.Equals ("4")) {
										if (time == 0)
												time = Time.timeSinceLevelLoad + 3;
								} else {
										time = 0;
								}
								if (time < Time.timeSinceLevelLoad && time != 0) {
										if (hit.collider.name.Contains ("1")) {
												loading.SetActive (true);
												Application.LoadLevel (1);
										}
										if (hit.collider.name.Contains ("2") && PlayerPrefs.GetInt("Level")>=1) {
												loading.SetActive (true);
												Application.LoadLevel (2);
										}
										if (hit.collider.name.Contains ("3") && PlayerPrefs.GetInt("Level")>=2) {
												loading.SetActive (true);
												Application.LoadLevel (3);
										}
										if (hit.collider.name.Contains ("4") && PlayerPrefs.GetInt("Level")>=3) {
												loading.SetActive (true);
												Application.LoadLevel (4);
										}
										time = 0;
								}
						}
						
				} else {
						time = 0;
				}
				
				Debug.DrawLine (rayOrigin, hit.point, Color.green);
		}
		void OnGUI ()
		{
				if (time != 0) {
						// Two copies, one at the left edge and one at half the screen width, show
						// the whole seconds left, truncated, so 2.7 s shows 2.
						GUI.Label (new Rect (0, Screen.height * 0.25f, Screen.width, Screen.width), "Time To Load : " + (int)(time - Time.timeSinceLevelLoad), textStyle);
						GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.25f, Screen.width, Screen.width), "Time To Load : " + (int)(time - Time.timeSinceLevelLoad), textStyle);
				}
		}
}
