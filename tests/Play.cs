/*
 * Drives the game for the tests by launching scene 0 with chosen progress, then feeding it text
 * commands one by one through Program.Do. Frames turns seconds into frame counts, Find and TextOf
 * read the scene by object name, and Spawned and Falling pick out the food and hazards that are
 * still falling. Catch and WaitForHit loop frame by frame toward a score or a loss, and each fails
 * its test once its frame limit is reached. Each Play object first resets the console, PlayerPrefs
 * and the noThanksScript statics, all of which survive scene loads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the start's scene 0 on fresh PlayerPrefs and statics, and plays it through the start's
/// commands.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        // The captured console text lets tests check ad calls such as "ad: banner".
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        // These statics outlive both scene loads and tests, so each test starts with them cleared.
        noThanksScript.timerGO = false;
        noThanksScript.timer = 0;
        Scenes.Register();
    }

    protected static void Launch(int level = 0, int bgNum = 0, bool returning = false)
    {
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("bgNum", bgNum);
        // fTime 1 marks a returning player, who is prompted to tap rather than swipe.
        PlayerPrefs.SetInt("fTime", returning ? 1 : 0);
        SceneManager.LoadScene(0);
        Do("frames 1");
    }

    /// <summary>A returning player's run, one frame in.</summary>
    protected static void StartRun(int level = 0, int bgNum = 0)
    {
        Launch(level, bgNum, true);
        Do("tap play", "frames 1");
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Do(line);
        }
    }

    protected static void Frames(float seconds)
    {
        // Seconds are rounded to frames at 60 a second, so 1.1 gives 66 frames and 0.3 gives 18.
        Do("frames " + (int)Math.Round(seconds * 60));
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static Transform Pad
    {
        get { return Find("pad").transform; }
    }

    protected static GameObject[] Falling()
    {
        // Food that has landed on the pad has onPaz set and is left out, so only falling food
        // counts.
        return GameObject.FindGameObjectsWithTag("food").Where(food => !food.GetComponent<foodSize>().onPaz).ToArray();
    }

    protected static GameObject[] Spawned()
    {
        return Falling().Concat(GameObject.FindGameObjectsWithTag("noFood")).ToArray();
    }

    /// <summary>Drags the pad under the lowest falling food until that many more are caught, clearing hazards away.</summary>
    protected static void Catch(int pieces)
    {
        // The target counts from the current score, so repeated calls add up.
        int score = Player.score + pieces;
        float perPixel = Find("drag").GetComponent<PlayerMove>().sensevity * 1.1f;
        for (int frame = 0; Player.score < score; frame++)
        {
            // 3600 frames, about a minute of play, with nothing caught fails the test.
            Assert.True(frame < 3600, "nothing caught");
            // Removing every hazard each frame keeps the run from ending while food is being
            // chased.
            Array.ForEach(GameObject.FindGameObjectsWithTag("noFood"), UnityEngine.Object.Destroy);
            GameObject food = Falling().OrderBy(f => f.transform.position.y).FirstOrDefault();
            if (food != null)
            {
                // Dividing the gap by the pad's move per unit puts the pad right under the lowest
                // piece. Invariant formatting keeps a dot as the decimal separator whatever the
                // culture.
                Do(FormattableString.Invariant($"swipe drag {(food.transform.position.x - Pad.position.x) / perPixel} 0"));
            }
            Do("frames 1");
        }
    }

    /// <summary>Clears falling food away until a hazard hits the standing pad.</summary>
    protected static void WaitForHit()
    {
        for (int frame = 0; !ObjSpawn.lose; frame++)
        {
            Assert.True(frame < 1200, "no hit");
            // Falling food is removed each frame, so nothing is caught and only a hazard can end
            // the wait.
            Array.ForEach(Falling(), UnityEngine.Object.Destroy);
            Do("frames 1");
        }
    }
}
