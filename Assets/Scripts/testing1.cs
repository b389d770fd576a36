using UnityEngine;

public class testing1 : MonoBehaviour
{
		public Transform deadBody;
		// Use this for initialization
		void Start ()
		{
				foreach (Transform child in deadBody.GetComponentsInChildren<Transform> ()) {
						if (child.gameObject.name == "commanche_propeller") {
								print ("name" + child.gameObject.name);
						}
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
