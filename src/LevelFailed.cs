/*
 * Runs the level-failed screen: on start it resumes music, reads the stored level and requests
 * ads. Its buttons play a click sound, then load scene 0, reload scene 1 or open more apps.
 */
using UnityEngine;

public class LevelFailed : MonoBehaviour
{
    int level;

    // Use this for initialization
    void Start()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();

        level = PlayerPrefs.GetInt("levelSelected");

        //SHOWING ADS 
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPInterstatial();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showVideoAd();
    }

    public void mainMenuClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Application.LoadLevel(0);

        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
    }

    public void replayClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // No progress is written here, so scene 1 loads with levelSelected unchanged and the same
        // level is retried.
        Application.LoadLevel(1);
    }

    public void moreGamesClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showMoreApps();
    }
}
