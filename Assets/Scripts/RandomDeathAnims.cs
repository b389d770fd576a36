using UnityEngine;

public class RandomDeathAnims : MonoBehaviour {
	public AnimationClip[] deathAnims;
	int RandomStaticAnim;
	// Use this for initialization
	void Start () {

		RandomStaticAnim = Random.Range (0, deathAnims.Length);
		animation.Play (deathAnims [RandomStaticAnim].name, PlayMode.StopAll);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
