using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Who ended the round: the level itself, or the controller of the scene that hosts it.
/// </summary>
public enum GameOverType
{
    Normal,
    SceneCtrolOver,
}

/// <summary>
/// The base of every level controller: the score, the game state, the level's tuning row, and the
/// end of a round with the camera shake and the results window. The fight scene holds the camera
/// "FightCamera" and the score label "SclorLabel". The level's stack and figures go under
/// ParentTransform, which moves down as the stack grows, and what falls in under RootTransform,
/// which stays; both are made here.
/// </summary>
public abstract class FightBase : MonoBehaviour
{
    public enum GameState
    {
        Waiting,
        Fight,
    }

    /// <summary>
    /// One row of Resources/GkDate a level, in the order of levelIDs.
    /// </summary>
    [Serializable]
    public class GkDate
    {
        public float InitDownSpeed;
        public float DownSpeedMax;
        public float DownSpeedPerAdd;
        public float CreateGunTimeInit;
        public float CreateGunTimeMin;
        public float CreateGunTimePreAdd;
        public string CreateGunTimeChangScore;
        public string CreateGunTimeChang;
        public float ChangeBallTimeInit;
        public float ChangeBallTimeMin;
        public float ChangeBallTimePreAdd;
        public float RenX;
    }

    [Serializable]
    public class GkDates
    {
        public GkDate[] TheGkDates;
    }

    // The level ids in home-screen order
    public static int[] levelIDs = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
    public static GkDates theGkDate = JsonUtility.FromJson<GkDates>(SingleClass<ResourceMgr>.Instance.LoadJson("GkDate"));

    private static GameState m_gameState = GameState.Waiting;
    public static GameState GetGameState { get { return m_gameState; } }
    public static GameState SetGameState { set { m_gameState = value; } }

    public int gkid;
    public int Datteid;
    public int Score;
    public int TouchTimes;
    public int SuccessTime;
    public int OldUserScore;
    public int OldUserStarNum;
    public bool isOver;
    public GameObject FightCamera;
    public UILabel SclorLabel;
    public Transform RootTransform;
    public Transform ParentTransform;
    public float LeftPosX;
    public float RightPosX;
    public PostionType WhiteRenPos;
    public PostionType BlackRenPos;
    public float RenH;
    public float RenInitPosy;
    // The fight camera's size at the start, from which the camera widens as the stack grows
    protected float mainCamareSize;
    // Kept by the clearing loops of the levels
    protected int clearCount;
    protected int childCount;
    protected Transform clearTr;

    void Awake()
    {
        FightCamera = GameObject.Find("FightCamera");
        mainCamareSize = FightCamera == null ? 0f : FightCamera.GetComponent<Camera>().orthographicSize;
        GameObject label = GameObject.Find("SclorLabel");
        SclorLabel = label == null ? null : label.GetComponent<UILabel>();
        FightBase outer = GetComponent<FightBase>();
        if (outer != this)
        {
            // A mode hosted by the level's controller shares its pieces.
            RootTransform = outer.RootTransform;
            ParentTransform = outer.ParentTransform;
            return;
        }
        RootTransform = new GameObject("Root").transform;
        ParentTransform = new GameObject("Parent").transform;
    }

    /// <summary>
    /// Only the controller FightCtrol added starts itself; a hosted mode is started by it.
    /// </summary>
    void Start()
    {
        FightCtrol ctrl = GetComponent<FightCtrol>();
        if (ctrl == null || ctrl.fightCtrl == this)
        {
            OnStart();
        }
    }

    void Update()
    {
        if (m_gameState == GameState.Fight)
        {
            OnUpdate();
        }
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void InitRenPos()
    {
    }

    /// <summary>
    /// Starts a round of the level TheGkId (0: the level being played): its tuning row, the
    /// figures' starting sides and the player's best score and stars. The score goes on from what it is (a host hands it over).
    /// </summary>
    public virtual void Init(int TheGkId = 0, int Type = 0)
    {
        gkid = TheGkId != 0 ? TheGkId : SingleClass<GameInit>.Instance.NowGKid;
        Datteid = Array.IndexOf(levelIDs, gkid);
        int place = SingleClass<GameInit>.Instance.LevelID - 1;
        OldUserScore = Math.Max(0, GKDataManager.Instance.getScoreByGkId(place));
        OldUserStarNum = GKDataManager.Instance.GkDatasList.Count > place ? GKDataManager.Instance.GkDatasList[place].m_startNum : 0;
        TouchTimes = 0;
        isOver = false;
        WhiteRenPos = SingleClass<GameInit>.Instance.GKWhiteRenInitPos;
        BlackRenPos = SingleClass<GameInit>.Instance.GKBlackRenInitPos;
        if (SclorLabel != null)
        {
            SclorLabel.text = Score.ToString();
        }
        SetGameState = GameState.Fight;
    }

    public virtual void Go(int type = 0)
    {
    }

    /// <summary>
    /// The round is lost; the level then shakes the camera, which shows the results window.
    /// </summary>
    public virtual void Over()
    {
        isOver = true;
        SetGameState = GameState.Waiting;
    }

    public void ShakeCamare(GameOverType type = GameOverType.Normal)
    {
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        Transform cam = FightCamera != null ? FightCamera.transform : null;
        Vector3 origin = cam == null ? Vector3.zero : cam.localPosition;
        for (int i = 0; i < 6; i++)
        {
            if (cam != null) cam.localPosition = origin + new Vector3(i % 2 == 0 ? 0.1f : -0.1f, 0f, 0f);
            yield return new WaitForSeconds(0.05f);
        }
        if (cam != null) cam.localPosition = origin;
        ResultsWindow().Show();
    }

    /// <summary>
    /// The results window of the fight scene, loaded the first time it is needed.
    /// </summary>
    public static OverContainerCenterCtrlSelf ResultsWindow()
    {
        if (OverContainerCenterCtrlSelf.Instance == null)
        {
            SingleClass<UIWindowMgr>.Instance.LoadWindow(WindowType.Over);
        }
        return OverContainerCenterCtrlSelf.Instance;
    }

    /// <summary>
    /// A revive (a_initData false) goes on with the score; a replay (true) starts from 0 on an
    /// empty scene, the level then running its Init. Both clear what the round left, unless told
    /// not to.
    /// </summary>
    public virtual void Again(bool a_initData, bool a_clearGameScene = true)
    {
        if (a_clearGameScene)
        {
            OnClearGameScene();
        }
        if (a_initData)
        {
            Score = 0;
            NGUITools.DestroyChildren(ParentTransform);
            NGUITools.DestroyChildren(RootTransform);
            ParentTransform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Clears what the round left before a revive or a replay; the top widget hides for it.
    /// </summary>
    public virtual void OnClearGameScene()
    {
        UITopWeiget.Instance.gameObject.SetActive(false);
        clearCount = 0;
    }

    /// <summary>
    /// Keeps the player's best score and stars for the next round.
    /// </summary>
    public void StoreScore()
    {
        int place = SingleClass<GameInit>.Instance.LevelID - 1;
        OldUserScore = Math.Max(OldUserScore, GKDataManager.Instance.getScoreByGkId(place));
        OldUserStarNum = Math.Max(OldUserStarNum, GKDataManager.Instance.GkDatasList[place].m_startNum);
    }
}
