/*
 * Starts a run from the menu. A returning player starts with a tap. On the first launch "fTime" is
 * 0 and only a drag starts the run: it shows a tutorial for 2.5 seconds, begins after one second,
 * and then saves fTime as 1. Both paths hide menu panels, show game panels, load the saved time
 * scale and level, log GameAnalytics progression events and start ObjSpawn.SpawnObj. The static
 * canPlay gates both paths and also gates PlayerMove's dragging.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class playTap : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    public Text tapYoPlayText;
    public GameObject tutorPanel;
    public static bool canPlay;
    public GameObject[] menuPanel, gamePanels;
    public static bool timescaleGO;

    public bgChange bgChange;

    public AudioSource buttonSource;

    private int firstTime, tutorShow;

    void Awake()
    {
        firstTime = PlayerPrefs.GetInt("fTime");
        tutorShow = PlayerPrefs.GetInt("tutorShow");
        
        canPlay = false;
        buttonSource = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("level") == 0)
        {
            Player.level = 1;
        }
        else
        {
            Player.level = PlayerPrefs.GetInt("level");
        }
    }

    void Start()
    {
        Player.countFood = 0;
        GameAnalytics.Initialize();
        if (firstTime == 0)
        {
            tapYoPlayText.text = "swipe to play";
        }
        else
        {
            tapYoPlayText.text = "tap to play";
        }
    }

    void Update()
    {
        // Click volume follows soundVolume, 0 or 1, every frame.
        buttonSource.volume = MenuUI.soundVolume;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Fires once per scene, because canPlay becomes true here and only Awake resets it. The
        // tap-to-play text must be active, and bgChange hides it for a locked location.
        if (firstTime == 1 && canPlay == false && bgChange.tapToPlayText.gameObject.activeSelf)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Start");
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Location " + bgChange.bgNum);
            Player.level = 4;
            Player.countFood = 0;
            buttonSource.Play();
            Player.bestScore = PlayerPrefs.GetInt("bestScore");
            canPlay = true;
            bgChange.tapToPlayText.gameObject.SetActive(false);
            for (int i = 0; i < menuPanel.Length; i++)
            {
                menuPanel[i].SetActive(false);
            }
            for (int i = 0; i < gamePanels.Length; i++)
            {
                gamePanels[i].SetActive(true);
            }
            // A missing or zero saved time scale reads as 0, so 1 is used instead.
            if (PlayerPrefs.GetFloat("timeScale") != 0)
            {
                Player.timeScale = PlayerPrefs.GetFloat("timeScale");
            }
            else
            {
                Player.timeScale = 1;
            }
            
            Player.timeScaleGo = true;
            // Reloads the saved level, replacing the 4 set above; an unsaved level of 0 becomes 1.
            if (PlayerPrefs.GetInt("level") == 0)
            {
                Player.level = 1;
            }
            else
            {
                Player.level = PlayerPrefs.GetInt("level");
            }
            // Uses the same saved bgNum that ObjSpawn uses to pick objects, so the sprites match
            // what spawns.
            bgChange.mainBG.sprite = bgChange.backgrounds[PlayerPrefs.GetInt("bgNum")];
            bgChange.player.GetComponent<SpriteRenderer>().sprite = bgChange.spazes[PlayerPrefs.GetInt("bgNum")];
            StartCoroutine(Camera.main.GetComponent<ObjSpawn>().SpawnObj());
            
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // canPlay is set at once, so further drags and taps do nothing while FirstStart waits.
        if (firstTime == 0 && canPlay == false && bgChange.tapToPlayText.gameObject.activeSelf)
        {
            buttonSource.Play();
            bgChange.tapToPlayText.gameObject.SetActive(false);
            for (int i = 0; i < menuPanel.Length; i++)
            {
                menuPanel[i].SetActive(false);
            }
            tutorPanel.SetActive(true);
            StartCoroutine(closeTutor());
            StartCoroutine(FirstStart());
            canPlay = true;
        }
    }

    private IEnumerator closeTutor()
    {
        // closeTutor and FirstStart run together, so the tutorial hides 1.5 seconds after the run
        // begins.
        yield return new WaitForSeconds(2.5f);
        tutorPanel.SetActive(false);
    }

    private IEnumerator FirstStart()
    {
        yield return new WaitForSeconds(1);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Start");
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Location " + bgChange.bgNum);
        Player.countFood = 0;
        Player.bestScore = PlayerPrefs.GetInt("bestScore");
        bgChange.tapToPlayText.gameObject.SetActive(false);
        for (int i = 0; i < menuPanel.Length; i++)
        {
            menuPanel[i].SetActive(false);
        }
        for (int i = 0; i < gamePanels.Length; i++)
        {
            gamePanels[i].SetActive(true);
        }
        if (PlayerPrefs.GetFloat("timeScale") != 0)
        {
            Player.timeScale = PlayerPrefs.GetFloat("timeScale");
        }
        else
        {
            Player.timeScale = 1;
        }

        Player.timeScaleGo = true;
        if (PlayerPrefs.GetInt("level") == 0)
        {
            Player.level = 1;
        }
        else
        {
            Player.level = PlayerPrefs.GetInt("level");
        }
        bgChange.mainBG.sprite = bgChange.backgrounds[PlayerPrefs.GetInt("bgNum")];
        bgChange.player.GetComponent<SpriteRenderer>().sprite = bgChange.spazes[PlayerPrefs.GetInt("bgNum")];
        StartCoroutine(Camera.main.GetComponent<ObjSpawn>().SpawnObj());
        // Saving fTime as 1 makes later launches use the tap path and the "tap to play" label.
        firstTime = 1;
        PlayerPrefs.SetInt("fTime", firstTime);
    }

}
