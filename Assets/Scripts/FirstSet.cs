using UnityEngine;

public class FirstSet : MonoBehaviour {

    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject tank;
    bool isTrigger;
	// Use this for initialization
	void Start () {
        isTrigger = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    /// <summary>
    /// Any collider entering triggers this. Repeat entries change nothing, since the enemies are
    /// already active.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

            enemy1.SetActive(true);
            enemy2.SetActive(true);
    }
}
