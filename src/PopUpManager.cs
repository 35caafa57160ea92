using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the message popup and the quit popup. Their close buttons set the panel inactive.
/// </summary>
public class PopUpManager : MonoBehaviour
{
	public GameObject popUp;
	public GameObject quitPopUp;
	public Text popUpHeadingText;
	public Text popUpMessageText;

	public void DisplayPopUp ()
	{
		popUp.SetActive (true);
	}
	public void displayApplicationQuitPopup ()
	{
		quitPopUp.SetActive (true);
	}
	public void quitYesPressed ()
	{
		Application.Quit ();
	}
}
