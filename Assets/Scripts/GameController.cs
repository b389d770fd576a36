/*
 * Runs one level's countdown, HUD and end screens, and keeps shared state in static fields that
 * other scripts read. Update derives timeleft from savetime minus the time since the level loaded.
 * Time left while paused is added back to savetime in FixedUpdate. OnGUI draws the enemy count and
 * time. It opens the end panel once, on game over or when no EnemyRoot-tagged objects remain.
 * AllEnemiesDead then records level progress in PlayerPrefs.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public GameObject[] allGuns;
    /// <summary>
    /// Index into allGuns of the gun that is currently shown. It starts at 1.
    /// </summary>
    public int indexOfCurrentGun = 1;

    public GameObject canvass;
    public GameObject Hideplayer;

    public bool pausemenu=false;

    public Texture paused;
    public Texture complete;
    public Texture failed;
    public  GUIStyle resume;
    public  GUIStyle menu;
    public  GUIStyle restart;
    public  GUIStyle next;
    public GUIStyle str;
    public GUIStyle str2;
    public Texture EnemyBack;
    public Texture TimeBack;

    /// <summary>
    /// These statics are shared across scenes and scripts; Start resets them per level.
    /// </summary>
    public static bool isGameOver;
    public static bool isMissionComplete;
    public static float timeleft;
    /// <summary>
    /// The countdown base in seconds. Pause time is added to it, which raises the remaining time.
    /// </summary>
    public static float savetime;    
    public static int enemyDown = 0;

    public GameObject UIgameobject;
    private bool firstTimeOnly;

	// Use this for initialization
	void Start () {
        firstTimeOnly = false;
        enemyDown = 0;
       Hideplayer.SetActive(true);
        canvass.SetActive(true);
        isGameOver = false;
        isMissionComplete = false;
        pausemenu = false;
        savetime = 90f;
        print(timeleft);
        // Font sizes scale with screen width: at 1280 pixels wide the sizes are 25 and 38.
        str.fontSize = (int)(Screen.width * 0.02f);
        str2.fontSize = (int)(Screen.width*0.03f);
        UIgameobject.SetActive(false);

        Hideplayer.SetActive(true);
        canvass.SetActive(true);
        isGameOver = false;
        isMissionComplete = false;
        pausemenu = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (!isGameOver && !isMissionComplete && !pausemenu)
        {
            // For example, 30 seconds after load with savetime 90, timeleft is 60.
            timeleft = savetime - Time.timeSinceLevelLoad;
        }
        // Setting isGameOver here makes the interstitial show only once.
        if (timeleft <= 0 && !isGameOver)
        {
            AdsManager.ShowAdmobInterstitial();
            isGameOver = true;
        }
	}
    void FixedUpdate()
    {
        if (pausemenu)
        {
            // While pausemenu is set, each fixed step adds its delta to savetime.
            savetime = savetime + Time.deltaTime;
        }
    }//end FixedUpdate

  

    public void RestartButton()
    {
        Time.timeScale = 0;
        pausemenu = true;
        Hideplayer.SetActive(false);
        canvass.SetActive(false);
    }
    public void NextButton()
    {
        // Loads the scene whose build index follows the current one.
        Application.LoadLevel(Application.loadedLevel + 1);
    }//end NextButton()

  
    void OnGUI()
    {
        if (Time.timeScale == 0)
            print(savetime);
            
        if (!isGameOver && !isMissionComplete && !pausemenu)
        {
            GUI.DrawTexture(new Rect(Screen.width*0.01f, Screen.height*0.15f, Screen.width*0.15f, Screen.width*0.032f), EnemyBack);
            // The enemy count is recomputed from the tag each GUI pass.
            GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.15f, Screen.width * 0.15f, Screen.width * 0.032f), "" + GameObject.FindGameObjectsWithTag("EnemyRoot").Length, str);
            GUI.DrawTexture(new Rect(Screen.width * 0.01f, Screen.height * 0.175f+Screen.width * 0.032f, Screen.width * 0.15f, Screen.width * 0.032f), TimeBack);
            // The "0" format rounds to whole seconds, so 59.6 shows as 60.
            GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.175f+Screen.width * 0.032f, Screen.width * 0.15f, Screen.width * 0.032f), "" + timeleft.ToString("0"), str);
        }
        else
        {
            if (isGameOver)
            {
                // firstTimeOnly makes the end panel setup run once, although OnGUI repeats. Child
                // 0 is the completion panel and child 1 is the failure panel.
                if (!firstTimeOnly)
                {
                    UIgameobject.SetActive(true);
                    Hideplayer.SetActive(false);
                    canvass.SetActive(false);
                    UIgameobject.transform.GetChild(0).gameObject.SetActive(false);
                    UIgameobject.transform.GetChild(1).gameObject.SetActive(true);
                    firstTimeOnly = true;
                }
            }
            else if (isMissionComplete)
            {
                if (!firstTimeOnly)
                {
                    UIgameobject.SetActive(true);
                    Hideplayer.SetActive(false);
                    canvass.SetActive(false);
                    UIgameobject.transform.GetChild(0).gameObject.SetActive(true);
                    UIgameobject.transform.GetChild(1).gameObject.SetActive(false);
                    firstTimeOnly = true;
                }
            }
        }
     
        // OnGUI can run several times per frame. The isMissionComplete check lets the ad and
        // AllEnemiesDead start only once.
        if (GameObject.FindGameObjectsWithTag("EnemyRoot").Length <= 0)
        {
            if (!isMissionComplete)
            {
                AdsManager.ShowAdmobInterstitial();
                Invoke("AllEnemiesDead", 0.15f);
            }
            isMissionComplete = true;
            print("Mission Complete");
            Hideplayer.SetActive(false);
            canvass.SetActive(false);

        }//end if enemy nnumber lower
     
    }//end OnGUI

    /// <summary>
    /// Demanded function which is called just before Mission Ends
    /// </summary>
    void AllEnemiesDead()
    {
        print("SelecTionUpdate");
        // The stored level advances only when it is one below the loaded scene index. With Level 1
        // in scene 2 it becomes 2, while replaying scene 1 leaves it unchanged. A missing key
        // reads as 0.
        if (PlayerPrefs.GetInt("Level") == 0 && Application.loadedLevel == 1)
        {
            PlayerPrefs.SetInt("Level", 1);

        }//First level cleared
        else if (PlayerPrefs.GetInt("Level") == 1 && Application.loadedLevel == 2)
        {
            PlayerPrefs.SetInt("Level", 2);
        }//Second Level Cleared
        else if (PlayerPrefs.GetInt("Level") == 2 && Application.loadedLevel == 3)
        {
            PlayerPrefs.SetInt("Level", 3);

        }//end if third level
        else if (PlayerPrefs.GetInt("Level") == 3 && Application.loadedLevel == 4)
        {
            PlayerPrefs.SetInt("Level", 4);
        }//End if last level
        PlayerPrefs.Save();
        // This restores normal time in case the pause had set the time scale to 0.
        Time.timeScale = 1;
        isMissionComplete = true;
        Hideplayer.SetActive(false);
        canvass.SetActive(false);
    }//end AllEnemiesDead() called just before Mission Ends

    public void TempGunChangerButton()
    {
        allGuns[indexOfCurrentGun].SetActive(false);
        indexOfCurrentGun= indexOfCurrentGun+1;
        // The index cycles from 0 to 8: from 8, adding one gives 9, which wraps to 0.
        if (indexOfCurrentGun >= 9) {
            indexOfCurrentGun=0;
        }
        allGuns[indexOfCurrentGun].SetActive(true);
    }

}//end GameController
