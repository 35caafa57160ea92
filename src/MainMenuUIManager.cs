/*
 * Runs the main menu's panels and buttons. Play opens vehicle selection, other buttons show ads, a
 * rate prompt or more apps, and level buttons either report a lock or store the level and load
 * scene 1. The lock flags are the LevelNLocked values seeded by GlobalGameObject, where 1 means
 * locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#pragma warning disable 618

public class MainMenuUIManager : MonoBehaviour
{
	public GameObject mainMenu;
	public GameObject selectVehicle;
	public GameObject selectLevel;
	public GameObject carsGameObject;
	// Use this for initialization
	void Start ()
	{
		mainMenu.gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape only prompts to quit while the main menu panel is shown.
		if (mainMenu.gameObject.activeInHierarchy && Input.GetKeyDown (KeyCode.Escape)) {
			GameObject.Find ("PopupManager").GetComponent<PopUpManager> ().displayApplicationQuitPopup ();
		}
	}
	public void playPressed()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().hideCPIcon ();
		mainMenu.gameObject.SetActive (false);
		selectVehicle.gameObject.SetActive (true);
		GetComponent<SelectVehicleManager> ().enabled = true;
		// Runs twice, for i = 0 and i = 1.
		for (int i = 0; i <= 1; i++) {
			GetComponent<SelectVehicleManager> ().PreviousArrowPressed ();
		}
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}
	public void RestorePurchasesPressed()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
	}
	public void AppOfTheDayPressed()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// A video is shown if any of the three providers reports one ready; otherwise an
		// interstitial plays and a Sorry popup appears.
		if ((GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ()._isChartboostHasRewardedVideo () || GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().isLeadboltVideoAvailable () || GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().isUnityAdsVideoAvailable ())) {
			GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showVideoAd ();
		} else {
			GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
			GameObject.Find ("PopupManager").GetComponent<PopUpManager> ().DisplayPopUp ();
			GameObject.Find ("PopupManager").GetComponent<PopUpManager> ().popUpHeadingText.text = "Sorry";
			GameObject.Find ("PopupManager").GetComponent<PopUpManager> ().popUpMessageText.text = "No Game Available. Please try again later!";
		}
	}
	public void RateUsPressed()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showRateUs ();
	}
	public void MoreGamesPressed()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showMoreApps ();
	}
	public void checkForLevelsLocking()
	{
		



		// Buttons must appear in the order Level1, Level2 and so on. levelNo advances only on a
		// match, so a button out of order is skipped, while other children between them are
		// ignored.
		int levelNo = 1;
		foreach (Transform child in selectLevel.transform) {
			if (child.gameObject.name == "Level" + levelNo) {
				foreach (Transform child1 in child) {
					if (child1.gameObject.name == "LockContainer") {
						// Example: with Level2Locked at 0, Level2's LockContainer is hidden; with
						// it at 1, the lock stays visible.
						if (PlayerPrefs.GetInt ("Level" + levelNo + "Locked") == 0) {
							child1.gameObject.SetActive (false);
							PlayerPrefs.SetInt ("Level" + levelNo + "Locked", 0);
							PlayerPrefs.Save ();
						}
					}
				}
				levelNo++;
			}
		}
	}
	public void levelSelected(int levelNumber)
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// Only the value 1 blocks; any other value, including a missing key read as 0, lets the
		// level load.
		if (PlayerPrefs.GetInt ("Level" + levelNumber + "Locked") == 1) {
			GameObject.Find ("PopupManager").GetComponent<PopUpManager> ().popUpHeadingText.text = "LOCKED";
			GameObject.Find ("PopupManager").GetComponent<PopUpManager> ().popUpMessageText.text = "This level is locked! Complete previous levels to unlock this level.";
			GameObject.Find ("PopupManager").GetComponent<PopUpManager> ().DisplayPopUp ();
		} else {
			// GameLogic.Start reads this key to choose which Level_N to activate.
			PlayerPrefs.SetInt ("levelSelected", levelNumber);
			PlayerPrefs.Save ();
			Application.LoadLevel (1);
		}
	}
	/// <summary>
	/// Returns from level selection to vehicle selection, showing the car models again and
	/// re-enabling SelectVehicleManager.
	/// </summary>
	public void levelBackPressed()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		selectLevel.gameObject.SetActive(false);
		selectVehicle.gameObject.SetActive (true);
		carsGameObject.SetActive (true);
		GetComponent<SelectVehicleManager> ().enabled = true;
	}
}
