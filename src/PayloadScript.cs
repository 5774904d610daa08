/*
 * Ends play once the payload first hits terrain-tagged ground: after one second it disables the
 * car via CarMain on the Main object and shows a reset message.
 */
using UnityEngine;

[System.Serializable]
public class PayloadScript : MonoBehaviour 
{

	private GameObject main;
	private ScoreKeeper theScoreKeeper;
	private CarMain theCarMain;
	public GUIStyle MesgTextStyle;
	public GUIStyle MesgShadowTextStyle;
	
	public GameObject theCarTray;
	public GUISkin mySkin;
	
	public bool droppedPayload;
	public   GameObject theCar;
	
	public bool showReloadMenu;

    public virtual void Start () 
	{
		main = GameObject.Find("Main");
		theScoreKeeper = (ScoreKeeper) main.GetComponent("ScoreKeeper");
		theCarMain = (CarMain) main.GetComponent ("CarMain");

		
		droppedPayload = false;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	}
	
	 public virtual void OnCollisionEnter (Collision collision) 
	{

		// Set on the first terrain hit, so later collisions return at once.
		if(droppedPayload == true ) return;// already complete don't do it 	again
		ContactPoint contact = collision.contacts[0];
		if(contact.otherCollider.tag=="terrain")
		{
			droppedPayload = true;
			// Invoke calls SetShowReloadMenu by name after one second.
			Invoke( "SetShowReloadMenu", 1f);	
		}

	}

	  public virtual void SetShowReloadMenu() 
	{
			theCarMain.DisableCar();
			showReloadMenu = true;
		
	}
	
 public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		
		if(showReloadMenu==true)
		{
			// The shadow label is drawn first, two pixels right and down, so the main label sits
			// over it.
			GUI.Label (new Rect(2, Screen.height/4 + 20 +2, Screen.width, 100), "You dropped your payload!\nReset car to continue.", MesgShadowTextStyle);
			GUI.Label (new Rect(0, Screen.height/4 + 20, Screen.width, 100), "You dropped your payload!\nReset car to continue.", MesgTextStyle);
		
		}
		


		return;
	}
}
