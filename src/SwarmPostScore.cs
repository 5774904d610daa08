/*
 * Asks once whether to log in to Swarm, posts the saved score to the leaderboard for the saved
 * level, and opens that level's leaderboard after login. Level and score come from
 * SecuredPlayerPrefs, whose secret key Start sets before registering the listener that reads them;
 * OnDestroy removes that listener.
 */
using UnityEngine;

public class SwarmPostScore : MonoBehaviour 
{
	/// <summary>
	/// Holds one ID per level, indexed by level number minus one, so level 1 uses element 0.
	/// </summary>
	public int[] swarmLeaderboardID;
	public GUIStyle MesgTextStyle;
	public GUIStyle MesgShadowTextStyle;
	public GUISkin guiSkin;
	private int applicationId = 0;
	private string applicationKey = "YOUR_SWARM_APP_KEY";
	private bool showLoginPrompt = true;
	private System.Action<int> loginListener;
	
	void Start ()
	{
		SecuredPlayerPrefs.SetSecretKey("YOUR_SECRET_KEY");

		SwarmLoginManager.addLoginListener(loginListener = delegate (int status)
		{
			if (status == 3) 
			{
				int levelNumber = SecuredPlayerPrefs.GetInt("LevelNumber", 1);
				SwarmLeaderboard.showLeaderboard(swarmLeaderboardID[levelNumber-1]);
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
		// The prompt is shown only if the player is not logged in when this component starts.
		if (Swarm.isLoggedIn()) {
			showLoginPrompt = false;	
		} else {
			showLoginPrompt = true;
		}
	}
	void OnDestroy()
	{
		SwarmLoginManager.removeLoginListener(loginListener);
	}
	
	void PostScore()
	{
		if (Swarm.isInitialized () && Swarm.isLoggedIn ()) 
		{
			int levelNumber = SecuredPlayerPrefs.GetInt("LevelNumber", 1);	
			int currentScore = SecuredPlayerPrefs.GetInt("score", 1);
			SwarmLeaderboard.submitScoreAndShowLeaderboard(swarmLeaderboardID[levelNumber-1], currentScore);
			// The score is reset to 0 and saved after submitting, so a second call with no new
			// score posts 0.
			SecuredPlayerPrefs.SetInt("score", 0);
			SecuredPlayerPrefs.Save();
		}
	}
	
	void OnGUI()
	{
		GUI.skin = guiSkin;
		if (showLoginPrompt) 
		{
			GUI.Label(new Rect(2, Screen.height/2 + 20 + 2, Screen.width, 80), "Login to access leaderboards?", MesgShadowTextStyle);
			GUI.Label(new Rect(0, Screen.height/2 + 20, Screen.width, 80), "Login to access leaderboards?", MesgTextStyle);
			if (GUI.Button(new Rect(Screen.width/2 - 150, Screen.height/2 + 90, 140, 90), "Yes"))
			{
				if (!Swarm.isInitialized ()) 
				{
					Swarm.init (applicationId, applicationKey);
				}
				if (Swarm.isInitialized ())
				{
					if (!Swarm.isLoggedIn ()) 
					{
						Swarm.showLogin ();
					}
				}
				showLoginPrompt = false;
			}
			if (GUI.Button(new Rect(Screen.width/2 + 10, Screen.height/2 + 90, 140, 90), "No"))
			{
				showLoginPrompt = false;
			}
		}
	}
}
