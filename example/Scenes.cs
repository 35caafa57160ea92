/*
 * Builds each scene's objects by hand, with the names, components, parents, active states and
 * field links that the game's scripts reach by name or through their public fields. Register
 * stores a builder for each scene index from 0 to 4, and each builder prints its scene number
 * first. Engine.Load calls the builder after removing the objects not kept. Child makes a named
 * object under a parent, Hidden deactivates an object, and Add returns the requested component of
 * a new child.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds the objects of each scene that the scripts look up, with their fields set as
/// the scene would set them.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Action[] builders = { MainMenu, Loading, Level, LevelCompleted, LevelFailed };
		for (int i = 0; i < builders.Length; i++) {
			// A copy per pass: otherwise the lambdas would all share i and see 5 when they run.
			int index = i;
			Engine.scenes [index] = () => {
				Console.WriteLine ("scene " + index);
				builders [index] ();
			};
		}
	}

	static GameObject Child (GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject (name, components);
		// Setting parent also adds the child to the parent's list, so GetChild, childCount and
		// foreach see it in creation order.
		child.transform.parent = parent.transform;
		return child;
	}
	static GameObject Hidden (GameObject g)
	{
		g.SetActive (false);
		return g;
	}
	static T Add<T> (GameObject parent, string name)
	{
		return Child (parent, name, typeof (T)).GetComponent<T> ();
	}

	// The global object comes with the main menu each time it loads; a later copy destroys itself.
	static void MainMenu ()
	{
		GameObject global = new GameObject ("GlobalGameObject", typeof (GlobalGameObject));
		Child (global, "MusicManager", typeof (MusicManager), typeof (AudioSource));
		Child (global, "SoundManager", typeof (SoundManager), typeof (AudioSource));
		PopUpManager popUps = Child (global, "PopupManager", typeof (PopUpManager)).GetComponent<PopUpManager> ();
		// Both popups start inactive until DisplayPopUp or displayApplicationQuitPopup sets them
		// active.
		popUps.popUp = Hidden (Child (popUps.gameObject, "PopUp"));
		popUps.popUpHeadingText = Add<Text> (popUps.popUp, "PopUpHeading");
		popUps.popUpMessageText = Add<Text> (popUps.popUp, "PopUpMessage");
		popUps.quitPopUp = Hidden (Child (popUps.gameObject, "QuitPopUp"));
		Child (global, "AdsInappManager", typeof (AdsInappManager));
		Child (global, "CrossPromotion", typeof (CrossPromotion));

		GameObject manager = new GameObject ("MenuManager", typeof (MainMenuUIManager), typeof (SelectVehicleManager));
		// Off, so its Start and Update don't run on the main menu; its enabled flag is what the
		// tests read to tell whether vehicle selection is open.
		manager.GetComponent<SelectVehicleManager> ().enabled = false;
		MainMenuUIManager menu = manager.GetComponent<MainMenuUIManager> ();
		menu.mainMenu = new GameObject ("MainMenu");
		menu.selectVehicle = Hidden (new GameObject ("SelectVehicle"));
		menu.selectLevel = Hidden (new GameObject ("SelectLevel"));
		// Each of the ten level buttons has LockContainer as its first child, and the tests read a
		// level as locked while that child is active.
		for (int i = 1; i <= 10; i++)
			Child (Child (menu.selectLevel, "Level" + i), "LockContainer");
		menu.carsGameObject = new GameObject ("MenuCars");
		Child (menu.carsGameObject, "MenuCar1");
		Child (menu.carsGameObject, "MenuCar2");

		// The leaderboard rows: a TextMesh child for each text field, and an avatar sharing one material.
		Material material = new Material (null);
		foreach (Type type in new[] { typeof (CustomLeaderboardFiledsHolder), typeof (CustomPlayerUIRow) }) {
			GameObject row = new GameObject (type.Name, type);
			// The row script is the only MonoBehaviour on the new row, so this finds it.
			MonoBehaviour script = row.GetComponent<MonoBehaviour> ();
			// DeclaredOnly takes just the fields of the row type itself, so each one gets exactly
			// one child named after it.
			foreach (FieldInfo field in type.GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				if (field.FieldType == typeof (TextMesh)) {
					TextMesh text = Add<TextMesh> (row, field.Name);
					text.text = field.Name;
					field.SetValue (script, text);
				} else {
					GameObject avatar = Child (row, field.Name, typeof (Renderer));
					avatar.GetComponent<Renderer> ().material = material;
					field.SetValue (script, avatar);
				}
			}
		}
	}

	static void Loading ()
	{
		new GameObject ("Loading", typeof (Loading));
	}

	static void Level ()
	{
		GameObject manager = new GameObject ("ScriptManager", typeof (GameLogic), typeof (MainGameUIManager));
		GameLogic logic = manager.GetComponent<GameLogic> ();
		MainGameUIManager ui = manager.GetComponent<MainGameUIManager> ();
		// The MainCamera tag is what Camera.main looks for.
		logic.mainCamera = new GameObject ("Main Camera", typeof (Camera), typeof (RCCCarCamera)) { tag = "MainCamera" };
		ui.mainRCCCamera = logic.mainCamera.GetComponent<Camera> ();
		logic.text_timer = new GameObject ("Timer", typeof (Text)).GetComponent<Text> ();
		ui.healthText = new GameObject ("Health", typeof (Text)).GetComponent<Text> ();
		ui.pauseCanvas = Hidden (new GameObject ("PauseCanvas"));
		// One hidden explosion is shared by both cars, every enemy car body and every barrel.
		GameObject explosion = Hidden (new GameObject ("Explosion"));

		logic.carsPrefabs = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// The car prefabs are hidden, and Instantiate gives an active copy, so GameObject.Find
			// by name only finds a car once it has been placed.
			GameObject car = Hidden (new GameObject ("Car" + (i + 1), typeof (RCCCarControllerV2), typeof (PlayerDamage)));
			car.GetComponent<PlayerDamage> ().explosion = explosion;
			Child (car, "Body", typeof (Collider));
			Child (car, "arrow_pointer", typeof (LookAtTargetController));
			Child (car, "Gun", typeof (WeaponController));
			logic.carsPrefabs [i] = car;
		}
		// One start yaw per level: in level 2 the car faces 90, the second entry.
		logic.carYAngle = new float[] { 0, 90, 180, 270, 45, 135, 225, 315, 30, 60 };

		GameObject levels = new GameObject ("Levels");
		for (int n = 1; n <= 10; n++) {
			GameObject level = Hidden (Child (levels, "Level_" + n));
			// x is 100 times the level number, so level 2 places the car at (200, 0, 50).
			Child (level, "SpawnPoint").transform.position = new Vector3 (100 * n, 0, 50);
			GameObject cars = Child (level, "Cars");
			foreach (string name in new[] { "car_slicer", "car_junker" }) {
				GameObject car = Child (cars, name, typeof (SWS.splineMove));
				// Each enemy car's damage script sits on a body child and points back at the
				// moving car through parent.
				EnemyDamageManager damage = Child (car, name + "_body", typeof (EnemyDamageManager)).GetComponent<EnemyDamageManager> ();
				damage.parent = car;
				damage.explosion = explosion;
			}
			Child (Child (level, "EnemyGun", typeof (LookAtTargetController), typeof (WeaponController)), "GunRange", typeof (EnemyGunAI));
			GameObject checkpoints = Child (level, "Checkpoints");
			Child (checkpoints, "Checkpoint1", typeof (Checkpoint));
			// Only Checkpoint1 starts active; the later ones stay hidden until the game opens
			// them.
			Hidden (Child (checkpoints, "Checkpoint2", typeof (Checkpoint)));
			Hidden (Child (checkpoints, "FinalCheckpoint", typeof (Checkpoint)));
			Child (level, "Boundary", typeof (Boundary));
			Child (level, "Barrel", typeof (ExplodingObjects)).GetComponent<ExplodingObjects> ().explosion = explosion;
			Child (level, "Pickup", typeof (Rotator));
		}
	}

	static void LevelCompleted ()
	{
		GameObject screen = new GameObject ("LevelCompleted", typeof (LevelCompleted));
		screen.GetComponent<LevelCompleted> ().timeSpentText = Add<Text> (screen, "TimeSpent");
	}

	static void LevelFailed ()
	{
		new GameObject ("LevelFailed", typeof (LevelFailed));
	}
}
