using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests : GameTest
{
    [Fact]
    public void GoSignsInCountsTheClickOnceAndLetsHomeIn()
    {
        Engine.Prefab("UIPrefab/UIWindows/Login/LoginBottom/Bottom1").AddComponent<Animator>();
        new GameObject("ContainerBottom");
        var panel = new GameObject("Panel_Login");
        panel.AddComponent<Animator>();
        GameObject go = Child(panel, "But_Go");
        go.AddComponent<UIButton>();
        panel.SetActive(false);
        Panel_LoginCtrlSelf login = panel.AddComponent<Panel_LoginCtrlSelf>();
        Set(login, "m_logo", panel.AddComponent<UITexture>());
        panel.SetActive(true);
        login.m_AsyncOperation = SceneManager.LoadSceneAsync("Scene_Home");
        login.m_AsyncOperation.allowSceneActivation = false;
        Engine.Step();
        Assert.True(panel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PanelLoginAnimation"));
        Assert.NotNull(GameObject.Find("Bottom1"));
        Engine.Step();
        Assert.Equal("", SceneManager.GetActiveScene().name);

        EventAnalyticsManager.isStatisticsClickGoBtn = false;
        go.SendMessage("OnClick");
        go.SendMessage("OnClick");
        Assert.True(Logged("Login: no account"));
        Assert.Single(Engine.Logs.FindAll(l => l.Contains("Event click_go")));
        Assert.False(Yodo1SDKManager.Instance.IsStartLogin);
        Engine.Step();
        Assert.Equal("Scene_Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HostRunsAndExits()
    {
        Assert.Equal(0, Program.Main(new string[0]));
        Assert.NotNull(GameObject.Find("UIRoot_Login"));
    }

    static SpriteBgCtrlSelf Background(int number)
    {
        Set(GameInit.Instance, "BgRandomNum", number);
        for (int n = 1; n <= 6; n++)
        {
            GameObject set = Engine.Prefab("UIPrefab/NoUI/BgOrnamental" + n);
            for (int i = 0; i < 3; i++)
                Child(set, "oml" + i).AddComponent<SpriteRenderer>().sprite = new Sprite();
        }
        var bg = new GameObject("SpriteBg");
        bg.AddComponent<SpriteRenderer>();
        return bg.AddComponent<SpriteBgCtrlSelf>();
    }

    [Fact]
    public void LogoMakesTheSaveAndLoadsTheLoginPanelOnceHomeIsReady()
    {
        Background(2);
        GameObject panel = Engine.Prefab("UIPrefab/UIWindows/Login/Panel_Login");
        panel.AddComponent<Panel_LoginCtrlSelf>();
        var parent = new GameObject("LoginPanelParent");
        var logo = new GameObject("Sprite_SleepFlylogo");
        logo.SetActive(false);
        Set(logo.AddComponent<Sprite_SleepFlylogoCtrlSelf>(), "LoginPanelParent", parent.transform);
        logo.SetActive(true);
        Engine.Step();
        Engine.Step();
        Assert.Equal(1, GKDataManager.Instance.getUnLockByGkId(0));
        Transform loaded = parent.transform.Find("Panel_Login");
        Assert.NotNull(loaded);
        AsyncOperation op = loaded.GetComponent<Panel_LoginCtrlSelf>().m_AsyncOperation;
        Assert.Equal(0.9f, op.progress);
        Engine.Run(0.5f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        op.allowSceneActivation = true;
        Engine.Step();
        Assert.Equal("Scene_Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ANewLevelThatDrawsTheSameOrnamentSetLoadsItAnew()
    {
        SpriteBgCtrlSelf bg = Background(3);
        // The scene's background holds two parts of its own before the set.
        Child(bg.gameObject, "part1");
        Child(bg.gameObject, "part2");
        Engine.Step();
        int seed = 0;
        for (; ; seed++) { Random.InitState(seed); if (Random.Range(1, 7) == 3) break; }
        Random.InitState(seed);
        GameInit.Instance.NowGKid = 9;
        bg.Again();
        Engine.Step();
        Transform set = bg.transform.Find("BgOrnamental3");
        Assert.NotNull(set);
        Assert.Equal(3, set.childCount);
    }

    [Fact]
    public void BackgroundTintsByNumberAndWrapsItsOrnaments()
    {
        SpriteBgCtrlSelf bg = Background(3);
        Engine.Step();
        Assert.Equal(new Color(199 / 255f, 178 / 255f, 153 / 255f), bg.GetComponent<SpriteRenderer>().color);
        Assert.Equal("BgOrnamental3", bg.transform.GetChild(0).name);
        Transform oml = bg.transform.GetChild(0).GetChild(0);
        bg.StartMoveOml();
        oml.localPosition = new Vector3(0, -6.95f, 0);
        Engine.Step();
        Assert.Equal(6.9f, oml.localPosition.y, 3);
    }
}
