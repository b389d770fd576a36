/*
 * Turns a turret toward the object named Player and fires a single rocket. Each frame a helper
 * pointer looks at the player, and the turret rotates a tenth of the way to the pointer's
 * rotation, so it eases in as the gap closes.
 */
using UnityEngine;

public class TankTurretRotator : MonoBehaviour {
	GameObject target;
	public GameObject myTurret;
	Vector3 deleteme;
	public GameObject rocketPrefab;
	public Transform rocketInsPoint;
	bool oneRocketFire;
	Quaternion targetRot;
	Vector3 direction;
	public GameObject tempPointer;
	// Use this for initialization
	void Start () {
		oneRocketFire=false;
		if(GameObject.Find("Player"))
		{
		target = GameObject.Find("Player");
		}
		targetRot =target.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		tempPointer.transform.LookAt(target.transform.position);
		myTurret.transform.rotation = Quaternion.Lerp(myTurret.transform.rotation,tempPointer.transform.rotation,0.1f);
		// This is scheduled from every frame, but oneRocketFire lets only the first call, about 3
		// seconds after start, spawn a rocket.
		Invoke("FireOneRocket",3);
	}
	void FireOneRocket()
	{
		if(!oneRocketFire)
		{
			Instantiate(rocketPrefab,rocketInsPoint.position,rocketInsPoint.rotation);
			oneRocketFire=true;
		}
	}
}
