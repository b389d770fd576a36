using UnityEngine;

public class RocketPropeller : MonoBehaviour
{
	Transform targetPlayer;
	// Use this for initialization
	void Start ()
	{
		targetPlayer = GameObject.Find ("Player").transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.LookAt (targetPlayer);
		transform.position = Vector3.MoveTowards (transform.position, targetPlayer.position, Time.deltaTime * 30);
	}
}
