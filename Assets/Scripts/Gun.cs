using UnityEngine;

/// <summary>
/// The sniper gun's scope. While zoomed, each step of the zoom slider narrows the field of view.
/// </summary>
public class Gun : MonoBehaviour {

    public static bool gunIsZoomed;
    public float scopeFieldOfView = 20f;
    public float zoomStep = 2f;

    public void ZoomDelta(int delta)
    {
        if (gunIsZoomed)
            Camera.main.fieldOfView = scopeFieldOfView - delta * zoomStep;
    }
}
