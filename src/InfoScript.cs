using UnityEngine;

[System.Serializable]
public class InfoScript : MonoBehaviour{

    Vector2 scrollPosition = Vector2.zero;
    float scrollVelocity;
    float timeTouchPhaseEnded;
    float previousDelta;
    float inertiaDuration = 0.5F;
    public GUISkin guiskin;
    GameObject theMain;
    MainScript theMainScript;
    
    // Start is called before the first frame update
    public virtual void Start (){
	    // Stays disabled so OnGUI and Update do nothing until something else enables this screen.
	    enabled = false;
	    theMain = GameObject.Find("/Main");
        theMainScript = (MainScript)theMain.GetComponent("MainScript");
    }

    public virtual void OnGUI() { 
        GUI.skin = guiskin;
        scrollPosition =  GUI.BeginScrollView( new Rect( 0,0,Screen.width ,Screen.height ) ,scrollPosition, new Rect(0,0,Screen.width-20,900) );
	
        string info = "Copyright Jalrotor Software 2013\nPowered by Edy's Vehicles";
	
        GUI.Label(new Rect(20,0, Screen.width-40, 900), info);
	
        int dx = Screen.width/5;
        int dy = Screen.height/10;
        // The button sits inside the scroll view, so it scrolls with the text. It is placed one
        // eighth of the screen height above the bottom and is one fifth of the screen wide.
        if (GUI.Button(new Rect(Screen.width/2 - dx/2, Screen.height-Screen.height/8, dx, dy), "Ok" )){
            theMainScript.showWindowMainMenu = true;
            // Disabling hides the credits again once the main menu flag is set.
            enabled = false;
        }
        GUI.EndScrollView();	
    }

    public virtual void Update() {  
	// if we are being touched 
	if (Input.touchCount == 1)  
	{  
	// get the only touch happening  
		Touch touch = Input.touches[0];  
		 	
	// check the phase of the touch  
		if (touch.phase == TouchPhase.Began) 
		{  
			// A new touch cancels any leftover inertia from the previous drag.
			previousDelta = 0;  
			scrollVelocity = 0;  
		} 
		else if (touch.phase == TouchPhase.Ended)  
		{
			// The inertia starts from the last drag.
			scrollVelocity = previousDelta / Time.deltaTime;
			timeTouchPhaseEnded = Time.time;
			previousDelta = 0;  
		} 
		else if (touch.phase == TouchPhase.Moved) 
		{  
	// move your scroll to the direction, with a velocity   
			previousDelta=touch.deltaPosition.y;  
			// Finger movement in pixels is added straight to the scroll offset, so dragging one
			// pixel scrolls one pixel.
			scrollPosition.y += touch.deltaPosition.y; 
		} 
		else if (touch.phase == TouchPhase.Stationary)
		{ 
		} 
	}  
	
	// if we are no longer touching the mouse  
	else if (scrollVelocity != 0)  {  
	// value of t goes from 0 to 1 in the time specified for the inertia  
		float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;  
	// decreate the speed based on the value of t over time  
		float frameVelocity = Mathf.Lerp(scrollVelocity,0,t);  
	// apply the actual scroll  
		scrollPosition.y +=  frameVelocity * Time.deltaTime;  
	// reset when t goes over duration  
		if (t >= inertiaDuration)  
			scrollVelocity = 0;  
		}  
	}
}
