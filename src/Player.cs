/*
 * Food objects that touch the player stack on it, up to six; a noFood object ends the run. On the
 * sixth catch, Update calls levelUp and starts upLevel, which after a pause clears the stack,
 * raises the saved target time scale, may unlock a location and restarts spawning through
 * ObjSpawn.SpawnObj. A loss calls lose, then either offers the reward panel once or may show an
 * interstitial and runs fallCont, which throws the player and opens the lose panel. ObjSpawn.lose
 * blocks catches while either sequence runs. Delays are multiplied and animation speeds divided by
 * Time.timeScale so their real duration holds as play speeds up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class Player : MonoBehaviour
{
    public noThanksScript noThanksScript;
    public bgChange bgChange;
    public GameObject part, cross;
    public Material partMat;
    public Texture[] puzirs;
    public GameObject LosePan, levelUpPan,rewardPan;
    public List<GameObject> foodObjects;
    public Text levelText;
    /// <summary>
    /// Static, so it survives scene reloads; levelUp saves it to PlayerPrefs "level", and
    /// newLocShow picks locations from it.
    /// </summary>
    public static int level=1;
    public Vector2 foodPos;
    /// <summary>
    /// Target that Update eases Time.timeScale toward while timeScaleGo is set; upLevel raises it
    /// and saves it as "timeScale".
    /// </summary>
    public static float timeScale;
    public static bool timeScaleGo;
    public Text[] scores;
    public static int score;
    public static int bestScore;
    public Image[] indicator;
    public Sprite[] indColor;
    /// <summary>
    /// Number of pieces in the current stack, which drives the indicator; reset only in upLevel.
    /// </summary>
    public static int countFood;
    public GameObject newLocText;
    public GameObject[] loseAnims;
    public GameObject onSpazFood;
    /// <summary>
    /// Set when a noFood object is caught and used later by fallCont, so fallCont must not start
    /// before that catch.
    /// </summary>
    Rigidbody2D noFoodRB;
    public TextMesh winText;
    public Text rewardLevelText;
    string[] textsWin = new string[]{"PERFECT","NICE","SUPER","EXCELLENT","GREAT","GOOD","AWESOME","SWEET","BEAUTIFUL","COOL","FINE","FANTASTIC"};
    private AudioSource playerSource;
    public AudioClip[] clips;
    /// <summary>
    /// Index in foodObjects of the top stacked piece: -1 means an empty stack, and 5 means six
    /// pieces, which triggers a level up.
    /// </summary>
    int topFoodIndex = -1;
    /// <summary>
    /// Counts reward-panel offers; Start zeroes it, so the offer comes at most once per start of
    /// this component.
    /// </summary>
    int tryCount;
    const string appKey = "YOUR_APPODEAL_APP_KEY";

    private void Awake()
    {
        playerSource = GetComponent<AudioSource>();
        timeScaleGo = false;
        score = 0;
        scores[2].text = score.ToString();
        // Assumes indicator holds at least six images; indColor[0] marks an unused slot and
        // indColor[1] a filled one.
        for (int i = 0; i < 6; i++)
        {
          indicator[i].sprite = indColor[0];
        }
    }
    private void Start()
    {
        // Must be zero before any loss so the first qualifying loss can reach the reward panel.
        tryCount = 0;
        InitAds();
        GameAnalytics.Initialize();
    }
    void InitAds()
    {
        Appodeal.disableLocationPermissionCheck();
        // Only the interstitial type is initialized, and it is the only ad type this class checks
        // and shows.
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL);
    }
    void Update()
    {
        playerSource.volume = MenuUI.soundVolume;
        // Fires on the frame the sixth piece lands. levelUp sets topFoodIndex back to -1, so this
        // runs once per stack.
        if(topFoodIndex >=5)
        {
            levelUp();
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "levelUp"+level.ToString());
            StartCoroutine(upLevel());
        }
        // Because deltaTime is scaled, dividing by Time.timeScale makes the step about
        // (timeScale-1)/5 per real second; from 1 to a target of 1.5 that is 0.1 per second, so
        // about 5 seconds.
        if(timeScaleGo){
          Time.timeScale = Mathf.MoveTowards(Time.timeScale, timeScale, (((timeScale-1f)/5f) / Time.timeScale) * Time.deltaTime);
        }
        // The indicator is repainted every frame: all six slots are cleared, then the first
        // countFood are filled, and countFood stays within six because catches stop at six pieces.
        for (int i = 0; i < 6; i++)
        {
          indicator[i].sprite = indColor[0];
        }
        if(countFood!=0){
          for (int i = 0; i < countFood; i++)
          {
            indicator[i].sprite = indColor[1];
          }
        }


    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // ObjSpawn.lose blocks catches after a loss and during the level-up pause. topFoodIndex < 5
        // caps the stack at six.
        if (other.gameObject.tag == "food" && ObjSpawn.lose == false && topFoodIndex < 5)
        {
            // clips[0] is the catch sound, clips[1] the loss sound and clips[2] the level-up
            // sound.
            playerSource.clip = clips[0];
            playerSource.Play();
            score++;
            scores[2].text = score.ToString();
            // partMat is a shared material, so changing its texture before Instantiate gives the
            // new particle a random puzirs texture and also changes every other object using that
            // material.
            partMat.mainTexture = puzirs[Random.Range(0, puzirs.Length)];
            Instantiate(part, other.transform.position, Quaternion.identity);
            winTextSpawn(other);
            topFoodIndex++;
            countFood++;
            // Parenting makes the piece move with the player; upLevel later destroys children from
            // index 2 up.
            other.transform.parent = this.transform;
            if (topFoodIndex == 0)
            {
                // The first piece sits at the player's x and at the height of child 1, which
                // upLevel keeps, as the stack base.
                foodPos = new Vector2(transform.position.x, transform.GetChild(1).position.y);
                other.gameObject.GetComponent<foodSize>().pos = foodPos;
            }
            else if (topFoodIndex > 0)
            {
                // Relies on foodObjects.Count equalling topFoodIndex here. Sizes act as
                // half-heights: a previous y of 1.0 with sizes 0.3 and 0.4 gives 1.7.
                foodPos = new Vector2(transform.position.x, foodObjects[topFoodIndex - 1].transform.position.y + other.gameObject.GetComponent<foodSize>().size + foodObjects[topFoodIndex - 1].GetComponent<foodSize>().size);
                other.gameObject.GetComponent<foodSize>().pos = foodPos;
                // Each piece sorts one above the piece below it, so newer pieces draw on top.
                other.gameObject.GetComponent<SpriteRenderer>().sortingOrder = foodObjects[topFoodIndex - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
            }
            other.gameObject.GetComponent<objFallDown>().fallSpeed = 0;
            // With the collider removed and the fall speed at zero, the piece cannot trigger
            // another catch.
            Destroy(other.gameObject.GetComponent<Collider2D>());
            // Added only after its position is computed, so foodObjects[topFoodIndex - 1] above
            // still refers to the previous piece.
            foodObjects.Add(other.gameObject);
            // onPaz marks the piece as stacked, so lose and levelUp keep it while they destroy
            // loose pieces.
            other.gameObject.GetComponent<foodSize>().onPaz = true; 
            other.gameObject.GetComponent<foodSize>().moveTowards=true;
        }
        if (other.gameObject.tag == "noFood")
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "lose ", score);
            playerSource.clip = clips[1];
            playerSource.Play();
            Instantiate(cross, other.transform.position, Quaternion.identity, other.transform);
            other.gameObject.GetComponent<objFallDown>().onPaz = true;
            other.gameObject.GetComponent<objFallDown>().fallSpeed = 0;
            // The body starts unsimulated so the object stays in place until fallCont enables it
            // about 0.7 seconds later.
            noFoodRB = other.gameObject.AddComponent<Rigidbody2D>();
            noFoodRB.simulated = false;
            // The reward panel opens only with three or more stacked pieces on the first loss;
            // with countFood 2, or a second loss after tryCount rose, the other branch runs.
            if(countFood>=3 && tryCount == 0)
            {
                lose();
                noThanksScript.loaderClean();
                StartCoroutine(rewardPanOpen());
                tryCount++;
            }
            else
            {
               // A value from 70 to 99 is a 30% chance, and the interstitial shows only if one is
               // already loaded.
               int rnd = Random.Range(0,100);
                if(rnd>=70){
                   if(Appodeal.isLoaded(Appodeal.INTERSTITIAL)){
                    Appodeal.show(Appodeal.INTERSTITIAL);
                   }
               }
            lose();
            StartCoroutine(fallCont());
            }
            
        }

    }

    public  IEnumerator rewardPanOpen(){
      // WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the delay near
      // one real second.
      yield return new WaitForSeconds(1f*Time.timeScale);
      rewardLevelText.text = "Level:"+level.ToString();
      rewardPan.transform.localScale = new Vector2(1,1);
      rewardPan.SetActive(true);
      noThanksScript.timerGO = true;
    }
    private void winTextSpawn(Collider2D other)
    {
        Vector2 textPos;
        // The text appears 1.5 units toward the side the piece landed on, with x clamped to ±3.7:
        // a piece at x 3.0 on the right gives 4.5, clamped to 3.7.
        if (other.transform.position.x >= transform.position.x)
        {
            textPos = new Vector2(Mathf.Clamp(other.transform.position.x + 1.5f, -3.7f, 3.7f), other.transform.position.y + 0.9f);
        }
        else
        {
            textPos = new Vector2(Mathf.Clamp(other.transform.position.x - 1.5f, -3.7f, 3.7f), other.transform.position.y + 1f);
        }
        TextMesh winTextClone = Instantiate(winText, textPos, Quaternion.identity);
        winTextClone.text = textsWin[Random.Range(0,textsWin.Length)];
    }
    public void lose()
    {
        // Setting this first stops further catches; any loose food or noFood (onPaz false) is
        // destroyed, while the caught noFood, whose onPaz is true, stays for fallCont.
        ObjSpawn.lose = true;
        GameObject[] foodObjs = GameObject.FindGameObjectsWithTag("food");
        GameObject[] noFoodObjs = GameObject.FindGameObjectsWithTag("noFood");
        for (int i = 0; i < foodObjs.Length; i++)
        {
            if (foodObjs[i].GetComponent<foodSize>().onPaz==false)
            {
                Destroy(foodObjs[i]);
            }
        }
        for (int i = 0; i < noFoodObjs.Length; i++)
        {
            if (noFoodObjs[i].GetComponent<objFallDown>().onPaz==false)
            {
                Destroy(noFoodObjs[i]);
            }
        }
        if (score > bestScore)
        {
            bestScore = score;
            // The best score is written to PlayerPrefs only when beaten.
            PlayerPrefs.SetInt("bestScore", bestScore);
        }
        scores[0].text = "Score:" + score.ToString();
        scores[1].text = bestScore.ToString();
        scores[2].gameObject.SetActive(false);
        // The speed is reset to 1 before dividing, so repeated losses don't compound; at a time
        // scale of 1.5 it becomes about 0.67, which plays at normal real-time pace.
        LosePan.GetComponent<Animation>()["loseAnim"].speed = 1;
        LosePan.GetComponent<Animation>()["loseAnim"].speed /= Time.timeScale;
    }
    void levelUp()
    {
        // Pauses catches until upLevel clears the flag; unlike lose, every noFood object is
        // destroyed here.
        ObjSpawn.lose = true;
        GameObject[] foodObjs = GameObject.FindGameObjectsWithTag("food");
        GameObject[] noFoodObjs = GameObject.FindGameObjectsWithTag("noFood");
        level++;
        PlayerPrefs.SetInt("level", level);
        levelUpPan.GetComponentInChildren<Text>().text = level.ToString();
        levelUpPan.GetComponent<Animation>()["levelUpAnim"].speed = 1;
        levelUpPan.GetComponent<Animation>()["levelUpAnim"].speed /= Time.timeScale;
        levelUpPan.SetActive(true);
        playerSource.clip = clips[2];
        playerSource.Play();
        for (int i = 0; i < foodObjs.Length; i++)
        {
            if (foodObjs[i].GetComponent<foodSize>().onPaz == false)
            {
                Destroy(foodObjs[i]);
            }
        }
        for (int i = 0; i < noFoodObjs.Length; i++)
        {
            Destroy(noFoodObjs[i]);
        }
        // Resetting to -1 stops Update from calling this again on the next frame and restarts
        // stacking at index 0.
        topFoodIndex = -1;
    }
    IEnumerator upLevel()
    {
        yield return new WaitForSeconds(2.5f*Time.timeScale);
        foodObjects.Clear();
        // The increase depends on the level just saved by levelUp: levels 2 to 19 add 0.1, 20 to
        // 49 add 0.02 and 50 or more add 0.01, so reaching level 3 with a target of 1.1 gives 1.2.
        if (PlayerPrefs.GetInt("level") > 1 && PlayerPrefs.GetInt("level") < 20)
        {
            timeScale += 0.1f;
        }
        if (PlayerPrefs.GetInt("level") >= 20 && PlayerPrefs.GetInt("level") < 50)
        {
            timeScale += 0.02f;
        }
        if (PlayerPrefs.GetInt("level") >= 50)
        {
            timeScale += 0.01f;
        }
        PlayerPrefs.SetFloat("timeScale", timeScale);
        // Children 0 and 1 are kept because child 1 is the stack base; higher children are the
        // stacked pieces.
        for (int i = 2; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        // Catches resume only after the stack list, children and countFood are cleared, and
        // spawning restarts 1.5 real seconds later.
        ObjSpawn.lose = false;
        levelUpPan.SetActive(false);
        levelText.gameObject.SetActive(true);
        countFood = 0;
        newLocShow();
        int rnd = Random.Range(0,100);
        if(rnd >=70){
            if(Appodeal.isLoaded(Appodeal.INTERSTITIAL)){
                    Appodeal.show(Appodeal.INTERSTITIAL);
                }
        }
        yield return new WaitForSeconds(1.5f*Time.timeScale);
        StartCoroutine(Camera.main.GetComponent<ObjSpawn>().SpawnObj());
    }
    /// <summary>
    /// Needs at least four loseAnims entries carrying these named clips; each speed is reset and
    /// divided by the time scale as in lose.
    /// </summary>
    IEnumerator loseAnimsActive()
    {
        yield return new WaitForSeconds(0.7f * Time.timeScale);
        levelText.text = "Level:" + level.ToString();
        loseAnims[0].GetComponent<Animation>()["loseScoreAnim"].speed = 1;
        loseAnims[0].GetComponent<Animation>()["loseScoreAnim"].speed /= Time.timeScale;
        loseAnims[1].GetComponent<Animation>()["bestBGblAnim"].speed = 1;
        loseAnims[1].GetComponent<Animation>()["bestBGblAnim"].speed /= Time.timeScale;
        loseAnims[2].GetComponent<Animation>()["bestBGyellAnim"].speed = 1;
        loseAnims[2].GetComponent<Animation>()["bestBGyellAnim"].speed /= Time.timeScale;
        loseAnims[3].GetComponent<Animation>()["loseLevelAnim"].speed = 1;
        loseAnims[3].GetComponent<Animation>()["loseLevelAnim"].speed /= Time.timeScale;

        for (int i = 0; i < loseAnims.Length; i++)
        {
            loseAnims[i].SetActive(true);
        }
        // This second wait is not scaled by Time.timeScale, so it is shorter in real time when the
        // game runs fast.
        yield return new WaitForSeconds(1f);
        onSpazFood.transform.parent = LosePan.transform;
    }
    void newLocShow()
    {
        // Each location unlocks once per device, through its PlayerPrefs flag new1 to new4, and
        // only one branch runs per call; at level 16 with both flags unset, the second branch runs
        // and location 1 is never shown.
        if (level >= 5 && level< 15 && PlayerPrefs.GetInt("new1") == 0)
        {
            bgChange.bgNum = 1;
            PlayerPrefs.SetInt("bgNum", bgChange.bgNum);
            PlayerPrefs.SetInt("new1", 1);
            newLocText.SetActive(true);
            StartCoroutine(closeNewLoctext());
            bgChange.BGsource.Stop();
            // The music clip is read back from the saved bgNum, so it matches the location just
            // stored.
            bgChange.BGsource.clip = bgChange.bgClips[PlayerPrefs.GetInt("bgNum")];
            bgChange.BGsource.Play();
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "new Location:"+bgChange.bgNum.ToString());
        }
        else if (level >= 15 && level< 30 && PlayerPrefs.GetInt("new2") == 0)
        {
            bgChange.bgNum = 2;
            PlayerPrefs.SetInt("bgNum", bgChange.bgNum);
            PlayerPrefs.SetInt("new2", 1);
            newLocText.SetActive(true);
            StartCoroutine(closeNewLoctext());
            bgChange.BGsource.Stop();
            bgChange.BGsource.clip = bgChange.bgClips[PlayerPrefs.GetInt("bgNum")];
            bgChange.BGsource.Play();
             GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "new Location:"+bgChange.bgNum.ToString());
        }
        else if (level >= 30 && level < 50 && PlayerPrefs.GetInt("new3") == 0)
        {
            bgChange.bgNum = 3;
            PlayerPrefs.SetInt("bgNum", bgChange.bgNum);
            PlayerPrefs.SetInt("new3", 1);
            newLocText.SetActive(true);
            StartCoroutine(closeNewLoctext());
            bgChange.BGsource.Stop();
            bgChange.BGsource.clip = bgChange.bgClips[PlayerPrefs.GetInt("bgNum")];
            bgChange.BGsource.Play();
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "new Location:"+bgChange.bgNum.ToString());
        }
        else if (level >= 50 && PlayerPrefs.GetInt("new4") == 0)
        {
            bgChange.bgNum = 4;
            PlayerPrefs.SetInt("bgNum", bgChange.bgNum);
            PlayerPrefs.SetInt("new4", 1);
            newLocText.SetActive(true);
            StartCoroutine(closeNewLoctext());
            bgChange.BGsource.Stop();
            bgChange.BGsource.clip = bgChange.bgClips[PlayerPrefs.GetInt("bgNum")];
            bgChange.BGsource.Play();
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "new Location" + bgChange.bgNum.ToString());
        }
    }
   IEnumerator closeNewLoctext()
    {
        // Multiplied by the time scale, this keeps the text up for about five real seconds.
        yield return new WaitForSeconds(5f*Time.timeScale);
        newLocText.SetActive(false);
    }

    public IEnumerator fallCont(){
        yield return new WaitForSeconds(0.7f*Time.timeScale);
        // The int overloads of Random.Range exclude the max, so the noFood impulse is x in -3..2
        // and y in 3..7.
        noFoodRB.simulated = true;
        noFoodRB.mass = 0.7f;
        noFoodRB.AddForce(new Vector2(Random.Range(-3, 3), Random.Range(3, 8)), ForceMode2D.Impulse);
        // Removing the player's collider ends all further triggers before the player is thrown
        // with its own Rigidbody2D, which must exist.
        Destroy(GetComponent<Collider2D>());
        GetComponent<Rigidbody2D>().mass = 0.7f;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-4f, 4f), Random.Range(2f, 7f)), ForceMode2D.Impulse);
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-5f, 5f), ForceMode2D.Impulse);
        yield return new WaitForSeconds(1f);
        // The lose panel opens after the toss, and loseAnimsActive then shows its parts.
        LosePan.SetActive(true);
        StartCoroutine(loseAnimsActive());
    }
}
