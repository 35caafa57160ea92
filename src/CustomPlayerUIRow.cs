/*
 * Holds one player row's text fields and avatar; Awake copies the avatar material so edits affect
 * only this row, and Disable clears the texts and hides the avatar.
 */
using UnityEngine;


public class CustomPlayerUIRow : MonoBehaviour
{
	public TextMesh playerId;
	public TextMesh playerName;
	public GameObject avatar;
	public TextMesh hasIcon;
	public TextMesh hasImage;

	void Awake()
	{
		avatar.GetComponent<Renderer>().material = new Material (avatar.GetComponent<Renderer> ().material);
	}
	public void Disable()
	{
		hasIcon.text = string.Empty;
		hasImage.text = string.Empty;
		playerId.text = string.Empty;
		playerName.text = string.Empty;
		avatar.GetComponent<Renderer>().enabled = false;
	}
}
