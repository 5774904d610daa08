/*
 * Runs the in-game overlay for a car level: a full-screen GUI window holding a row of dashboard
 * buttons (camera, nitro, car reset and four equipment toggles) and the pause-style dialogs for
 * resets, unpurchased equipment and the end of a level. Start reads purchases, level numbers and
 * payload ownership from SecuredPlayerPrefs and finds the scene objects the other methods use.
 * Each OnGUI pass draws the window and copies the equipment flags into CarSettings. Dialogs freeze
 * play with Time.timeScale = 0 and restore it to 1 when dismissed. TimeIsUp and LevelComplete are
 * entry points that switch the window into its end-of-game state.
 */
using UnityEngine;

[System.Serializable]
public class InGameMenu : MonoBehaviour {

    //----------------------------------------------------
    public GUISkin guiSkin;
    public bool showInGameGUI = false;
    /// <summary>
    /// Set by TimeIsUp or LevelComplete; while true the window draws the score and the end-of-level
    /// or game-over content.
    /// </summary>
    bool showEndGame = false;
    /// <summary>
    /// Set only when LevelComplete runs with levelNumber 10; it takes priority over
    /// showLevelComplete when choosing the end screen.
    /// </summary>
    bool showLevel10Complete = false;

    public CameraControl MainCamera;

    public Texture nitroButtonImage;
    /// <summary>
    /// Nitro is single use: the click handler clears this flag and nothing in this class sets it
    /// back.
    /// </summary>
    bool nitroEnabled = true;

    public Texture AWDImage, ABSImage, ESPImage, TCImage;
    public Texture AWD_off_Image, ABS_off_Image, ESP_off_Image, TC_off_Image;
    /// <summary>
    /// The player's on/off toggle; an item only affects the car when it is both active and bought.
    /// </summary>
    public bool AWDactive = false;
    public bool ABSactive = false;
    public bool ESPactive = false;
    public bool TCactive = false;
    public bool AWDbought = false;
    public bool ABSbought = false;
    public bool ESPbought = false;
    public bool TCbought = false;


    public Texture CarResetImage;
    public Texture cameraButtonImage;

    public GUIStyle ResetTextStyle;
    public GUIStyle ResetShadowTextStyle;
    public GUIStyle MesgTextStyle;
    public GUIStyle MesgShadowTextStyle;

    public GameObject theCarTray;
    public GameObject payload;
    /// <summary>
    /// Loaded in Start; any value above zero means the payload is owned, which enables it and makes
    /// a car reset put it back on the tray.
    /// </summary>
    public int hasPayload = 0;

    public bool showLevelComplete = false;
    public GameObject theJets;
    FuelScript theFuelScript;

    private GameObject main;
    private GameObject InGameGUI;
    private ScoreKeeper theScoreKeeper;
    private CarMain theCarMain;
    HUD theHUD;
    public GameObject theCar;
    CarSettings theCarSettings;
    PayloadScript thePayloadScript;

    /// <summary>
    /// Sized from the screen when the component is created, so the window covers the whole screen
    /// at that resolution.
    /// </summary>
    private Rect windowRectMainMenu = new Rect(0, 0, Screen.width, Screen.height);


    /// <summary>
    /// While true, each window pass draws the reset dialog through ResetCar until the player
    /// answers it.
    /// </summary>
    bool resetCar = false;
    public int costToResetCar;
    public int levelNumber = 1;
    public int highestLevel = 1;
    /// <summary>
    /// Captured from the car's transform in Start and used by PerformCarReset as the place to
    /// return to.
    /// </summary>
    public Vector3 checkPointPosition;
    public Vector3 checkPointEulerAngles;

    GameCenterListener theGameCenterListener;

    GameObject thePauseManager;
    PauseManager thePauseManagerScript;

	/// <summary>
	/// Raised by EquipmentButton when an unpurchased item is clicked, and cleared by the Ok button
	/// of that dialog.
	/// </summary>
	bool adviseEquipMsg = false;

    // Use this for initialization
    void Start()
    {
		SecuredPlayerPrefs.SetSecretKey("YOUR_SECRET_KEY");
        showInGameGUI = true;
        main = GameObject.Find("Main");
        // ScoreKeeper and FuelScript sit on this object, while CarMain sits on the object named
        // "Main".
        theScoreKeeper = (ScoreKeeper)GetComponent("ScoreKeeper");
        theCarMain = (CarMain)main.GetComponent("CarMain");
        theFuelScript = (FuelScript)GetComponent("FuelScript");

        thePauseManager = GameObject.Find("PauseManager");
        thePauseManagerScript = (PauseManager)thePauseManager.GetComponent("PauseManager");
        theGameCenterListener = (GameCenterListener)thePauseManager.GetComponent("GameCenterListener");

        if (theCar)
        {
            theCarSettings = (CarSettings)theCar.GetComponent("CarSettings");
            theHUD = (HUD)theCar.GetComponent("HUD");
            // The car's starting pose is the only checkpoint this class records.
            checkPointPosition = theCar.transform.position;
            checkPointEulerAngles = theCar.transform.localEulerAngles;
        }

        if (payload)
            thePayloadScript = (PayloadScript)payload.GetComponent("PayloadScript");

        hasPayload = SecuredPlayerPrefs.GetInt("hasPayload", 0);

        if (hasPayload > 0)
        { //player has purchased the payload, enable it
            if (payload)
                payload.SetActiveRecursively(true);
        }
        else
        {
            if (payload)
                payload.SetActiveRecursively(false);
        }

        // Runs after theCarSettings is assigned above, so the purchased equipment can be applied
        // to the car at once.
        ProcessEquipment();

        //Get next level
        levelNumber = SecuredPlayerPrefs.GetInt("LevelNumber", 1);

        //load the highest level value
        highestLevel = SecuredPlayerPrefs.GetInt("HighestLevel", 1);



    }


    void Update()
    {
    }

    void OnGUI()
    {
        GUI.skin = guiSkin;

        if (showInGameGUI)
            windowRectMainMenu = GUI.Window(0, windowRectMainMenu, DoMyWindowMainMenu, "");

        // Visibility of the HUD, score and fuel readouts follows showInGameGUI on every GUI pass.
        theHUD.showHUD = showInGameGUI;
        theScoreKeeper.showScore = showInGameGUI;
        theFuelScript.showFuel = showInGameGUI;
    }

    //Window for MainMenu
    void DoMyWindowMainMenu(int windowID)
    {
        // Dialogs are drawn before the dashboard, so the dashboard buttons stay clickable while a
        // dialog is shown.
        if (resetCar)
        {
            ResetCar();
        }
		if (adviseEquipMsg)
		{//player hasn't purchased the equipment
			AdviseEquipmentNotAvailable();
		}

        ShowDashboard();

        if (showEndGame)
        { //display the game over dialogue
            GUI.Label(new Rect(2, Screen.height - 100 + 2, Screen.width, 40), "You Scored " + theScoreKeeper.score + " Points!", MesgShadowTextStyle);
            GUI.Label(new Rect(0, Screen.height - 100, Screen.width, 40), "You Scored " + theScoreKeeper.score + " Points!", MesgTextStyle);

            // Chooses the end screen: the all-levels message if level 10 was completed, a Replay
            // button for any other completed level, otherwise "Game Over" when time ran out.
            if (showLevel10Complete)
            {
                GUI.Label(new Rect(2, Screen.height / 4 + 60 + 2, Screen.width, 120), "Congratulations!\nYou have completed all the levels!", MesgShadowTextStyle);
                GUI.Label(new Rect(0, Screen.height / 4 + 60, Screen.width, 120), "Congratulations!\nYou have completed all the levels!", MesgTextStyle);

                if (GUI.Button(new Rect(Screen.width / 2 - 70, Screen.height / 4 + 200, 140, 90), "Done"))
                {
                    Time.timeScale = 1; //the frozen time would carry into the loaded scene
                    Application.LoadLevel("Main");
                    showEndGame = false;
                }
            }
            else if (showLevelComplete)
            {
                if (GUI.Button(new Rect(Screen.width / 2 - 70, Screen.height / 4 + 120, 140, 90), "Replay"))
                {
                    Time.timeScale = 1;
                    // Reloads the current level's scene by name; for example, levelNumber 3 loads
                    // "Track3Scene".
                    Application.LoadLevel("Track" + levelNumber + "Scene");
                    showEndGame = false;
                }
            }
            else
            {
                GUI.Label(new Rect(2, Screen.height - 60 + 2, Screen.width, 40), "Game Over", MesgShadowTextStyle);
                GUI.Label(new Rect(0, Screen.height - 60, Screen.width, 40), "Game Over", MesgTextStyle);
            }
        }
    }

    void ShowDashboard()
    {
        // Buttons are square, a seventh of the screen height, and sit in a row along the bottom.
        // At 1024x768, buttonSize is (int)109.7 = 109, the row's top is 768 - 163.5 = 604.5, and
        // slot k starts at (1.4 + 0.8k) * 1024 / 8, so slot 0 is at x 179.2 and slot 6 at x 793.6.
        int buttonSize = (int)(Screen.height / 7.0f);
        float keyToCenter = 1.4f;
        float increment = 0.8f;

        if (GUI.Button(new Rect((keyToCenter + 1 * increment) * Screen.width / 8, Screen.height - buttonSize * 1.5f, buttonSize, buttonSize), cameraButtonImage, "trans_button"))
        {
            MainCamera.Next();
        }

        if (nitroEnabled)
        {
            if (GUI.Button(new Rect((keyToCenter + 5 * increment) * Screen.width / 8, Screen.height - buttonSize * 1.5f, buttonSize, buttonSize), nitroButtonImage, "trans_button"))
            {
                // VelocityChange adds 20 units of forward speed at once, whatever the car's mass.
                theCar.rigidbody.AddRelativeForce(new Vector3(0, 0, 20), ForceMode.VelocityChange);
                theJets.SetActiveRecursively(true);
                // The jets are visible for one second of scaled game time.
                Invoke("DeactivateJets", 1);
                nitroEnabled = false;
            }
        }

        if (GUI.Button(new Rect((keyToCenter + 0 * increment) * Screen.width / 8, Screen.height - buttonSize * 1.5f, buttonSize, buttonSize), CarResetImage, "trans_button"))
        {
            // The dialog itself is drawn on later window passes by ResetCar.
            resetCar = true;
        }

        // The equipment buttons fill the free slots of the row.
        AWDactive = EquipmentButton(new Rect((keyToCenter + 2 * increment) * Screen.width / 8, Screen.height - buttonSize * 1.5f, buttonSize, buttonSize), AWDactive, AWDbought, AWDImage, AWD_off_Image);
        ABSactive = EquipmentButton(new Rect((keyToCenter + 3 * increment) * Screen.width / 8, Screen.height - buttonSize * 1.5f, buttonSize, buttonSize), ABSactive, ABSbought, ABSImage, ABS_off_Image);
        ESPactive = EquipmentButton(new Rect((keyToCenter + 4 * increment) * Screen.width / 8, Screen.height - buttonSize * 1.5f, buttonSize, buttonSize), ESPactive, ESPbought, ESPImage, ESP_off_Image);
        TCactive = EquipmentButton(new Rect((keyToCenter + 6 * increment) * Screen.width / 8, Screen.height - buttonSize * 1.5f, buttonSize, buttonSize), TCactive, TCbought, TCImage, TC_off_Image);

        // The car's settings are rewritten on every GUI pass, so a toggle takes effect in the same
        // frame; AWD selects tractionAxle 2 and anything else selects 1.
        if (theCarSettings)
        {
            theCarSettings.tractionAxle = (AWDactive && AWDbought) ? 2 : 1;
            theCarSettings.abs = ABSactive && ABSbought;
            theCarSettings.esp = ESPactive && ESPbought;
            theCarSettings.tc = TCactive && TCbought;
        }
    }

    /// <summary>
    /// Draws an equipment button, on while active and bought. A click flips a bought item, and
    /// advises buying one that is not. Returns the new active flag.
    /// </summary>
    bool EquipmentButton(Rect position, bool active, bool bought, Texture onImage, Texture offImage)
    {
        // The image shows "on" only when the item is both active and bought. With no click, the
        // flag is returned unchanged.
        if (!GUI.Button(position, (active && bought) ? onImage : offImage, "trans_button"))
            return active;
        if (!bought)
        {
            // Clicking an unpurchased item leaves its active flag as it was and opens the advice
            // dialog instead; for example, active true and bought false stays true, and the off
            // image keeps being drawn.
            adviseEquipMsg = true;
            return active;
        }
        return !active;
    }

    void DeactivateJets()
    {
        theJets.SetActiveRecursively(false);
    }
	
	void AdviseEquipmentNotAvailable()
	{
		// Play is paused for as long as the dialog is drawn; the Ok button restores normal speed.
		Time.timeScale = 0;
		
		GUI.Label(new Rect(2, Screen.height / 4 + 2, Screen.width, 100), "You need to purchase this equipment\nbefore you can activate it.", MesgShadowTextStyle);
		GUI.Label(new Rect(0, Screen.height / 4, Screen.width, 100), "You need to purchase this equipment\nbefore you can activate it.", MesgTextStyle);
		
		
		if (GUI.Button(new Rect(Screen.width / 2 - 70, Screen.height / 4 + 100, 140, 90), "Ok"))
		{
			adviseEquipMsg = false;
			Time.timeScale = 1;
		}
	}

    void ResetCar()
    {
        Time.timeScale = 0;

        //See if the player has any resets available
        int carResets = SecuredPlayerPrefs.GetInt("Car Resets", 0);
        if (carResets > 0)
        {
            GUI.Label(new Rect(2, Screen.height / 4 + 20 + 2, Screen.width, 80), "Reset Car?", MesgShadowTextStyle);
            GUI.Label(new Rect(0, Screen.height / 4 + 20, Screen.width, 80), "Reset Car?", MesgTextStyle);

            if (GUI.Button(new Rect(Screen.width / 2 - 150, Screen.height / 4 + 80, 140, 90), "Yes"))
            {
                carResets--;
                SecuredPlayerPrefs.SetInt("Car Resets", carResets);
                resetCar = false;
                // Time is restored before PerformCarReset so that the delayed Invoke it schedules
                // can run.
                Time.timeScale = 1;
                PerformCarReset();
            }

            if (GUI.Button(new Rect(Screen.width / 2 + 10, Screen.height / 4 + 80, 140, 90), "No"))
            {
                resetCar = false;
                Time.timeScale = 1;
            }
        }
        else
        {
            GUI.Label(new Rect(2, Screen.height / 4 + 2, Screen.width, 160), "You don't have any car resets.\nYou can obtain more at the shop\nor exchange coins.", MesgShadowTextStyle);
            GUI.Label(new Rect(0, Screen.height / 4, Screen.width, 160), "You don't have any car resets.\nYou can obtain more at the shop\nor exchange coins.", MesgTextStyle);



            if (GUI.Button(new Rect(Screen.width / 2 - 70, Screen.height / 4 + 160, 140, 90), "Ok"))
            {
                resetCar = false;
                Time.timeScale = 1;
            }
        }

    }

    void PerformCarReset()
    {
        // The payload is hidden during the reset and shown again by PutPayloadOnTray.
        payload.active = false;

        theCar.transform.position = checkPointPosition;
        theCar.transform.localEulerAngles = checkPointEulerAngles;

        //start by leveling the car
        Vector3 temp1 = theCar.transform.localEulerAngles;
        // Clearing the z angle rolls the car level while it keeps its checkpoint heading.
        temp1.z = 0;
        theCar.transform.localEulerAngles = temp1;

        // Zeroing both velocities keeps the car from carrying momentum into its new position.
        theCar.transform.rigidbody.velocity = Vector3.zero;
        theCar.transform.rigidbody.angularVelocity = Vector3.zero;

        //place car on the ground if in the air
        Vector3 temp2 = theCar.transform.position;
        // The car is placed one unit above the terrain height sampled at its x and z position.
        float groundheight = Terrain.activeTerrain.SampleHeight(theCar.transform.position) + 1;
        temp2.y = groundheight;
        theCar.transform.position = temp2;

        if (hasPayload > 0)
        {
            thePayloadScript.showReloadMenu = false;
            thePayloadScript.droppedPayload = false;
            // The payload is put back on the tray after 2 seconds of scaled time.
            Invoke("PutPayloadOnTray", 2);
        }
    }

    void PutPayloadOnTray()
    {
        payload.transform.rigidbody.velocity = Vector3.zero;
        payload.transform.rigidbody.angularVelocity = Vector3.zero;

        payload.transform.position = theCarTray.transform.position;
        Vector3 temp = payload.transform.position;
        // The payload is lifted half a unit above the tray's position.
        temp.y = payload.transform.position.y + .5f;
        payload.transform.position = temp;
        payload.active = true;

        // The car is re-enabled here, after the payload is back in place.
        theCarMain.EnableCar();
    }


    /// <summary>
    /// Load which equipment the player has bought and apply it to the car.
    /// </summary>
    void ProcessEquipment()
    {
        // A missing key is written as 0, so later reads find it; any stored value other than 1
        // counts as not bought.
        if (SecuredPlayerPrefs.HasKey("AWD"))
            AWDbought = (SecuredPlayerPrefs.GetInt("AWD", 0) == 1);
        else
        {
            AWDbought = false;
            SecuredPlayerPrefs.SetInt("AWD", 0);
        }

        if (SecuredPlayerPrefs.HasKey("ABS"))
            ABSbought = (SecuredPlayerPrefs.GetInt("ABS", 0) == 1);
        else
        {
            ABSbought = false;
            SecuredPlayerPrefs.SetInt("ABS", 0);
        }

        if (SecuredPlayerPrefs.HasKey("ESP"))
            ESPbought = (SecuredPlayerPrefs.GetInt("ESP", 0) == 1);
        else
        {
            ESPbought = false;
            SecuredPlayerPrefs.SetInt("ESP", 0);
        }

        if (SecuredPlayerPrefs.HasKey("TC"))
            TCbought = (SecuredPlayerPrefs.GetInt("TC", 0) == 1);
        else
        {
            TCbought = false;
            SecuredPlayerPrefs.SetInt("TC", 0);
        }

        if (theCarSettings)
        {
            // This applies the purchases directly, since every item is switched to active just
            // below.
            if (AWDbought)
                theCarSettings.tractionAxle = 2;
            else
                theCarSettings.tractionAxle = 1;

            theCarSettings.abs = ABSbought;
            theCarSettings.esp = ESPbought;
            theCarSettings.tc = TCbought;
        }

        // Every item starts switched on, so each bought item is in effect from the start; unbought
        // items still have no effect because ShowDashboard requires both flags.
        AWDactive = true;
        ABSactive = true;
        ESPactive = true;
        TCactive = true;
    }


    /// <summary>
    /// Time is up for game.
    /// </summary>
    public void TimeIsUp()
    {
        // The car is disabled as well, so scripts that move it stop even apart from the frozen
        // time.
        Time.timeScale = 0; //freeze the game
        showEndGame = true;
        // The high score is worked out at once, here and in LevelComplete.
        theCarMain.DisableCar(); //stop all scripts that manipulate the car

        GameObject InGameGUI = GameObject.Find("InGameGUI");
        // HiScores is looked up on the "InGameGUI" object at call time and is not cached.
        HiScores theHiScores = (HiScores)InGameGUI.GetComponent("HiScores");
        theHiScores.determineHighscore();

    }


    /// <summary>
    /// Level Complete
    /// </summary>
    public void LevelComplete()
    {
        //freeze the game
        Time.timeScale = 0;

        showEndGame = true;

        // The high score is worked out before the level-complete flags are set.
        PostScore();

        showLevelComplete = true;
        // Level 10 is the last level.
        if (levelNumber == 10)
            showLevel10Complete = true;
    }


    /// <summary>
    /// Determines the high score.
    /// </summary>
    public void PostScore()
    {
        GameObject InGameGUI = GameObject.Find("InGameGUI");
        HiScores theHiScores = (HiScores)InGameGUI.GetComponent("HiScores");
        theHiScores.determineHighscore();
    }
}
