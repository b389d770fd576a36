/*
 * Draws a full-screen overlay texture on every GUI pass, with its alpha moving up or down
 * according to fadeDir. If isShowMeAgainNagain is set, Start begins a loop that runs every
 * repeatAfterTime seconds. Each run shrinks the healthBarWidth X scale and, while the bar is still
 * above 0.1, resets alpha and reverses the fade. After fadeAfterTime, AfterMe destroys or
 * deactivates the object and picks the fade direction again.
 */
using UnityEngine;


[System.Serializable]
public partial class OnscreenBlood : MonoBehaviour {
  public Texture2D fadeOutTexture;
  public float fadeSpeed, alpha, repeatAfterTime, fadeAfterTime;
  public int drawDepth, fadeDir;
  public Transform healthBarWidth;
  public bool isShowMeAgainNagain, isDestroyMe, isSetActiveFalse, isFadeIn, isFadeOut;

    public OnscreenBlood()
  {
    fadeSpeed = 0.3f;
    drawDepth = -1;
    fadeDir = 1;
  }
  
  public virtual void OnGUI()
  {
    GUI.depth = drawDepth;
    alpha += (fadeDir * fadeSpeed) * Time.deltaTime;
    alpha = Mathf.Clamp01(alpha);
    // Capping alpha at 0.8 keeps the overlay partly see-through. The alpha of 1 set in DoItAgain
    // is therefore drawn at 0.8.
    if (!(alpha <= 0.8f))
      alpha = 0.8f;
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
  }
  
  public virtual void fadeIn()
  {
    fadeDir = 1;
  }
  
  public virtual void fadeOut()
  {
    fadeDir = -1;
  }
  
  public virtual void Start()
  {
    if (isShowMeAgainNagain)
		DoItAgain();
  }
  
  public virtual void AfterMe()
  {
    if (isDestroyMe)
      Destroy(gameObject, 2.0f);
    else
      if (isSetActiveFalse)
      Invoke("setMeActiveFalse", 2.0f);
    if (isFadeIn)
      fadeIn();
    else
      if (isFadeOut)
      fadeOut();
  }
  
  public virtual void DoItAgain()
  {
    // The next run is scheduled before the health check, so the loop keeps repeating even after
    // the bar reaches its minimum.
    Invoke("DoItAgain", repeatAfterTime);
    HealthDecreaser();
    if (!(healthBarWidth.localScale.x <= 0.1f))
      if (isFadeIn)
      {
        alpha = 1;
        fadeOut();
        Invoke("AfterMe", fadeAfterTime);
      }
      else
        if (isFadeOut)
        {
          alpha = 1;
          fadeIn();
          Invoke("AfterMe", fadeAfterTime);
        }
  }
  
  public virtual void setMeActiveFalse()
  {
    gameObject.SetActive(false);
  }
  
  public virtual void HealthDecreaser()
  {
    if (!(healthBarWidth.localScale.x <= 0.1f))
    {
      
      Vector3 scale = healthBarWidth.localScale;
      // Starting from 1.0, the scale goes 0.834, 0.668 and so on down to 0.17. The sixth step
      // leaves about 0.004, and after that the check above stops further steps.
      scale.x = healthBarWidth.localScale.x - 0.166f;
      healthBarWidth.localScale = scale;
      
    }
  }
  
  public virtual void Main()
  {
  }
}
