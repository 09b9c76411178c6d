/*
 * Drives one tile in the home screen's level list. InitData takes a list index and sets the tile
 * from the unlock flags of this level and the one before it, the gold price and the ads setting;
 * the last index becomes a "thanks" tile instead. LevelBlockClick routes a tap to one of four
 * outcomes: start the level, offer a video ad to try it, refuse, or spend gold to unlock it. After
 * the scale tween, ScaleOnFinished lays out the earned stars one by one and alternates the
 * background sprite at random intervals. TweenAlphaFinish saves a paid unlock and refreshes every
 * tile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Timeline;

public class LevelBlockItem :  UIWindowBase
{
    TimelinePlayable Timeline;
    public GameObject m_levelContent;
    public UISprite m_background;
    public UILabel m_leveID;
    public UILabel m_highScore;

    public GameObject m_gkBlock;
    public GameObject m_gkLock;
    public UILabel m_gkBlockNum;
    [SerializeField]
    public GameObject m_AdTryGame;
    public GameObject m_miniLock;
    public UILabel m_miniBlockNum;

    public GameObject m_thanksContent;

    private GameObject buyfailObj;
    public GameObject UnlockAnimation;
    public GameObject oldUnlockAnimation;

    /// <summary>
    /// This is a position in the list, which is used to index FightBase.levelIDs, GkStartNum and
    /// the other per-level lists. It is not the game's level id itself.
    /// </summary>
    private int LevelID=0;

    GameObject ThanksObj;
    public GameObject TutorialButton;

    // Use this for initialization
    void Start()
    {
        // This fills the star counts and the sprite toggle states. CreateGKStart and ChangeButton
        // index both lists by LevelID, so they depend on Start having run first.
        GetGkStartNum();
        InitChangeTimeList();
    }

    /// <summary>
    /// This value is read once when the component is created. Index GKNum - 1 is the thanks tile.
    /// </summary>
    int GKNum = SingleClass<GameInit>.Instance.GKNum;
    public void InitData(int whichGK)
    {
        LevelID = whichGK;

        string sprName = string.Empty;

        int currentLock=0;
        int preLock = 0;

        // The tutorial button is shown only on the first four tiles, matching the four tutorial
        // flags that LevelClick clears.
        if(LevelID < 4)
        {
            TutorialButton.SetActive(true);
        }
        else
        {
            TutorialButton.SetActive(false);
        }

        if (whichGK < GKNum - 1)
        {
            m_levelContent.SetActive(true);
            m_thanksContent.SetActive(false);
            // The first level has no predecessor. Setting preLock to -1 keeps it out of both lock
            // branches below.
            if (whichGK <=0)
            {
                currentLock = GKDataManager.Instance.getUnLockByGkId(whichGK);
                preLock = -1;
            }
            else
            {
                currentLock = GKDataManager.Instance.getUnLockByGkId(whichGK);
                preLock = GKDataManager.Instance.getUnLockByGkId(whichGK - 1);
            }

            // The sprite name always ends in "_1" here. ChangeButton later switches the suffix
            // between 1 and 2 to animate the tile.
            sprName = "level" + FightBase.levelIDs[whichGK] + "_" +1;

            m_leveID.text = (whichGK + 1).ToString();
            m_background.spriteName = sprName;

            m_levelContent.GetComponent<UIButton>().pressedSprite = sprName;
            m_levelContent.GetComponent<UIButton>().normalSprite = sprName;
            int highScore = GKDataManager.Instance.getScoreByGkId(LevelID);
            // The high-score label is written only when a score above zero is stored.
            if (highScore > 0)
            {
                m_highScore.text = highScore.ToString();
            }
        }
        else
        {
            // The thanks tile counts as unlocked, so no lock visuals apply and its tutorial
            // collider stays enabled.
            currentLock = 1;
            sprName = "thanks";
            m_levelContent.SetActive(false);
            if (ThanksObj == null)
            {
                ThanksObj = (GameObject)Instantiate(Resources.Load("UIPrefab/LevelItem/LoadingAnimation"));
                ThanksObj.transform.parent = m_thanksContent.transform;
                ThanksObj.transform.localPosition = new Vector3(1.1782f, 128.6f, 0);
                ThanksObj.transform.localScale = new Vector3(0.6523002f, 0.6523002f, 0.6523002f);

            }
            m_thanksContent.SetActive(true);
        }

        // Both this level and the one before it are still locked.
        if (whichGK > 0 && currentLock == 0 && preLock == 0)
        {
            SetLockState();
        }
        else if (whichGK > 0 && currentLock == 0 && preLock == 1)
        {//预解锁关卡
            // The level is offered for purchase only if every earlier level is unlocked. For index
            // 3, that means indices 0, 1 and 2 must all be unlocked.
            bool isWakeAvail = true;
            for (int i = 0; i < whichGK; i++)
            {
                if (GKDataManager.Instance.getUnLockByGkId(i) == 0)
                {
                    isWakeAvail = false;
                    break;
                }
            }
            if (!isWakeAvail)
            {
                SetLockState();
            }
            else
            {
                // Entry i of UnlockGKDataList prices the tile at index i + 1. For example, the
                // tile at index 3 reads entry 2.
                var blockdata = RewardData.instance.UnlockGKDataList[whichGK - 1];

                // With ads on, a player who can afford the price sees the coin block; otherwise
                // they see the ad-try option plus a small lock showing the price. With ads
                // removed, the coin block shows whatever the player's balance.
                if (!Yodo1OnlineManager.RemoveAds)
                {

                    if (GameDataManager.Golds >= blockdata.glod)
                    {
                        m_AdTryGame.SetActive(false);
                        m_gkBlock.SetActive(true);
                        m_gkLock.SetActive(false);
                        m_gkBlockNum.text = " X " + blockdata.glod.ToString();
                    }
                    else
                    {
                        SetLockState();
                        m_miniLock.SetActive(true);
                        m_miniBlockNum.text = " X " + blockdata.glod.ToString();
                    }
                }
                else
                {
                    m_AdTryGame.SetActive(false);
                    m_gkBlock.SetActive(true);
                    m_gkLock.SetActive(false);
                    m_gkBlockNum.text = " X " + blockdata.glod.ToString();
                }
            }
        }

        // Locked tiles (flag 0) cannot open their tutorial.
        if (currentLock == 0)
        {
            TutorialButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            TutorialButton.GetComponent<BoxCollider>().enabled = true;
        }
        gameObject.name = sprName;
    }

    /// <summary>
    /// Either way the coin block is hidden. With ads removed a plain lock appears; otherwise the
    /// ad-try option appears.
    /// </summary>
    void SetLockState()
    {
        if (Yodo1OnlineManager.RemoveAds)
        {
            m_AdTryGame.SetActive(false);
            m_gkLock.SetActive(true);
        }
        else
        {
            m_AdTryGame.SetActive(true);
            m_gkLock.SetActive(false);
        }
        m_gkBlock.SetActive(false);
    }

    /// <summary>
    /// The thanks tile has no stars or sprite swap.
    /// </summary>
    public void ScaleOnFinished()
    {
        if (LevelID == GKNum-1)
        {
            return;
        }
        // The coroutine is hosted on GameManager, so it keeps running even if this tile is
        // deactivated. It stops itself once the home root is gone.
        GameManager.Instance.StartCoroutine(CreateGKStart());
        GoChange();
    }

    IEnumerator CreateGKStart()
    {
        int starNum = 0;
        // The first GkStartNum[LevelID] slots get the filled star. For example, with 3 slots and 2
        // stars earned, the tile gets SprStar2, SprStar2, then SprStar1.
        for (int i = 0; i < SingleClass<GameInit>.Instance.HomeScrollViewItemStartNum; i++)
        {
            if (UIRootHomeCtrlSelf.Instance == null)
            {
                yield break;
            }
            string startName;
            if (i < GkStartNum[LevelID])
            {
                startName = "SprStar2";
                starNum++;
            }
            else
            {
                startName = "SprStar1";
            }
            GameObject start = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, startName, string.Empty);
            start.transform.parent = m_levelContent.transform;
            // Stars are spaced 56 + 10 = 66 units apart. The slot at i = 2 sits at InitX + 132.
            start.transform.localPosition = new Vector3(SingleClass<GameInit>.Instance.HomeScrollViewItemStartPosInitX + i * (startImageW + startJianGe), SingleClass<GameInit>.Instance.HomeScrollViewItemStartPosY, 0);
            yield return new WaitForSeconds(0.2f);
        }
    }

    List<int> GkStartNum = new List<int>();
    void GetGkStartNum()
    {
        for (int i = 0; i < GKDataManager.Instance.GkDatasList.Count; i++)
        {
            GkStartNum.Add(GKDataManager.Instance.GkDatasList[i].m_startNum);
        }
    }

    int startJianGe = 10;
    int startImageW = 56;
    List<float> ButtonChangeTimeList = new List<float>();
    void InitChangeTimeList()
    {
        for (int i = 0; i < GKNum; i++)
        {
            changeTimesList.Add(1);
        }
    }
    private List<int> changeTimesList = new List<int>();
    void GoChange()
    {
        // GoChangeButton is called at once and then every second. Each call starts a new
        // ChangeButton coroutine.
        InvokeRepeating("GoChangeButton", 0, 1);
    }

    void GoChangeButton()
    {
        // Nothing happens while the list's container is inactive, since a coroutine cannot start
        // on an inactive object.
        if (transform.parent.gameObject.activeInHierarchy)
        {
            StartCoroutine(ChangeButton());
        }
    }

    IEnumerator ChangeButton()
    {
        // Each call appends GKNum new random delays. Element LevelID therefore always comes from
        // the first batch, and this tile's delay stays the same between swaps.
        RandomChangeTime();
        
        if (LevelID < GKNum - 1)
        {
            yield return new WaitForSeconds(ButtonChangeTimeList[LevelID]);
            // The suffix switches between 1 and 2. If the tile currently shows _1, it changes to
            // _2 and 2 is stored.
            int j = (changeTimesList[LevelID] == 1) ? 2 : 1;
            m_background.spriteName = "level" + FightBase.levelIDs[LevelID] + "_" + j;
            changeTimesList[LevelID] = (changeTimesList[LevelID] == 1) ? 2 : 1;
        }
    }


    void RandomChangeTime()
    {
        for (int i = 0; i < GKNum; i++)
        {
            float changeTime = Random.Range(SingleClass<GameInit>.Instance.HomeScrollViewItemChangeTimeMin, SingleClass<GameInit>.Instance.HomeScrollViewItemChangeTimeMax);
            ButtonChangeTimeList.Add(changeTime);
        }
    }


    public void thanksClick()
    {
        
    }
    public void levelItemClick()
    {
        LevelBlockClick(LevelID);
    }

    /// <summary>
    /// This maps the list index to the game level id and resets the fight mode. Only level ids 2
    /// and 20 overwrite GKtwoKuaiNumPerCen; other levels keep whatever value it had. The first tile
    /// starts immediately. The checks after that run in a fixed order: visible ad-try, then
    /// unlocked, then previous level locked, then previous level unlocked (a purchase).
    /// </summary>
    public void LevelBlockClick(int levelId)
    {

        SingleClass<GameInit>.Instance.NowGKid = FightBase.levelIDs[levelId];
        SingleClass<GameInit>.Instance.GKType = 0;
        SingleClass<GameInit>.Instance.InFightType = 0;
        if (SingleClass<GameInit>.Instance.NowGKid == 2)
        {
            SingleClass<GameInit>.Instance.GKtwoKuaiNumPerCen = 3;
        }
        else if (SingleClass<GameInit>.Instance.NowGKid == 20)
        {
            SingleClass<GameInit>.Instance.GKtwoKuaiNumPerCen = 4;
        }
        if (levelId == 0)
        {
            UIRootHomeCtrlSelf.Instance.AlahLoding();
            UIRootHomeCtrlSelf.Instance.GoFight();
            return;
        }
        int currentLock = GKDataManager.Instance.getUnLockByGkId(levelId);
        int preLock = GKDataManager.Instance.getUnLockByGkId(levelId - 1);
        Debug.Log("levelID" + (levelId+1) + "currentlock " + currentLock);
        Debug.Log("prelock " + levelId + " prelock " + preLock);

        // The ad-try object is shown only by SetLockState with ads on, so this check comes before
        // the unlock flags.
        if (m_AdTryGame.activeSelf)
        {
            if (Yodo1SDKManager.Instance.CheckVideoIsReady() && !Yodo1OnlineManager.RemoveAds)
            {
                // A successful ad starts the level without changing its saved unlock flag, so the
                // level stays locked afterwards.
                Yodo1SDKManager.Instance.ShowVideoAD((isSuccessful) =>
                {
                    if (isSuccessful)
                    {
                        Debug.Log("ShowAd successful");
                        UIRootHomeCtrlSelf.Instance.AlahLoding();
                        UIRootHomeCtrlSelf.Instance.GoFight();
                    }
                    else
                    {
                        Debug.Log("showAd fail");
                        GameObject PanelWinPopup = Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup")) as GameObject;
                        PanelWinPopup.transform.parent = transform.parent.parent;
                        PanelWinPopup.transform.localScale = new Vector3(1f, 1f, 1f);
                        string strValue = GUIUtils.GetTermTranslation("TIP_NOAD");
                        PanelWinPopup.GetComponent<WinPopup>().Init(strValue, null, WinPopup.WinType.defaultWin, null, null);
                    }
                });
            }
            else
            {
                GameObject PanelWinPopup = Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup")) as GameObject;
                PanelWinPopup.transform.parent = transform.parent.parent;
                PanelWinPopup.transform.localScale = new Vector3(1f, 1f, 1f);
                string strValue = GUIUtils.GetTermTranslation("TIP_NOAD");
                PanelWinPopup.GetComponent<WinPopup>().Init(strValue, null, WinPopup.WinType.defaultWin, null, null);
            }
        }
        else if (currentLock == 1)
        {
            UIRootHomeCtrlSelf.Instance.AlahLoding();
            UIRootHomeCtrlSelf.Instance.GoFight();
        }
        else if (preLock == 0)
        {
            buyfailObj = (GameObject)Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup"));
            buyfailObj.transform.parent = transform.parent.parent;
            buyfailObj.transform.localScale = new Vector3(1f, 1f, 1f);
            string strValue = GUIUtils.GetTermTranslation("TIP_NOUNLOCK");
            buyfailObj.GetComponent<WinPopup>().Init(strValue, null, WinPopup.WinType.defaultWin, null, null);
            Debug.Log("不能解锁");
        }
        else if (preLock == 1)//预解锁关卡
        {
            var wakedata = RewardData.instance.UnlockGKDataList[levelId - 1];
            // This difference is used only in the log below.
            int Gold = GameDataManager.Golds - wakedata.glod;
            Debug.Log(" 解锁关卡currentgk  " + (levelId - 1) + "  block " + wakedata.glod + " gameData gold " + GameDataManager.Golds + " temp" + Gold);
            if (GameDataManager.Golds >= wakedata.glod)
            {
                // Coins are deducted at once. The unlock itself is saved in TweenAlphaFinish,
                // after the fade-out animation, or at once when there is no block to fade.
                GameDataManager.RemoveGolds(wakedata.glod);
                Currency.instance.UpdateUI(Currency.CurrencyType.Gold, GameDataManager.Golds);
                Yodo1SDKManager.Instance.AnalyticsData(EventAnalyticsManager.FormatKeyLevelID("Unlock_Level_{0}", levelId + 1), "1");

                if (m_gkBlock.activeSelf)
                {
                    UnlockAnimation.SetActive(true);
                    oldUnlockAnimation.SetActive(false);
                    m_gkBlock.GetComponent<TweenAlpha>().enabled = true;
                }
                else
                {
                    // The tile was not showing the coin block, so there is nothing to animate: the
                    // unlock is saved and the level starts directly. It waits 0.1 s after the
                    // loading screen so that screen can show first.
                    GKDataManager.Instance.UpdateUnlock(levelId, 1);
                    StartCoroutine(GoFighting());
                }
            }
            else
            {
                buyfailObj = (GameObject)Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup"));
                buyfailObj.transform.parent = transform.parent.parent;
                buyfailObj.transform.localScale = new Vector3(1f, 1f, 1f);
                string strValue = string.Empty;
                // With ads on, the popup label is set to left alignment and resized before the
                // no-gold text is shown.
                if (!Yodo1OnlineManager.RemoveAds)
                {
                    UILabel label = buyfailObj.GetComponent<WinPopup>().DefaultTip;
                    label.alignment = NGUIText.Alignment.Left;
                    label.spacingX = 13;
                    label.spacingY = 18;
                    label.height = 301;
                    label.transform.localPosition = new Vector3(21, 8, 0);

                    strValue = GUIUtils.GetTermTranslation("TIP_NOGOLD");
                    buyfailObj.GetComponent<WinPopup>().Init(strValue, null, WinPopup.WinType.defaultWin, null, null);
                }
                else
                {
                    strValue = GUIUtils.GetTermTranslation("TIP_GOLD");
                    buyfailObj.GetComponent<WinPopup>().Init(strValue, null, WinPopup.WinType.defaultWin, null, null);
                }
                Debug.Log("当前砖块不足");
            }
        }
    }

    IEnumerator GoFighting()
    {
        UIRootHomeCtrlSelf.Instance.AlahLoding();
        yield return new WaitForSeconds(0.1f);
        UIRootHomeCtrlSelf.Instance.GoFight();
    }

    public void TweenAlphaFinish()
    {
        // This uses the tile's own LevelID and not a click argument. Every tile is refreshed
        // because this unlock can make the next tile purchasable and can change what other tiles
        // show.
        GKDataManager.Instance.UpdateUnlock(LevelID, 1);
        SingleClass<GameInit>.Instance.InFightType = 1;
        m_gkBlock.SetActive(false);
        for (int i = 0; i < GKNum; i++)
        {
            (UIRootHomeCtrlSelf.Instance.GKButtonList[i] as Transform).GetComponent<LevelBlockItem>().InitData(i);
        }
    }

    /// <summary>
    /// When the tutorial manager asks for a tutorial, a level with a high score above zero has its
    /// tutorial flag cleared (the first four levels only) and starts at once. A level without one
    /// shows the tutorial instead.
    /// </summary>
    public void LevelClick(int levelId)
    {
        if (TutorialTimeLineManager.instance.LevelClickShowTutoral(levelId))
        {
            if (int.Parse(m_highScore.text) > 0)
            {
                switch (levelId)
                {
                    case 0:
                        GameDataManager.isShowTutorialLevel1 = false;
                        break;
                    case 1:
                        GameDataManager.isShowTutorialLevel2 = false;
                        break;
                    case 2:
                        GameDataManager.isShowTutorialLevel3 = false;
                        break;
                    case 3:
                        GameDataManager.isShowTutorialLevel4 = false;
                        break;
                }
                UIRootHomeCtrlSelf.Instance.AlahLoding();
                UIRootHomeCtrlSelf.Instance.GoFight();
                TutorialTimeLineManager.instance.setLevelTutorial(levelId);
            }
            else
            {

                TutorialTimeLineManager.instance.ShowTutorial(levelId, TutorialTimeLineManager.TutorialType.LevelClick);
            }
        }
        else
        {
            UIRootHomeCtrlSelf.Instance.AlahLoding();
            UIRootHomeCtrlSelf.Instance.GoFight();
        }
    }

    public void TutorialClick()
    {
        TutorialTimeLineManager.instance.ShowTutorial(LevelID, TutorialTimeLineManager.TutorialType.TutorialClick);
    }

    enum BlockType
    {
        None,
        UnLockLevel,
        BlockLevel,
        LockLevel,
        AdTryLevel
    }

}
