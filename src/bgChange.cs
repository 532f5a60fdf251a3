/*
 * Runs the location picker. It shows the saved location's background, player sprite and music, and
 * hides the arrow at either end. Each arrow press moves the static bgNum, but "bgNum" is only
 * saved when the saved level meets that location's threshold. playTap and ObjSpawn read that saved
 * key when a run starts, so a locked location can be shown but is never played. While tap-to-play
 * is hidden, the lock image shows and the tutorial hint is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class bgChange : MonoBehaviour
{
    public playTap playTap;
    
    public Text missionText, tapToPlayText;

    public static int bgNum;

    public GameObject player, tutor, lockImg;

    public Image mainBG;
    public Sprite[] backgrounds, spazes;
    public Image[] changeButs;
    public static int[] newLocation;
    public AudioSource BGsource;
    public AudioClip[] bgClips;

    private void newLocationCheck()
    {
        // The array is sized to backgrounds and slot 0 stays 0; slots 1 to 4 read the new1 to new4
        // flags, which are 0 when unset.
        newLocation = new int[backgrounds.Length];
        newLocation[1] = PlayerPrefs.GetInt("new1");
        newLocation[2] = PlayerPrefs.GetInt("new2");
        newLocation[3] = PlayerPrefs.GetInt("new3");
        newLocation[4] = PlayerPrefs.GetInt("new4");
    }

    private void Awake()
    {
        BGsource = GetComponent<AudioSource>();
        newLocationCheck();
        // An unsaved key reads as 0, so a fresh install starts on location 0.
        bgNum = PlayerPrefs.GetInt("bgNum");

        mainBG.sprite = backgrounds[bgNum];
        player.GetComponent<SpriteRenderer>().sprite = spazes[bgNum];

        BGsource.clip = bgClips[PlayerPrefs.GetInt("bgNum")];
        BGsource.Play();
    }

    void Update()
    {
        // Music plays at a fixed 0.1 whenever sound is on; soundVolume acts only as an on/off
        // switch here.
        if (MenuUI.soundVolume != 0)
        {
            BGsource.volume = 0.1f;
        }
        else
        {
            BGsource.volume = 0f;
        }
        if (tapToPlayText.gameObject.activeSelf)
        {
            tutor.SetActive(true);
        }
        else
        {
            tutor.SetActive(false);
        }
        lockImg.SetActive(!tapToPlayText.gameObject.activeSelf);

        // Alpha 0 hides the left arrow at the first location and the right arrow at the last,
        // where changeBG's clamp would not move anyway.
        if (bgNum != 0)
        {
            changeButs[0].color = new Color(1, 1, 1, 1);
        }
        else
        {
            changeButs[0].color = new Color(1, 1, 1, 0);
        }
        if (bgNum != backgrounds.Length -1)
        {
            changeButs[1].color = new Color(1, 1, 1, 1);
        }
        else
        {
            changeButs[1].color = new Color(1, 1, 1, 0);
        }
        mainBG.sprite = backgrounds[bgNum];
        player.GetComponent<SpriteRenderer>().sprite = spazes[bgNum];
    }

    public void changeBG(int direction)
    {
        // Clamping keeps bgNum within 0 to Length-1; with 5 backgrounds, a +1 press at 4 stays at
        // 4 and runs that location's branch again.
        bgNum = Mathf.Clamp(bgNum + direction, 0, backgrounds.Length - 1);

        if (bgNum == 0)
        {
            missionText.text = null;
            PlayerPrefs.SetInt("bgNum", bgNum);
            tapToPlayText.gameObject.SetActive(true);
            BGsource.Stop();
            BGsource.clip = bgClips[PlayerPrefs.GetInt("bgNum")];
            BGsource.Play();
        }
        if (bgNum == 1)
        {
            // Level thresholds are 5, 15, 30 and 50 for locations 1 to 4. A locked choice hides
            // tap-to-play, which stops playTap from starting a run, and leaves the saved bgNum
            // unchanged.
            if (PlayerPrefs.GetInt("level") >= 5)
            {
                tapToPlayText.gameObject.SetActive(true);
                missionText.text = null;
                PlayerPrefs.SetInt("bgNum", bgNum);
                BGsource.Stop();
                BGsource.clip = bgClips[PlayerPrefs.GetInt("bgNum")];
                BGsource.Play();
            }
            else
            {
                tapToPlayText.gameObject.SetActive(false);
                missionText.text = "you need 5 level";
            }
        }
        if (bgNum == 2)
        {
            if (PlayerPrefs.GetInt("level") >= 15)
            {
                tapToPlayText.gameObject.SetActive(true);
                missionText.text = null;
                PlayerPrefs.SetInt("bgNum", bgNum);
                BGsource.Stop();
                BGsource.clip = bgClips[PlayerPrefs.GetInt("bgNum")];
                BGsource.Play();
            }
            else
            {
                tapToPlayText.gameObject.SetActive(false);
                missionText.text = "you need 15 level";
            }
        }
        if (bgNum == 3)
        {
            if (PlayerPrefs.GetInt("level") >= 30)
            {
                tapToPlayText.gameObject.SetActive(true);
                missionText.text = null;
                PlayerPrefs.SetInt("bgNum", bgNum);
                BGsource.Stop();
                BGsource.clip = bgClips[PlayerPrefs.GetInt("bgNum")];
                BGsource.Play();
            }
            else
            {
                tapToPlayText.gameObject.SetActive(false);
                missionText.text = "you need 30 level";
            }
        }
        if (bgNum == 4)
        {
            if (PlayerPrefs.GetInt("level") >= 50)
            {
                tapToPlayText.gameObject.SetActive(true);
                missionText.text = null;
                PlayerPrefs.SetInt("bgNum", bgNum);
                BGsource.Stop();
                BGsource.clip = bgClips[PlayerPrefs.GetInt("bgNum")];
                BGsource.Play();
            }
            else
            {
                tapToPlayText.gameObject.SetActive(false);
                missionText.text = "you need 50 level";
            }
        }
        // The click plays on every press, even at a clamped end.
        playTap.buttonSource.Play();
    }
}
