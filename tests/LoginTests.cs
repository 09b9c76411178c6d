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
        Assert.NotNull(GameObject.Find("Bottom1(Clone)"));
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
        Assert.NotNull(GameObject.Find("UIRoot_Login(Clone)"));
    }
}
