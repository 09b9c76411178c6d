using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Level 6 and the levels 8, 10, 12 and 14 that host it, and a round to the results screen.</summary>
public class PlainFightTests : FightTest
{
    public PlainFightTests()
    {
        Prefabs();
    }

    internal static void Prefabs()
    {
        foreach (string set in new[] { "GK6", "GK8" })
        {
            string p = "UIPrefab/NoUI/" + set + "/";
            Sprite(Engine.Prefab(p + "GunBlack"), 1f, 2f);
            Sprite(Engine.Prefab(p + "GunWhite"), 1f, 2f);
            GameObject white = Sprite(Engine.Prefab(p + "RenWhite"), 1f, 1.2f);
            white.AddComponent<Animator>();
            Child(white, "BallPos").transform.localPosition = new Vector3(0, 1f, 0);
            Sprite(Engine.Prefab(p + "RenBlack"), 1f, 1.2f).AddComponent<Animator>();
            foreach (string colour in new[] { "Red", "Blue", "Green", "Other" })
                foreach (string suffix in new[] { "", "1", "2", "3", "4" })
                {
                    GameObject big = Sprite(Engine.Prefab(p + "BigBall" + colour + suffix), 2f, 2f);
                    big.tag = "BigBall";
                    big.AddComponent<Rigidbody2D>();
                    big.AddComponent<GksixBallMgr>();
                    GameObject small = Engine.Prefab(p + "SmallBall" + colour + suffix);
                    small.tag = "SmallBall";
                    small.AddComponent<GKsixSmallBallMgr>();
                }
        }
    }

    /// <summary>The small ball the white figure holds, once the next colour change has handed one over.</summary>
    internal static GameObject Held()
    {
        for (int i = 0; i < 1000; i++)
        {
            GameObject held = GameObject.FindGameObjectsWithTag("SmallBall").FirstOrDefault(b => b.GetComponent<GKsixSmallBallMgr>().SmallBallState == 0);
            if (held != null) return held;
            Engine.Step();
        }
        return null;
    }

    /// <summary>A held ball (not thrown) meeting a big ball ends the round.</summary>
    internal static GameObject LoseWithHeldBall()
    {
        GameObject held = Held();
        GameObject big = GameObject.FindGameObjectWithTag("BigBall");
        big.SendMessage("OnCollisionEnter2D", new Collision2D(held));
        return big;
    }

    /// <summary>Waits for the held small ball to take the colour of the big ball, throws it and lets them meet.</summary>
    static void ScoreOn(GameObject big)
    {
        BallColorType colour = big.GetComponent<GksixBallMgr>().BallColor;
        for (int i = 0; i < 1000 && Held().GetComponent<GKsixSmallBallMgr>().SmallBallColor != colour; i++) Engine.Step();
        GameObject small = Held();
        Engine.PressMouse();
        Engine.Step();
        Assert.NotNull(small.GetComponent<Rigidbody2D>());
        big.SendMessage("OnCollisionEnter2D", new Collision2D(small));
    }

    [Fact]
    public void Level6ScoresMatchingBallsLosesOnOthersAndRevivesOrReplays()
    {
        var fight = (PlainFight)StartLevel(6);
        Engine.Run(0.2f);
        GameObject big = GameObject.FindGameObjectWithTag("BigBall");
        Assert.InRange(big.transform.localScale.x, 0.5f, 0.51f);
        Assert.Equal(5, fight.BallDownSpeed);
        ScoreOn(big);
        Assert.Equal(1, fight.Score);
        Assert.Equal("1", scoreLabel.text);
        Assert.Equal(6, fight.BallDownSpeed);
        Engine.Run(0.5f);
        Assert.False(big);

        // The results window follows the shake.
        GameObject next = LoseWithHeldBall();
        Assert.True(fight.isOver);
        Assert.Equal("GK6DeadBigBall", next.tag);
        Engine.Run(0.4f);
        Assert.True(Results.gameObject.activeSelf);

        // A tap as soon as the revive's countdown ends has no ball to throw yet.
        fight.Again(false);
        FightBase.SetGameState = FightBase.GameState.Fight;
        Engine.PressMouse();
        Engine.Step();
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception: ") && l.Contains("PlainFight"));
        Assert.False(fight.isOver);
        Assert.Equal(1, fight.Score);
        Assert.False(next);
        fight.Again(true);
        Engine.Step();
        Assert.Equal(0, fight.Score);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("BigBall"), b => b.transform.localScale.x > 0.5f);
    }

    [Fact]
    public void Level8HostsLevel6AndCountsItsPoints()
    {
        var host = (SingleModeFight)StartLevel(8);
        var inner = fightObj.GetComponent<FightCtrol>().The_fightCtrl as PlainFight;
        Assert.NotNull(inner);
        Assert.Equal(1, GameInit.Instance.GKType);
        Engine.Run(0.3f);
        GameObject big = GameObject.FindGameObjectWithTag("BigBall");
        Assert.StartsWith("BigBall", big.name);
        Assert.EndsWith("1", big.name);
        ScoreOn(big);
        Assert.Equal(1, inner.Score);
        Assert.Equal(1, host.Score);
        LoseWithHeldBall();
        Assert.True(inner.isOver);
        Assert.True(host.isOver);
        Engine.Run(0.4f);
        Assert.Same(host, Results.fightCtrl);
        host.Again(true);
        Engine.Run(0.2f);
        Assert.Equal(0, host.Score);
    }

    [Fact]
    public void ResultsShowStarsSaveTheBestAndPayTheStarRewards()
    {
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        Yodo1U3dAdvert.VideoReady = true;
        var fight = (PlainFight)StartLevel(6);
        Engine.Run(0.2f);
        fight.Score = 50;
        LoseWithHeldBall();
        Engine.Run(0.4f);
        OverContainerCenterCtrlSelf results = Results;
        Assert.Equal("Score: 50", results.scoreLabel.text);
        Assert.Equal("20 more points to the next star", results.NextStarLabel.text);
        Assert.Equal("45", GameObject.Find("PanelStar/SprStar2/Label").GetComponent<UILabel>().text);
        Assert.Equal(0, GameDataManager.Golds);
        Engine.Run(12f);
        Assert.Equal(50, GKDataManager.Instance.getScoreByGkId(5));
        Assert.Equal(2, GKDataManager.Instance.GkDatasList[5].m_startNum);
        Assert.Equal(5, GameDataManager.Golds);

        // The double-reward offer: the video pays the multiplier on the 5 coins.
        Assert.True(GameObject.Find("Double").activeSelf);
        results.RewardDoubleClick();
        Assert.InRange(GameDataManager.Golds, 10, 20);
        Assert.Equal(0, (GameDataManager.Golds - 5) % 5);

        results.GoAgain();
        Engine.Step();
        Assert.Equal(0, fight.Score);
        Assert.False(results.gameObject.activeSelf);
    }

    [Fact]
    public void AScoreBonusOnTheResultsFliesACopyThatGoes()
    {
        GameDataManager.ActiveBuffType = BuffType.SCORE;
        GameDataManager.ActiveBuffValue = 2;
        GameDataManager.BuffExpirationTime = System.DateTime.Now.AddMinutes(10);
        StartLevel(6);
        Engine.Run(0.2f);
        LoseWithHeldBall();
        Engine.Run(0.4f);
        // The replay takes the bonus on; the next results play its step.
        Results.GoAgain();
        Engine.Run(0.2f);
        LoseWithHeldBall();
        GameObject copy = null;
        for (int i = 0; i < 600 && copy == null; i++)
        {
            Engine.Step();
            copy = GameObject.Find("buffItem(Clone)");
        }
        Assert.NotNull(copy);
        Engine.Run(2f);
        Assert.False(copy);
        OverContainerCenterCtrlSelf.isPermanentScore = false;
    }

    [Fact]
    public void TheVideoButtonRevivesOnceAndIsOffAtTheNextResults()
    {
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        Yodo1U3dAdvert.VideoReady = true;
        var fight = (PlainFight)StartLevel(6);
        Engine.Run(0.2f);
        LoseWithHeldBall();
        Engine.Run(0.4f);
        // The window holds its own steps, whose targets are its own objects.
        GameObject video = Results.transform.Find("Video").gameObject;
        Assert.Same(video, Results.timeLineSequence.Steps.Find(s => s.Name == "Video").Target);
        Engine.Run(1f);
        Assert.True(video.activeSelf);

        Results.ShowVideoClick();
        Engine.Run(3.1f);
        Assert.False(fight.isOver);
        LoseWithHeldBall();
        Engine.Run(2f);
        Assert.True(Results.gameObject.activeSelf);
        Assert.False(video.activeSelf);
    }

    [Fact]
    public void ResultsWithoutVideoOfferNothingAndHomeShowsTheInterstitialAfterThreeTrips()
    {
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        var fight = (PlainFight)StartLevel(6);
        Engine.Run(0.2f);
        fight.Score = 50;
        LoseWithHeldBall();
        Engine.Run(12f);
        OverContainerCenterCtrlSelf results = Results;
        Assert.False(GameObject.Find("UIRootOver") == null);
        results.RewardDoubleClick();
        Assert.Equal(5, GameDataManager.Golds);
        Assert.Equal(GUIUtils.GetTermTranslation("TIP_NOAD"), GameObject.Find("WinPopup(Clone)").GetComponent<WinPopup>().DefaultTip.text);

        results.GoHome();
        Assert.Equal(1, GameDataManager.ControlInterstitial);
        Assert.False(Logged("ShowInterstitialAd"));
        GameDataManager.ControlInterstitial = 4;
        results.GoHome();
        Assert.True(Logged("ShowInterstitialAd"));
        Engine.Step();
        Assert.Equal("Scene_Home", SceneManager.GetActiveScene().name);
    }
}
