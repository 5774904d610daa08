/*
 * Draws one image button that initializes Swarm on first press, then opens the login screen or,
 * once logged in, the leaderboards. Start registers a login listener that also opens the
 * leaderboards on status 3, and OnDestroy removes it through the stored delegate; showGUI and
 * hideGUI toggle the button.
 */
using UnityEngine;

public class SwarmLogin : MonoBehaviour
{
	public Texture swarmImage;
	/// <summary>
	/// Captured once in Awake, so the button layout does not follow later resolution changes.
	/// </summary>
	private int screenWidth, screenHeight;
	private int applicationId = 0;
	private string applicationKey = "YOUR_SWARM_APP_KEY";
	private bool showGUIFlag = true;
	public GUISkin mainSkin;
	private System.Action<int> loginListener;
		
	void Awake()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;	
	}
	
	void OnGUI()
	{
		if (!showGUIFlag)
			return;
		GUI.skin = mainSkin;
		GUI.depth = 0;
		int cellWidth = screenWidth / 8;
		int cellHeight = cellWidth;
		int startWidth = cellWidth;
		// The button sits two cells in: on an 800-pixel-wide screen cellWidth is 100 and
		// startWidth 200, with its top at three quarters of the height.
		startWidth += cellWidth;
		if (GUI.Button (new Rect (startWidth, screenHeight - screenHeight / 4, cellWidth, cellHeight), swarmImage, "trans_button")) 
		{
			if (!Swarm.isInitialized ()) 
			{
				Swarm.init (applicationId, applicationKey);
			}
			// If init fails, isInitialized stays false and the button does nothing until pressed again.
			if (Swarm.isInitialized () && !Swarm.isLoggedIn ()) 
			{
				Swarm.showLogin ();
			}
			else if (Swarm.isInitialized ())
			{
				Swarm.showLeaderboards();
			}
		}
	}
	// Use this for initialization
	void Start ()
	{
		if (Swarm.isEnabled ()) 
		{
			Debug.Log ("Is enabled");
		}
		else 
		{
			Debug.Log ("Is not enabled");
		}
		SwarmLoginManager.addLoginListener(loginListener = delegate (int status)
		{
			if (status == 3) 
			{
				Swarm.showLeaderboards ();
			} 
			else if (status == 1)
			{
				Debug.Log("login started!");
			} 
			else if (status == 2)
			{
				Debug.Log("login canceled!");
			}
			else if (status == 4)
			{
				Debug.Log("user logged out!");
			}
		});
	}
	
	void OnDestroy()
	{
		SwarmLoginManager.removeLoginListener(loginListener);
	}
	
	void showGUI()
	{
		showGUIFlag = true;
	}
	
	void hideGUI()
	{
		showGUIFlag = false;
	}
}
