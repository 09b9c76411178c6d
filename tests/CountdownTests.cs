/*
 * Loses a round of level 6 with a score of 7 in the constructor, so each case starts with the
 * results window open. Each case then resumes play a different way and follows the LabDaoJiShi
 * countdown until the state is Fight again.
 */
using UnityEngine;
using Xunit;

/// <summary>The resume countdown of the results window, after a round of level 6 is lost.</summary>
public class CountdownTests : FightTest
{
    PlainFight fight;
    LabDaoJiShiCtrlSelf countdown;
    GameObject pauseButton;

    public CountdownTests()
    {
        PlainFightTests.Prefabs();
        fight = (PlainFight)StartLevel(6);
        Engine.Run(0.2f);
        fight.Score = 7;
        PlainFightTests.LoseWithHeldBall();
        Engine.Run(0.4f);
        countdown = Results.transform.Find("SprDaoJiShiBg/LabDaoJiShi").GetComponent<LabDaoJiShiCtrlSelf>();
        // The pause button is kept so that its reappearance after the countdown can be checked.
        pauseButton = PauseButtonCtrl.Instance.ButtonWideget.gameObject;
    }

    [Fact]
    public void PauseStopsTimeAndTheCountdownResumes()
    {
        Results.HelpAgain();
        // HelpAgain alone leaves the state unchanged, so it is set to Fight to let the pause click
        // take effect.
        FightBase.SetGameState = FightBase.GameState.Fight;
        Assert.False(Results.gameObject.activeSelf);
        PauseButtonCtrl.Instance.SendMessage("OnClick");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(PausePanel.IsPause);
        // Time.timeScale is 0, yet the countdown still reaches "2" after 2 s and finishes 1.1 s
        // later. The countdown therefore runs on unscaled time.
        Engine.Run(2f);
        Assert.Equal("2", countdown.GetComponent<UILabel>().text);
        Assert.Equal(FightBase.GameState.Waiting, FightBase.GetGameState);
        Engine.Run(1.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(FightBase.GameState.Fight, FightBase.GetGameState);
        Assert.False(Results.gameObject.activeSelf);
        Assert.True(pauseButton.activeSelf);
    }

    [Fact]
    public void AWatchedVideoRevivesWithTheScoreAfterACountdownThatWaitsWhileTheAppIsAway()
    {
        Yodo1U3dAdvert.VideoReady = true;
        Results.ShowVideoClick();
        Assert.True(Logged("Event GameOver_Ad_Finish"));
        Assert.False(Results.PanelOver.activeSelf);
        Engine.Step();
        // While focus is lost, 6 s pass with the round still over and InputManager marking the
        // player as away, so the countdown does not run out.
        Engine.SendFocus(false);
        Engine.Run(6f);
        Assert.True(InputManager.Instance.IsOutScreen);
        Assert.True(fight.isOver);
        // Back, the countdown goes on from where it stood.
        Engine.SendFocus(true);
        UILabel label = countdown.GetComponent<UILabel>();
        // Each number stays about a second. After 0.95 s plus the next Step, the label has moved
        // on.
        foreach (string shown in new[] { "3", "2", "1" })
        {
            Engine.Step();
            Assert.Equal(shown, label.text);
            Assert.True(fight.isOver);
            Engine.Run(0.95f);
        }
        Engine.Run(0.1f);
        Assert.Equal(7, fight.Score);
        Assert.False(fight.isOver);
        Assert.Equal(FightBase.GameState.Fight, FightBase.GetGameState);
        Assert.False(Results.gameObject.activeSelf);
    }

    [Fact]
    public void RestartCountdownReplaysFromZero()
    {
        // A restart countdown ends after about 3 s with the score reset to 0, not kept as it is
        // after a revive.
        Results.ShowDaoJishi(LabDaoJiShiCtrlSelf.Source.RESTART);
        Engine.Run(3.1f);
        Assert.Equal(0, fight.Score);
        Assert.Equal(FightBase.GameState.Fight, FightBase.GetGameState);
        Assert.False(Results.gameObject.activeSelf);
    }
}
