/*
 * Runs the end-of-round results window: it loads per-level star score thresholds from JSON, counts
 * the stars the round's score earned, and sets the switches and callbacks of a timeline sequence
 * that animates stars, buff stars, reward blocks and buttons. Show is the entry point: it
 * snapshots gold, reloads thresholds, computes the star reward, then InitUI picks one of three
 * paths (widget revive animation, automatic permanent revive with a coin animation, or the normal
 * results panel with an optional video offer) before initTimeLineSequence wires the timeline. When
 * the ShowButtons segment ends, score, stars and buff-adjusted gold are stored and the reward
 * multiplier button is prepared. Static flags and counters carry revive, buff and ad state between
 * rounds and are refreshed in GoAgain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OverContainerCenterCtrlSelf : UIWindowBase
{
    /// <summary>
    /// Holds children SprStar1 to SprStar5, each with a "Label" child, looked up by name in
    /// ShowAllScore.
    /// </summary>
    [SerializeField]
    private GameObject PanelStar;
    /// <summary>
    /// Countdown background; its child "LabDaoJiShi" is found by name and started in ShowDaoJishi.
    /// </summary>
    [SerializeField]
    private GameObject SprDaoJiShiBg;
    [SerializeField]
    public GameObject PanelOver;
    [SerializeField]
    private UILabel RewardLabel;
    [SerializeField]
    public GameObject Rewardobj;
    /// <summary>
    /// Awake scales this to zero and moves it far off to the side; this class only sets its text.
    /// </summary>
    [SerializeField]
    public UILabel NextStarLabel;
    [SerializeField]
    public Animator CoinAnimator;
    [SerializeField]
    public UILabel scoreLabel;
    [SerializeField]
    public GameObject ShowAdPanel;
    [SerializeField]
    public UILabel AdCountdownLabel;
    [SerializeField]
    public UISprite AdCountdownSprite;

    /// <summary>
    /// Indexed by zero-based star index in SetRewardBlock, so it needs at least as many entries as
    /// the level has thresholds.
    /// </summary>
    [SerializeField]
    private RewardBlock[] m_rewardBlocks;
    [SerializeField]
    private VideoButtonCountDown videoBtn;
    [SerializeField]
    private GameObject AD_rewardDoubleObj;
    [SerializeField]
    private UILabel AD_rewardDoubleLabelObj;
    [SerializeField]
    private GameObject AD_MainButtonsContent;
    [SerializeField]
    private GameObject AD_background;

    /// <summary>
    /// Sum of star rewards for stars newly earned beyond the stored star count, set in Show and
    /// cleared in GoAgain.
    /// </summary>
    public int starRewardNum = 0;
    public int startReviewLevel = 3;//开始推优级别


    /// <summary>
    /// Each array holds ascending score thresholds for stars 1 to 5 of one level; LoadJson
    /// overwrites all fifteen from JSON, and only that method fills the StarScore list.
    /// </summary>
    private int[] StarScore_1 = new int[5] { 40, 80, 150, 220, 320 };

    private int[] StarScore_2 = new int[5] { 20, 45, 85, 130, 170 };

    private int[] StarScore_3 = new int[5] { 40, 80, 140, 200, 270 };

    private int[] StarScore_4 = new int[5] { 15, 30, 60, 100, 150 };

    private int[] StarScore_5 = new int[5] { 20, 60, 100, 140, 180 };

    private int[] StarScore_6 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_7 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_8 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_9 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_10 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_11 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_12 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_13 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_14 = new int[5] { 20, 45, 70, 100, 150 };

    private int[] StarScore_15 = new int[5] { 20, 45, 70, 100, 150 };

    /// <summary>
    /// Indexed by LevelID - 1, so levels 1 to 15 map to entries 0 to 14; any other LevelID throws
    /// in the lookups below.
    /// </summary>
    private List<int[]> StarScore = new List<int[]>();
    string starScoreFileName = "StartScore";

    /// <summary>
    /// Static so the values persist after GoHome destroys this window; GoAgain sets them from the
    /// current buff and purchase state, and InitUI and initTimeLineSequence read them.
    /// </summary>
    public static bool isPermanentRevive = false;
    public static bool isPermanentScore = false;
    public static bool isWidgetRevive = false;

    public TimeLineSequence timeLineSequence;
    public FightBase fightCtrl;

    /// <summary>
    /// The star, buff star and block reward keys get a one-based index appended (for example
    /// "Star3" or "BlockReward5") to name one timeline segment per star.
    /// </summary>
    private string TIMELINE_KEY_STAR = "Star";
    private string TIMELINE_KEY_BUFF_STAR = "BuffStar";
    private string TIMELINE_KEY_BLOCK_REWARD = "BlockReward";
    private string TIMELINE_KEY_REWARD = "Reward";
    private string TIMELINE_KEY_BUFF = "Buff";
    private string TIMELINE_KEY_SHOWBUTTONS = "ShowButtons";
    private string TIMELINE_KEY_VIDEO = "Video";

    /// <summary>
    /// Stars earned by the raw score without buffs; Show resets it to zero before GetCurrentStarNum
    /// adds to it.
    /// </summary>
    private int StarNum = 0;
    /// <summary>
    /// Becomes true once the permanent revive has been used in InitUI, which switches later rounds
    /// to the normal panel; GoAgain clears it.
    /// </summary>
    private bool isUseRevive = false;
    /// <summary>
    /// Limits the native ad and video segment to one showing until GoAgain or the permanent revive
    /// sets it back to true.
    /// </summary>
    private bool IsShowHelpTimes = true;

    /// <summary>
    /// Gold before this round's rewards; InitUI shows it in the currency bar so later block
    /// callbacks can raise the display to the new total.
    /// </summary>
    private int OriginalGold = 0;
    private StartScore TheStartScore;
    private bool m_showReward;
    private int oldGolds;

    /// <summary>
    /// Gold granted by UpdateDataByBuff; RewardDoubleClick uses it as the base for the ad
    /// multiplier.
    /// </summary>
    private int m_RwardGold = 0;

    [SerializeField]
    private Spine.Unity.SkeletonAnimation widgetReviveAnimation;
    private Spine.AnimationState widgetReviveState;
    /// <summary>
    /// Counts successful video ads from ShowVideoClick; every third one opens the widget revive
    /// prompt when ShowButtons ends.
    /// </summary>
    private static int widgetReviveCount;
    private static int widgetBoxCount;
    public static OverContainerCenterCtrlSelf Instance;
    /// <summary>
    /// PlayCoinAnimation waits each frame while this is true; InitUI sets it, and no code in this
    /// class sets it back to false.
    /// </summary>
    public static bool IsPlayingCoinAnimation;

    /// <summary>
    /// Looks up the GameObject named "FightCtrl", which must exist or the GetComponent call throws.
    /// NextStarLabel starts hidden, and PanelOverCtrlSelf is added to PanelOver only when it is
    /// missing, so it is never added twice.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl;
        videoBtn.gameObject.SetActive(false);
        this.NextStarLabel.transform.localScale = new Vector3(0f, 0f, 0f);
        this.NextStarLabel.transform.localPosition = new Vector3(3333f, 0f, 0f);
        NextStarLabel.text = "";
        if (PanelOver.GetComponent<PanelOverCtrlSelf>() == null)
        {
            PanelOver.AddComponent<PanelOverCtrlSelf>();
        }
    }

    /// <summary>
    /// Target of JsonUtility, so field names must match the JSON keys; each field is a threshold
    /// string for one level, and LoadJson maps them in declaration order to levels 1 to 15.
    /// </summary>
    [Serializable]
    public class StartScore
    {
        public string stick;
        public string brick;
        public string highshort;
        public string pencil1;
        public string redhat;
        public string upball;
        public string stick_brick;
        public string upwhite;
        public string stick_highshort;
        public string uptriangle;
        public string greenhat;
        public string upnumber;
        public string brick_highshort;
        public string upA;
        public string pencil2;
    }

    /// <summary>
    /// Order matters: LoadJson must fill StarScore before CaculateRewardNum, GetCurrentStarNum and
    /// InitUI index it, and StarNum must be zeroed before it is counted. Example: thresholds
    /// {20,45,70,100,150}, score 80 and one stored star give new stars 2 and 3, so starRewardNum is
    /// the sum of the level's rewards at indices 1 and 2.
    /// </summary>
    public void Show(bool isUpdateData = true)
    {
        OriginalGold = GameDataManager.Golds;
        oldGolds = GameDataManager.Golds;
        LoadJson();
        StarNum = 0;
        widgetReviveAnimation.gameObject.SetActive(false);
        starRewardNum = CaculateRewardNum(fightCtrl.Score, SingleClass<GameInit>.Instance.LevelID, fightCtrl.OldUserStarNum);
        if (starRewardNum > 0)
        {
            ShowReward(true);
        }
        else
        {
            ShowReward(false);
        }
        NGUITools.SetActive(gameObject, true);
        SprDaoJiShiBg.SetActive(false);
        GetCurrentStarNum();
        InitUI();
        initTimeLineSequence();
    }

    /// <summary>
    /// Turns on the countdown label and starts it with the given source tag, which tells it why the
    /// round is resuming.
    /// </summary>
    public void ShowDaoJishi(LabDaoJiShiCtrlSelf.Source a_source)
    {
        SprDaoJiShiBg.SetActive(true);
        SprDaoJiShiBg.transform.Find("LabDaoJiShi").gameObject.SetActive(true);
        SprDaoJiShiBg.transform.Find("LabDaoJiShi").GetComponent<LabDaoJiShiCtrlSelf>().DaoJiShi(a_source);
    }

    private void UpdateVideoCount()
    {
        if (ShowAdPanel.activeSelf && Input.GetMouseButtonDown(0))
        {
            Yodo1SDKManager.Instance.ShowVideoAdvert = true;
            FightBase.SetGameState = FightBase.GameState.Waiting;
            ShowCountDown(LabDaoJiShiCtrlSelf.Source.VIDEO);
            ShowAdPanel.SetActive(false);
            Debug.Log("showAd");
        }
    }

    /// <summary>
    /// Adds one per threshold the score reaches and stops at the first it misses, since thresholds
    /// ascend. Example: score 80 against {20,45,70,100,150} gives 3. It adds to StarNum without
    /// resetting it, so it depends on Show zeroing it first.
    /// </summary>
    private void GetCurrentStarNum()
    {
        int Score = fightCtrl.Score;
        for (int i = 0; i < StarScore[SingleClass<GameInit>.Instance.LevelID - 1].Length; i++)
        {
            if (Score < StarScore[SingleClass<GameInit>.Instance.LevelID - 1][i])
            {
                break;
            }
            StarNum++;
        }
        Debug.Log(" startnum " + StarNum);

    }

    /// <summary>
    /// Sends an analytics event keyed by level and star count, then writes the five thresholds
    /// under the star sprites; the loop is fixed at 5, so each level's array needs at least five
    /// entries.
    /// </summary>
    private void ShowAllScore()
    {
        Debug.Log(" levelID " + SingleClass<GameInit>.Instance.LevelID);
        Yodo1SDKManager.Instance.AnalyticsData(EventAnalyticsManager.FormatKey2Param("Level_{0}_Star_{1}", SingleClass<GameInit>.Instance.LevelID, StarNum), "1");
        for (int i = 0; i < 5; i++)
        {
            Transform star = PanelStar.transform.Find("SprStar" + (1 + i));
            star.Find("Label").gameObject.SetActive(true);
            star.Find("Label").GetComponent<UILabel>().text = StarScore[SingleClass<GameInit>.Instance.LevelID - 1][i].ToString();
        }
        scoreLabel.text = string.Format(GUIUtils.GetTermTranslation("OVER_CURRENTSCORE"), fightCtrl.Score.ToString());
        showNexScore();
    }

    /// <summary>
    /// With isbuff the star count is recounted from the buffed score. Below five stars the label
    /// shows whichever target is closer: the next star or the player's best score.
    /// </summary>
    private void showNexScore(bool isbuff=false)
    {
        int score = 0;
        int starNum = 0;
        if (!isbuff)
        {
            score = fightCtrl.Score;
            starNum = StarNum;
        }
        else
        {
            score = fightCtrl.Score + (isPermanentScore ? (int)GameDataManager.ActiveBuffValue : 0);
            for (int i = 0; i < StarScore[SingleClass<GameInit>.Instance.LevelID - 1].Length; i++)
            {
                if (score < StarScore[SingleClass<GameInit>.Instance.LevelID - 1][i])
                {
                    break;
                }
                starNum++;
            }
        }
        
        if (starNum < 5)
        {
            Debug.Log("oldscore " + fightCtrl.OldUserScore);

            // Example: next threshold 100, score 80, best 90 gives nextStarValue 20 and
            // NewScoreGap 10; 20 - 10 > 0, so the label asks for 10 more to beat the best.
            if (fightCtrl.OldUserScore <= score)
            {
                int value = StarScore[SingleClass<GameInit>.Instance.LevelID - 1][starNum] - score;
                NextStarLabel.text = string.Format(GUIUtils.GetTermTranslation("OVER_NEXTSTARSCORE"), value.ToString());
            }
            else
            {
                int nextStarValue = StarScore[SingleClass<GameInit>.Instance.LevelID - 1][starNum] - score;
                int NewScoreGap = fightCtrl.OldUserScore - score;
                if (nextStarValue - NewScoreGap > 0)
                {
                    NextStarLabel.text = string.Format(GUIUtils.GetTermTranslation("OVER_NEWSCORE"), NewScoreGap.ToString());
                }
                else
                {
                    NextStarLabel.text = string.Format(GUIUtils.GetTermTranslation("OVER_NEXTSTARSCORE"), nextStarValue.ToString());
                }
            }
        }
        else
        {
            // With all five stars the label shows either the new best score itself or the gap
            // still left to the old best.
            int value;
            if (score > fightCtrl.OldUserScore)
            {
                value = score;
                NextStarLabel.text = string.Format(GUIUtils.GetTermTranslation("OVER_OverNEWSCORE"), value);
            }
            else
            {
                value = fightCtrl.OldUserScore - score;
                NextStarLabel.text = string.Format(GUIUtils.GetTermTranslation("OVER_NEWSCORE"), value);
            }


        }
    }

    /// <summary>
    /// Stores the raw star count only when it beats the stored count, so a weaker round never
    /// lowers it.
    /// </summary>
    private void UpdateStarNum()
    {
        if (fightCtrl.OldUserStarNum < StarNum)
        {
            GKDataManager.Instance.UpdateSartNumByGkId(SingleClass<GameInit>.Instance.LevelID - 1, StarNum);
        }
    }

    private IEnumerator HideReward()
    {
        yield return new WaitForSeconds(3f);
        starRewardNum = 0;
    }

    /// <summary>
    /// Stores the flag that initTimeLineSequence copies into the Reward segment switch.
    /// </summary>
    public void ShowReward(bool a_showReward)
    {
        m_showReward = a_showReward;
    }

    /// <summary>
    /// gkid is one-based. A star counts only if the score reaches its threshold and its one-based
    /// index exceeds OldUserStarNum, so stars already earned in earlier rounds add nothing.
    /// </summary>
    public int CaculateRewardNum(int Score, int gkid, int OldUserStarNum)
    {
        int reward = 0;
        for (int i = 0; i < StarScore[gkid - 1].Length; i++)
        {
            if (Score < StarScore[gkid - 1][i])
            {
                break;
            }
            if (i + 1 > OldUserStarNum)
            {
                int[] StarRewardDataList = RewardData.instance.StarRewardDataList[gkid - 1];
                reward += StarRewardDataList[i];
                Debug.Log("增加砖块" + starRewardNum + " starRward " + StarRewardDataList[i]);
            }
        }
        return reward;
    }

    /// <summary>
    /// Buttons are matched by GameObject name; only the rank and share cases act here.
    /// </summary>
    protected override void OnBtnClick(GameObject go)
    {
        base.OnBtnClick(go);
        switch (go.name)
        {
            case "BtnHome":
                break;
            case "goBtnRank":
                UIRootHomeCtrlSelf.GoRank();
                break;
            case "BtnShare":
                UIRootHomeCtrlSelf.GoShare();
                break;
            case "BtnAgain":
                break;
        }
    }

    /// <summary>
    /// Leaves for the home scene and destroys this window. Unless ads are removed, an interstitial
    /// plays once the counter is above 3; otherwise the counter goes up by one. This method never
    /// resets the counter.
    /// </summary>
    public void GoHome()
    {
        WidgetAnimation.widgetTransform.Clear();
        Yodo1SDKManager.Instance.AnalyticsData(EventAnalyticsManager.FormatKeyLevelID("GameOver_Home_level_{0}", SingleClass<GameInit>.Instance.LevelID), "1");
        SingleClass<MusicMgr>.Instance.ChangeMainMusic(0);
        SingleClass<SceneMgr>.Instance.ToScene(SceneType.Home);
        Destroy(gameObject);
        if (!GameDataManager.BoughtRemoveAds && !Yodo1OnlineManager.RemoveAds)
        {
            if (GameDataManager.ControlInterstitial > 3)
            {
                Debug.Log("播放插屏");
                Yodo1SDKManager.Instance.ShowInterstitialAd();
            }
            else
            {
                GameDataManager.ControlInterstitial++;
            }
        }
    }

    public void RestartGame()
    {
        Restart();
    }

    /// <summary>
    /// Hides the panel, puts the game in Waiting and starts the countdown tagged RESTART, hiding
    /// the character and widget animations meanwhile.
    /// </summary>
    public void Restart()
    {
        PanelOver.SetActive(false);
        FightBase.SetGameState = FightBase.GameState.Waiting;
        ShowDaoJishi(LabDaoJiShiCtrlSelf.Source.RESTART);
        UIRootOverCtrl.Instance.renAnimation.SetActive(false);
        WidgetAnimation.SetWidgetsActive(false);
    }

    /// <summary>
    /// Refreshes the static revive and score buff flags from the current buffs before replaying,
    /// and sets IsShowHelpTimes to true so the video offer can appear again next round.
    /// </summary>
    public void GoAgain()
    {
        Yodo1SDKManager.Instance.AnalyticsData(EventAnalyticsManager.FormatKeyLevelID("GameOver_Replay_level_{0}", SingleClass<GameInit>.Instance.LevelID), "1");
        GameDataManager.CalulatorPlayedCountLevel();
        GameDataManager.CalulatorWacthedTutorialLevel();
        isPermanentRevive = BuffBase.IsLifeBuffActive();
        isUseRevive = false;
        isPermanentScore = BuffBase.IsScoreBuffActive();
        isWidgetRevive = GameDataManager.BoughtWidgetRevive;
        IsShowHelpTimes = true;
        fightCtrl.Again(true,true);
        fightCtrl.TouchTimes = 0;
        starRewardNum = 0;
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Skips the rest of the timeline and plays a video ad. The countdown tagged VIDEO starts on
    /// success and on failure alike; only success counts toward the widget revive prompt.
    /// </summary>
    public void ShowVideoClick()
    {
        UITopWeiget.Instance.gameObject.SetActive(false);
        PanelOver.SetActive(false);
        timeLineSequence.SkipAll();
        Yodo1SDKManager.Instance.AnalyticsData(EventAnalyticsManager.FormatKeyLevelID("GameOver_Ad_Play_Level_{0}", SingleClass<GameInit>.Instance.LevelID), "1");
        Yodo1SDKManager.Instance.ShowVideoAD(delegate (bool isSuccessful)
        {
            if (isSuccessful)
            {
                Yodo1SDKManager.Instance.AnalyticsData("GameOver_Ad_Finish", "1");
                widgetReviveCount++;
            }
            else
            {
                Debug.Log("showAd fail");
            }
        FightBase.SetGameState = FightBase.GameState.Waiting;
            ShowCountDown(LabDaoJiShiCtrlSelf.Source.VIDEO);
            ShowAdPanel.SetActive(false);
        });
    }

    /// <summary>
    /// Waits until the coin animation flag clears, then starts the BUFFER countdown.
    /// </summary>
    IEnumerator PlayCoinAnimation()
    {
        while (IsPlayingCoinAnimation)
        {
            yield return new WaitForEndOfFrame();
        }
        FightBase.SetGameState = FightBase.GameState.Waiting;
        ShowCountDown(LabDaoJiShiCtrlSelf.Source.BUFFER);
    }

    public void ShowCountDown(LabDaoJiShiCtrlSelf.Source _source)
    {
        PanelOver.SetActive(false);
        ShowDaoJishi(_source);
        UITopWeiget.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resumes play without refreshing the static buff flags or clearing starRewardNum, unlike
    /// GoAgain.
    /// </summary>
    public void HelpAgain()
    {
        fightCtrl.Again(false,true);
        fightCtrl.TouchTimes = 0;
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Clears the list first so repeated Show calls don't append duplicate levels. The order of the
    /// Add calls sets the level mapping: stick is level 1 and pencil2 is level 15.
    /// </summary>
    void LoadJson()
    {
        StarScore.Clear();
        string json = SingleClass<ResourceMgr>.Instance.LoadJson(starScoreFileName);
        TheStartScore = JsonUtility.FromJson<StartScore>(json);
        StarScore_1 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.stick, 0).ToArray(typeof(int));
        StarScore_2 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.brick, 0).ToArray(typeof(int));
        StarScore_3 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.highshort, 0).ToArray(typeof(int));
        StarScore_4 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.pencil1, 0).ToArray(typeof(int));
        StarScore_5 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.redhat, 0).ToArray(typeof(int));
        StarScore_6 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.upball, 0).ToArray(typeof(int));
        StarScore_7 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.stick_brick, 0).ToArray(typeof(int));
        StarScore_8 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.upwhite, 0).ToArray(typeof(int));
        StarScore_9 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.stick_highshort, 0).ToArray(typeof(int));
        StarScore_10 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.uptriangle, 0).ToArray(typeof(int));
        StarScore_11 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.greenhat, 0).ToArray(typeof(int));
        StarScore_12 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.upnumber, 0).ToArray(typeof(int));
        StarScore_13 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.brick_highshort, 0).ToArray(typeof(int));
        StarScore_14 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.upA, 0).ToArray(typeof(int));
        StarScore_15 = (int[])SingleClass<DrunkerFun>.Instance.StringToArrayList(TheStartScore.pencil2, 0).ToArray(typeof(int));
        StarScore.Add(StarScore_1);
        StarScore.Add(StarScore_2);
        StarScore.Add(StarScore_3);
        StarScore.Add(StarScore_4);
        StarScore.Add(StarScore_5);
        StarScore.Add(StarScore_6);
        StarScore.Add(StarScore_7);
        StarScore.Add(StarScore_8);
        StarScore.Add(StarScore_9);
        StarScore.Add(StarScore_10);
        StarScore.Add(StarScore_11);
        StarScore.Add(StarScore_12);
        StarScore.Add(StarScore_13);
        StarScore.Add(StarScore_14);
        StarScore.Add(StarScore_15);
    }

    /// <summary>
    /// Handler for the Spine Complete event of the revive animation: it resumes the fight, then
    /// unsubscribes itself so it runs only once per subscription from InitUI, and clears and hides
    /// the animation.
    /// </summary>
    public void TrackEntryDelegate(Spine.TrackEntry trackEntry)
    {
        UITopWeiget.Instance.gameObject.SetActive(false);
        HelpAgain();
        FightBase.SetGameState = FightBase.GameState.Fight;
        PauseButtonCtrl.Instance.ButtonWideget.gameObject.SetActive(true);
        widgetReviveState.Complete -= TrackEntryDelegate;
        widgetReviveState.ClearTracks();
        widgetReviveAnimation.gameObject.SetActive(false);
    }

    private void InitUI()
    {
        ShowAllScore();
        ////解锁,隐藏再来一次按钮，居中home按钮
        int status = GKDataManager.Instance.getUnLockByGkId(SingleClass<GameInit>.Instance.LevelID - 1);
        // A status of zero hides the retry button and widens and centres the home button and its
        // collider to fill the space.
        bool isOpen = status != 0;
        if (!isOpen)
        {
            btnReset.SetActive(false);
            btnHomeSprite.width = 751;
            btnHome.transform.localPosition = new Vector3(0f, -148f, 0f);
            btnHome.GetComponent<BoxCollider>().size = new Vector3(756, 160, 0f);
        }

        // The widget revive path plays "revive" once and returns early, so none of the panel or
        // video setup below runs. The flag is cleared here so the path runs only once until
        // GoAgain sets it again.
        if (isWidgetRevive) 
        {
            widgetReviveAnimation.gameObject.SetActive(true);
            widgetReviveState = widgetReviveAnimation.AnimationState;
            widgetReviveState.Complete += TrackEntryDelegate;
            timeLineSequence.SkipAll();
            PanelOver.SetActive(false);
            ShowAdPanel.SetActive(false);
            PauseButtonCtrl.Instance.ButtonWideget.gameObject.SetActive(false);
            isWidgetRevive = false;
            widgetReviveState.SetAnimation(0, "revive", false);
            return;
        }

        // The normal panel shows when no permanent revive exists, or when one exists and has
        // already been used. An unused permanent revive takes the branch further down instead.
        if ((!isPermanentRevive && !isUseRevive) || (isPermanentRevive && isUseRevive)) 
        {
            ShowAdPanel.SetActive(false);
            PanelOver.SetActive(true);
            UITopWeiget.Instance.gameObject.SetActive(true);
            PauseButtonCtrl.Instance.ButtonWideget.gameObject.SetActive(false);
            Currency.instance.UpdateUI(Currency.CurrencyType.Gold, OriginalGold);
            // With a video ready, the native ad and Video segment appear only while
            // IsShowHelpTimes is true and ads aren't removed; otherwise the Video segment is
            // switched off.
            if (Yodo1SDKManager.Instance.CheckVideoIsReady()) 
            {
                if (IsShowHelpTimes && !Yodo1OnlineManager.RemoveAds)
                {
                    
                   // Reads four native ad settings, so the online settings array needs at least
                   // four entries.
                   Yodo1SDKManager.Instance.ShowNativeAd(Yodo1OnlineManager.NativeAdvertSetting[0],Yodo1OnlineManager.NativeAdvertSetting[1],Yodo1OnlineManager.NativeAdvertSetting[2], Yodo1OnlineManager.NativeAdvertSetting[3]);
                    timeLineSequence.SetSwitchValue(TIMELINE_KEY_VIDEO, true);
                    IsShowHelpTimes = false;
                }
                else 
                {
                    timeLineSequence.SetSwitchValue(TIMELINE_KEY_VIDEO, false);

                }
            }
            else 
            {
                PanelOver.SetActive(true);
                timeLineSequence.SetSwitchValue(TIMELINE_KEY_VIDEO, false);
                Yodo1SDKManager.Instance.AnalyticsData("VideoNotReady", "1");
            }
        }
        else if (isPermanentRevive && !isUseRevive)
        {
            Debug.Log("revive");
            timeLineSequence.SkipAll();
            PanelOver.SetActive(false);
            ShowAdPanel.SetActive(false);
            IsPlayingCoinAnimation = true;
            IsShowHelpTimes = true;
            CoinAnimator.Play("CoinAnimation");
            CoinAnimator.GetComponent<AudioSource>().Play();
            StartCoroutine(PlayCoinAnimation());
            isUseRevive = true;
            PauseButtonCtrl.Instance.ButtonWideget.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Resets all five star, buff star and block switches, then turns on Star1 through StarN for
    /// the earned stars. The Buff segment's begin callback plays the buff effect near the next star
    /// label, and its end callback animates the score up to the buffed value.
    /// </summary>
    private void initTimeLineSequence()
    {
        for (int i = 0; i < m_rewardBlocks.Length; i++)
        {
            m_rewardBlocks[i].gameObject.SetActive(false);
        }

        for (int i = 1; i < 6; i++)
        {
            timeLineSequence.SetSwitchValue(TIMELINE_KEY_STAR + i, false);
            timeLineSequence.SetSwitchValue(TIMELINE_KEY_BUFF_STAR + i, false);
            timeLineSequence.SetSwitchValue(TIMELINE_KEY_BLOCK_REWARD + i, false);
        }
        for (int i = 1; i < StarNum + 1; i++)
        {
            timeLineSequence.SetSwitchValue(TIMELINE_KEY_STAR + i, true);
            Debug.Log("星：" + i);
        }
        timeLineSequence.SetSwitchValue(TIMELINE_KEY_REWARD, m_showReward);
        timeLineSequence.SetSwitchValue(TIMELINE_KEY_BUFF, isPermanentScore);
        if (isPermanentScore)
        {
            timeLineSequence.AddBeginCallback(TIMELINE_KEY_BUFF, () =>
            {
                UITopWeiget.Instance.buffItem.ScoreBuffUseAnimation(this.NextStarLabel.transform.position + new Vector3(-0.15f, 0.1f, 0f), 1f, this.transform, (int)GameDataManager.ActiveBuffValue);
            });
            timeLineSequence.AddEndCallback(TIMELINE_KEY_BUFF, () =>
            {
                if (this.scoreLabel.gameObject.activeSelf) 
                {
                    this.scoreLabel.gameObject.GetComponent<OverNumAnimator>().StartAnimate(this.fightCtrl.Score, ScoreAddedBuff());
                }
                showNexScore(true);
            });
            SetScoreBuffAnimation();
        }
        CaculateRewardBlock();
        timeLineSequence.AddEndCallback(TIMELINE_KEY_SHOWBUTTONS, () =>
        {
            // StoreScore and the raw star update run first; UpdateDataByBuff must run before
            // InitDoubldRewardButton, because it sets m_RwardGold, which decides whether the
            // multiplier button shows.
            fightCtrl.StoreScore();
            UpdateStarNum();
            UpdateDataByBuff();
            InitDoubldRewardButton();
            UIRootOverCtrl.Instance.renAnimation.SetActive(true);
            WidgetAnimation.SetWidgetsActive(true);
            // Opens the widget revive prompt on every third successful video, unless it was
            // bought, and resets the count so the next prompt needs three more.
            if (Yodo1OnlineManager.WidgetPush && (widgetReviveCount != 0 && widgetReviveCount % 3 == 0) && !GameDataManager.BoughtWidgetRevive)
            {
                widgetReviveCount = 0;
                UIRootOverCtrl.Instance.reviveAnimation.WidgetClick(null);
            }
            Debug.Log("视频播放完成");
        });
    }

    /// <summary>
    /// Sums the durations of the star segments for earned stars only. Example: with 3 stars it adds
    /// Star1, Star2 and Star3.
    /// </summary>
    public double StarsTimeDuration()
    {
        double starsTime = 0;
        for (int i = 1; i < StarNum + 1; i++)
        {
            starsTime += timeLineSequence.GetTimelineDuration(TIMELINE_KEY_STAR + i);
        }
        return starsTime;
    }

    /// <summary>
    /// For each earned star, enables its reward block with the level's reward for that star and
    /// schedules a gold display refresh when that block's segment ends.
    /// </summary>
    private void CaculateRewardBlock()
    {
        for (int i = 0; i < StarNum; i++)
        {
            if (fightCtrl.Score >= StarScore[SingleClass<GameInit>.Instance.LevelID - 1][i])
            {
                int[] StarRewardDataList = RewardData.instance.StarRewardDataList[SingleClass<GameInit>.Instance.LevelID - 1];
                SetRewardBlock(i, true, StarRewardDataList[i]);
                UpdateGoldUI(i, StarRewardDataList[i], TIMELINE_KEY_BLOCK_REWARD);
                Debug.Log("砖块:" + (i + 1));
            }
        }
    }

    /// <summary>
    /// Example: score 80 with an active score buff of 30 gives 110; without the buff it gives 80.
    /// </summary>
    private int ScoreAddedBuff()
    {
        return fightCtrl.Score + (isPermanentScore ? (int)GameDataManager.ActiveBuffValue : 0);
    }

    /// <summary>
    /// Registers a callback for the segment named aniName plus the one-based index. It shows the
    /// gold total at the moment the segment ends; the reward value only appears in the log.
    /// </summary>
    private void UpdateGoldUI(int i, int reward, string aniName)
    {
        timeLineSequence.AddEndCallback(aniName + (i + 1), () =>
        {
            Debug.Log("更新界面Glod" + reward + "originalGold " + OriginalGold + " i " + i + " gold " + GameDataManager.Golds);
            Currency.instance.UpdateUI(Currency.CurrencyType.Gold, GameDataManager.Golds);
        });
    }

    /// <summary>
    /// Starts at the first star the raw score missed and enables the buff star and reward block for
    /// each further star the buffed score reaches. Example: thresholds {20,45,70,100,150}, score 80
    /// (3 stars) and buff 30 give 110, which turns on BuffStar4 and BlockReward4.
    /// </summary>
    private void SetScoreBuffAnimation()
    {
        timeLineSequence.SetSwitchValue(TIMELINE_KEY_BUFF, true);
        for (int i = StarNum; i < StarScore[SingleClass<GameInit>.Instance.LevelID - 1].Length; i++)
        {
            if (ScoreAddedBuff() >= StarScore[SingleClass<GameInit>.Instance.LevelID - 1][i])
            {
                timeLineSequence.SetSwitchValue(TIMELINE_KEY_BUFF_STAR + (i + 1), true);
                Debug.Log("Buff星：" + (i + 1));
                int[] StarRewardDataList = RewardData.instance.StarRewardDataList[SingleClass<GameInit>.Instance.LevelID - 1];
                SetRewardBlock(i, true, StarRewardDataList[i]);
                UpdateGoldUI(i, StarRewardDataList[i], TIMELINE_KEY_BLOCK_REWARD);
                Debug.Log("Buff砖块:" + (i + 1) + " reward:" + StarRewardDataList[i]);
            }
        }
    }

    /// <summary>
    /// Stores the buffed score if it beats the old best, recounts stars on that score and stores
    /// them if higher, then grants gold for every star the buffed score reaches. Example: 110
    /// against {20,45,70,100,150} gives 4 stars and the sum of rewards 0 to 3.
    /// </summary>
    private void UpdateDataByBuff()
    {
        int oldScore = GKDataManager.Instance.getScoreByGkId(SingleClass<GameInit>.Instance.LevelID - 1);
        int newScore = fightCtrl.Score + (isPermanentScore ? (int)GameDataManager.ActiveBuffValue : 0);
        if (fightCtrl.OldUserScore < newScore)
        {
            GKDataManager.Instance.UpdateScoreByGkId(SingleClass<GameInit>.Instance.LevelID - 1, newScore);
        }
        int starNum = 0;
        for (int i = 0; i < StarScore[SingleClass<GameInit>.Instance.LevelID - 1].Length; i++)
        {
            if (newScore < StarScore[SingleClass<GameInit>.Instance.LevelID - 1][i])
            {
                break;
            }
            starNum++;
        }
        if (fightCtrl.OldUserStarNum < starNum)
        {
            GKDataManager.Instance.UpdateSartNumByGkId(SingleClass<GameInit>.Instance.LevelID - 1, starNum);
        }
        this.m_RwardGold = CaculateReward(newScore, SingleClass<GameInit>.Instance.LevelID, starNum);
        GameDataManager.AddGolds(this.m_RwardGold);
    }

    /// <summary>
    /// Unlike CaculateRewardNum, this adds the reward of every threshold the score reaches,
    /// including stars earned before; its third parameter is not read.
    /// </summary>
    public int CaculateReward(int Score, int gkid, int OldUserStarNum)
    {
        int reward = 0;
        for (int i = 0; i < StarScore[gkid - 1].Length; i++)
        {
            if (Score < StarScore[gkid - 1][i])
            {
                break;
            }

            int[] StarRewardDataList = RewardData.instance.StarRewardDataList[gkid - 1];
            reward += StarRewardDataList[i];
        }
        return reward;
    }
    /// <summary>
    /// Shows the rating popup at most once per app version: only when the stored version differs
    /// and the level changed since the last counted call. Once the counter reaches the online
    /// threshold, the popup opens and the counter restarts at 1; until then, each call adds one and
    /// records the level.
    /// </summary>
    public void Review()
    {
        if(GameDataManager.CurrentVision != Yodo1U3dUtils.getVersionName())
        {
            Debug.Log("levelid "+ SingleClass<GameInit>.Instance.LevelID+ " preLevel"+GameDataManager.PreLevel);
            if (SingleClass<GameInit>.Instance.LevelID != GameDataManager.PreLevel)
            {
                Debug.Log(" controlReview " + GameDataManager.ControlReview);
                if (GameDataManager.ControlReview >= Yodo1OnlineManager.ReviewControl)
                {
                    GameDataManager.CurrentVision = Yodo1U3dUtils.getVersionName();
                    GameDataManager.ControlReview = 1;
                    GameObject winOptions = (GameObject)Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup"));
                    winOptions.transform.parent = transform;
                    winOptions.transform.localScale = new Vector3(1, 1, 1);
                    string txt = GUIUtils.GetTermTranslation("Review_Tip");
                    string ok = GUIUtils.GetTermTranslation("Review_Ok");
                    winOptions.GetComponent<WinPopup>().Init(txt, ok, WinPopup.WinType.TwoOption, OpenReview);
                    winOptions.SetActive(true);
                }
                else
                {
                    GameDataManager.ControlReview++;
                    GameDataManager.PreLevel = SingleClass<GameInit>.Instance.LevelID;
                }

            }
        }
    }
    /// <summary>
    /// Opens the store page built from this app's identifier.
    /// </summary>
    public void OpenReview()
    {
        Debug.Log("评价");
        Yodo1U3dUtils.openReviewPage("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    /// <summary>
    /// The switch name uses a one-based index, while the block array uses the zero-based a_index.
    /// </summary>
    private void SetRewardBlock(int a_index, bool a_active, int a_score)
    {
        timeLineSequence.SetSwitchValue(TIMELINE_KEY_BLOCK_REWARD + (a_index + 1), a_active);
        m_rewardBlocks[a_index].SetCount(a_score);
    }

    /// <summary>
    /// When the video button timer runs out, hides it, stops the Video segment and moves the
    /// timeline on to the next segment.
    /// </summary>
    public void VideoTimerEnd()
    {
        this.videoBtn.gameObject.SetActive(false);
        this.timeLineSequence.Stop(TIMELINE_KEY_VIDEO);
        this.timeLineSequence.PlayNext();
    }
    [SerializeField]
    GameObject btnReset;
    [SerializeField]
    GameObject btnHome;
    [SerializeField]
    UISprite btnHomeSprite;

    /// <summary>
    /// Depends on gachaData, which InitDoubldRewardButton sets when ShowButtons ends. The base
    /// reward was already granted, so only the extra is added: 50 gold with RewardAmount 3 adds
    /// 100, for 150 in total.
    /// </summary>
    public void RewardDoubleClick()
    {
        int rewards = m_RwardGold;
        Debug.Log("rewards "+rewards);
        if (rewards > 0)
        {
            switch (gachaData.Type)
            {
                case "2X":
                    Yodo1SDKManager.Instance.AnalyticsData("Reward_2X", "1");
                    break;
                case "3X":
                    Yodo1SDKManager.Instance.AnalyticsData("Reward_3X", "1");
                    break;
                case "4X":
                    Yodo1SDKManager.Instance.AnalyticsData("Reward_4X", "1");
                    break;
                default:
                    break;
            }
            Yodo1SDKManager.Instance.ShowVideoAD(delegate (bool isSuccessful)
            {
                if (isSuccessful)
                {
                    widgetBoxCount++;
                    // Opens the widget box prompt on every third successful reward video, unless
                    // it was bought, and resets the count.
                    if (Yodo1OnlineManager.WidgetPush && (widgetBoxCount != 0 && widgetBoxCount % 3 == 0) && !GameDataManager.BoughtWidgetBox)
                    {
                        widgetBoxCount = 0;
                        UIRootOverCtrl.Instance.boxAnimation.WidgetClick(null);
                    }
                    int sum = rewards * (int)gachaData.RewardAmount- rewards;
                    GameDataManager.AddGolds(sum);
                    Currency.instance.UpdateUI(Currency.CurrencyType.Gold, GameDataManager.Golds);
                    AD_rewardDoubleObj.SetActive(false);
                    Debug.Log("originalgold "+oldGolds+" rewardsgold "+rewards + "  rewardsAmount " + gachaData.RewardAmount+ " sum "+sum);
                    timeLineSequence.SetSwitchValue("ShowRewardDoubleButtons", false);
                    AD_MainButtonsContent.transform.localPosition = new Vector3(0f, 0f, 0f);
                    AD_background.SetActive(false);
                }
                else
                {
                    // A failed or skipped video gives nothing and shows the no-ad tip in a popup
                    // beside this window.
                    GameObject rewardAdNotAval = (GameObject)Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup"));
                    rewardAdNotAval.transform.parent = transform.parent;
                    rewardAdNotAval.transform.localScale = new Vector3(1, 1, 1);
                    string txt = GUIUtils.GetTermTranslation("TIP_NOAD");
                    rewardAdNotAval.GetComponent<WinPopup>().Init(txt, null, WinPopup.WinType.defaultWin, null);
                }
            });
        }
        else
        {
            // With no gold reward, no video is offered and a popup with a fixed message appears
            // instead.
            Debug.Log("showAd fail");
            GameObject rewardAdNotAval = (GameObject)Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup"));
            rewardAdNotAval.transform.parent = transform.parent;
            rewardAdNotAval.transform.localScale = new Vector3(1, 1, 1);
            string txt = "暂无奖励";
            rewardAdNotAval.GetComponent<WinPopup>().Init(txt, null, WinPopup.WinType.defaultWin, null);
        }
    }

    /// <summary>
    /// Picked at random from the over-ad reward pool in InitDoubldRewardButton; its Type sets the
    /// label and its RewardAmount the multiplier.
    /// </summary>
    GachaData gachaData;
    /// <summary>
    /// An unrecognised type leaves the label empty. The multiplier button shows only when a video
    /// is ready, a gold reward exists and ads aren't removed; it moves the main buttons down 173
    /// units, and hiding it puts them back at the origin.
    /// </summary>
    public void InitDoubldRewardButton()
    {
        gachaData = GameConfigManager.Instance.RandomGachaData(GameConfigManager.GType.overAdRward);
        string value = "";
        switch (gachaData.Type)
        {
            case "2X":
                value ="双倍奖励" ;
                break;
            case "3X":
                value = "三倍奖励";
                break;
            case "4X":
                value = "四倍奖励";
                break;
            default:
                break;
        }
        Debug.Log(" award type "+gachaData.Type + "   txt "+value);
        AD_rewardDoubleLabelObj.text = value;

        if (Yodo1SDKManager.Instance.CheckVideoIsReady() && m_RwardGold > 0 && !Yodo1OnlineManager.RemoveAds)
        {
            AD_rewardDoubleObj.SetActive(true);
            AD_background.SetActive(true);
            timeLineSequence.SetSwitchValue(TIMELINE_KEY_SHOWBUTTONS, true);
            timeLineSequence.SetSwitchValue("ShowRewardDoubleButtons", true);
            AD_MainButtonsContent.transform.localPosition = new Vector3(0f, -173f, 0f);
        }
        else 
        {
            timeLineSequence.SetSwitchValue("ShowRewardDoubleButtons", false);
            AD_MainButtonsContent.transform.localPosition = new Vector3(0f, 0f, 0f);
            AD_rewardDoubleObj.SetActive(false);
            AD_background.SetActive(false);
        }
        
    }
}
