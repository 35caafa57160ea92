/*
 * Keeps one persistent object across scene loads and, on the first run, seeds PlayerPrefs with the
 * per-level time limits and lock flags that GameLogic and MainMenuUIManager read.
 */
using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class GlobalGameObject : MonoBehaviour
{
	private static GlobalGameObject instance = null;

	void Awake()
	{
		// A later copy destroys itself at once, so the first instance is the one that survives.
		if (instance) {
			DestroyImmediate(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}
	void Start()
	{
		// This key marks that the defaults were already written; existing values are left alone.
		if (PlayerPrefs.HasKey ("888")) {
			
		} else {
			PlayerPrefs.SetInt ("888", 2000);
			PlayerPrefs.SetFloat("Level1Time", 200);
			PlayerPrefs.SetFloat("Level2Time", 300);
			PlayerPrefs.SetFloat("Level3Time", 500);
			PlayerPrefs.SetFloat("Level4Time", 700);
			PlayerPrefs.SetFloat("Level5Time", 850);
			PlayerPrefs.SetFloat("Level6Time", 900);
			PlayerPrefs.SetFloat("Level7Time", 950);
			PlayerPrefs.SetFloat("Level8Time", 1000);
			PlayerPrefs.SetFloat("Level9Time", 1100);
			PlayerPrefs.SetFloat("Level10Time", 1200);
			// 0 means unlocked and 1 means locked, so only level 1 starts open.
			PlayerPrefs.SetInt("Level1Locked", 0);
			PlayerPrefs.SetInt("Level2Locked", 1);
			PlayerPrefs.SetInt("Level3Locked", 1);
			PlayerPrefs.SetInt("Level4Locked", 1);
			PlayerPrefs.SetInt("Level5Locked", 1);
			PlayerPrefs.SetInt("Level6Locked", 1);
			PlayerPrefs.SetInt("Level7Locked", 1);
			PlayerPrefs.SetInt("Level8Locked", 1);
			PlayerPrefs.SetInt("Level9Locked", 1);
			PlayerPrefs.SetInt("Level10Locked", 1);
			PlayerPrefs.SetInt("car1Locked", 0);
			PlayerPrefs.SetInt("car2Locked", 0);
			PlayerPrefs.Save ();
		}


		DontDestroyOnLoad (gameObject);
	}
	void OnDestroy()
	{
		// Only the registered instance clears the field, so destroying a duplicate keeps it set.
		if (instance == this) {
			instance = null;
		}
	}
}
