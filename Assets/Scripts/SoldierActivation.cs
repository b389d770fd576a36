/*
 * Waits until fewer than two EnemyRoot-tagged objects remain, then activates the listed enemies
 * and the next instantiator, if one is set. It then destroys its own object, so this runs once.
 */
using UnityEngine;

public class SoldierActivation : MonoBehaviour
{
	public GameObject[] enemiesFirstActivation;
	public GameObject nextInstantiator;
	float myTimer;
	// Use this for initialization
	void Start ()
	{
		myTimer = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameObject.FindGameObjectsWithTag ("EnemyRoot").Length < 2) {
			for (int i=0; i<enemiesFirstActivation.Length; i++) {
				enemiesFirstActivation [i].SetActive (true);
			}
			if (nextInstantiator) {
				nextInstantiator.SetActive (true);
			}
			Destroy (this.gameObject);
		}
	}
}
