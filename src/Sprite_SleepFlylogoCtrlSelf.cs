/*
 * Runs the splash stage. On start it initialises user data and begins loading the Home scene
 * asynchronously with activation held back. It then marks its animation done and starts the
 * background decorations moving after a short wait. Update waits until the animation, data and
 * scene flags are all set. It then loads the login panel under LoginPanelParent and hands it the
 * pending scene load, which Panel_LoginCtrlSelf releases when the player continues.
 */
using UnityEngine;
using System.Collections;

public class Sprite_SleepFlylogoCtrlSelf : UnityEngine.MonoBehaviour
{
    //登录面板挂载那一点
    [SerializeField]
    private Transform LoginPanelParent;

    public bool IsOverChuLiDate;

    private bool IsWaitLoginBack = true;
    private bool Is_LoadingSceneOk = true;

    private SpriteBgCtrlSelf mSpriteBgCtrlSelf;
    bool IsOverAnimator;

    public GameObject LoginPanleGameObject;

    private AsyncOperation m_AsyncOperation;

    private bool isongui=false;

    // Use this for initialization
    private void Start()
    {
        // StartCoroutine runs LoadingScene up to its first yield at once, so the load has begun
        // and the scene flag is cleared before the first Update.
        event1();
        event0();
    }

    // Update is called once per frame
    private void Update()
    {
        //动画完，处理数据完，下一个场景ok了
        if (IsOverAnimator && IsOverChuLiDate && Is_LoadingSceneOk)
        {
            // Clearing both flags makes the login panel load only once.
            IsOverAnimator = false;
            IsOverChuLiDate = false;
            LoadPanel_Login();
        }
        //下一个场景还没加载完
        if (!Is_LoadingSceneOk)
        {
            // [0, 0.9] > [0, 1]【场景没加载完是0到0.9，加载完了是0.9，所以如果等于0.9即是加载完了，恰巧标志位是false，所以赋值成true】
            if (m_AsyncOperation.progress == 0.9f)
            {
                Is_LoadingSceneOk = true;
            }
        }
    }

    public void event0()
    {
        IsOverAnimator = true;
        StartCoroutine(loadOrnamental());
    }

    public void event1()
    {

        SingleClass<UserDataInit>.Instance.Init(0);
        IsOverChuLiDate = true;

        StartCoroutine(LoadingScene());
    }

    IEnumerator LoadingScene()
    {
        //加载下一个场景
        string NextScene = "Scene_" + SceneType.Home.ToString();

        //开始异步加载场景
        m_AsyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(NextScene);
        //阻止加载完场景后自动跳转
        m_AsyncOperation.allowSceneActivation = false;
        Is_LoadingSceneOk = false;


        // The coroutine stays suspended here until the login panel allows activation.
        yield return m_AsyncOperation;
    }

    public void LoadPanel_Login()
    {
        //加载   
        GameObject go = SingleClass<UIWindowMgr>.Instance.LoadWindow(WindowType.LoginPanel, 0);
        go.transform.parent = LoginPanelParent;
        go.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
        //传值
        go.GetComponent<Panel_LoginCtrlSelf>().m_AsyncOperation = this.m_AsyncOperation;
    }

    private IEnumerator loadOrnamental()
    {
        // Looks up the persistent background by its object name, so an object named SpriteBg must
        // exist.
        GameObject SpriteBg = GameObject.Find("SpriteBg");
        mSpriteBgCtrlSelf = SpriteBg.GetComponent<SpriteBgCtrlSelf>();

        yield return new WaitForSeconds(0.01f);
        mSpriteBgCtrlSelf.StartMoveOml();
    }
}
