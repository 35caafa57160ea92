using UnityEngine;

public class Boundary : MonoBehaviour
{
    public bool mainGameBoundary;
    public bool freeplayBoundary;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void OnTriggerEnter(Collider other)
	{
		// Only the player's collider named Body ends the level. levelEnded loads scene 4 after two
		// seconds.
		if (other.gameObject.name == "Body") {
			StartCoroutine (GameObject.Find("ScriptManager").GetComponent<GameLogic> ().levelEnded ());
		}
	}
}
