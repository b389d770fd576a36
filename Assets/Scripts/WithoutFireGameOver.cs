using UnityEngine;

public class WithoutFireGameOver : MonoBehaviour
{
		public GameObject mover;
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Vector3.Distance (mover.transform.position, transform.position) < 10f) {
						GameController.isGameOver = true;
						Time.timeScale = 1;
				}
		}
}
