/*
 * Patrols a NavMeshAgent among randomly chosen AllDestinations, pausing at each one. A non-static
 * vehicle picks its first point through Invoke. While it is more than patrolPointDist away, the
 * agent is resumed and steered there; once inside that range it stops and schedules the next pick
 * after a random delay. getInDestSelection makes that scheduling happen once per arrival.
 */
using UnityEngine;

public class VehiclesAi : MonoBehaviour
{
	public Transform[] AllDestinations;
	public float patrolspeed = 1.5f;
	public float patrolPointDist = 3f;
	NavMeshAgent navAgent;
	Transform currentDest;
	bool getInDestSelection;
	public AnimationClip[] StaticAnimations;
	public int patrolPointLeastDelay;
	public int patrolPointMostDelay;
	public bool playerDead;
	int myHealth;
	int index;
	GameObject target;
	bool doTurn;
	public GameObject firePos;
	public bool isStaticEnemy;
	float myTimer;
	// Use this for initialization
	void Start ()
	{
		playerDead = false;
		myHealth = 3;
		if (!isStaticEnemy) {
			Invoke ("SelectFirstDest", 0);
		}
		navAgent = this.gameObject.GetComponent<NavMeshAgent> ();
		navAgent.speed = patrolspeed;
		index = 0;
		doTurn = false;
		myTimer = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		target = GameObject.Find ("Player");
		if (doTurn) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (target.transform.position - transform.position), Time.deltaTime * 3);
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		}
		
		// Static vehicles never get a destination, so their update ends here.
		if (currentDest == null)
			return;
		if (Vector3.Distance (transform.position, currentDest.position) <= patrolPointDist && getInDestSelection) {
			// Integer Random.Range excludes the upper bound, so least 2 and most 5 give a delay of
			// 2, 3 or 4 seconds.
			Invoke ("SelectFirstDest", Random.Range (patrolPointLeastDelay, patrolPointMostDelay));
			getInDestSelection = false;
			navAgent.Stop (true);
		
		} else if (Vector3.Distance (transform.position, currentDest.position) > patrolPointDist) {
			navAgent.Resume ();
			navAgent.speed=patrolspeed;
			navAgent.destination = currentDest.position;
			doTurn=false;
		}
	}
	
	void SelectFirstDest ()
	{
		// This can pick the current point again; the agent is then already in range, and another
		// delay follows.
		currentDest = AllDestinations [Random.Range (0, AllDestinations.Length)];
		getInDestSelection = true;
	}
}
