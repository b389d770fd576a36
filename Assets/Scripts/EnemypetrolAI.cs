/*
 * Moves an enemy on a NavMeshAgent and plays the matching animations. Before the player's first
 * shot, it patrols AllDestinations either at random or in order, idling at each stop. After that
 * shot, a static enemy turns toward the object named Player and fires in place. Any other enemy
 * runs to firePos, then stops and fires there. The random and the in-order patrols each have a
 * selection flag. A flag is set when a point is chosen and cleared on arrival, so each arrival is
 * handled once before the next point is scheduled.
 */
using UnityEngine;

public class EnemypetrolAI : MonoBehaviour {

	public Transform[] AllDestinations;

	NavMeshAgent navAgent;
	Transform currentDest;
	/// <summary>
	/// Set by SelectFirstDest and cleared on arrival; it guards the random-patrol arrival block.
	/// </summary>
	bool getInDestSelection=false;
	/// <summary>
	/// Set by SequentialPatrol and cleared on arrival; it guards the in-order arrival block.
	/// </summary>
	bool getInDestSelectionSequential=false;
    public AnimationClip[] StaticAnimations;
    public AnimationClip runAnim;
    public AnimationClip walkAnim;
    public AnimationClip fireAnim;
    /// <summary>
    /// These are passed to Random.Range as ints, so the upper bound is excluded: with 2 and 5, the
    /// wait is 2, 3 or 4 seconds.
    /// </summary>
    public int patrolPointLeastDelay;
    public int patrolPointMostDelay;
    public float patrolspeed=1.5f;
    /// <summary>
    /// This is used both as the arrival radius for patrol points and firePos and as the agent's
    /// stopping distance.
    /// </summary>
    public float patrolPointDist=3f;
    public float runningSpeed=4f;
    public bool playerDead=false;
    int myHealth;
    int index;
    GameObject target;
    bool doTurn=false;
    public GameObject firePos;
    public bool isStaticEnemy=false;
    /// <summary>
    /// Accumulates time spent at firePos and drives the sit-stand animation cycle.
    /// </summary>
    float myTimer=0f;
    public bool isLinearPathPatrol=false;
    /// <summary>
    /// Index of the next point for the in-order patrol. It only increases, so the route is walked
    /// once.
    /// </summary>
    int nextPoint;
    public bool isSitStandEnemy=false;
    public AnimationClip mp40LookingAroundSquat;
    // Use this for initialization
    void Start () {
        playerDead = false;
        myHealth = 3;
       if (!isStaticEnemy && !isLinearPathPatrol) 
        Invoke("SelectFirstDest", 0f);
        navAgent = transform.gameObject.GetComponent<NavMeshAgent>();
        navAgent.speed = patrolspeed;
        index = 0;
        doTurn = false;
        myTimer = 0f;

        if (isLinearPathPatrol) {
            SequentialPatrol();
        }
        // Random.Range(0,2) yields 0 or 1, so each enemy walks at 0.9 or 1.1 speed with equal
        // chance and enemies fall out of step.
        if(Random.Range(0,2) == 0) {
            GetComponent<Animation>()[walkAnim.name].speed = 0.9f;
        } else {
            GetComponent<Animation>()[walkAnim.name].speed = 1.1f;
        }
	}
    /// <summary>
    /// Runs each time the component is re-enabled, for example by the AI switcher, and picks a
    /// fresh random point.
    /// </summary>
    void OnEnable() {
        if (!isLinearPathPatrol)
            Invoke("SelectFirstDest", 0f);
        navAgent = transform.gameObject.GetComponent<NavMeshAgent>();
        navAgent.speed = patrolspeed;
        navAgent.stoppingDistance = patrolPointDist;
    }
	// Update is called once per frame
	void Update () {
           
        target = GameObject.Find("Player");
       if (doTurn)
       {
           // Blends toward the player by deltaTime*6 each frame. The next line keeps only the yaw
           // so the body stays upright.
           transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), Time.deltaTime*6f);
           transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
       }

       
		if ( !FPSInputController.firstFire && !isStaticEnemy )
        {

            if (!isLinearPathPatrol)
            {
                // Arrival schedules the next pick and clears the flag. Until that pick runs,
                // neither branch matches, so the idle animation keeps playing at the point.
                if (Vector3.Distance(transform.position, currentDest.position) <= patrolPointDist && getInDestSelection)
                {
                    Invoke("SelectFirstDest", Random.Range(patrolPointLeastDelay, patrolPointMostDelay));
                    getInDestSelection = false;
                    int idleAnim = Random.Range(0, StaticAnimations.Length);
                    GetComponent<NavMeshAgent>().Stop(true);
                    GetComponent<Animation>().CrossFade(StaticAnimations[idleAnim].name, 0.2f, PlayMode.StopAll);

                }//if distance cross
                else if (Vector3.Distance(transform.position, currentDest.position) > patrolPointDist)
                {
                    GetComponent<NavMeshAgent>().Resume();
                    GetComponent<NavMeshAgent>().speed = patrolspeed;
                    GetComponent<NavMeshAgent>().destination = currentDest.position;
                    GetComponent<Animation>().CrossFade(walkAnim.name, 0.2f, PlayMode.StopAll);
                    doTurn = false;
                }
            }//end if (!isLinearPathPatrol)
            else
            {

                // After the last point, nextPoint equals the array length and SequentialPatrol
                // does nothing, so the enemy stays at the final point.
                if (Vector3.Distance(transform.position, currentDest.position) <= patrolPointDist && getInDestSelectionSequential)
                {
                    Invoke("SequentialPatrol", Random.Range(patrolPointLeastDelay, patrolPointMostDelay));
                    getInDestSelectionSequential = false;
                    GetComponent<NavMeshAgent>().Stop(true);

                }//if distance cross
                else if (Vector3.Distance(transform.position, currentDest.position) > patrolPointDist)
                {
                    GetComponent<NavMeshAgent>().Resume();
                    GetComponent<NavMeshAgent>().speed = patrolspeed;
                    GetComponent<NavMeshAgent>().destination = currentDest.position;
                    GetComponent<Animation>().CrossFade(walkAnim.name, 0.2f, PlayMode.StopAll);
                    doTurn = false;
                }

            }//end else if is Linear patrol


		}//end if
        else if (isStaticEnemy && FPSInputController.firstFire)
        {
           
             doTurn=true;
            GetComponent<Animation>().CrossFade(fireAnim.name, 0.2f, PlayMode.StopAll);
            
        }
        else if(!isStaticEnemy)
        {   
             //Player is attacking and you are supposed to act
             GetComponent<NavMeshAgent>().Resume();
             GetComponent<NavMeshAgent>().speed = runningSpeed;
             GetComponent<Animation>()[runAnim.name].speed = .85f;
             GetComponent<Animation>().CrossFade(runAnim.name, 0.2f, PlayMode.StopAll);
            
             // The destination is re-sent every frame, so a moving firePos is followed.
             GetComponent<NavMeshAgent>().destination = firePos.transform.position;
             if (Vector3.Distance(transform.position, firePos.transform.position) <= patrolPointDist)
             {
                 GetComponent<NavMeshAgent>().Stop(true);
                 doTurn = true;
                
                 myTimer = myTimer + Time.deltaTime;
                 // The cycle loops about every 6 seconds. From 0 to 4.4 seconds the enemy plays
                 // the squat look-around. From 4.4 to 6 it fires. Then the timer resets.
                 if (transform.gameObject.name == "SitStandEnemy" || isSitStandEnemy) {
                     if (myTimer > 0f && myTimer < 4.4f) {
                         GetComponent<Animation>()[mp40LookingAroundSquat.name].speed = 0.75f;
                         GetComponent<Animation>().CrossFade(mp40LookingAroundSquat.name, 0.2f, PlayMode.StopAll);
                     } else if (myTimer > 4.4f && myTimer < 6.0f) {
                         GetComponent<Animation>().CrossFade(fireAnim.name, 0.2f, PlayMode.StopAll);
                     } else {
                         myTimer = 0f;
                     }
                 } else {
                     GetComponent<Animation>().CrossFade(fireAnim.name, 0.02f, PlayMode.StopAll);
                 }
            }//end if distance
            else
                doTurn = false;

        }
            
	}//end Update()

	//Select a random destination if all destinations are there
	void SelectFirstDest()
	{
		// With an empty array nothing is chosen and the flag stays unchanged.
		if(AllDestinations.Length>0)
		{
			currentDest = AllDestinations[Random.Range(0, AllDestinations.Length)];
			getInDestSelection = true;
		}
	}//end SelectFirstDest

    //selects a sequential path for going patroling
    void SequentialPatrol() {

        // The bound check stops the index at the array length.
        if(nextPoint < AllDestinations.Length) {
            currentDest = AllDestinations[nextPoint];
            nextPoint++;
            getInDestSelectionSequential = true;
           }
     
    }//end SequentialPatrol
  
}//end EnemypetrolAI
