using UnityEngine;

/// <summary>
/// The player's input: the "Fire1" button is the shot. The first shot of a level sets firstFire,
/// which the enemies wait for, and has ImpFunctions stop the vehicles.
/// </summary>
public class FPSInputController : MonoBehaviour {

    public static bool firstFire;

	void Start () {
        firstFire = false;
	}

	void Update () {
        if (Input.GetButtonDown("Fire1") && !firstFire)
        {
            firstFire = true;
            ImpFunctions impFunctions = (ImpFunctions)FindObjectOfType(typeof(ImpFunctions));
            if (impFunctions)
                impFunctions.SendMessage("FirstFireDone");
        }
	}
}
