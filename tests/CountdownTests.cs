using UnityEngine;
using Xunit;

public class CountdownTests : GameTest
{
    class TestFight : FightBase { }

    TestFight fight;
    LabDaoJiShiCtrlSelf countdown;
    OverContainerCenterCtrlSelf over;
    GameObject pauseButton;

    public CountdownTests()
    {
        SingleClass<UserDataInit>.Instance.Init(0);
        var fightObj = new GameObject("FightCtrl");
        fight = fightObj.AddComponent<TestFight>();
        fightObj.AddComponent<FightCtrol>().fightCtrl = fight;
        var pause = new GameObject("Pause").AddComponent<PauseButtonCtrl>();
        pauseButton = Child(pause.gameObject, "button");
        pause.ButtonWideget = pauseButton.AddComponent<UIWidget>();
        var top = new GameObject("UITopWeiget");
        top.SetActive(false);
        UITopWeiget.Instance = top.AddComponent<UITopWeiget>();

        var window = new GameObject("OverContainerCenter");
        window.SetActive(false);
        over = window.AddComponent<OverContainerCenterCtrlSelf>();
        GameObject video = Child(window, "video");
        Set(over, "videoBtn", video.AddComponent<VideoButtonCountDown>());
        over.NextStarLabel = Child(window, "next").AddComponent<UILabel>();
        over.PanelOver = Child(window, "PanelOver");
        GameObject bg = Child(window, "SprDaoJiShiBg");
        bg.AddComponent<TweenScale>().enabled = false;
        GameObject lab = Child(bg, "LabDaoJiShi");
        lab.AddComponent<UILabel>();
        countdown = lab.AddComponent<LabDaoJiShiCtrlSelf>();
        Set(over, "SprDaoJiShiBg", bg);
        window.SetActive(true);
        fight.Init(1);
        fight.Go();
        fight.AddScore(7);
        Engine.Step();
    }

    [Fact]
    public void PauseStopsTimeAndTheCountdownResumes()
    {
        pauseButton.transform.parent.gameObject.SendMessage("OnClick");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(PausePanel.IsPause);
        Engine.Run(2f);
        Assert.Equal("2", countdown.GetComponent<UILabel>().text);
        Assert.Equal(FightBase.GameState.Waiting, FightBase.GetGameState);
        Engine.Run(1.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(FightBase.GameState.Fight, FightBase.GetGameState);
        Assert.False(over.gameObject.activeSelf);
        Assert.True(pauseButton.activeSelf);
    }

    [Fact]
    public void VideoCountdownRevivesWithTheScore()
    {
        over.ShowDaoJishi(LabDaoJiShiCtrlSelf.Source.VIDEO);
        Engine.Run(3.1f);
        Assert.Equal(7, fight.Score);
        Assert.Equal(FightBase.GameState.Fight, FightBase.GetGameState);
        Assert.False(over.gameObject.activeSelf);
    }

    [Fact]
    public void RestartCountdownReplaysFromZero()
    {
        over.ShowDaoJishi(LabDaoJiShiCtrlSelf.Source.RESTART);
        Engine.Run(3.1f);
        Assert.Equal(0, fight.Score);
        Assert.Equal(FightBase.GameState.Fight, FightBase.GetGameState);
        Assert.False(over.gameObject.activeSelf);
    }
}
