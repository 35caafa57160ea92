/*
 * Sets up and runs one level. Start reads the chosen level and vehicle from PlayerPrefs, activates
 * that car and the matching Level_N object, and places the car and camera at its SpawnPoint.
 * Update then aims the car's arrow at the first child of the level's Cars group, counts the time
 * limit down and shows it as mm:ss. An empty Cars group leads to scene 3, and a timer at or below
 * zero leads to scene 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
#pragma warning disable 618

public class GameLogic : MonoBehaviour
{
	public Image[] levelStartIndicator;
	public AudioClip[] levelStartIndicatorClip;
	public GameObject[] carsPrefabs;
    private float timeSpentInGame;
	public GameObject timerContainer;
	int levelSelected;
	float timer;
	public Text text_timer;
	bool istimerStarted;
	public float[] carYAngle;
	public GameObject mainCamera;
	public GameObject freeplaySpawnPoint;
	GameObject level;
	GameObject arrow;
	[HideInInspector]
	public GameObject _playerCar;
	// Use this for initialization
	void Start ()
	{
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().pauseMusic ();
		levelSelected = PlayerPrefs.GetInt ("levelSelected");
		// The limits are seeded as LevelNTime by GlobalGameObject; a limit of 200 seconds shows as
		// 03:20.
		timer = PlayerPrefs.GetFloat ("Level" + levelSelected + "Time");
		string minutes;
		string seconds;
		string newtext;


		var minutes2 = Mathf.Abs (Mathf.Floor (timer / 60));
		minutes = minutes2.ToString ("00");
		var seconds2 = Mathf.Abs (Mathf.Floor (timer % 60));
		seconds = seconds2.ToString ("00");
		newtext = minutes + ":" + seconds;
		text_timer.text = newtext;

		level = GameObject.Find ("Levels");

		GameObject spawnPoint=null;
		int vehicleSelected = PlayerPrefs.GetInt ("vehicleSelected");
		// The chosen entry is activated in place, not instantiated.
		_playerCar = carsPrefabs [vehicleSelected].gameObject;
		Debug.Log (_playerCar.name);
		_playerCar.gameObject.SetActive (true);
		Camera.main.GetComponent<RCCCarCamera> ().playerCar = _playerCar.transform;

		// Requires a child named Level_N that holds a SpawnPoint; otherwise spawnPoint stays null.
		foreach (Transform child in level.transform) {
			if (child.gameObject.name == "Level_" + levelSelected) {
				child.gameObject.SetActive (true);
				foreach (Transform child1 in child) {
					if (child1.gameObject.name == "SpawnPoint") {
						spawnPoint = child1.gameObject;
					}
				}
			}
		}
		foreach (Transform child2 in _playerCar.transform) {
			if (child2.name == "arrow_pointer") {
				arrow = child2.gameObject;
			}
		}
		_playerCar.transform.position = spawnPoint.transform.position;
		// Levels are numbered from 1, so level 1 takes carYAngle[0].
		_playerCar.transform.localEulerAngles = new Vector3 (_playerCar.transform.localEulerAngles.x, carYAngle [levelSelected - 1], _playerCar.transform.localEulerAngles.z);
		mainCamera.transform.position = spawnPoint.transform.position;
	}
	// Update is called once per frame
	void Update ()
	{
		foreach(Transform child in level.transform){
			if (child.name == "Level_" + levelSelected) {
				foreach (Transform child1 in child.transform) {
					if (child1.name == "Cars") {
						if (child1.childCount == 0) {
							StartCoroutine (WinGame ());
						} else {
							// The arrow follows whichever car is currently first under Cars.
							arrow.GetComponent<LookAtTargetController> ().Target = child1.GetChild (0).transform;
						}
					}
				}
			}
		}


		timer -= Time.deltaTime;
		timeSpentInGame+=Time.deltaTime;
		string minutes;
		string seconds;
		string newtext;

		// Example: a timer of 125.7 gives floor(2.09) = 2 and floor(5.7) = 5, shown as 02:05.
		var min2 = Mathf.Abs (Mathf.Floor (timer / 60));
		minutes = min2.ToString ("00");
		var sec2 = Mathf.Abs (Mathf.Floor (timer % 60));
		seconds = sec2.ToString ("00");

		newtext = minutes + ":" + seconds;
		text_timer.text = newtext;
		// The total time played is written to PlayerPrefs every frame.
		PlayerPrefs.SetFloat ("timeSpentInGame", timeSpentInGame);

		if (timer <= 0) {
			FindObjectOfType<RCCCarControllerV2> ().gameObject.GetComponent<RCCCarControllerV2>().enabled=false;
			StartCoroutine (levelEnded ());
		}
		
	}
	/// <summary>
	/// Public so other scripts can end the level the same way; it waits two seconds, then loads
	/// scene 4.
	/// </summary>
	public IEnumerator levelEnded ()
	{
		yield return new WaitForSeconds (2);
		Application.LoadLevel(4);
	}
	IEnumerator WinGame()
	{
		yield return new WaitForSeconds (2);
		Application.LoadLevel (3);
	}
}
