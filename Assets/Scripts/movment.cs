using UnityEngine;

/// <summary>
/// Names nine screen regions: three bare rows plus a left and a right variant of each.
/// </summary>
public enum TouchPosition
{
    Top,Middle,Bottom,TopLeft,TopRight,MiddleLeft,MiddleRight,BottomLeft,BottomRight
}
/// <summary>
/// Slides the object between three lane targets, left, centre and right, in response to taps on two
/// arrow controls. OnGUI reads input and sets one of three movement flags: buttons in the Windows
/// editor, touches elsewhere. Update moves toward the flagged target at 5 units per second and
/// clears the flag once the object sits exactly on that target. Each tap moves one lane, so going
/// from left to right takes two taps through the centre. The arrow and glow objects are shown or
/// hidden alongside these moves.
/// </summary>
public class movment : MonoBehaviour
{
        bool moveRight;
        bool moveLeft;
		bool moveToCenter;
        public GameObject Ltarget;
        public GameObject Rtarget;
		public GameObject Ctarget;
        Rect rightRect;
        Rect leftRect;
        public Texture rightTex;
        public Texture leftTex;
        public GUISkin mySkin;
        public GameObject leftGlow;
        public GameObject RightGlow;
        public GameObject leftArrow;
        public GameObject RightArrow;
		float timeleft;
		float savetime;
        // Use this for initialization
        void Start()
        {
			timeleft=60f;
                moveRight = false;
                moveLeft = false;
			// These are touch areas for right and left taps, 6.5% of screen width wide and 7% of
			// width tall, at 42% of screen height. Touch.position counts from the bottom-left, so
			// that height is measured from the bottom.
			rightRect=new Rect(Screen.width*0.92f,Screen.height*0.42f,Screen.width*0.065f,Screen.width*0.07f);
			leftRect=new Rect(Screen.width*0.085f,Screen.height*0.42f,Screen.width*0.065f,Screen.width*0.07f);

        }

        // Update is called once per frame
        void Update()
        {
			savetime+=Time.timeSinceLevelLoad;
			print(timeleft);
			if(moveLeft)
			{	
				transform.position=Vector3.MoveTowards(transform.position,Ltarget.transform.position,5*Time.deltaTime);
			}
			if(moveRight)
			{	
				transform.position=Vector3.MoveTowards(transform.position,Rtarget.transform.position,5*Time.deltaTime);
			}
			if(moveToCenter)
			{	
				transform.position=Vector3.MoveTowards(transform.position,Ctarget.transform.position,5*Time.deltaTime);
			}
			// Arrival needs an exact match. MoveTowards returns the target itself once the
			// remaining distance fits in one step, so the flag does get cleared.
			if ((transform.position - Rtarget.transform.position).sqrMagnitude <= 0)
	        {
				moveRight=false;
	        }
	        if ((transform.position - Ltarget.transform.position).sqrMagnitude <= 0)
	        {
				moveLeft=false;
	        }
	        if ((transform.position - Ctarget.transform.position).sqrMagnitude <= 0)
	        {
				moveToCenter=false;
	        }


		}

    void OnGUI()
    {
            // In the Windows editor, two on-screen buttons stand in for the touch areas.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
           		if(GUI.Button(new Rect(Screen.width*0.1f,Screen.height*0.2f,Screen.width*0.065f,Screen.width*0.07f),"Left"))
                    {
                            RightArrow.SetActive(true);
                            RightGlow.SetActive(true);
                            
							// The int cast truncates the squared distance, so anything under 1
							// unit away counts as being on that target: 0.9 units gives 0.81,
							// which truncates to 0.
							if ((int)(transform.position - Rtarget.transform.position).sqrMagnitude <= 0)
                            {
                               
                               moveToCenter=true;

                            }
                           
							// A Left press from the centre hides the left arrow and starts the
							// move left; from the right target it heads back to the centre.
							if ((int)(transform.position - Ctarget.transform.position).sqrMagnitude <= 0)
                            {
                              
                                    		leftArrow.SetActive(false);
                            				leftGlow.SetActive(false);
									moveLeft=true;
                            }
                           
                    }
				if(GUI.Button(new Rect(Screen.width*0.9f,Screen.height*0.3f,Screen.width*0.065f,Screen.width*0.07f),"Right"))
                    {
                            leftArrow.SetActive(true);
                            leftGlow.SetActive(true);
                            
							// A Right press mirrors this: from the left target it heads to the
							// centre, and from the centre it hides the right arrow and moves
							// right.
							if ((int)(transform.position - Ltarget.transform.position).sqrMagnitude <= 0)
                            {
                               moveToCenter=true;

                            }

							if ((int)(transform.position - Ctarget.transform.position).sqrMagnitude <= 0)
                            {

									RightArrow.SetActive(false);
									RightGlow.SetActive(false);
									moveRight=true;

                            }
                    }
            }
            else
            {
            	
				// While the gun is zoomed, all arrows are hidden and touches are ignored.
				// Otherwise each call first shows all four objects, and a tap may then hide one.
				if(!Gun.gunIsZoomed)
				{
					leftArrow.SetActive(true);
					leftGlow.SetActive(true);
					RightArrow.SetActive(true);
					RightGlow.SetActive(true);
					for (int i = 0; i < Input.touchCount; i++)
					{
					
					    Touch touch = Input.GetTouch(i);
					    // Only a touch that begins inside the right area counts; a held or moving
					    // touch does not repeat the step.
					    if(rightRect.Contains(touch.position))
					    {
					        if (Input.GetTouch(i).phase == TouchPhase.Began)
					        {
					            leftArrow.SetActive(true);
					            leftGlow.SetActive(true);
					            
					            // A right tap from the left target clears the other flags and
					            // returns to the centre; from the centre it heads right and hides
					            // the right arrow.
					            if ((int)(transform.position - Ltarget.transform.position).sqrMagnitude <= 0)
					            {
					              	moveRight=false;
					                moveLeft = false;

					                moveToCenter = true;
					            }
					            if ((int)(transform.position - Ctarget.transform.position).sqrMagnitude <= 0)
					            {
					                moveRight = true;
					                moveLeft = false;
					                moveToCenter = false;
					                RightArrow.SetActive(false);
					                RightGlow.SetActive(false);
					            }
					        }
					    }
					   
					}
					
					for (int i = 0; i < Input.touchCount; i++)
					{
					    Touch touch = Input.GetTouch(i);
					    if(leftRect.Contains(touch.position))
					    {
					        if (Input.GetTouch(i).phase == TouchPhase.Began)
					        {
					                RightArrow.SetActive(true);
					                RightGlow.SetActive(true);
					                // Left taps mirror the right ones: from the right target back
					                // to the centre, and from the centre on to the left target.
					                if ((int)(transform.position - Rtarget.transform.position).sqrMagnitude <= 0)
					                {
					                	moveToCenter = true;
					                    moveRight = false;
					                    moveLeft = false;
					                }
					                if ((int)(transform.position - Ctarget.transform.position).sqrMagnitude <= 0)
					                {
					                    moveToCenter = false;
					                    moveRight = false;
					                    moveLeft = true;
					                    leftArrow.SetActive(false);
					                    leftGlow.SetActive(false);
					                }
					            
					        }
					    }
					   
					}
				}
				else
				{
					leftArrow.SetActive(false);
					leftGlow.SetActive(false);
					RightArrow.SetActive(false);
					RightGlow.SetActive(false);
				}
            
            }
    }
}
