// Small replacement of the waypoint-mover asset that the HoMover vehicles carry: it moves its
// object along its path of points at its speed.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 5f;
	int nextPoint;

	void Update ()
	{
		if (nextPoint >= waypoints.Length)
			return;
		transform.position = Vector3.MoveTowards (transform.position, waypoints [nextPoint].position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, waypoints [nextPoint].position) < 0.01f)
			nextPoint++;
	}

	/// <summary>Sets the speed along the path; 0 stops the object where it is.</summary>
	public void ChangeSpeed (float newSpeed)
	{
		speed = newSpeed;
	}
}
