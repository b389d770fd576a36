/*
 * Keeps an enemy out of its patrol AI until the shared FPSInputController.firstFire flag is set;
 * it then enables EnemypetrolAI and removes this component. Before that, once 35 seconds have
 * passed, the enemy walks to SeePlayerPoint and looks around for 7 seconds on arrival. It then
 * turns toward Player while playing the warning clip, and 2 seconds later sets firstFire itself,
 * which releases it on the next frame.
 */
using UnityEngine;

public class SpecificGameOverCondition : MonoBehaviour
{
		Transform activationPoint;
		bool toPlayLookaround = true;
		public AnimationClip casualWalk;
		public AnimationClip warning;
		public AnimationClip lookAround;
		NavMeshAgent myAgent;
		bool toPlayWarningAnim;
		float myTimer;
		// Use this for initialization
		void Start ()
		{
				myTimer = 0;
				myAgent = this.gameObject.GetComponent<NavMeshAgent> ();
				myAgent.speed = 2;
				activationPoint = GameObject.Find ("SeePlayerPoint").transform;
		}
	
		// Update is called once per frame
		void Update ()
		{
				myTimer += Time.deltaTime;
				if (FPSInputController.firstFire) {
						gameObject.GetComponent<EnemypetrolAI>().enabled=true;
						Destroy (this);
				} else {
			// The patrol AI is switched off again on every frame until the flag is set.
			gameObject.GetComponent<EnemypetrolAI>().enabled=false;
						if (myTimer > 35) {
								print ("m here");
								myAgent.SetDestination (activationPoint.position);
								if (Vector3.Distance (transform.position, activationPoint.position) > 0.2f) {
										animation.CrossFade (casualWalk.name, 0.7f, PlayMode.StopAll);
								} else if (toPlayLookaround) {
										animation.Play (lookAround.name, PlayMode.StopAll);
										Invoke ("StopLookAround", 7f);	
								} else if (toPlayWarningAnim) {
										transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (GameObject.Find ("Player").transform.position - transform.position), Time.deltaTime * 3);
										// Keeps only the yaw so the enemy stays upright while
										// facing the player.
										transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
										animation.Play (warning.name, PlayMode.StopAll);
								}
						} 
				}
		}
		void StopLookAround ()
		{
				toPlayLookaround = false;
				toPlayWarningAnim = true;
				Invoke ("ActivateMyAI", 2f);
		}
		void ActivateMyAI ()
		{
				FPSInputController.firstFire = true;
		}
}
