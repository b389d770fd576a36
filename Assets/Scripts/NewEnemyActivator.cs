/*
 * Each frame, when activationAfterDeath is set, enables the EnemypetrolAI on a replacement enemy
 * once the enemy at the same index is gone.
 */
using UnityEngine;

public class NewEnemyActivator : MonoBehaviour {
	public bool activationAfterDeath;
	public GameObject[] enemyToBeReplaced;
	public GameObject[] replaceWithEnemy;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (activationAfterDeath) {
				
				// A destroyed object tests false here. Only indices 0 and 1 are read, so both
				// arrays need at least two entries.
				if (!enemyToBeReplaced [0] && replaceWithEnemy [0]) {
						replaceWithEnemy [0].GetComponent<EnemypetrolAI> ().enabled = true;
				}
				if (!enemyToBeReplaced [1] && replaceWithEnemy [1]) {
						replaceWithEnemy [1].GetComponent<EnemypetrolAI> ().enabled = true;
				}
	
	}
	}
}
