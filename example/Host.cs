// The host: does the engine's part for the game. It builds each scene with blank, named placeholder art, runs
// frames through the stand-in engine and turns typed commands (one a line on standard input) into touches,
// button presses and trigger and collision messages.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	/// <summary>
	/// Runs the game on the console. Start writes to standard output, and each input line is then
	/// one command, until input ends or a command reports that the game has quit.
	/// </summary>
	static void Main () {
		Start (Console.Out);
		string line;
		while ((line = Console.ReadLine ()) != null && Command (line)) {
		}
	}

	// A new game: boots with Containers, then startScene.
	public static void Start (TextWriter output) {
		// NewGame clears the scene, the saved prefs, the quit flag and any pending load, so each
		// call begins a fresh game; every test relies on this.
		Engine.NewGame (output);
		// The order matters because Application.loadedLevel and LoadLevel(int) index this list.
		// The four named scenes take indices 0 to 3, and Level0 to Level29 take 4 to 33.
		Engine.sceneNames = new[] { "startScene", "LoadingLevel", "CarSelect", "LevelScene" }.Concat (Enumerable.Range (0, 30).Select (i => "Level" + i)).ToList ();
		// Engine calls Build with the scene's name at the end of any frame that asked for a load,
		// after removing every object that is not kept.
		Engine.buildScene = Build;
		Engine.resources["sky5X3"] = new Material { name = "sky5X3" };
		// Containers is built before the first load. CurrentLevel's Start, run in the first frame,
		// then marks it kept before that frame's load clears the scene.
		Containers ();
		Application.LoadLevel ("startScene");
		// Runs one frame: CurrentLevel starts and startScene loads at the frame's end. Command's
		// trailing loop then runs frames until the new scene's scripts have started.
		Command ("wait 0");
	}

	// Carries out one command; false once the game has quit.
	public static bool Command (string line) {
		// Words are split on single spaces. rest rejoins everything after the command word, so
		// names with spaces, such as Directional light2, still match.
		string[] w = line.Split (' ');
		string rest = string.Join (" ", w.Skip (1));
		GameObject player = GameObject.Find ("Player");
		switch (w[0]) {
		case "tap":
			// One Ended touch at that pixel position. Frame empties Engine.touches at its end, so
			// scripts see the touch for exactly one frame.
			Engine.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2 (float.Parse (w[1]), float.Parse (w[2])) } };
			Engine.Frame (0.1f);
			break;
		case "click":
			// Takes the first component, in scene-walk order over active objects, whose class name
			// matches. If several match, only that first one gets the call.
			Component script = Engine.Objects (true).SelectMany (o => o.GetComponents<Component> ()).FirstOrDefault (c => c.GetType ().Name == w[1]);
			if (script == null) {
				MonoBehaviour.print ("no " + w[1]);
				return true;
			}
			Engine.Call (script, w[2]);
			Engine.Frame (0.1f);
			break;
		case "wait":
			// Seconds become 0.1 s frames, rounded, with at least one: wait 1.5 runs 15 frames and
			// wait 0 runs 1. The loop stops early once the game quits.
			int frames = Math.Max (1, (int)Math.Round (float.Parse (w[1]) * 10));
			for (int i = 0; i < frames && !Engine.quit; i++)
				Engine.Frame (0.1f);
			break;
		case "enter":
		case "leave":
			Send (player, w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameObject.Find (rest).GetComponent<Collider> ());
			break;
		case "hit":
			Send (player, "OnCollisionEnter", new Collision { collider = GameObject.Find (rest).GetComponent<Collider> () });
			break;
		case "choose":
			// The text is compared with each GUILayout.Button label drawn in the next frame's
			// OnGUI; Frame clears it afterwards.
			Engine.pressed = rest;
			Engine.Frame (0.1f);
			break;
		case "show":
			Show ();
			return true;
		case "prefs":
			foreach (var p in Engine.prefs)
				MonoBehaviour.print (p.Key + " = " + p.Value);
			return true;
		default:
			MonoBehaviour.print ("unknown command " + line);
			return true;
		}
		// A command's last frame may have ended with a scene load, so frames keep running until
		// one ends without a load. This lets chained loads finish: a click that loads
		// LoadingLevel, whose own frame loads CarSelect, ends only after a frame in CarSelect that
		// loads nothing.
		while (Engine.loaded && !Engine.quit)
			Engine.Frame (0.1f);
		return !Engine.quit;
	}

	/// <summary>
	/// Every component on the object is sent the message, so each script that defines it reacts;
	/// one frame then runs to show the result.
	/// </summary>
	static void Send (GameObject to, string message, object arg) {
		foreach (Component c in to.GetComponents<Component> ())
			Engine.Call (c, message, arg);
		Engine.Frame (0.1f);
	}

	/// <summary>
	/// Prints the enabled GUITexture, GUIText and UI Text of each active object, then what the last
	/// frame's OnGUI drew.
	/// </summary>
	static void Show () {
		foreach (GameObject o in Engine.Objects (true)) {
			GUITexture t = o.GetComponent<GUITexture> ();
			if (t != null && t.enabled)
				MonoBehaviour.print (o.name + ": " + (t.texture == null ? "no texture" : t.texture.name) + " " + t.GetScreenRect ());
			GUIText g = o.GetComponent<GUIText> ();
			if (g != null && g.enabled)
				MonoBehaviour.print (o.name + ": " + g.text);
			Text x = o.GetComponent<Text> ();
			if (x != null && x.enabled)
				MonoBehaviour.print (o.name + ": " + x.text);
		}
		foreach (string d in Engine.drawn)
			MonoBehaviour.print ("gui " + d);
	}

	/// <summary>
	/// Fills each freshly cleared scene with the named objects that scripts look up, and wires
	/// their fields. Any name not listed falls to default, which builds every LevelN scene.
	/// </summary>
	static void Build (string scene) {
		switch (scene) {
		case "startScene":
			StartScreen start = Picture ("StartScreen", "background", 20, 10, 0.5f, 0.5f).gameObject.AddComponent<StartScreen> ();
			start.texture = start.guiTexture;
			LikeButtons like = Make ("LikeButtons").AddComponent<LikeButtons> ();
			like.btn1 = Picture ("btn1", "facebook", 3, 1, 0.85f, 0.2f);
			like.btn2 = Picture ("btn2", "twitter", 3, 1, 0.85f, 0.2f);
			Picture ("Oneri", "oneri", 1, 1, 0.05f, 0.05f, 100).gameObject.AddComponent<Oneri> ();
			Make ("UiButtonClick").AddComponent<UiButtonClick> ();
			break;
		case "LoadingLevel":
			LoadingLevel loading = Picture ("LoadingLevel", "loading", 20, 10, 0.5f, 0.5f).gameObject.AddComponent<LoadingLevel> ();
			loading.texture = loading.guiTexture;
			break;
		case "CarSelect":
			GameObject turntable = Make ("Turntable");
			turntable.AddComponent<Rotater> ();
			CarManager cars = Make ("CarManager").AddComponent<CarManager> ();
			cars.cars = Enumerable.Range (1, 4).Select (i => Make ("Car" + i, turntable.transform)).ToArray ();
			foreach (GameObject car in cars.cars)
				car.SetActive (false);
			cars.locked = Label ("locked", "Locked");
			cars.Button = Label ("Button", "Select");
			cars.rateButton = Label ("rateButton", "Rate us");
			cars.Text1 = Label ("Text1", "Collect 40 stars to unlock");
			cars.Text2 = Label ("Text2", "Collect 70 stars to unlock");
			cars.Text3 = Label ("Text3", "Rate the game to unlock");
			Label ("StarCounter", "");
			break;
		case "LevelScene":
			LevelMenu menu = Make ("LevelMenu").AddComponent<LevelMenu> ();
			// Prefab takes the object out of the scene, so it is neither drawn nor updated and
			// serves only as a template for Instantiate.
			menu.locked = Engine.Prefab (Picture ("locked", "locked", 1, 1, 0, 0));
			menu.locked.gameObject.AddComponent<Level> ();
			menu.unlocked = Engine.Prefab (Picture ("unlocked", "unlocked", 1, 1, 0, 0));
			menu.unlocked.gameObject.AddComponent<Level> ().locked = false;
			menu.oneStar = Art ("oneStar", 1, 1);
			menu.twoStar = Art ("twoStar", 1, 1);
			menu.treeStar = Art ("treeStar", 1, 1);
			menu.containers = Engine.Prefab (Containers ());
			Make ("SSButton").AddComponent<SSButton> ();
			Make ("BlackOut").AddComponent<BlackOut> ();
			break;
		default:
			Make ("Counter").AddComponent<GUIText> ();
			Make ("TriggerL").AddComponent<Collider> ();
			Make ("TriggerR").AddComponent<Collider> ();
			Make ("Directional light2").AddComponent<Light> ();
			Make ("Wheel");
			GameObject canvas = Make ("Canvas");
			canvas.AddComponent<Canvas> ();
			Label ("NewCarText", "New car unlocked!").transform.parent = canvas.transform;
			// The canvas starts inactive, so Find and Show skip both Canvas and its NewCarText
			// child until a script activates it.
			canvas.SetActive (false);
			CarCameraScript cam = Make ("MainCam").AddComponent<CarCameraScript> ();
			GameObject playerObject = Make ("Player");
			for (int i = 1; i <= 4; i++)
				Make ("Player" + i, playerObject.transform).transform.position = new Vector3 (i * 10, 0, 0);
			cam.car = GameObject.Find ("Player1").transform;
			playerObject.AddComponent<PickACar> ();
			LevelControl level = playerObject.AddComponent<LevelControl> ();
			GameObject fence = Make ("Fence");
			fence.tag = "Fence";
			fence.AddComponent<Collider> ();
			GameObject steer = Picture ("Steer", "steer", 1, 1, 0.1f, 0.1f, 100).gameObject;
			GameObject gear = Make ("Gear");
			gear.AddComponent<GUIText> ().text = "D";
			level.controls = new[] { steer, gear };
			// Level1 is set in its scene to play with the controls hidden.
			level.hideCtrls = scene == "Level1";
			level.starTexture = Engine.Prefab (Picture ("star", "star", 1, 1, 0, 0));
			level.rectTexture = Engine.Prefab (Picture ("board", "board", 20, 10, 0, 0));
			level.homeTexture = Engine.Prefab (Picture ("home", "home", 1, 1, 0, 0));
			level.homeTexture.gameObject.AddComponent<HomeScript> ();
			level.restartTexture = Engine.Prefab (Picture ("restart", "restart", 1, 1, 0, 0));
			level.restartTexture.gameObject.AddComponent<RestartButton> ();
			level.nextTexture = Engine.Prefab (Picture ("next", "next", 1, 1, 0, 0));
			level.nextTexture.gameObject.AddComponent<NextScript> ();
			level.rateTexture = Engine.Prefab (Picture ("rate", "rate", 2, 1, 0, 0));
			level.rateTexture.gameObject.AddComponent<RateButtonScript> ();
			level.noStar = Art ("noStar", 1, 1);
			break;
		}
	}

	static GameObject Containers () {
		GameObject containers = Make ("Containers");
		Make ("CurrentLevel", containers.transform).AddComponent<CurrentLevel> ();
		return containers;
	}

	/// <summary>
	/// The constructor adds the object as a root; setting parent then moves it out of the roots and
	/// into the parent's children.
	/// </summary>
	static GameObject Make (string name, Transform parent = null) {
		GameObject o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent;
		return o;
	}

	static Texture2D Art (string name, int width, int height) {
		return new Texture2D (width, height) { name = name };
	}

	// A GUITexture at a viewport position; side gives it a square inset of that many pixels.
	static GUITexture Picture (string name, string art, int width, int height, float x, float y, float side = 0) {
		GameObject o = Make (name);
		o.transform.position = new Vector3 (x, y);
		GUITexture t = o.AddComponent<GUITexture> ();
		t.texture = Art (art, width, height);
		t.pixelInset = new Rect (0, 0, side, side);
		return t;
	}

	static GameObject Label (string name, string text) {
		GameObject o = Make (name);
		o.AddComponent<Text> ().text = text;
		return o;
	}
}
