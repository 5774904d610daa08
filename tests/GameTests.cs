/*
 * Each test resets the engine, the plug-in classes and the stored values through Play, builds one
 * of the example's scenes and drives it with Program's commands and clicks. It then checks what
 * was drawn, printed, stored or set on components. Tests run one at a time because they share
 * static state: the object list, the drawn list, the click, the time, and the prefs file. Output
 * captures standard output around an action, so dialog text and log lines can be asserted. Frame
 * counts turn into seconds at 0.02 s a frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through the game's own scripts, as a new player.
public class GameTests
{
	/// <summary>
	/// On platforms where the local application data folder follows XDG_DATA_HOME, the prefs file
	/// goes to a temporary folder.
	/// </summary>
	static GameTests() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "game-tests"));

	// Builds a scene for a new player, with what the test stores first, and runs its first frame.
	static void Play(string scene, params (string key, int value)[] stored)
	{
		// Clear runs before DeleteAll, so anything the old scene's OnDestroy stores is wiped too.
		Engine.Clear();
		// Set here too, since tests never run Main; without it, LoadLevel would have no scene
		// builder.
		Engine.loadScene = Program.Build;
		SecuredPlayerPrefs.DeleteAll();
		Swarm.Reset();
		RateMe.Reset();
		// A script in an earlier test can leave the time scale changed.
		Time.timeScale = 1;
		// Set before the values are stored, because each value's check is made from this key.
		SecuredPlayerPrefs.SetSecretKey("YOUR_SECRET_KEY");
		foreach (var (key, value) in stored)
			SecuredPlayerPrefs.SetInt(key, value);
		Program.Build(scene);
		// This first frame runs Start and OnGUI, so the drawn list already holds the buttons that
		// Click looks for.
		Engine.Frame();
	}

	static string Output(Action play)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		// finally puts the console back even when the action throws.
		try { play(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static bool Shown(string text) => Engine.drawn.Any(d => d.text == text);
	static Rect Where(string text) => Engine.drawn.Last(d => d.text == text).rect;
	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// -1 tells a missing value, or one whose check fails, apart from a stored 0.
	/// </summary>
	static int Stored(string key) => SecuredPlayerPrefs.GetInt(key, -1);

	[Fact]
	public void RateMeButtonOpensTheDialogAndEachAnswerIsLoggedOnce()
	{
		// Each answer gets a fresh Play, because after "rate" or "cancel" the dialog is never
		// asked again.
		foreach (var (answer, logged) in new[] { ("rate", "Rate button clicked"), ("remind", "RemindMe button clicked"), ("cancel", "Cancel button clicked") })
		{
			Play("Main");
			string log = Output(() => { Program.Click("Ask the user to rate"); Program.Do("rate " + answer); });
			Assert.Contains("[com.example.app] Rate this app! If you enjoy it, rate it! [Rate] [Remind Me Later] [Don't ask again]", log);
			Assert.Single(log.Split('\n'), line => line.Contains(logged));
		}
	}

	[Fact]
	public void SwarmLoginButtonLogsInAndOpensTheLeaderboards()
	{
		Play("Main");
		string log = Output(() => { Program.Click("swarmImage"); Program.Do("swarm login"); });
		Assert.True(Swarm.isInitialized());
		Assert.Contains("login started!", log);
		Assert.Contains("Leaderboards:", log);
		Program.Do("send SwarmLogin hideGUI");
		Engine.Frame();
		Assert.False(Shown("swarmImage"));
		Program.Do("send SwarmLogin showGUI");
		Engine.Frame();
		Assert.True(Shown("swarmImage"));
	}

	[Fact]
	public void SwarmPostScoreLogsInAndPostsTheStoredScoreToTheLevelsBoard()
	{
		Play("Track1Scene", ("LevelNumber", 2));
		// The Yes button is the one that starts the login; the login is answered by the swarm
		// command that follows.
		Assert.Contains("login started!", Output(() => Program.Click("Yes")));
		Assert.True(Swarm.isInitialized());
		Assert.False(Shown("Login to access leaderboards?"));
		Program.Do("swarm login");
		Get<ScoreKeeper>("InGameGUI").score = 42;
		// Level 2 posts to board 1002.
		Assert.Contains("Leaderboard 1002: 42", Output(() => Program.Do("send InGameGUI PostScore")));
		Assert.Equal(0, Stored("score"));
	}

	[Fact]
	public void CarCamerasSwitchesOffTheFreeViewAndKeepsTheDriverAngles()
	{
		Play("Track1Scene");
		Assert.False(Get<CamFreeView>("DriverFront").enabled);
		// The angles Build gave DriverFront.
		Assert.Equal(new Vector3(10, 0, 0), Get<CarCameras>("Car").getDriverViewAngles());
	}

	[Fact]
	public void DashboardSwitchesTheCameraAndFiresNitroOnce()
	{
		Play("Track1Scene");
		// One Next from view 0 goes to (0 + 1) % 3 = 1.
		Assert.Contains("Camera view 1", Output(() => Program.Click("cameraButtonImage")));
		Program.Click("nitroButtonImage");
		// The car has no rotation, so the relative force of 20 is added to velocity unchanged.
		Assert.Equal(new Vector3(0, 0, 20), Get<Rigidbody>("Car").velocity);
		Assert.False(Shown("nitroButtonImage"));
		GameObject jets = Get<InGameMenu>("InGameGUI").theJets;
		// 45 frames is 0.9 s, after which the jets are on; 10 more frames, 1.1 s in all, and they
		// are off.
		Engine.Frame(45);
		Assert.True(jets.active);
		Engine.Frame(10);
		Assert.False(jets.active);
	}

	[Fact]
	public void NewPlayerHasNoEquipmentOrPayloadAndIsAdvisedToBuy()
	{
		Play("Track1Scene");
		foreach (string item in new[] { "AWD", "ABS", "ESP", "TC" })
			Assert.True(SecuredPlayerPrefs.HasKey(item) && Stored(item) == 0);
		CarSettings settings = Get<CarSettings>("Car");
		Assert.Equal((1, false, false, false), (settings.tractionAxle, settings.abs, settings.esp, settings.tc));
		Assert.False(Get<InGameMenu>("InGameGUI").payload.active);
		Program.Click("AWD_off_Image");
		Assert.True(Shown("You need to purchase this equipment\nbefore you can activate it."));
		Assert.Equal(1, settings.tractionAxle);

		Play("Track1Scene", ("AWD", 1));
		settings = Get<CarSettings>("Car");
		Assert.Equal(2, settings.tractionAxle);
		Program.Click("AWDImage");
		Assert.Equal(1, settings.tractionAxle);
		Assert.True(Shown("AWD_off_Image"));
	}

	[Fact]
	public void CarResetNeedsAResetAndPutsTheCarBackAtTheCheckpoint()
	{
		Play("Track1Scene");
		Program.Click("CarResetImage");
		Assert.True(Shown("You don't have any car resets.\nYou can obtain more at the shop\nor exchange coins."));

		// Hitting the terrain with the payload, then 60 frames (1.2 s), passes the 0.9 to 1.1 s
		// delay seen in PayloadOnTheTerrainStopsTheCarOnce.
		Play("Track1Scene", ("Car Resets", 2), ("hasPayload", 1));
		InGameMenu menu = Get<InGameMenu>("InGameGUI");
		Transform car = menu.theCar.transform;
		Program.Do("collide Payload Terrain");
		Engine.Frame(60);
		menu.checkPointPosition = new Vector3(50, 9, 80);
		menu.checkPointEulerAngles = new Vector3(5, 30, 40);
		car.rigidbody.velocity = new Vector3(1, 2, 3);
		Program.Click("CarResetImage");
		Program.Click("Yes");
		Assert.Equal(1, Stored("Car Resets"));
		// The reset takes the checkpoint's x and z and its first two angles, zeroes the roll, and
		// stops the car.
		Assert.Equal((new Vector3(50, 1, 80), new Vector3(5, 30, 0), Vector3.zero), (car.position, car.localEulerAngles, car.rigidbody.velocity));
		Assert.False(menu.payload.active || car.GetComponent<HUD>().enabled);
		// 105 frames is 2.1 s, by which time the payload and the HUD are back.
		Engine.Frame(105);
		Assert.True(menu.payload.active && car.GetComponent<HUD>().enabled);
		Assert.Equal(menu.theCarTray.transform.position.y + 0.5f, menu.payload.transform.position.y);
	}

	[Fact]
	public void LevelEndShowsTheResultAndStoresTheScore()
	{
		Play("Track1Scene");
		Get<ScoreKeeper>("InGameGUI").score = 70;
		Program.Do("send InGameGUI TimeIsUp");
		// The message only changes state; this frame is what draws the result.
		Engine.Frame();
		Assert.True(Shown("Game Over") && Shown("You Scored 70 Points!"));
		Assert.Equal(70, Stored("HighScore1"));

		// 50 is below the stored best of 90, so only "score" changes. With no LevelNumber stored,
		// the level defaults to 1, hence HighScore1.
		Play("Track1Scene", ("HighScore1", 90));
		Get<ScoreKeeper>("InGameGUI").score = 50;
		Program.Do("send InGameGUI LevelComplete");
		Engine.Frame();
		Assert.Equal((50, 90), (Stored("score"), Stored("HighScore1")));
		Program.Click("Replay");
		// Click's first frame sets the pending scene and rebuilds it; its second frame runs in the
		// new scene.
		Assert.Equal(("Track1Scene", 1f), (Program.scene, Time.timeScale));

		Play("Track10Scene", ("LevelNumber", 10));
		Program.Do("send InGameGUI LevelComplete");
		Engine.Frame();
		Assert.True(Shown("Congratulations!\nYou have completed all the levels!"));
		Program.Click("Done");
		Assert.Equal(("Main", 1f), (Program.scene, Time.timeScale));
	}

	[Fact]
	public void CreditsOpenScrollWithTheDragAndCloseWithOk()
	{
		Play("Main");
		Program.Click("Info");
		float top = Where("Ok").y;
		Program.Do("touch began");
		Program.Do("touch moved 30");
		// A drag of 30 moves the credits, and Ok with them, up by 30.
		Assert.Equal(top - 30, Where("Ok").y);
		Program.Do("touch ended");
		float released = Where("Ok").y;
		// After release the credits keep moving up for a while.
		Engine.Frame(20);
		Assert.True(Where("Ok").y < released);
		Program.Click("Ok");
		Assert.True(Shown("Info") && !Shown("Ok"));
	}

	[Fact]
	public void LevelBannerSlidesInHoldsAndSlidesOut()
	{
		Play("Track1Scene", ("LevelNumber", 3));
		Assert.True(Where("LEVEL 3").x > 0);
		// 60 frames (1.2 s) brings the banner to x 0. It is still there 130 frames later (3.8 s in
		// all), and gone after 60 more (5 s).
		Engine.Frame(60);
		Assert.Equal(0, Where("LEVEL 3").x);
		Engine.Frame(130);
		Assert.Equal(0, Where("LEVEL 3").x);
		Engine.Frame(60);
		Assert.False(Shown("LEVEL 3"));
	}

	[Fact]
	public void LevelTilesAboveTheHighestLevelAreLocked()
	{
		Play("Main", ("HighestLevel", 3));
		// Levels up to the highest one reached show no text; the ones above it read LOCKED.
		Assert.Equal("", Get<TextMesh>("Tile3").text);
		Assert.Equal("LOCKED", Get<TextMesh>("Tile4").text);
	}

	[Fact]
	public void ContinueLoadsTheLevelOrTheMenu()
	{
		Play("Loading");
		Program.Click("Continue");
		Assert.Equal("Track1Scene", Program.scene);
		Play("Loading");
		// Set after the first frame, before the click reads it.
		Get<LoadingScript>("Loading").mainLoader = true;
		Program.Click("Continue");
		Assert.Equal("Main", Program.scene);
	}

	[Fact]
	public void PalmTreesStandHalfAUnitAboveTheTerrain()
	{
		Play("Track1Scene");
		// Built at height 7, the first tree ends at the flat terrain's height 0 plus 0.5.
		Assert.Equal(new Vector3(25, 0.5f, 40), GameObject.Find("PalmTree1").transform.position);
	}

	[Fact]
	public void PayloadOnTheTerrainStopsTheCarOnce()
	{
		Play("Track1Scene", ("hasPayload", 1));
		HUD hud = Get<HUD>("Car");
		PayloadScript payload = Get<PayloadScript>("Payload");
		// Hitting the jump gate rather than the terrain doesn't stop the car.
		Program.Do("collide Payload JumpGate");
		Engine.Frame(60);
		Assert.True(hud.enabled);
		Program.Do("collide Payload Terrain");
		// The stop comes between 45 frames (0.9 s) and 55 frames (1.1 s) after the payload hits
		// the terrain.
		Engine.Frame(45);
		Assert.True(hud.enabled);
		Engine.Frame(10);
		Assert.False(hud.enabled);
		Assert.True(Shown("You dropped your payload!\nReset car to continue."));
		payload.showReloadMenu = false;
		// A second hit on the terrain doesn't bring the reload menu back.
		Program.Do("collide Payload Terrain");
		Engine.Frame(60);
		Assert.False(payload.showReloadMenu);
	}

	[Fact]
	public void JumpGateEnablesJumpScoringOnce()
	{
		Play("Track1Scene");
		CarScoreCalc score = Get<CarScoreCalc>("Car");
		Assert.Equal("Starting jump...", Output(() => Program.Do("trigger JumpGate Car")).Trim());
		Assert.True(score.jumpEnabled);
		// Clearing the flag shows the second trigger neither prints nor sets it again.
		score.jumpEnabled = false;
		Assert.Equal("", Output(() => Program.Do("trigger JumpGate Car")));
		Assert.False(score.jumpEnabled);
	}

	[Fact]
	public void TCTileShowsPurchasedOnlyWhenBought()
	{
		Play("Main");
		// A new player has not bought TC, so the tile stays blank.
		Assert.Equal("", Get<TextMesh>("TCTile").text);
		Play("Main", ("TC", 1));
		Assert.Equal("Purchased", Get<TextMesh>("TCTile").text);
	}

	[Fact]
	public void Test1DrawsItsButton()
	{
		Play("Loading");
		Assert.True(Shown("Click me"));
	}
}
