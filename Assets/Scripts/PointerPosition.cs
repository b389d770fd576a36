/*
 * Draws a crosshair image at its native size, centred vertically and centred horizontally in the
 * left or right half of the screen chosen by cameraNo.
 */
using UnityEngine;

public class PointerPosition : MonoBehaviour {

    public Texture2D CrosshairImg;
    public int cameraNo;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        // Only 0 picks the left half; any other value picks the right.
        if (cameraNo == 0)
        {
            // Subtracting half the image size centres it, so on a 1920-wide screen with a 32 px
            // image, x = 480 - 16 = 464.
            GUI.DrawTexture(new Rect(Screen.width * 0.25f - CrosshairImg.width * 0.5f, Screen.height * 0.5f - CrosshairImg.height * 0.5f, CrosshairImg.width, CrosshairImg.height), CrosshairImg);
        }
        else
        {
            GUI.DrawTexture(new Rect(Screen.width * 0.75f - CrosshairImg.width * 0.5f, Screen.height * 0.5f - CrosshairImg.height * 0.5f, CrosshairImg.width, CrosshairImg.height), CrosshairImg);
        }
    }
}
