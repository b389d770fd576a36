using UnityEngine;

public class testing1 : MonoBehaviour
{
		public Transform deadBody;
		// Use this for initialization
		void Start ()
		{
				Transform[] tempchildren = deadBody.GetComponentsInChildren<Transform> ();
				
				foreach (Transform tem in tempchildren) {
						if (tem.gameObject.name == "commanche_propeller") {
								print ("name" + tem.gameObject.name);
						}
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
