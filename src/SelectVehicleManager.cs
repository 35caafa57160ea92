using UnityEngine;

/// <summary>
/// Vehicle selection among the menu cars, on the same object as MainMenuUIManager.
/// </summary>
public class SelectVehicleManager : MonoBehaviour
{
	int vehicleSelected;

	public void PreviousArrowPressed ()
	{
		Transform cars = GetComponent<MainMenuUIManager> ().carsGameObject.transform;
		vehicleSelected--;
		if (vehicleSelected < 0) {
			vehicleSelected = cars.childCount - 1;
		}
		// Only the selected car is shown. GameLogic and MainGameUIManager read its index.
		for (int i = 0; i < cars.childCount; i++) {
			cars.GetChild (i).gameObject.SetActive (i == vehicleSelected);
		}
		PlayerPrefs.SetInt ("vehicleSelected", vehicleSelected);
		PlayerPrefs.Save ();
	}
	public void SelectPressed ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		MainMenuUIManager menu = GetComponent<MainMenuUIManager> ();
		menu.selectVehicle.gameObject.SetActive (false);
		menu.carsGameObject.SetActive (false);
		enabled = false;
		menu.selectLevel.gameObject.SetActive (true);
		menu.checkForLevelsLocking ();
	}
}
