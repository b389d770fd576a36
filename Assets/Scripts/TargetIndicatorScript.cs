using UnityEngine;

public class TargetIndicatorScript : MonoBehaviour
{
		public float Speed;
		float distance;
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				
				transform.Rotate (0, 0, Speed * Time.deltaTime);
				distance = Vector3.Distance (transform.position, GameObject.Find ("Player").transform.position);

				transform.localScale = new Vector3 (0.045F*distance, 0.045F*distance, transform.localScale.z);

		}
}
