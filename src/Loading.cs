using UnityEngine;

public class Loading : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Waits until scene 2 is fully streamed. It restores normal time first, in case a pause
		// left it at zero.
		if (Application.GetStreamProgressForLevel (2) == 1) {
			Time.timeScale = 1;
			Application.LoadLevel (2);
		}
	}
}
