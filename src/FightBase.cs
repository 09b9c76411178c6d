using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The base of every level controller: the score, the game state, the level's tuning row, and the
/// end of a round with the camera shake and the results window.
/// </summary>
public abstract class FightBase : MonoBehaviour
{
    public enum GameState
    {
        Waiting,
        Fight,
        Over,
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
    public int OldUserScore;
    public int OldUserStarNum;
    public UILabel ScoreLabel;

    void Start()
    {
        OnStart();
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
    /// Sets up the level: its id, its tuning row and the player's best score and stars.
    /// </summary>
    public virtual void Init(int TheGkId = 0, int Type = 0)
    {
        gkid = TheGkId;
        Datteid = Array.IndexOf(levelIDs, TheGkId);
        int place = SingleClass<GameInit>.Instance.LevelID - 1;
        OldUserScore = Math.Max(0, GKDataManager.Instance.getScoreByGkId(place));
        OldUserStarNum = Math.Max(0, GKDataManager.Instance.GkDatasList.Count > place ? GKDataManager.Instance.GkDatasList[place].m_startNum : 0);
        Score = 0;
        UpdateScoreLabel();
    }

    public virtual void Go(int type = 0)
    {
        SetGameState = GameState.Fight;
    }

    public void AddScore(int add)
    {
        Score += add;
        UpdateScoreLabel();
    }

    protected void UpdateScoreLabel()
    {
        if (ScoreLabel != null)
        {
            ScoreLabel.text = Score.ToString();
        }
    }

    /// <summary>
    /// The round is lost: the camera shakes, then the results window shows.
    /// </summary>
    public virtual void Over()
    {
        SetGameState = GameState.Over;
        StartCoroutine(ShakeCamare());
    }

    protected IEnumerator ShakeCamare()
    {
        Camera cam = Camera.main;
        Vector3 origin = cam == null ? Vector3.zero : cam.transform.localPosition;
        for (int i = 0; i < 6; i++)
        {
            if (cam != null) cam.transform.localPosition = origin + new Vector3(i % 2 == 0 ? 0.1f : -0.1f, 0f, 0f);
            yield return new WaitForSeconds(0.05f);
        }
        if (cam != null) cam.transform.localPosition = origin;
        OverContainerCenterCtrlSelf.Instance.Show();
    }

    /// <summary>
    /// A revive (a_initData false) goes on with the score; a replay (true) starts the level anew.
    /// </summary>
    public virtual void Again(bool a_initData, bool a_clearGameScene = true)
    {
        if (a_clearGameScene)
        {
            OnClearGameScene();
        }
        if (a_initData)
        {
            Init(gkid);
        }
        Go();
    }

    public virtual void OnClearGameScene()
    {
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
