using UnityEngine;

/// <summary>
/// The attack AI that EnemyAISwitcher enables after the player's first shot: runs at the Player
/// and, within reach, stops, faces him and fires.
/// </summary>
public class MobileAttackEnemyAI : MonoBehaviour {

    public AnimationClip runAnim;
    public AnimationClip fireAnim;
    public float runningSpeed = 4f;
    public float fireDistance = 20f;

	void Update () {
        Transform player = GameObject.Find("Player").transform;
        NavMeshAgent navAgent = GetComponent<NavMeshAgent>();
        if (Vector3.Distance(transform.position, player.position) > fireDistance)
        {
            navAgent.Resume();
            navAgent.speed = runningSpeed;
            navAgent.destination = player.position;
            GetComponent<Animation>().CrossFade(runAnim.name, 0.2f, PlayMode.StopAll);
        }
        else
        {
            navAgent.Stop(true);
            // Yaw only, as EnemypetrolAI turns.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.position - transform.position), Time.deltaTime * 6f);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            GetComponent<Animation>().CrossFade(fireAnim.name, 0.2f, PlayMode.StopAll);
        }
	}
}
