/*
 * Builds the fight scene in the constructor, then StartLevel adds FightCtrol for one level. Each
 * component whose activation code reads its fields is added to an inactive object, its fields are
 * set directly or through Set, and only then is the object activated. The results window is
 * reached through its static Instance, so the results component must be created before any level
 * ends.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight scene and the prefabs its levels load, as the editor would hold them: cameras, score
/// label, top widget, currency, the over-screen root, the pause button, "FightCtrl" with FightCtrol,
/// and the results window prefab.
/// </summary>
public abstract class FightTest : GameTest
{
    /// <summary>
    /// Set by StartLevel. Tests read the FightCtrol from it to reach a hosted level's own
    /// controller.
    /// </summary>
    protected GameObject fightObj;
    protected UILabel scoreLabel;

    protected FightTest()
    {
        // The save is created first because levels and the results window read it.
        SingleClass<UserDataInit>.Instance.Init(0);
        PopupPrefab(Engine.Prefab("UIPrefab/UIWindows/Home/WinPopup"));
        MainCamera().GetComponent<Camera>().orthographicSize = 6.4f;
        new GameObject("FightCamera").AddComponent<Camera>().orthographicSize = 6.4f;
        // Levels write the score to this label, and tests read it back here.
        scoreLabel = new GameObject("SclorLabel").AddComponent<UILabel>();

        // Kept inactive until CurrencyNum is set, so Currency finds its label on activation.
        var currency = new GameObject("Currency");
        currency.SetActive(false);
        currency.AddComponent<UIWidget>();
        Set(currency.AddComponent<Currency>(), "CurrencyNum", currency.AddComponent<UILabel>());
        currency.SetActive(true);

        // Kept inactive for the same reason: the top widget's fields must be set before its
        // activation code runs.
        var topObj = new GameObject("UITopWeiget");
        topObj.SetActive(false);
        UITopWeiget top = topObj.AddComponent<UITopWeiget>();
        top.currency = currency.GetComponent<Currency>();
        top.buffItem = BuffItem(topObj, "buffItem");
        top.shopBtn = Child(topObj, "shop");
        top.redeemBtn = Child(topObj, "redeem");
        top.redeemBtn.AddComponent<UIWidget>();
        topObj.SetActive(true);

        // Kept inactive until the over-screen controller has its animation, loading panel and list
        // of objects to hide.
        var over = new GameObject("UIRootOver");
        var free = Child(over, "FreeAward");
        free.AddComponent<UISprite>();
        RenAnimation ren = free.AddComponent<RenAnimation>();
        over.SetActive(false);
        UIRootOverCtrl overCtrl = over.AddComponent<UIRootOverCtrl>();
        overCtrl.renAnimation = ren;
        overCtrl.m_loadingPanel = Child(over, "Loading").AddComponent<LoadingPanel>();
        overCtrl.m_showShopHideObj = new List<GameObject>();
        over.SetActive(true);

        var pause = new GameObject("Pause").AddComponent<PauseButtonCtrl>();
        pause.ButtonWideget = Child(pause.gameObject, "button").AddComponent<UIWidget>();
        ResultsPrefab(Engine.Prefab("UIPrefab/UIWindows/Over/OverContainerCenter"));
    }

    /// <summary>The level being played, then the frames in which FightCtrol adds and starts its controller.</summary>
    protected FightBase StartLevel(int id)
    {
        // LevelID is the 1-based position of id in FightBase.levelIDs. For example, if 5 is at
        // index 0, LevelID is 1. An id not in the list gives IndexOf -1, so LevelID is 0.
        GameInit.Instance.NowGKid = id;
        GameInit.Instance.LevelID = System.Array.IndexOf(FightBase.levelIDs, id) + 1;
        GameInit.Instance.InFightType = 0;
        GameInit.Instance.GKType = 0;
        fightObj = new GameObject("FightCtrl");
        FightCtrol ctrl = fightObj.AddComponent<FightCtrol>();
        Engine.Step();
        Engine.Step();
        // The controller comes back as FightBase, and callers cast it to the level's own class,
        // such as FightCtrl_5 for level 5.
        return ctrl.fightCtrl;
    }

    protected static GameObject Sprite(GameObject go, float w, float h)
    {
        // The sprite's bounds are w by h around the origin. Level code reading the renderer sees
        // that size, such as 1 by 2 for the level 5 guns.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(w, h, 0)) };
        return go;
    }

    protected static OverContainerCenterCtrlSelf Results { get { return OverContainerCenterCtrlSelf.Instance; } }

    /// <summary>
    /// Gives the results window every child and private field it reads, mostly by name through Set.
    /// </summary>
    static void ResultsPrefab(GameObject w)
    {
        OverContainerCenterCtrlSelf over = w.AddComponent<OverContainerCenterCtrlSelf>();
        GameObject stars = Child(w, "PanelStar");
        // Five stars, each with a Label child.
        for (int i = 1; i <= 5; i++) Child(Child(stars, "SprStar" + i), "Label").AddComponent<UILabel>();
        Set(over, "PanelStar", stars);
        GameObject bg = Child(w, "SprDaoJiShiBg");
        bg.AddComponent<TweenScale>().enabled = false;
        GameObject lab = Child(bg, "LabDaoJiShi");
        lab.AddComponent<UILabel>();
        lab.AddComponent<LabDaoJiShiCtrlSelf>();
        Set(over, "SprDaoJiShiBg", bg);
        over.PanelOver = Child(w, "PanelOver");
        over.Rewardobj = Child(w, "Reward");
        over.NextStarLabel = Child(w, "NextStar").AddComponent<UILabel>();
        GameObject coin = Child(w, "Coin");
        coin.AddComponent<AudioSource>();
        over.CoinAnimator = coin.AddComponent<Animator>();
        over.scoreLabel = Child(w, "Score").AddComponent<UILabel>();
        over.scoreLabel.gameObject.AddComponent<OverNumAnimator>();
        over.ShowAdPanel = Child(w, "ShowAd");
        GameObject video = Child(w, "Video");
        video.AddComponent<UILabel>();
        // The video button stays inactive until its overNumAnimator is set.
        video.SetActive(false);
        VideoButtonCountDown countDown = video.AddComponent<VideoButtonCountDown>();
        Set(countDown, "overNumAnimator", video.AddComponent<OverNumAnimator>());
        Set(over, "videoBtn", countDown);
        var blocks = new RewardBlock[5];
        // Five reward blocks, each with its own count label.
        for (int i = 0; i < 5; i++)
        {
            GameObject b = Child(w, "Block" + i);
            blocks[i] = b.AddComponent<RewardBlock>();
            Set(blocks[i], "m_countLabel", b.AddComponent<UILabel>());
        }
        Set(over, "m_rewardBlocks", blocks);
        Set(over, "AD_rewardDoubleObj", Child(w, "Double"));
        Set(over, "AD_rewardDoubleLabelObj", Child(w, "DoubleLabel").AddComponent<UILabel>());
        Set(over, "AD_MainButtonsContent", Child(w, "Buttons"));
        Set(over, "AD_background", Child(w, "ADBackground"));
        Set(over, "btnReset", Child(w, "BtnAgain"));
        GameObject home = Child(w, "BtnHome");
        home.AddComponent<BoxCollider>();
        Set(over, "btnHome", home);
        Set(over, "btnHomeSprite", home.AddComponent<UISprite>());
        Set(over, "widgetReviveAnimation", Child(w, "WidgetRevive").AddComponent<Spine.Unity.SkeletonAnimation>());
        over.timeLineSequence = Child(w, "Timeline").AddComponent<TimeLineSequence>();
        // Twenty steps of 0.5 s each, 10 s if every one runs. Only the "Video" step has a target,
        // the video button.
        foreach (string step in new[] { "Star1", "Star2", "Star3", "Star4", "Star5", "Buff", "BuffStar1", "BuffStar2", "BuffStar3", "BuffStar4", "BuffStar5",
            "BlockReward1", "BlockReward2", "BlockReward3", "BlockReward4", "BlockReward5", "Reward", "Video", "ShowButtons", "ShowRewardDoubleButtons" })
            over.timeLineSequence.Steps.Add(new TimeLineSequence.Step { Name = step, Duration = 0.5f, Target = step == "Video" ? video : null });
    }
}
