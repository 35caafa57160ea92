/*
 * Runs the level-cleared screen: on start it resumes music, unlocks the next level in PlayerPrefs,
 * shows the stored play time and requests ads. The button handlers then play a click sound and
 * load scene 0 or 1, or open more apps.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleted : MonoBehaviour
{
    public Text timeSpentText;
    int levelCleared;

    // Use this for initialization
    void Start()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();

        levelCleared = PlayerPrefs.GetInt("levelSelected");

        int unlockLevel = levelCleared + 1;

        // A 0 under Level<n>Locked marks level n unlocked, so clearing level 3 writes Level4Locked
        // = 0; Save then writes it to disk.
        PlayerPrefs.SetInt("Level" + unlockLevel + "Locked", 0);
        PlayerPrefs.Save();

        // RoundToInt rounds the stored seconds, so 42.6 shows as TIME: 43 sec.
        timeSpentText.text = "TIME: " + Mathf.RoundToInt(PlayerPrefs.GetFloat("timeSpentInGame")) + " sec";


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
        Application.LoadLevel(1);
    }

    public void nextMissionClicked()
    {
        levelCleared++;
        // Caps the level at 10: clearing level 10 makes levelCleared 11, which is set back to 10,
        // so level 10 is played again.
        if (levelCleared > 10)
        {
            levelCleared = 10;
        }
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        PlayerPrefs.SetInt("levelSelected", levelCleared);
        PlayerPrefs.Save();
        Application.LoadLevel(1);
    }

    public void moreGamesClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showMoreApps();
    }



}
