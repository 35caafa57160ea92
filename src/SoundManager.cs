using UnityEngine;

public class SoundManager : MonoBehaviour
{
	// Plays the click sound, an AudioSource on this object.
	public void playSound ()
	{
		GetComponent<AudioSource> ().Play ();
	}
}
