/*
 * Holds one leaderboard row's text fields and avatar; Awake gives the avatar its own copy of its
 * material so changes to one row stay local, and Disable blanks the row.
 */
using UnityEngine;
using EasyMobile;


public class CustomLeaderboardFiledsHolder : MonoBehaviour
{	
	public TextMesh rank;
	public TextMesh score;
	public TextMesh playerId;
	public TextMesh playerName;
	public GameObject avatar;

	void Awake()
	{
		avatar.GetComponent<Renderer>().material = new Material (avatar.GetComponent<Renderer> ().material);
	}
	public void Disable()
	{
		rank.text = string.Empty;
		score.text = string.Empty;
		playerId.text = string.Empty;
		playerName.text = string.Empty;
		avatar.GetComponent<Renderer>().enabled = false;
	}
}
