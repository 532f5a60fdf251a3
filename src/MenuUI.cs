/*
 * Runs the menu: it restores or initializes the sound setting, shows a bottom banner ad, and
 * refreshes the best score and the current and next level labels every frame. The static
 * soundVolume is also read by bgChange and playTap to mute music and clicks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AppodealAds;
using AppodealAds.Unity.Api;

public class MenuUI : MonoBehaviour
{
    public Text menuBestScoretext;
    public Text[] levelNums;

    public static float soundVolume;

    public Sprite[] soundSprites;
    public Button soundBut;

    private const string appKey = "YOUR_APPODEAL_APP_KEY";

    private int firstTime;

    private void Awake()
    {
        // GetInt returns 0 for a missing key, so 0 marks the first launch; volume 1 is saved and
        // the flag is set.
        firstTime = PlayerPrefs.GetInt("firstTime");
        if (firstTime == 0)
        {
            soundVolume = 1;
            PlayerPrefs.SetFloat("soundVolume", soundVolume);
            PlayerPrefs.SetInt("firstTime", 1);
        }
        else
        {
            soundVolume = PlayerPrefs.GetFloat("soundVolume");
        }
        // This class only ever saves 0 or 1, so the volume is also the index into soundSprites.
        soundBut.image.sprite = soundSprites[(int)soundVolume];        
    }

    private void Start()
    {
        InitAds();
        // InitAds must run first because it initializes the banner type that show then requests.
        Appodeal.show(Appodeal.BANNER_BOTTOM);
    }
    private void InitAds()
    {
        Appodeal.disableLocationPermissionCheck();
        Appodeal.initialize(appKey, Appodeal.BANNER_BOTTOM);
    }

    private void Update()
    {
        menuBestScoretext.text = PlayerPrefs.GetInt("bestScore").ToString();
        levelNums[0].text = Player.level.ToString();
        levelNums[1].text = (Player.level + 1).ToString();
    }

    public void soundSet()
    {
        if (soundVolume == 0)
        {
            soundVolume = 1;
            PlayerPrefs.SetFloat("soundVolume", soundVolume);
        }
        else
        {
            soundVolume = 0;
            PlayerPrefs.SetFloat("soundVolume", soundVolume);
        }
        soundBut.image.sprite = soundSprites[(int)soundVolume];
    }
}
