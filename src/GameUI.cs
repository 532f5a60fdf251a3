/*
 * Handles menu buttons: reloads scenes by build index, plays a click sound before a retry, and
 * wipes all saved progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public playTap playTap;

    void Awake()
    {
        Time.timeScale = 1;
    }

    public void TryAgainBut(int level)
    {
        playTap.buttonSource.Play();
        SceneManager.LoadScene(level);
    }
    public void load1()
    {
        SceneManager.LoadScene(0);
    }
    public void load2()
    {
        SceneManager.LoadScene(1);
    }
    public void DeleteKeys()
    {
        PlayerPrefs.DeleteAll();
        // After DeleteAll the level is written back as 1, so a cleared save still starts from
        // level 1.
        Player.level = 1;
        PlayerPrefs.SetInt("level", Player.level);
    }
}
