using UnityEngine;

public class RandomDeathAnims : MonoBehaviour {
	public AnimationClip[] deathAnims;
	int randomDeathAnim;
	// Use this for initialization
	void Start () {

		randomDeathAnim = Random.Range (0, deathAnims.Length);
		animation.Play (deathAnims [randomDeathAnim].name, PlayMode.StopAll);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
