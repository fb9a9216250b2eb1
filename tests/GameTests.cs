/*
 * Drives the whole game through Host as a player would, then checks what it printed, the saved
 * prefs and which objects are active. Play starts a new game that writes to a fresh StringWriter
 * and runs the given commands. Run sends more commands to that same game and returns only the
 * output they added. The command constants build on one another, so Level0 goes from the start
 * screen through CarSelect and the level menu into the first level. Engine keeps its state in
 * static fields, which is why the assembly turns off parallel test execution.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a new game in the host and types commands into it, as a player does.
public class GameTests {
	/// <summary>
	/// Each path extends the one before. Menu reaches LevelScene through CarSelect. Level0 taps
	/// (150, 400), which falls inside the first level button: that button starts at (128, 374.4)
	/// and is 85 pixels square.
	/// </summary>
	const string CarSelect = "click StartScreen Button1Click";
	const string Menu = CarSelect + "\nclick CarManager SwitchScene";
	const string Level0 = Menu + "\ntap 150 400";
	/// <summary>
	/// Park sends Player both trigger entries, which the tests use as the step that finishes a
	/// level.
	/// </summary>
	const string Park = "enter TriggerL\nenter TriggerR";
	/// <summary>
	/// These are pixel taps on the end-of-level board. Next loads the following level, Restart
	/// reloads the same one and Home goes back to CarSelect, as
	/// BoardButtonsGoNextRestartHomeAndRate checks.
	/// </summary>
	const string Next = "tap 1000 200", Restart = "tap 600 200", Home = "tap 500 200";

	StringWriter output;

	// All that the new game printed.
	string Play (params string[] commands) {
		output = new StringWriter ();
		Host.Start (output);
		Run (commands);
		return output.ToString ();
	}

	// What these commands printed.
	string Run (params string[] commands) {
		// Remembering the writer's length first lets the output from earlier commands be cut off.
		int from = output.GetStringBuilder ().Length;
		// Joining and then splitting lets one argument carry several lines, as the composed
		// constants do.
		foreach (string line in string.Join ("\n", commands).Split ('\n'))
			Host.Command (line);
		return output.ToString ().Substring (from);
	}

	static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	static int[] Levels () {
		return PlayerPrefsX.GetIntArray ("levels");
	}

	[Fact]
	public void StartScreenCoversTheScreenAndAddsABanner () {
		string o = Play ("show");
		Assert.Contains ("ad addBanner AUTOMATIC BOTTOM", o);
		// A 1440 by 720 rect centred on the 1280 by 720 screen: 640 − 720 gives x −80 and 360 −
		// 360 gives y 0.
		Assert.Contains ("StartScreen: background (-80, 0, 1440, 720)", o);
	}

	[Fact]
	public void PlayRemovesTheBannerAndLoadsCarSelectThroughLoadingLevel () {
		string o = Play (CarSelect);
		Assert.Contains ("ad removeBanner BOTTOM\nscene LoadingLevel\nscene CarSelect\n", o);
		Assert.Equal ("CarSelect", GameObject.Find ("CurrentLevel").GetComponent<CurrentLevel> ().currentLevel);
	}

	[Fact]
	public void StartScreenLinksOpenTheirPagesAndQuitEndsTheHost () {
		string o = Play ("click StartScreen Button2Click", "click StartScreen ButtonFacebook", "click StartScreen ButtonTwitter",
			"click UiButtonClick TwitterButtonClick", "click UiButtonClick FacebookButtonClick", "tap 1000 200", "tap 1000 80", "tap 100 80", "tap 640 600");
		Assert.Equal (new[] { "market://details?id=com.example.moderncarparking", "https://www.facebook.com/pages/SampleStudio/100000000000000",
			"https://twitter.com/SampleStudioSoftware", "https://twitter.com/SampleStudioSoftware", "https://www.facebook.com/pages/SampleStudio/100000000000000",
			"https://www.facebook.com/ExampleStudio", "https://twitter.com/ExampleStudio" },
			o.Split ('\n').Where (l => l.StartsWith ("url ")).Select (l => l.Substring (4)).SkipLast (1));
		Assert.Matches ("url market://details\\?id=[a-z.0-9]+\n$", o);
		// Button3Click quits the game, so Command returns false and the log ends with quit.
		Assert.False (Host.Command ("click StartScreen Button3Click"));
		Assert.EndsWith ("quit\n", output.ToString ());
	}

	[Fact]
	public void CarSelectShowsStarsSetsFirstRunCarsAndTurnsTheCars () {
		string o = Play (CarSelect, "show", "wait 1");
		Assert.Contains ("StarCounter: 0", o);
		// These are the values a first run writes. Across these tests, 1 marks a locked car, 2 an
		// unlocked one and 3 the selected one.
		Assert.Equal (new[] { 3, 1, 1, 1 }, new[] { "Car1", "Car2", "Car3", "Car4" }.Select (PlayerPrefs.GetInt));
		Assert.True (Shown ("Car1") && !Shown ("Car2") && Shown ("Button") && !Shown ("locked"));
		Assert.True (GameObject.Find ("Car1").transform.rotation.eulerAngles.y >= 5);
		Assert.Contains ("scene startScene", Run ("click CarManager GoBack"));
	}

	[Fact]
	public void CarSwitchingWrapsBothWays () {
		Play (CarSelect, "click CarManager SwitchCarLeft");
		Assert.True (Shown ("Car4") && !Shown ("Car1"));
		Run ("click CarManager SwitchCarRight");
		Assert.True (Shown ("Car1") && !Shown ("Car4"));
	}

	[Fact]
	public void EachLockedCarShowsItsOwnHint () {
		Play (CarSelect);
		foreach (string hint in new[] { "Text3", "Text1", "Text2" }) {
			Run ("click CarManager SwitchCarRight");
			// Going right from Car1 visits Car2 (rate hint, shown with rateButton), then Car3 (the
			// 40-star hint), then Car4 (the 70-star hint). For each, locked is shown and Button is
			// hidden.
			Assert.Equal (new[] { hint == "Text1", hint == "Text2", hint == "Text3", hint == "Text3", true, false },
				new[] { "Text1", "Text2", "Text3", "rateButton", "locked", "Button" }.Select (Shown));
		}
	}

	[Fact]
	public void RatingUnlocksCar2AndSwitchingSceneDropsTheOldSelection () {
		string o = Play (CarSelect, "click CarManager SwitchCarRight", "click CarManager Rate");
		Assert.Contains ("url market://details?id=com.example.moderncarparking", o);
		Assert.Equal (2, PlayerPrefs.GetInt ("Car2"));
		Run ("click CarManager SwitchCarLeft", "click CarManager SwitchCarRight");
		Assert.True (Shown ("Button") && !Shown ("locked"));
		o = Run ("click CarManager SwitchScene");
		Assert.Equal (new[] { 2, 3 }, new[] { "Car1", "Car2" }.Select (PlayerPrefs.GetInt));
		Assert.EndsWith ("scene LoadingLevel\nscene LevelScene\nad addBanner AUTOMATIC BOTTOM\n", o);
	}

	[Fact]
	public void LevelMenuStoresFirstRunLevelsAndOpensOnlyUnlockedLevels () {
		string o = Play (Menu, "show", "tap 250 400");
		// The array has thirty entries: 0 opens Level0 and −1 keeps every other level locked.
		// Later, 1 to 3 record the stars earned.
		Assert.Equal (new[] { 0 }.Concat (Enumerable.Repeat (-1, 29)), Levels ());
		Assert.Contains ("ad addBanner AUTOMATIC BOTTOM", o.Split ("scene LevelScene")[1]);
		Assert.Contains ("unlocked: unlocked (128, 374.4, 85, 85)", o);
		Assert.Contains ("locked: locked (1049.6, 187.2, 85, 85)", o);
		Assert.Equal (29, o.Split ('\n').Count (l => l.StartsWith ("locked: locked")));
		Assert.Equal ("LevelScene", Application.loadedLevelName);
		Assert.Contains ("scene startScene", Run ("click SSButton OnBtn"));
		Play (Menu);
		Assert.Equal ("scene LoadingLevel\nscene Level0\nad removeBanner BOTTOM\nad loadAd\nCanvas (UnityEngine.Canvas)\n", Run ("tap 150 400"));
	}

	[Fact]
	public void LevelButtonsShowAReturningPlayersStars () {
		// Level0 parked at once earns 3 stars and Level1 parked after 12 s earns 2. So the menu
		// shows both star counts, Level2 open and Level3 locked.
		Play (Level0, Park, Next, "wait 12", Park, Home);
		string o = Run ("click CarManager SwitchScene", "show");
		Assert.Contains ("unlocked: treeStar (128, 374.4, 85, 85)", o);
		// Buttons are 102.4 pixels apart: 128 + 102.4 = 230.4, which float rounding prints as
		// 230.40001.
		Assert.Contains ("unlocked: twoStar (230.40001, 374.4, 85, 85)", o);
		Assert.Contains ("unlocked: unlocked (332.8, 374.4, 85, 85)", o);
		Assert.Contains ("locked: locked (435.2, 374.4, 85, 85)", o);
	}

	[Fact]
	public void LevelStartCountsDownLightsTheSceneAndFollowsTheChosenCar () {
		Play (CarSelect, "click CarManager Rate", "click CarManager SwitchCarRight", "click CarManager SwitchScene");
		// The counter reads 59 right after the load and 57 after 15 more frames (1.5 s).
		string o = Run ("tap 150 400", "show", "wait 1.5", "show");
		Assert.Contains ("ad removeBanner BOTTOM\nad loadAd", o);
		Assert.Contains ("Counter: 59", o);
		Assert.Contains ("Counter: 57", o);
		Light light = GameObject.Find ("Directional light2").GetComponent<Light> ();
		Assert.NotNull (light.GetComponent<Lighting> ());
		Assert.Equal ((206 / 255f, LightShadows.Hard, 0.7f, "sky5X3"), (RenderSettings.ambientLight.r, light.shadows, light.shadowStrength, RenderSettings.skybox.name));
		// Choosing Car2 leaves only Player2 active. Its x of 20 plus the camera offset (0, 5, −10)
		// gives the expected camera position.
		Assert.Equal (new[] { false, true, false, false }, new[] { "Player1", "Player2", "Player3", "Player4" }.Select (Shown));
		Vector3 camera = GameObject.Find ("MainCam").transform.position;
		Assert.Equal ((20f, 5f, -10f), (camera.x, camera.y, camera.z));
	}

	[Fact]
	public void ParkingSavesStarsUnlocksTheNextLevelAndShowsTheBoard () {
		string o = Play (Level0, Park, "show");
		Assert.Equal (new[] { 3, 0, -1 }, Levels ().Take (3));
		Assert.Equal (3, PlayerPrefs.GetInt ("starPoints"));
		foreach (string part in new[] { "board: board", "home: home", "restart: restart", "rate: rate", "next: next" })
			Assert.Contains (part, o);
		Assert.Equal (3, o.Split ('\n').Count (l => l.StartsWith ("star: star")));
		Assert.False (Shown ("Wheel"));
		Assert.Equal (0, AudioListener.volume);
		Assert.DoesNotContain ("ad showAd", o);
	}

	[Theory]
	[InlineData ("11.5", 3)]
	[InlineData ("11.7", 2)]
	[InlineData ("35.1", 2)]
	[InlineData ("35.3", 1)]
	public void StarsFollowTheTimeLeft (string wait, int stars) {
		string o = Play (Level0, "wait " + wait, Park, "show");
		Assert.Equal (stars, Levels ()[0]);
		Assert.Equal (3 - stars, o.Split ('\n').Count (l => l.StartsWith ("star: noStar")));
	}

	[Fact]
	public void OnlyABetterResultIsSavedAndCounted () {
		// The runs earn 2 stars after 12 s, then 3 at once, then 2 again. The saved level keeps 3,
		// and starPoints rises only by the improvement: 2 + 1 = 3.
		Play (Level0, "wait 12", Park, Restart, Park, Restart, "wait 12", Park);
		Assert.Equal (3, Levels ()[0]);
		Assert.Equal (3, PlayerPrefs.GetInt ("starPoints"));
	}

	[Fact]
	public void PlayingEveryLevelUnlocksCar3AndCar4WithAMessageAndEndsWithoutNext () {
		Play (Level0);
		for (int level = 0; level < 30; level++) {
			Run (Park);
			// After every third level the rate prompt waits for an answer before the board
			// appears.
			if ((level + 1) % 3 == 0)
				Run ("choose No");
			int stars = PlayerPrefs.GetInt ("starPoints");
			// Each level earns 3 stars. So Car3 unlocks after level 13 (14 levels, 42 stars) and
			// Car4 after level 23 (24 levels, 72 stars); those are the only two levels where
			// NewCarText shows.
			Assert.Equal ((stars > 39 ? 2 : 1, stars > 69 ? 2 : 1), (PlayerPrefs.GetInt ("Car3"), PlayerPrefs.GetInt ("Car4")));
			Assert.Equal (level == 13 || level == 23, Shown ("NewCarText"));
			if (level < 29)
				Run (Next);
		}
		Assert.Equal ("Level29", Application.loadedLevelName);
		Assert.True (Shown ("board") && !Shown ("next"));
		Assert.Equal (27, output.ToString ().Split ('\n').Count (l => l == "ad showAd"));
	}

	[Fact]
	public void RunningOutOfTimeOrTwoFenceHitsEndWithoutNextOrUnlock () {
		Play (Level0, "wait 60");
		Assert.True (Shown ("board") && !Shown ("next"));
		Assert.Equal (-1, Levels ()[1]);
		// A second hit 0.5 s after the first does not end the level; a third hit, a second later,
		// does.
		Play (Level0, "hit Fence", "wait 0.5", "hit Fence");
		Assert.False (Shown ("board"));
		Run ("wait 1", "hit Fence");
		Assert.True (Shown ("board") && !Shown ("next"));
		Run (Park);
		// Parking after the level has ended saves no stars and opens no level.
		Assert.Equal (new[] { 0, -1 }, Levels ().Take (2));
		Assert.Equal (0, PlayerPrefs.GetInt ("starPoints"));
	}

	[Fact]
	public void RatePromptAtEveryThirdLevelUntilRated () {
		Assert.DoesNotContain ("gui window", Play (Level0, Park, "show", Next, Park, "show", Next));
		// On the third level the prompt is drawn as a GUILayout window in place of the board.
		Assert.Contains ("gui window (0, 0, 0, 0)\ngui label If you liked the game, please give 5 stars!\ngui button Rate it\ngui button No\n", Run (Park, "show"));
		Assert.False (Shown ("board"));
		Run ("choose No");
		Assert.True (Shown ("board"));
		Run (Restart, Park);
		Assert.Equal ("url market://details?id=com.example.parkinggame\n", Run ("choose Rate it"));
		Assert.True (Shown ("board"));
		// Once the game is rated, the prompt is not drawn again, and pressing Rate it a second
		// time adds no second board.
		Assert.DoesNotContain ("gui", Run ("wait 0.1", "show", "choose Rate it", "show"));
		Assert.Single (Engine.Objects (true), g => g.name == "board");
		Run (Restart, Park);
		Assert.True (Shown ("board"));
		Assert.DoesNotContain ("gui", Run ("show"));
	}

	[Fact]
	public void BoardButtonsGoNextRestartHomeAndRate () {
		Assert.EndsWith ("scene LoadingLevel\nscene Level1\nad removeBanner BOTTOM\nad loadAd\nCanvas (UnityEngine.Canvas)\n", Play (Level0, Park, Next));
		// Audio is paused and the clock stopped here so the next line can show that Restart sets
		// both back to running.
		AudioListener.pause = true;
		Time.timeScale = 0;
		Assert.EndsWith ("scene Level1\nad removeBanner BOTTOM\nad loadAd\nCanvas (UnityEngine.Canvas)\n", Run (Park, Restart));
		Assert.Equal ((false, 1f), (AudioListener.pause, Time.timeScale));
		Assert.Matches ("^url market://details\\?id=[a-z.]+\n$", Run (Park, "tap 1100 550"));
		Assert.EndsWith ("scene CarSelect\n", Run (Home));
	}

	[Fact]
	public void Level1HidesItsControls () {
		string o = Play (Level0, "show", Park, Next, "show");
		// Level0 shows the steer art and the gear label. Level1 shows the steer with no texture
		// and no active Gear.
		Assert.Contains ("Steer: steer (128, 72, 100, 100)\nGear: D", o.Split ("scene Level1")[0]);
		Assert.Contains ("Steer: no texture (128, 72, 100, 100)\n", o.Split ("scene Level1")[1]);
		Assert.DoesNotContain ("Gear", o.Split ("scene Level1")[1]);
	}

	[Fact]
	public void BlackOutDrawsItsOverlayOverTheWholeScreen () {
		// The overlay is half-transparent black across the whole 1280 by 720 screen. After a new
		// colour is set, one frame redraws it.
		Assert.EndsWith ("gui texture (0, 0, 1280, 720) RGBA(0, 0, 0, 0.5)\n", Play (Menu, "show"));
		GameObject.Find ("BlackOut").GetComponent<BlackOut> ().SetScreenOverlayColor (Color.white);
		Assert.EndsWith ("gui texture (0, 0, 1280, 720) RGBA(1, 1, 1, 1)\n", Run ("wait 0.1", "show"));
	}
}
