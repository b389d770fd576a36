/*
 * Bridges the UI and the player's gun. Start caches the HoMover-tagged objects, the Gun on M24_Gun
 * and the GunHanddle on Player. sliderMoved turns zoom on or off as the slider leaves or returns
 * to zero and passes the slider value to the gun. When the static game flags report an ended game,
 * Update turns a zoomed gun back and resets the slider. FirstFireDone stops and strips the
 * vehicles after a delay.
 */
using UnityEngine;

public class ImpFunctions : MonoBehaviour {

    GameObject[] HoMovers;
    public  Gun gunScript;
    public GameObject gunActive;
    /// <summary>
    /// isZoomIn and isZoomOut track which crossing comes next, so Zoom is called once per crossing
    /// rather than on every slider move.
    /// </summary>
    private bool isZoomIn = true;
    public UnityEngine.UI.Slider zoomSlider;
    public int prevSliderValue;
    private int nextSliderValue;
    private bool isZoomOut = false;
   
    

    GunHanddle gunHanddle;

	// Use this for initialization
	void Start () {
        HoMovers = GameObject.FindGameObjectsWithTag("HoMover");
        gunActive = GameObject.Find("M24_Gun");
        gunScript = gunActive.GetComponent<Gun>();
        gunHanddle = GameObject.Find("Player").GetComponent<GunHanddle>();
        justAlock = false;
	}
    private bool justAlock = false;

    private int deleteme = 0;
	// Update is called once per frame
	void Update () {
      
        if (GameController.isMissionComplete || GameController.isGameOver)
        {
            if (Gun.gunIsZoomed) {
                   gunHanddle.Zoom();
               zoomSlider.value = 0;  
            }

        }
	}

    /// <summary>
    /// Stopping is delayed by 1.5 seconds through Invoke.
    /// </summary>
    void FirstFireDone()
    {
        print("fire done");
        Invoke("StopTheVehicles", 1.5f);
    }

    void StopTheVehicles()
    {
        foreach (GameObject g in HoMovers)
        {
            if (g.GetComponent<hoMove>())
            {
                // Speed is set to zero before the hoMove component is removed.
                g.GetComponent<hoMove>().ChangeSpeed(0);
               Destroy(g.GetComponent<hoMove>());
            }
        }

        Destroy(GameObject.Find("DrivingSoldier"));
    }//end StopTheVehicles


    public void sliderMoved()
    {
        

        // For the slider path 0, 3, 5, 0, Zoom is called at 3, skipped at 5 and called again at 0.
        if (zoomSlider.value > 0 && isZoomIn)
        {
            gunHanddle.Zoom();
            isZoomIn = false;
            isZoomOut = true;
        }
        if (zoomSlider.value == 0 && isZoomOut)
        {
            gunHanddle.Zoom();
            isZoomOut = false;
            isZoomIn = true;
        }


        // The cast truncates the value, so 2.7 becomes 2.
        nextSliderValue = (int)zoomSlider.value;
        gunScript.ZoomDelta(nextSliderValue);
       

        prevSliderValue = (int)zoomSlider.value;
    }

    void OnGUI()
    {

    }//end OnGUI
  }
