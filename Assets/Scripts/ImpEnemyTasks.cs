using UnityEngine;

public class ImpEnemyTasks : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Detached at start so it no longer moves, deactivates or gets destroyed with its parent.
        transform.parent = null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
