/*
 * Plays each game feature from launch through the commands and helpers of Play, then checks scene
 * objects, texts, audio and PlayerPrefs. A test usually sets progress with Launch or StartRun,
 * drives input with Do, lets time pass with Frames, and uses Catch or WaitForHit to force a catch
 * or a loss. Each test starts on PlayerPrefs and noThanksScript statics reset by the Play
 * constructor. The assembly attribute in Play.cs runs the tests one at a time, because they share
 * static game state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game offers a player, played through the start.</summary>
public class Jobs : Play
{
    /// <summary>
    /// TextOf reads these texts in this order, and each expected array below lines up with them by
    /// position.
    /// </summary>
    static readonly string[] menuTexts = { "bestScore", "levelNow", "levelNext", "tapToPlay" };

    [Fact]
    public void MenuAtLaunchShowsProgressAndTheStartPrompt()
    {
        Launch();
        // A first run with level 0 shows best 0, level "1", next "2" and the swipe prompt. The
        // banner ad shows up only as a console line, which output has captured.
        Assert.Equal(new[] { "0", "1", "2", "swipe to play" }, menuTexts.Select(TextOf));
        Assert.Contains("ad: banner", output.ToString());
        PlayerPrefs.SetInt("bestScore", 7);
        // Launch overwrites only level, bgNum and fTime, so the best score of 7 set just above
        // survives the reload. Level 3 then shows "3" and "4", and the returning flag switches the
        // prompt to tap.
        Launch(3, 0, true);
        Assert.Equal(new[] { "7", "3", "4", "tap to play" }, menuTexts.Select(TextOf));
    }

    [Fact]
    public void SoundButtonFlipsSavesAndSetsTheVolumes()
    {
        Launch();
        // Each click is followed by one frame before the volume, sprite and saved value are read.
        Do("click sound", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetFloat("soundVolume"));
        Assert.Equal("soundOff", Find("sound").GetComponent<Image>().sprite.name);
        Assert.All(new[] { "canvas", "pad", "play" }, name => Assert.Equal(0, Find(name).GetComponent<AudioSource>().volume));
        Do("click sound", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetFloat("soundVolume"));
        Assert.Equal("soundOn", Find("sound").GetComponent<Image>().sprite.name);
        // With the sound back on, the canvas (which plays the music in the location test) returns
        // to 0.1 and the pad and play sources return to 1.
        Assert.Equal(new[] { 0.1f, 1, 1 }, new[] { "canvas", "pad", "play" }.Select(name => Find(name).GetComponent<AudioSource>().volume));
    }

    [Theory]
    [InlineData(1, 5, "chinaMusic")]
    [InlineData(2, 15, "jungleMusic")]
    [InlineData(3, 30, "marsMusic")]
    [InlineData(4, 50, "mountainsMusic")]
    public void LocationIsLockedBelowItsLevelAndOpenFromIt(int location, int level, string music)
    {
        // One level below the threshold, the last right click lands on the locked location. For
        // example, with location 2 at level 15: Launch(14) opens China on the first click, jungle
        // stays locked on the second, and bgNum stays 1.
        Launch(level - 1);
        Do(Enumerable.Repeat("click right", location).Append("frames 1").ToArray());
        Assert.Equal("you need " + level + " level", TextOf("mission"));
        Assert.Null(Find("tapToPlay"));
        Assert.NotNull(Find("lock"));
        Assert.Equal(location - 1, PlayerPrefs.GetInt("bgNum"));
        // Launch also resets bgNum to 0, so the clicks again start from the first location.
        Launch(level);
        Do(Enumerable.Repeat("click right", location).Append("frames 1").ToArray());
        Assert.Null(TextOf("mission"));
        Assert.NotNull(Find("tapToPlay"));
        Assert.Null(Find("lock"));
        Assert.Equal(location, PlayerPrefs.GetInt("bgNum"));
        Assert.Equal(music, Find("canvas").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void FirstRunStartsWithASwipeAndTheTutorial()
    {
        Launch();
        // A first run starts with a swipe on play, not a tap, and shows the tutorial before the
        // game.
        Do("swipe play 100 0");
        Assert.Null(Find("menu"));
        Assert.NotNull(Find("tutorial"));
        Assert.Null(Find("game"));
        // 1.1 seconds is 66 frames. By then the game object exists, objects fall, and fTime marks
        // the player as returning.
        Frames(1.1f);
        Assert.NotNull(Find("game"));
        Assert.NotEmpty(Spawned());
        Assert.Equal(1, PlayerPrefs.GetInt("fTime"));
        Frames(1.5f);
        Assert.Null(Find("tutorial"));
    }

    [Fact]
    public void ReturningPlayerTapsToPlayAndTheSpeedRampsToTheSavedScale()
    {
        // The saved speed is set before launch, and the run reaches it within 6 seconds.
        PlayerPrefs.SetFloat("timeScale", 1.5f);
        Launch(0, 0, true);
        Do("tap play");
        Assert.Null(Find("menu"));
        Assert.NotNull(Find("game"));
        Assert.NotEmpty(Spawned());
        Frames(6);
        Assert.Equal(1.5f, Time.timeScale);
    }

    [Fact]
    public void PadFollowsTheDragWithinItsBounds()
    {
        StartRun();
        Do("swipe drag 100 0");
        // The pad moves sensevity times 1.1 per swipe unit. The last argument compares to 4
        // decimal places.
        Assert.Equal(100 * Find("drag").GetComponent<PlayerMove>().sensevity * 1.1f, Pad.position.x, 4);
        Do("swipe drag 10000 0");
        // However far the swipe goes, the pad stops at x = 6.1 on the right and -6.1 on the left.
        Assert.Equal(6.1f, Pad.position.x);
        Do("swipe drag -20000 0");
        Assert.Equal(-6.1f, Pad.position.x);
    }

    [Fact]
    public void LocationFoodFallsEachCycleWithAHazardAboveAtThePad()
    {
        // bgNum 3 is the Mars location (marsMusic in the theory above). The first wave has two
        // objects, one of them a hazard straight above the pad at x 0, high in the sky.
        StartRun(0, 3);
        GameObject[] first = Spawned();
        Assert.Equal(2, first.Length);
        Assert.Contains(first, hazard => hazard.tag == "noFood" && hazard.transform.position.x == 0 && hazard.transform.position.y > 14.8f);
        // Moving the pad to the far left lets the whole first wave miss, so nothing is caught and
        // no hazard hits.
        Do("swipe drag -10000 0");
        Frames(2.1f);
        Assert.Equal(4, Spawned().Length);
        Assert.All(Spawned(), o => Assert.Contains(o.name, new[] { "ration(Clone)", "tube(Clone)", "rocket(Clone)", "meteor(Clone)" }));
        // Mars rockets fall turned to -135 degrees on z.
        Assert.All(Spawned().Where(o => o.name == "rocket(Clone)"), rocket => Assert.Equal(-135, rocket.transform.rotation.eulerAngles.z));
        Frames(4);
        Assert.False(ObjSpawn.lose);
        // Four seconds later the run is still on, and every first-wave object has left the
        // engine's object list.
        Assert.All(first, o => Assert.DoesNotContain(o, Engine.objects));
    }

    [Fact]
    public void CaughtFoodScoresAndStacksOnThePad()
    {
        StartRun();
        // Catch(2) is followed by a drag of 100 and half a second, so the stacked pieces have
        // followed the pad.
        Catch(2);
        Do("swipe drag 100 0");
        Frames(0.5f);
        Assert.Equal("2", TextOf("runScore"));
        // Children 0 and 1 belong to the pad itself, so the caught pieces start at index 2.
        Transform first = Pad.GetChild(2), second = Pad.GetChild(3);
        Assert.Equal(Pad.GetChild(1).position.y, first.position.y, 4);
        // Each piece sits on the one below by the two sizes added together. For example, sizes 0.5
        // and 0.4 over a first piece at y 1 put the second at y 1.9.
        Assert.Equal(first.position.y + first.GetComponent<foodSize>().size + second.GetComponent<foodSize>().size, second.position.y, 4);
        Assert.Equal(Pad.position.x, second.position.x, 4);
        Assert.Equal(1, second.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.NotNull(Find("praise(Clone)").GetComponent<TextMesh>().text);
        // One indicator lights per caught piece, so two catches light 0 and 1 and leave 2 off.
        Assert.Equal(new[] { "indicatorOn", "indicatorOn", "indicatorOff" }, new[] { 0, 1, 2 }.Select(i => Find("indicator" + i).GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void SixPiecesRaiseTheLevelAndOpenTheNextLocation()
    {
        StartRun(4);
        // The sixth catch at level 4 raises the level to 5, shows it on the level-up panel and
        // stops spawning.
        Catch(6);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.Equal("5", Find("levelUp").GetComponentInChildren<Text>().text);
        Assert.Empty(Spawned());
        Frames(2.6f);
        Assert.Null(Find("levelUp"));
        Assert.Equal(1.1f, PlayerPrefs.GetFloat("timeScale"), 4);
        // After the 2.6 second panel, the pad is back to its own two children. Level 5 opens China
        // (bgNum 1, chinaMusic), and China's firecrackers appear 1.7 seconds later.
        Assert.Equal(2, Pad.childCount);
        Assert.Equal(1, PlayerPrefs.GetInt("bgNum"));
        Assert.NotNull(Find("newLocation"));
        Assert.Equal("chinaMusic", Find("canvas").GetComponent<AudioSource>().clip.name);
        Frames(1.7f);
        Assert.Contains(Spawned(), o => o.name == "firecracker(Clone)");
    }

    [Fact]
    public void AHazardEndsTheRun()
    {
        StartRun();
        // One catch before the hit makes the best score 1, as the final scores show.
        Catch(1);
        WaitForHit();
        Assert.NotNull(Find("cross(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("bestScore"));
        Text[] scores = Find("pad").GetComponent<Player>().scores;
        Assert.Equal(new[] { "Score:1", "1" }, new[] { scores[0].text, scores[1].text });
        Assert.Null(Find("runScore"));
        // 1.8 seconds after the hit, the pad has gravity, moves up and has no collider, and the
        // lose panel is shown. The level animation follows 0.8 seconds later.
        Frames(1.8f);
        Assert.Equal(1, Find("pad").GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(Find("pad").GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Null(Find("pad").GetComponent<Collider2D>());
        Assert.NotNull(Find("lose"));
        Frames(0.8f);
        Assert.NotNull(Find("loseLevelAnim"));
        // Level 0 is shown as "Level:1" here too, as on the menu.
        Assert.Equal("Level:1", TextOf("level"));
    }

    [Fact]
    public void AFinishedRewardedVideoContinuesTheRun()
    {
        StartRun();
        // Three catches make the retry offer appear 1.1 seconds after the hit (see
        // RetryOfferNeedsThreePiecesAndComesOnceARun).
        Catch(3);
        WaitForHit();
        Frames(1.1f);
        Assert.Equal("Level:1", TextOf("rewardLevel"));
        // The video is logged as a console line, and the run continues: lose is cleared, the
        // collider comes back and spawning starts again.
        Do("click video");
        Assert.Contains("ad: rewarded video", output.ToString());
        Assert.False(ObjSpawn.lose);
        Frames(2.1f);
        Assert.Null(Find("lose"));
        Assert.NotNull(Find("pad").GetComponent<Collider2D>());
        Assert.NotEmpty(Spawned());
    }

    [Fact]
    public void ButtonsReloadOpenTheScenesAndResetProgress()
    {
        // Level 7 is used so the reset below has progress to clear.
        StartRun(7);
        WaitForHit();
        Frames(1.8f);
        GameObject pad = Find("pad");
        Do("click tryagain", "frames 1");
        // Try again reloads scene 0, so the pad is a new object and the prompt is the returning
        // player's one.
        Assert.NotSame(pad, Find("pad"));
        Assert.Equal("tap to play", TextOf("tapToPlay"));
        Do("click scene1", "frames 1");
        Assert.NotNull(Find("lanes"));
        Do("click scene0", "frames 1");
        Assert.NotNull(Find("drag"));
        // Reset brings the level to 1 and marks the player as new again.
        Do("click reset", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(0, PlayerPrefs.GetInt("fTime"));
        Assert.Equal("1", TextOf("levelNow"));
    }

    [Fact]
    public void LaneSceneMovesThePadBetweenThreeLanes()
    {
        Launch();
        Do("click scene1", "frames 1");
        // Lane food falls only at x -3, 0 or 3.
        Assert.NotEmpty(Falling());
        Assert.All(Falling(), food => Assert.Contains(food.transform.position.x, new[] { -3f, 0f, 3f }));
        // A swipe of 200 to the right moves the pad one lane, which it reaches within 60 frames.
        Do("swipe lanes 200 0", "frames 60");
        Assert.Equal(3, Pad.position.x);
        // Three left swipes from x 3 stop at the leftmost lane, -3.
        Do("swipe lanes -200 0", "swipe lanes -200 0", "swipe lanes -200 0", "frames 60");
        Assert.Equal(-3, Pad.position.x);
        // Waits up to 600 frames for the first hazard, which falls in the pad's lane, -3.
        for (int frame = 0; GameObject.FindGameObjectsWithTag("noFood").Length == 0; frame++)
        {
            Assert.True(frame < 600, "no hazard");
            Do("frames 1");
        }
        Assert.Equal(-3, GameObject.FindGameObjectWithTag("noFood").transform.position.x);
    }
}
