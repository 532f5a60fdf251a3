/*
 * Checks the rules the feature tests in Jobs rely on: inedible food at high levels, the speed and
 * location chosen at each level-up, and when the retry offer appears and how it ends. The tests
 * run on the Play helpers, with progress set before launch and time moved on in frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class Rules : Play
{
    [Fact]
    public void FromLevelNinetyNineEveryFoodTurnsInedible()
    {
        StartRun(99);
        Frames(2.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("food"));
        // At level 99, both waves after 2.1 seconds are all hazards: four noFood objects and no
        // food.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("noFood").Length);
    }

    [Theory]
    [InlineData(1, 1.1f, 0)]
    [InlineData(19, 1.02f, 2)]
    [InlineData(29, 1.02f, 3)]
    [InlineData(49, 1.01f, 4)]
    public void LevelUpStepsTheSpeedAndOpensTheLocationOfTheNewLevel(int level, float timeScale, int bgNum)
    {
        StartRun(level);
        Catch(6);
        Frames(2.6f);
        // The saved speed is checked after the 2.6 second level-up panel. For example, going from
        // 19 to 20 saves 1.02 and bgNum 2. The new-location panel appears exactly when bgNum is
        // not 0.
        Assert.Equal(timeScale, PlayerPrefs.GetFloat("timeScale"), 4);
        Assert.Equal(bgNum, PlayerPrefs.GetInt("bgNum"));
        Assert.Equal(bgNum != 0, Find("newLocation") != null);
    }

    [Fact]
    public void RetryOfferNeedsThreePiecesAndComesOnceARun()
    {
        StartRun();
        // Two catches are too few for the offer, so the loss comes straight after 1.8 seconds.
        Catch(2);
        WaitForHit();
        Frames(1.8f);
        Assert.Null(Find("reward"));
        Assert.NotNull(Find("lose"));
        Do("click tryagain", "tap play", "frames 1");
        Catch(3);
        WaitForHit();
        Frames(1.1f);
        Do("click video");
        // A second hit in the same run after the video gives no offer: the timer is not running,
        // and the lose panel follows.
        WaitForHit();
        Frames(1.1f);
        Assert.False(noThanksScript.timerGO);
        Frames(0.7f);
        Assert.NotNull(Find("lose"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RetryOfferGoesOnToTheLossOnATapOrAfterTenSeconds(bool tap)
    {
        StartRun();
        Catch(3);
        WaitForHit();
        Frames(1.1f);
        if (tap)
        {
            Do("tap reward");
        }
        else
        {
            // The pad is dragged out and back by the same amount, and the offer is still open
            // afterwards.
            Do("swipe drag 200 0", "frames 1", "swipe drag -200 0");
            Frames(9.8f);
            Assert.True(noThanksScript.timerGO);
            Assert.Null(Find("lose"));
            // After 9.8 seconds the timer is still running, with loader8 lit. 0.3 seconds more,
            // past 10 seconds, ends it.
            Assert.Equal("loaderOn", Find("loader8").GetComponent<Image>().sprite.name);
            Frames(0.3f);
        }
        Assert.False(noThanksScript.timerGO);
        // Either way, the lose panel follows 1.8 seconds after the offer ends.
        Frames(1.8f);
        Assert.NotNull(Find("lose"));
    }
}
