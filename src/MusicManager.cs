using UnityEngine;

/// <summary>
/// Background music: an AudioSource on this object that plays from the game's start.
/// </summary>
public class MusicManager : MonoBehaviour
{
	AudioSource music;

	void Awake ()
	{
		music = GetComponent<AudioSource> ();
		music.Play ();
	}
	public void pauseMusic ()
	{
		music.Pause ();
	}
	public void resumeMusic ()
	{
		music.UnPause ();
	}
}
