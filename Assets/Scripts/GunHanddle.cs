using UnityEngine;

/// <summary>
/// Puts the gun's scope up and down, switching the camera between its normal field of view and
/// the scope's.
/// </summary>
public class GunHanddle : MonoBehaviour {

    public float normalFieldOfView = 60f;
    Gun gun;

	void Start () {
        gun = GameObject.Find("M24_Gun").GetComponent<Gun>();
	}

    public void Zoom()
    {
        Gun.gunIsZoomed = !Gun.gunIsZoomed;
        Camera.main.fieldOfView = Gun.gunIsZoomed ? gun.scopeFieldOfView : normalFieldOfView;
    }
}
