// The engine's part for the game's scripts: builds the scenes in code, with the Inspector's values,
// runs frames and feeds the player's input, one command a line on standard input.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// scene: Name given to the latest Build, set even when no scene has that name. Tests read it to
/// see which scene a button loaded.
/// </summary>
public static class Program
{
	public static string scene;

	public static void Main(string[] args)
	{
		// Engine.Frame hands a scene requested with Application.LoadLevel to this delegate after
		// clearing the old scene, so level changes rebuild through Build.
		Engine.loadScene = Build;
		Build(args.Length > 0 ? args[0] : "Main");
		string line;
		while ((line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Do(string line)
	{
		// Empty entries are dropped, so repeated spaces don't make empty words, e.g. "rate
		// remind" gives w = [rate, remind] and rest "remind".
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", w.Skip(1));
		try
		{
			switch (w.FirstOrDefault())
			{
				case "frames": Engine.Frame(int.Parse(w[1])); break;
				case "click": Click(rest); break;
				case "touch":
					// The phase is parsed ignoring case, and the optional third word is the
					// vertical drag: "touch moved 30" gives Moved with deltaPosition (0, 30). The
					// touch lasts one frame, since Frame empties Input.touches afterwards.
					Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(w[1], true), deltaPosition = new Vector2(0, w.Length > 2 ? float.Parse(w[2]) : 0) } };
					Engine.Frame();
					break;
				case "send": Find(w[1]).SendMessage(w[2]); break;
				case "collide":
					// The collision's only contact holds the second object's Collider, which is
					// null when that object has none.
					Find(w[1]).SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { otherCollider = Find(w[2]).GetComponent<Collider>() } } });
					break;
				case "trigger": Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>()); break;
				case "rate": if (!RateMe.answer(rest)) Console.WriteLine("No rate dialog open for: " + rest); break;
				case "swarm": if (!Swarm.answer(rest)) Console.WriteLine("No Swarm login to answer with: " + rest); break;
				case "print":
					foreach (var d in Engine.drawn)
						Console.WriteLine(d.kind + " \"" + d.text?.Replace("\n", "\\n") + "\" " + d.rect);
					break;
				case null: break;
				default: Console.WriteLine("Unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			// Only these three kinds are printed before the loop goes on: a missing word (index),
			// a bad number (format), or an unknown object, button or touch phase (argument). Any
			// other exception ends Main.
			Console.WriteLine(e.Message);
		}
	}

	// Clicks the middle of the button with that caption (or texture name) on the last frame, then runs
	// that frame and one more that draws what the click did.
	public static void Click(string caption)
	{
		// With no match, FirstOrDefault gives the default tuple, whose text is null. With several
		// matches, the first one drawn wins.
		var button = Engine.drawn.FirstOrDefault(d => d.kind == "button" && d.text == caption);
		if (button.text == null)
			throw new ArgumentException("No button on screen: " + caption);
		// Middle of the rect, e.g. the menu's Info button at (410, 275, 140, 90) gives (480, 320).
		Engine.click = new Vector2(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
		// The first frame's OnGUI uses the click, and Frame drops it if no button took it. The
		// second frame draws the result.
		Engine.Frame(2);
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No object: " + name);

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		g.transform.parent = parent;
		return g;
	}

	// Adds a script with its Inspector values: each texture a blank placeholder named after its field.
	static T Add<T>(GameObject g) where T : Component, new()
	{
		T script = g.AddComponent<T>();
		// Each public field of type Texture gets a texture named after the field, so an image
		// button's caption in the drawn list is that field name, e.g. swarmImage.
		foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Texture)))
			f.SetValue(script, new Texture(f.Name));
		return script;
	}

	public static void Build(string name)
	{
		scene = name;
		Console.WriteLine("-- scene " + name);
		if (name == "Main")
		{
			GameObject main = Obj("Main");
			Add<MainScript>(main);
			Add<InfoScript>(main);
			Add<SwarmLogin>(Obj("SwarmLogin"));
			Add<RateMeScript>(Obj("RateMe"));
			for (int n = 1; n <= 10; n++)
			{
				// Each tile, Tile1 to Tile10, is the child of an object named only by its number.
				GameObject tile = Obj("Tile" + n, parent: Obj(n.ToString()).transform);
				// TextMesh goes first, so it already exists when LevelTileScript's Awake runs
				// inside AddComponent.
				Add<TextMesh>(tile);
				Add<LevelTileScript>(tile);
			}
			GameObject tc = Obj("TCTile");
			Add<TextMesh>(tc);
			Add<TCTileScript>(tc);
		}
		else if (name == "Loading")
		{
			// level is set after Awake has run, but before Start, which the first frame runs.
			Add<LoadingScript>(Obj("Loading")).level = 1;
			Add<test1>(Obj("test1"));
		}
		else if (name.StartsWith("Track") && name.EndsWith("Scene"))
		{
			GameObject terrain = Obj("Terrain");
			terrain.tag = "terrain";
			Add<Terrain>(terrain);
			Add<Collider>(terrain);

			GameObject car = Obj("Car", 10, 3, 20);
			Add<Rigidbody>(car);
			Add<Collider>(car);
			GameObject driverFront = Obj("DriverFront", 10, 4, 21, car.transform);
			driverFront.transform.localEulerAngles = new Vector3(10, 0, 0);
			Add<CamFreeView>(driverFront);
			Add<CarCameras>(car).DriverFront = driverFront.transform;
			Add<CarSettings>(car);
			Add<HUD>(car);
			Add<CarScoreCalc>(car);
			GameObject tray = Obj("CarTray", 10, 4, 19, car.transform);
			GameObject jets = Obj("Jets", 10, 3, 18, car.transform);
			// Inactive, so GameObject.Find misses it and its scripts get no calls.
			jets.active = false;

			GameObject payload = Obj("Payload", 10, 4.5f, 19);
			Add<Rigidbody>(payload);
			Add<Collider>(payload);
			PayloadScript payloadScript = Add<PayloadScript>(payload);
			payloadScript.theCarTray = tray;
			payloadScript.theCar = car;

			GameObject gate = Obj("JumpGate", 10, 0, 120);
			Add<Collider>(gate);
			Add<StartOfJump>(gate).car = car;
			for (int n = 1; n <= 3; n++)
				Add<PalmTreeScript>(Obj("PalmTree" + n, 25 * n, 7, 40));

			Add<CarMain>(Obj("Main")).car = car;
			GameObject pauseManager = Obj("PauseManager");
			Add<PauseManager>(pauseManager);
			Add<GameCenterListener>(pauseManager);

			GameObject inGameGUI = Obj("InGameGUI");
			InGameMenu menu = Add<InGameMenu>(inGameGUI);
			menu.MainCamera = Add<CameraControl>(Obj("Main Camera"));
			menu.theCarTray = tray;
			menu.payload = payload;
			menu.theJets = jets;
			menu.theCar = car;
			Add<ScoreKeeper>(inGameGUI);
			Add<FuelScript>(inGameGUI).fuel = 100;
			Add<HiScores>(inGameGUI);
			Add<LevelBanner>(inGameGUI);
			// One board per level, 1001 to 1010; level 2 posts to 1002.
			Add<SwarmPostScore>(inGameGUI).swarmLeaderboardID = Enumerable.Range(1001, 10).ToArray();
		}
		else
			Console.WriteLine("No scene named " + name);
	}
}
