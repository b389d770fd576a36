using UnityEngine;

public class RocketHitDetection : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnCollisionEnter (Collision other)
	{
		
		print (other.gameObject.name);
		if (other.gameObject.tag == "Player") {
			print ("i have hit player");
			Destroy (this.gameObject);
		}
	}
}
