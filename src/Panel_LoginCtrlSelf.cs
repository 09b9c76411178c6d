/*
 * Login panel window. On start it shows the logo at pixel-perfect size, plays its intro animation
 * and loads a bottom strip under ContainerBottom, chosen by the background random number. Pressing
 * But_Go requests product prices and starts one SDK login, with GameContinue as the callback.
 * GameContinue clears the login flag, sends a one-time click analytics event and lets the held
 * Home scene load activate. Sprite_SleepFlylogoCtrlSelf assigns m_AsyncOperation when it creates
 * this panel.
 */
using UnityEngine;

/// <summary>
/// Panel_Login的界面控制类（UI生命周期中的方法）
/// </summary>
public class Panel_LoginCtrlSelf : UIWindowBase
{
    Transform BottomParent;
    private Animator mAnimator;

    [SerializeField]
    private UITexture m_logo;
    [SerializeField]
    private Texture m_logoPrefab;

    public AsyncOperation m_AsyncOperation;

    protected override void OnStart()
    {
        //设置logo图片
        m_logo.mainTexture = m_logoPrefab;
        m_logo.MakePixelPerfect();

        // 播放动画
        mAnimator = gameObject.GetComponent<Animator>();
        mAnimator.Play("PanelLoginAnimation");

        BottomParent = GameObject.Find("ContainerBottom").transform;
        //加载底部
        LoadBottom();
    }

    protected override void OnBtnClick(GameObject go)
    {
        base.OnBtnClick(go);
        if (go.name == "But_Go")
        {
            OnButtonGo();
        }
    }

    void OnButtonGo()
    {
        //请求商品价格
        Yodo1SDKManager.Instance.RequestProductsInfo();
        // IsStartLogin keeps repeated taps from starting a second login while one is pending, and
        // GameContinue resets it.
        if (!Yodo1SDKManager.Instance.IsStartLogin)
        {
            Yodo1SDKManager.Instance.IsStartLogin = true;
            Yodo1SDKManager.Instance.Login(GameContinue);
        }
    }

    //FB，GP登录成功后进来，或没有FB，GP的没有登录过的进来
    public void GameContinue()
    {
        Yodo1SDKManager.Instance.IsStartLogin = false;

        if (!EventAnalyticsManager.isStatisticsClickGoBtn)
        {
            EventAnalyticsManager.isStatisticsClickGoBtn = true;
            Yodo1SDKManager.Instance.AnalyticsData("click_go", "1");
        }
        // Releases the Home scene load, which was started with activation held back, so the switch
        // can complete.
        m_AsyncOperation.allowSceneActivation = true;
        SingleClass<SceneMgr>.Instance.ToScene(SceneType.Home);
    }

    void LoadBottom()
    {
        int BgRandomNum = SingleClass<GameInit>.Instance.getBgRandomNum();
        GameObject Go = SingleClass<UIWindowMgr>.Instance.LoadWindow(WindowType.LoginBottom, BgRandomNum);
        Go.GetComponent<Animator>().Play("BottomAnimation");
        // The parent is set before scale and position, so those local values are measured against
        // ContainerBottom.
        Go.transform.parent = BottomParent;
        Go.transform.localScale = new Vector3(1, 1, 1);
        Go.transform.localPosition = new Vector3(0, 0, 0);
    }
}
