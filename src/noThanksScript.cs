/*
 * Runs the continue-offer panel after a loss. While the static timerGO is true, a ten-second count
 * fills loader images; nothing in this class sets timerGO to true. A timeout or a tap on the panel
 * closes it, may show an interstitial, and starts Player.fallCont. A finished rewarded video calls
 * Continue instead, which removes a no-food object, clears lose and restarts ObjSpawn's spawning.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using AppodealAds;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class noThanksScript : MonoBehaviour, IPointerDownHandler, IRewardedVideoAdListener
{
    public Player Player;

    public UnityEngine.UI.Image[] loaderImg;
    public Sprite[] loaderColor;

    public static bool timerGO;
    public static float timer;

    private bool skiped;

    private const string appKey = "YOUR_APPODEAL_APP_KEY";

    private void Awake()
    {
        loaderClean();
    }


    void Start ()
    {
        InitAds();
    }

    private void InitAds()
    {
        Appodeal.disableLocationPermissionCheck();
        // Registers this object as the rewarded video listener, so onRewardedVideoFinished leads
        // to Continue.
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        Appodeal.setRewardedVideoCallbacks(this);
    }

    public void loaderClean()
    {
        for (int i = 0; i < loaderImg.Length; i++)
        {
            loaderImg[i].sprite = loaderColor[0];
        }
    }

    void Update ()
    {
		if(timerGO)
        {
            // Dividing by timeScale undoes the scaling, so the count runs in real seconds; at
            // timeScale 0.5, each frame adds twice deltaTime.
            timer += Time.deltaTime/Time.timeScale;
            if (timer >= 10)
            {
                timerGO = false;
                timer = 0;
                ClosePan();
                // rnd >= 40 over 0 to 99 gives a 60% chance, and only when an interstitial is
                // loaded.
                int rnd = Random.Range(0, 100);
                if (rnd >= 40 && Appodeal.isLoaded(Appodeal.INTERSTITIAL))
                {
                    Appodeal.show(Appodeal.INTERSTITIAL);
                }
                StartCoroutine(Player.fallCont());
            }
            loaderClean();
            // Lights the images with index below timer-1; at timer 3.5 that is indices 0 to 2.
            // Timer stays below 10 here, so at most nine images are lit.
            for(int i = 0; i < timer-1; i++)
            {
                loaderImg[i].sprite = loaderColor[1];
            }
        }
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        int rnd = Random.Range(0, 100);
        if(rnd >= 40 && Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
        timerGO = false;
        timer = 0;
        ClosePan();
        StartCoroutine(Player.fallCont());
        
    }

    public void ClosePan()
    {
        GetComponent<Animation>().Play("rewardAnim");
    }

    public void RewardVideoBut()
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public void Continue()
    {
        ClosePan();
        ObjSpawn.lose = false;
        Destroy(GameObject.FindGameObjectWithTag("noFood"));
        StartCoroutine(Camera.main.GetComponent<ObjSpawn>().SpawnObj());
        loaderClean();
        timerGO = false;
        timer = 0;
    }

    public void onRewardedVideoLoaded()
    {
        
    }

    public void onRewardedVideoFailedToLoad()
    {
        
    }

    public void onRewardedVideoShown()
    {

    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        Continue();
    }

    public void onRewardedVideoClosed(bool finished)
    {
        skiped = !finished;
    }
}
