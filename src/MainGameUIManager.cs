/*
 * Handles the in-game HUD: it shows the player car's health, fires its Gun while the fire button
 * is held, switches between two camera distances and runs the pause menu, which freezes time and
 * shows ads. It expects GameLogic on the same object to pick the same car entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#pragma warning disable 618

public class MainGameUIManager : MonoBehaviour
{
	public Camera mainRCCCamera;

	public GameObject pauseCanvas;
	int currentCameraPosition;

	// Vehicle gun to be fired
	GameObject playerGun;
	bool fireGun;

	// Vehicle to get the health of the player
	GameObject playerCar;
    public Text healthText;

	// Use this for initialization
	void Start ()
	{
		currentCameraPosition = 1;
		// Uses the same vehicleSelected index as GameLogic, so both refer to the same car.
		playerCar = gameObject.GetComponent<GameLogic> ().carsPrefabs [PlayerPrefs.GetInt ("vehicleSelected")];
		foreach (Transform child in playerCar.transform) {
			if(child.gameObject.name=="Gun")
			playerGun = child.gameObject;

		}
	}
	
	// Update is called once per frame
	void Update ()
	{
        healthText.text = "Health: " + playerCar.GetComponent<PlayerDamage>().playerHealth + "%";
		// The activeInHierarchy check stops Escape from reopening the pause menu and showing the
		// ads again.
		if (!pauseCanvas.gameObject.activeInHierarchy && Input.GetKeyDown (KeyCode.Escape)) {
			pauseCanvas.gameObject.SetActive (true);
			Time.timeScale = 0;
			GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
			GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showVideoAd ();
		}

		// fireGun stays true between OnPointerDownFire and OnPointerUpFire, so LaunchWeapon is
		// called every frame while the button is held.
		if (fireGun) {
			playerGun.GetComponent <WeaponController> ().LaunchWeapon ();
		} else if (!fireGun) {
			return;
		}
	}
	public void cameraIconPressed(){
		if (currentCameraPosition==1) {
			Camera.main.GetComponent<RCCCarCamera> ().isMovingCameraButtonPressed = true;
		}
	}
	public void cameraIconRemoved()
	{
		if (currentCameraPosition == 1) {
			Camera.main.GetComponent<RCCCarCamera> ().isMovingCameraButtonPressed = false;
		}
	}
	/// <summary>
	/// Position 1 is distance 6 and height 2; position 2 is distance 10 and height 3. Start sets
	/// position 1 without applying these values.
	/// </summary>
	public void CameraClicked()
	{
		if (currentCameraPosition == 1) {
			currentCameraPosition = 2;
			mainRCCCamera.GetComponent<RCCCarCamera> ().distance = 10;
			mainRCCCamera.GetComponent<RCCCarCamera> ().height = 3;
		} else if (currentCameraPosition == 2) {
			currentCameraPosition = 1;
			mainRCCCamera.GetComponent<RCCCarCamera> ().distance = 6;
			mainRCCCamera.GetComponent<RCCCarCamera> ().height = 2;
		}
	}
	public void OnPointerDownFire()
	{
		fireGun = true;
	}
	public void OnPointerUpFire()
	{
		fireGun = false;
	}
	public void pauseClicked()
	{
		pauseCanvas.gameObject.SetActive (true);
		Time.timeScale = 0;
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showVideoAd ();
	}
	public void resumeClicked()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		pauseCanvas.gameObject.SetActive (false);
		Time.timeScale = 1;
	}
	public void replayClicked()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// timeScale is global and survives scene loads, so it is reset to 1 before leaving a
		// paused game.
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}
	public void mainMenuClicked()
	{
		// Resumes the music that GameLogic.Start paused.
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Time.timeScale = 1;
		Application.LoadLevel (0);
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPIcon ();
	}
}
