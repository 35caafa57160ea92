/*
 * Plays scripted games through Program.Run and checks the engine's objects, prefs and printed
 * lines. Start resets the engine, sends Console output to a new StringWriter and runs a first
 * frame before the given lines. Play returns only the text printed by its own lines. Select and
 * InLevel bring a level up from the menu, while Screen loads a scene directly. The helpers look
 * objects up with GameObject.Find, so they see only objects active in the hierarchy.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays the game from example/'s scenes and commands, on a reset engine.
public class GameTests
{
	static StringWriter output;

	// A new game on the main menu, after its first frame; returns what the lines printed.
	static string Start (params string[] lines)
	{
		Console.SetOut (output = new StringWriter ());
		Program.Start ();
		return Play (new[] { "frame" }.Concat (lines).ToArray ());
	}
	static string Play (params string[] lines)
	{
		// The writer's length before the lines, so earlier output is cut off.
		int printed = output.GetStringBuilder ().Length;
		foreach (string line in lines)
			Program.Run (line);
		return output.ToString ().Substring (printed);
	}
	// From level selection into the level, with the level's objects started.
	static void Select (int level)
	{
		// levelSelected refuses a locked level, so the lock is cleared first.
		PlayerPrefs.SetInt ("Level" + level + "Locked", 0);
		// Frame 1 applies the queued LoadLevel. Frame 2 runs Loading, which loads scene 2. Frame 3
		// wakes and starts the level's scripts, and frame 4 does the same for objects made during
		// frame 3.
		Play ("click MenuManager levelSelected " + level, "frame 4");
	}
	static void InLevel (int level)
	{
		Start ();
		Select (level);
	}
	static string Screen (int scene)
	{
		Engine.Load (scene);
		// One frame runs the scene's Awake and Start, and their printed lines are returned.
		return Play ("frame");
	}
	static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	static bool Active (string name) { return GameObject.Find (name) != null; }
	static bool Locked (int level) { return GameObject.Find ("Level" + level).transform.GetChild (0).gameObject.activeSelf; }
	static bool Music () { return Get<AudioSource> ("MusicManager").isPlaying; }
	/// <summary>
	/// Counts objects named Explosion that are active in the hierarchy, so the hidden one built
	/// with the level does not count.
	/// </summary>
	static int Explosions () { return Engine.objects.Count (g => g.name == "Explosion" && g.activeInHierarchy); }

	[Fact]
	public void FirstRunSeedsLevelTimesAndLocks ()
	{
		Start ();
		Assert.Equal (200, PlayerPrefs.GetFloat ("Level1Time"));
		Assert.Equal (1200, PlayerPrefs.GetFloat ("Level10Time"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level1Locked"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level2Locked"));
		Assert.True (PlayerPrefs.HasKey ("888") && PlayerPrefs.HasKey ("car2Locked"));
	}

	[Fact]
	public void ALaterGlobalObjectDestroysItself_AndASecondStartKeepsThePrefs ()
	{
		Start ();
		// Reloading the menu builds a second GlobalGameObject beside the kept one; Single shows
		// that the new copy removed itself together with its children.
		Screen (0);
		Assert.Single (Engine.objects, g => g.name == "GlobalGameObject");
		Assert.Single (Engine.objects, g => g.name == "MusicManager");

		// Reset empties the prefs too. With the 888 key already set, the menu keeps Level2Locked
		// as found and seeds no level times.
		Engine.Reset ();
		PlayerPrefs.SetInt ("888", 2000);
		PlayerPrefs.SetInt ("Level2Locked", 0);
		Scenes.Register ();
		Screen (0);
		Assert.Equal (0, PlayerPrefs.GetInt ("Level2Locked"));
		Assert.False (PlayerPrefs.HasKey ("Level1Time"));
	}

	[Fact]
	public void MainMenuShows_AndEscapeAsksToQuit ()
	{
		// A key counts only for the next frame, since Frame clears the pressed keys at its end.
		Start ("key Escape", "frame");
		Assert.True (Active ("MainMenu"));
		Assert.True (Active ("QuitPopUp"));
		Play ("click PopupManager quitYesPressed");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void PlayOpensVehicleSelectionOnTheFirstCar ()
	{
		string printed = Start ("click MenuManager playPressed");
		Assert.False (Active ("MainMenu"));
		Assert.True (Active ("SelectVehicle"));
		Assert.True (Get<SelectVehicleManager> ("MenuManager").enabled);
		Assert.True (Active ("MenuCar1"));
		Assert.False (Active ("MenuCar2"));
		Assert.Equal ("Cross promotion: icon hidden\nAd: interstitial\n", printed);
	}

	[Fact]
	public void MenuButtonsClickAndShowTheirAds ()
	{
		Start ();
		Assert.False (Get<AudioSource> ("SoundManager").isPlaying);
		// RestorePurchases prints nothing; only the click sound starts.
		Assert.Equal ("", Play ("click MenuManager RestorePurchasesPressed"));
		Assert.True (Get<AudioSource> ("SoundManager").isPlaying);
		Assert.Equal ("Ad: rate us\n", Play ("click MenuManager RateUsPressed"));
		Assert.Equal ("Ad: more apps\n", Play ("click MenuManager MoreGamesPressed"));
	}

	[Fact]
	public void AppOfTheDayShowsAVideo_ElseAnInterstitialAndSorry ()
	{
		// With no network video, the app of the day falls back to an interstitial and a Sorry
		// popup. With the Leadbolt video set, it shows a video and the popup stays hidden.
		Assert.Equal ("Ad: interstitial\n", Start ("click MenuManager AppOfTheDayPressed"));
		Assert.Equal ("Sorry", Get<Text> ("PopUpHeading").text);

		Start ();
		Get<AdsInappManager> ("AdsInappManager").leadboltHasVideo = true;
		Assert.Equal ("Ad: video\n", Play ("click MenuManager AppOfTheDayPressed"));
		Assert.False (Active ("PopUp"));
	}

	[Fact]
	public void PreviousArrowStepsRoundTheCars_AndSelectOpensLevelSelection ()
	{
		Start ("click MenuManager playPressed", "click MenuManager PreviousArrowPressed");
		// Going back from the first car wraps to the last one: index 1 of the two menu cars.
		Assert.Equal (1, PlayerPrefs.GetInt ("vehicleSelected"));
		Assert.False (Active ("MenuCar1"));
		Assert.True (Active ("MenuCar2"));

		Play ("click MenuManager SelectPressed");
		Assert.False (Active ("SelectVehicle") || Active ("MenuCars"));
		Assert.False (Get<SelectVehicleManager> ("MenuManager").enabled);
		Assert.True (Active ("SelectLevel"));
		Assert.False (Locked (1));
		Assert.True (Locked (2));
	}

	[Fact]
	public void ALockedLevelIsRefused_BackReturns_AndAnOpenLevelLoads ()
	{
		// Level 2 is locked on a first run, so the click shows the LOCKED popup and no scene
		// loads.
		Start ("click MenuManager playPressed", "click MenuManager SelectPressed", "click MenuManager levelSelected 2");
		Assert.Equal ("LOCKED", Get<Text> ("PopUpHeading").text);
		Assert.Equal (0, Application.loadedLevel);

		Play ("click MenuManager levelBackPressed");
		Assert.True (Active ("SelectVehicle") && Active ("MenuCars"));
		Assert.True (Get<SelectVehicleManager> ("MenuManager").enabled);
		Assert.False (Active ("SelectLevel"));

		// levelSelected only queues scene 1, and the frame applies it.
		Play ("click MenuManager levelSelected 1", "frame");
		Assert.Equal (1, PlayerPrefs.GetInt ("levelSelected"));
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LoadingLoadsTheLevelWithTimeRunning ()
	{
		Start ();
		// Loading still reaches scene 2 within one frame with time stopped, and time is running
		// afterwards.
		Time.timeScale = 0;
		Screen (1);
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ALevelPlacesTheChosenCar_AndCountsDown ()
	{
		Start ();
		PlayerPrefs.SetInt ("vehicleSelected", 1);
		Select (2);
		Assert.False (Music ());
		Transform car = GameObject.Find ("Car2").transform;
		// The car sits at the level 2 spawn point and has the second start yaw; the camera follows
		// it and the arrow points at the first enemy car.
		Assert.Equal ("(200, 0, 50)", car.position.ToString ());
		Assert.Equal (90, car.localEulerAngles.y);
		Assert.Same (car, Get<RCCCarCamera> ("Main Camera").playerCar);
		Assert.Equal ("car_slicer", Get<LookAtTargetController> ("arrow_pointer").Target.name);
		// One second is 60 frames; timeSpentInGame is a sum of floats, hence the range.
		Play ("wait 1");
		Assert.Equal ("04:58", Get<Text> ("Timer").text);
		Assert.InRange (PlayerPrefs.GetFloat ("timeSpentInGame"), 1, 1.1f);
	}

	[Fact]
	public void ALevelIsWonWithNoEnemyLeft_AndLostOnTimeOut ()
	{
		InLevel (1);
		// Destroy only queues the enemy cars, which go at the end of the next frame; the win then
		// loads scene 3 within 2.1 seconds.
		foreach (Transform car in GameObject.Find ("Cars").transform)
			UnityEngine.Object.Destroy (car.gameObject);
		Play ("wait 2.1");
		Assert.Equal (3, Application.loadedLevel);

		Start ();
		// With a 1 second limit, the car is switched off once time runs out, and scene 4 follows
		// within another 2.1 seconds.
		PlayerPrefs.SetFloat ("Level1Time", 1);
		Select (1);
		Play ("wait 1");
		Assert.False (Get<RCCCarControllerV2> ("Car1").enabled);
		Play ("wait 2.1");
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void FireHealthAndCameraControls ()
	{
		InLevel (1);
		// Five frames with fire held give five shots, and the five frames after release add none.
		Play ("click ScriptManager OnPointerDownFire", "frame 5", "click ScriptManager OnPointerUpFire", "frame 5");
		Assert.Equal (5, Get<WeaponController> ("Gun").shots);
		Assert.Equal ("Health: 100%", Get<Text> ("Health").text);

		RCCCarCamera camera = Get<RCCCarCamera> ("Main Camera");
		Play ("click ScriptManager cameraIconPressed");
		Assert.True (camera.isMovingCameraButtonPressed);
		// After cameraIconRemoved and CameraClicked, pressing the icon leaves the flag off.
		// CameraClicked sets distance 10 and height 3, and a second click restores 6 and 2.
		Play ("click ScriptManager cameraIconRemoved", "click ScriptManager CameraClicked", "click ScriptManager cameraIconPressed");
		Assert.False (camera.isMovingCameraButtonPressed);
		Assert.Equal ((10f, 3f), (camera.distance, camera.height));
		Play ("click ScriptManager CameraClicked");
		Assert.Equal ((6f, 2f), (camera.distance, camera.height));
	}

	[Fact]
	public void PauseStopsTime_ResumeReplayAndMainMenuRestartIt ()
	{
		InLevel (1);
		// The first Escape pauses with an interstitial and the second prints a video ad; with time
		// stopped, the timer text stays the same over two seconds.
		Assert.Equal ("Ad: interstitial\nAd: video\n", Play ("key Escape", "frame", "key Escape", "frame"));
		Assert.True (Active ("PauseCanvas"));
		string timer = Get<Text> ("Timer").text;
		Play ("wait 2");
		Assert.Equal (timer, Get<Text> ("Timer").text);

		Play ("click ScriptManager resumeClicked");
		Assert.False (Active ("PauseCanvas"));
		Assert.Equal (1, Time.timeScale);

		// Replay reloads scene 1 with time running again.
		Play ("click ScriptManager pauseClicked", "click ScriptManager replayClicked", "frame");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);

		// Two frames take the reloaded Loading scene into the level before it is paused again; the
		// main menu then restarts both time and music.
		Play ("frame 2", "click ScriptManager pauseClicked", "click ScriptManager mainMenuClicked", "frame");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Music ());
	}

	[Fact]
	public void TheHundredthEnemyBulletDestroysThePlayerCar ()
	{
		InLevel (1);
		for (int i = 0; i < 99; i++)
			Play ("enter Car1 EnemyBullet EnemyBullet");
		Play ("enter Car1 Bullet Bullet", "frame");
		// 99 enemy bullets leave 1% health, and the player's own Bullet costs nothing.
		Assert.Equal ("Health: 1%", Get<Text> ("Health").text);
		Assert.False (Active ("Explosion"));

		Play ("enter Car1 EnemyBullet EnemyBullet", "enter Car1 EnemyBullet EnemyBullet", "wait 1.9");
		// The car explodes once although it is hit twice more, and scene 4 comes between 1.9 and
		// 2.1 seconds later.
		Assert.Equal (1, Explosions ());
		Assert.Equal (2, Application.loadedLevel);
		Play ("wait 0.2");
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void TheFifthBulletDestroysAnEnemyCar ()
	{
		InLevel (1);
		for (int i = 0; i < 4; i++)
			Play ("enter car_slicer_body Bullet Bullet");
		Assert.False (Active ("Explosion"));

		// The fifth bullet destroys the car and the sixth adds no explosion; the car's path mover
		// is paused and the car is removed about 2 seconds later.
		Play ("enter car_slicer_body Bullet Bullet", "enter car_slicer_body Bullet Bullet");
		Assert.Equal (1, Explosions ());
		Assert.True (Get<SWS.splineMove> ("car_slicer").paused);
		Play ("wait 1.9");
		Assert.True (Active ("car_slicer"));
		Play ("wait 0.2");
		Assert.False (Active ("car_slicer"));
	}

	[Fact]
	public void TheEnemyGunFiresAtThePlayerOnlyInRange ()
	{
		InLevel (1);
		// Three frames in range fire three shots. After the exit no more shots are fired, and the
		// look-at script is turned off with its target kept.
		Play ("enter GunRange Body", "frame 3", "exit GunRange Body", "frame 3");
		Assert.Equal (3, Get<WeaponController> ("EnemyGun").shots);
		Assert.Equal ("Car1", Get<LookAtTargetController> ("EnemyGun").Target.name);
		Assert.False (Get<LookAtTargetController> ("EnemyGun").enabled);
	}

	[Fact]
	public void CheckpointsOpenInTurn_AndTheFinalOneEndsTheLevel ()
	{
		InLevel (1);
		// Leaving the first checkpoint's trigger opens the next checkpoint and turns the arrow to
		// it.
		Play ("exit Checkpoint1 Body");
		Assert.True (Active ("Checkpoint2"));
		Assert.Equal ("Checkpoint2", Get<LookAtTargetController> ("arrow_pointer").Target.name);

		// A frame before each trigger lets the newly active checkpoint wake and start, since Awake
		// and Start run only inside Frame.
		Play ("frame", "exit Checkpoint2 Body", "frame");
		Assert.False (Active ("Checkpoint1") || Active ("Checkpoint2"));
		Assert.True (Active ("FinalCheckpoint"));

		Play ("frame", "enter FinalCheckpoint Body");
		Assert.False (Get<RCCCarControllerV2> ("Car1").enabled);
		Play ("wait 2.1");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void OnlyThePlayersBodyCrossingTheBoundaryLosesTheLevel ()
	{
		InLevel (1);
		// A made-up object tagged Bullet does not end the level; Body is the player car's own
		// collider child, found by name.
		Play ("enter Boundary Bullet Bullet", "wait 2.1");
		Assert.Equal (2, Application.loadedLevel);
		Play ("enter Boundary Body", "wait 2.1");
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void ABarrelExplodesOnlyWhenAnEnemyCarHitsIt ()
	{
		InLevel (1);
		// A hit from the player's Body leaves the barrel in place, while the enemy car_junker
		// explodes it.
		Play ("hit Barrel Body", "frame");
		Assert.True (Active ("Barrel"));
		Play ("hit Barrel car_junker", "frame");
		Assert.False (Active ("Barrel"));
		Assert.True (Active ("Explosion"));
	}

	[Fact]
	public void ThePickupTurnsHalfADegreeAFrame ()
	{
		InLevel (1);
		Transform pickup = GameObject.Find ("Pickup").transform;
		float angle = pickup.localEulerAngles.y;
		// Four frames add 2 degrees, half a degree each.
		Play ("frame 4");
		Assert.Equal (angle + 2, pickup.localEulerAngles.y);
	}

	[Fact]
	public void LevelCompletedUnlocksTheNextLevel_AndItsButtonsLeadOn ()
	{
		Start ();
		// The music is paused first, so the test can see the result screen resume it.
		Get<MusicManager> ("MusicManager").pauseMusic ();
		PlayerPrefs.SetInt ("levelSelected", 3);
		PlayerPrefs.SetFloat ("timeSpentInGame", 12.6f);
		Assert.Equal ("Cross promotion: interstitial\nAd: video\n", Screen (3));
		Assert.True (Music ());
		Assert.Equal (0, PlayerPrefs.GetInt ("Level4Locked"));
		// 12.6 seconds shows as 13, rounded, and finishing level 3 unlocks level 4.
		Assert.Equal ("TIME: 13 sec", Get<Text> ("TimeSpent").text);
		Assert.Equal ("Ad: more apps\n", Play ("click LevelCompleted moreGamesClicked"));

		Play ("click LevelCompleted nextMissionClicked", "frame");
		Assert.Equal (4, PlayerPrefs.GetInt ("levelSelected"));
		Assert.Equal (1, Application.loadedLevel);

		PlayerPrefs.SetInt ("levelSelected", 10);
		Screen (3);
		// On level 10, the next mission keeps levelSelected at 10.
		Play ("click LevelCompleted nextMissionClicked");
		Assert.Equal (10, PlayerPrefs.GetInt ("levelSelected"));

		Screen (3);
		Play ("click LevelCompleted replayClicked", "frame");
		Assert.Equal (1, Application.loadedLevel);
		Screen (3);
		// The main menu button shows the cross-promotion icon before scene 0 is built.
		Assert.Contains ("Cross promotion: icon shown\nscene 0", Play ("click LevelCompleted mainMenuClicked", "frame"));
	}

	[Fact]
	public void LevelFailedUnlocksNothing_AndItsButtonsLeadOn ()
	{
		Start ();
		Get<MusicManager> ("MusicManager").pauseMusic ();
		PlayerPrefs.SetInt ("levelSelected", 1);
		Assert.Equal ("Cross promotion: interstitial\nAd: video\n", Screen (4));
		Assert.True (Music ());
		Assert.Equal (1, PlayerPrefs.GetInt ("Level2Locked"));
		Assert.Equal ("Ad: more apps\n", Play ("click LevelFailed moreGamesClicked"));

		Play ("click LevelFailed replayClicked", "frame");
		Assert.Equal (1, Application.loadedLevel);
		Screen (4);
		Assert.Contains ("Cross promotion: icon shown\nscene 0", Play ("click LevelFailed mainMenuClicked", "frame"));
	}

	[Fact]
	public void LeaderboardRowsOwnTheirMaterial_AndDisableClearsThem ()
	{
		// Disable runs on both rows. The two avatars end with distinct materials although Scenes
		// gave them one, their renderers are off and every TextMesh is empty.
		Start ("click CustomLeaderboardFiledsHolder Disable", "click CustomPlayerUIRow Disable");
		Renderer[] avatars = Engine.objects.Select (g => g.GetComponent<Renderer> ()).Where (r => r != null).ToArray ();
		Assert.Equal (2, avatars.Length);
		Assert.NotSame (avatars [0].material, avatars [1].material);
		Assert.All (avatars, avatar => Assert.False (avatar.enabled));
		Assert.All (Engine.objects.Select (g => g.GetComponent<TextMesh> ()).Where (t => t != null), text => Assert.Equal ("", text.text));
	}
}
