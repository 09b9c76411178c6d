/*
 * Builds the login, home and over UI in the constructor as plain objects with their parts wired by
 * hand. It then opens the home root and checks level tiles, unlocks, daily reward, purchases,
 * gacha and tutorial. Components are added while their objects are inactive and switched on only
 * once their fields are set, so their start-up code sees a complete scene. Open activates the home
 * root, steps one frame so the tiles exist, and hooks each tile's fade to TweenAlphaFinish. Most
 * tests first set DailyRewardTime to now, so the daily reward panel stays shut.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The home scene as the editor would hold it, with the level tile and popup prefabs.</summary>
public class HomeTests : GameTest
{
    UIRootHomeCtrlSelf home;
    DailyRewardPanel daily;
    GameObject loginRoot;

    public HomeTests()
    {
        // The login scene's UI root, kept across scene loads since its start
        loginRoot = new GameObject("UIRoot_Login");
        // The login root is started with one frame before the user data is initialised.
        // TilesShowEachState later expects it to be inactive once home opens.
        loginRoot.AddComponent<UIRootLoginCtrlSelf>();
        Engine.Step();
        SingleClass<UserDataInit>.Instance.Init(0);
        // The popup the home shows, found later by its clone name to read its tip text.
        PopupPrefab(Engine.Prefab("UIPrefab/UIWindows/Home/WinPopup"));
        // The tile prefab, holding every part the tile code reaches. The home builds its level
        // tiles from it; TilesShowEachState expects 16.
        GameObject tile = Engine.Prefab("UIPrefab/LevelItem/LevelBlockItem");
        LevelBlockItem item = tile.AddComponent<LevelBlockItem>();
        item.m_levelContent = Child(tile, "content");
        item.m_levelContent.AddComponent<UIButton>();
        item.m_background = Child(tile, "bg").AddComponent<UISprite>();
        item.m_leveID = Child(tile, "id").AddComponent<UILabel>();
        item.m_highScore = Child(tile, "high").AddComponent<UILabel>();
        item.m_highScore.text = "0";
        item.m_gkBlock = Child(tile, "block");
        TweenAlpha fade = item.m_gkBlock.AddComponent<TweenAlpha>();
        // A 0.5 s fade from 1 to 0, kept off until the tile starts it. The coin-unlock test waits
        // 0.6 s for it to finish.
        fade.from = 1f; fade.to = 0f; fade.duration = 0.5f; fade.enabled = false;
        item.m_gkLock = Child(tile, "lock");
        item.m_gkBlockNum = Child(tile, "blockNum").AddComponent<UILabel>();
        item.m_AdTryGame = Child(tile, "adTry");
        item.m_miniLock = Child(tile, "miniLock");
        item.m_miniBlockNum = Child(tile, "miniNum").AddComponent<UILabel>();
        item.m_thanksContent = Child(tile, "thanks");
        item.UnlockAnimation = Child(tile, "unlock");
        item.oldUnlockAnimation = Child(tile, "oldUnlock");
        item.TutorialButton = Child(tile, "tutorial");
        item.TutorialButton.AddComponent<BoxCollider>();
        // Optional parts start hidden, so each test sees only what the tile code turns on.
        foreach (GameObject g in new[] { item.m_gkBlock, item.m_gkLock, item.m_AdTryGame, item.m_miniLock, item.m_thanksContent })
            g.SetActive(false);

        MainCamera();
        var currency = new GameObject("Currency");
        // Currency stays inactive while CurrencyNum is set, then starts with its label in place.
        currency.SetActive(false);
        Set(currency.AddComponent<Currency>(), "CurrencyNum", currency.AddComponent<UILabel>());
        currency.SetActive(true);

        var over = new GameObject("UIRootOver");
        var free = Child(over, "FreeAward");
        free.AddComponent<UISprite>();
        RenAnimation ren = free.AddComponent<RenAnimation>();
        var loading = Child(over, "Loading");
        loading.SetActive(false);
        LoadingPanel loadingPanel = loading.AddComponent<LoadingPanel>();
        var shop = Child(over, "Shop");
        shop.SetActive(false);
        var grid = new GameObject("Grid");
        over.SetActive(false);
        UIRootOverCtrl overCtrl = over.AddComponent<UIRootOverCtrl>();
        overCtrl.renAnimation = ren;
        overCtrl.m_loadingPanel = loadingPanel;
        overCtrl.m_shopPanel = shop.AddComponent<ShopPanel>();
        // The home grid is among the objects hidden while the shop shows.
        overCtrl.m_showShopHideObj = new System.Collections.Generic.List<GameObject> { grid };
        overCtrl.m_showShopHideLabel = Child(over, "title").AddComponent<UILabel>();
        overCtrl.m_showShopHideBtn = Child(over, "btn");
        over.SetActive(true);

        var root = new GameObject("UIRootHome");
        var panel = Child(root, "DailyReward");
        panel.SetActive(false);
        daily = panel.AddComponent<DailyRewardPanel>();
        // One slot for each of the seven days, each with a day label, a coin label and a tip.
        var days = new DailyReward[7];
        for (int i = 0; i < 7; i++)
        {
            GameObject d = Child(panel, "day" + i);
            days[i] = d.AddComponent<DailyReward>();
            days[i].day = Child(d, "day").AddComponent<UILabel>();
            days[i].coinNum = Child(d, "coin").AddComponent<UILabel>();
            days[i].tip = Child(d, "tip");
        }
        Set(daily, "DailyRewards", days);
        Set(daily, "DailyRewrardPanel", panel);
        // The home root stays inactive until Open, so its start runs only once LevelGrid and
        // DailyReward are set.
        root.SetActive(false);
        home = root.AddComponent<UIRootHomeCtrlSelf>();
        home.LevelGrid = grid.transform;
        home.DailyReward = daily;
    }

    void Open()
    {
        home.gameObject.SetActive(true);
        Engine.Step();
        // GKButtonList exists only after the first frame, so the fades can only be hooked here.
        // Without the hook, a coin unlock would never be saved.
        foreach (Transform t in home.GKButtonList)
        {
            LevelBlockItem tile = t.GetComponent<LevelBlockItem>();
            EventDelegate.Add(tile.m_gkBlock.GetComponent<TweenAlpha>().onFinished, tile.TweenAlphaFinish);
        }
    }

    /// <summary>
    /// GKButtonList holds Transforms, so the entry is cast before the tile component is read.
    /// </summary>
    LevelBlockItem Tile(int i) { return ((Transform)home.GKButtonList[i]).GetComponent<LevelBlockItem>(); }

    [Fact]
    public void TilesShowEachState()
    {
        GameDataManager.DailyRewardTime = DateTime.Now.ToString();
        Open();
        Assert.False(loginRoot.activeSelf);
        Assert.False(LoadingPanel.Instance.gameObject.activeSelf);
        Assert.Equal(16, home.GKButtonList.Count);
        Assert.Equal("level1_1", Tile(0).name);
        // Tile 0 is open. Tile 1 shows a coin block priced " X 50", tile 2 a padlock, and tile 15
        // shows the thanks content in place of level content.
        Assert.False(Tile(0).m_gkLock.activeSelf);
        Assert.True(Tile(1).m_gkBlock.activeSelf);
        Assert.Equal(" X 50", Tile(1).m_gkBlockNum.text);
        Assert.True(Tile(2).m_gkLock.activeSelf);
        Assert.True(Tile(15).m_thanksContent.activeSelf);
        Assert.False(Tile(15).m_levelContent.activeSelf);

        // With ads on and too few coins, the coin unlock shows as a small price on an ad try.
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        UIRootHomeCtrlSelf.updateLevelBlockUI();
        Assert.True(Tile(1).m_AdTryGame.activeSelf);
        Assert.True(Tile(1).m_miniLock.activeSelf);
        Assert.Equal(" X 50", Tile(1).m_miniBlockNum.text);
    }

    [Fact]
    public void TapOnUnlockedLevelAsksForTheFight()
    {
        GameDataManager.DailyRewardTime = DateTime.Now.ToString();
        Open();
        // A tap on the first tile sets NowGKid and LevelID to 1 and loads Scene_Fight. The home is
        // either destroyed or inactive by then.
        Tile(0).levelItemClick();
        Engine.Step();
        Assert.Equal(1, GameInit.Instance.NowGKid);
        Assert.Equal(1, GameInit.Instance.LevelID);
        Assert.True(home == null || !home.gameObject.activeInHierarchy);
        Assert.Equal("Scene_Fight", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CoinUnlockSavesWhenItsFadeEndsAndALockedPathSaysSo()
    {
        GameDataManager.DailyRewardTime = DateTime.Now.ToString();
        GameDataManager.AddGolds(120);
        Open();
        // A tap on a padlocked tile only opens the popup with the TIP_NOUNLOCK text.
        Tile(2).levelItemClick();
        Assert.Equal(GUIUtils.GetTermTranslation("TIP_NOUNLOCK"), GameObject.Find("WinPopup(Clone)").GetComponent<WinPopup>().DefaultTip.text);

        // The coin unlock takes the coins at once, 120 - 50 = 70, but saves the unlock only when
        // the 0.5 s fade ends, checked at 0.6 s.
        Tile(1).levelItemClick();
        Assert.Equal(70, GameDataManager.Golds);
        Assert.Equal(0, GKDataManager.Instance.getUnLockByGkId(1));
        Engine.Run(0.6f);
        Assert.Equal(1, GKDataManager.Instance.getUnLockByGkId(1));
        Assert.Equal(1, GameInit.Instance.InFightType);
        Assert.True(Tile(2).m_gkBlock.activeSelf);

        // A padlocked tile (an earlier level still locked) after an unlocked level: the coins buy the unlock at once.
        GKDataManager.Instance.UpdateUnlock(3, 1);
        GameDataManager.AddGolds(30);
        UIRootHomeCtrlSelf.updateLevelBlockUI();
        Assert.True(Tile(4).m_gkLock.activeSelf);
        Tile(4).levelItemClick();
        Assert.Equal(0, GameDataManager.Golds);
        Assert.Equal(1, GKDataManager.Instance.getUnLockByGkId(4));
    }

    [Fact]
    public void TheLevelListDropsEveryButtonInTurn()
    {
        var list = new GameObject("ScrollGK");
        list.AddComponent<ScrollGKCtrlSelf>();
        // Over 15 s ScrollGKCtrlSelf adds GKNum buttons one after another. The first ends at full
        // scale, and the fifteenth has a click listener.
        Engine.Run(15f);
        Assert.Equal(GameInit.Instance.GKNum, list.transform.childCount);
        Assert.Equal(Vector3.one, list.transform.GetChild(0).localScale);
        Assert.NotNull(list.transform.GetChild(14).GetComponent<UIEventListener>());
    }

    [Fact]
    public void DailyRewardOpensOnANewDayAndWrapsAfterTheSeventh()
    {
        // Day 7 wraps: a new day opens the panel, sets DayNum to 0 and moves the level grid to x
        // 10000. Claiming pays 10 coins, moves DayNum to 1, closes the panel and brings the grid
        // back to x 0.
        GameDataManager.DayNum = "7";
        Open();
        Assert.True(daily.gameObject.activeSelf);
        Assert.Equal("0", GameDataManager.DayNum);
        Assert.Equal(10000f, ((GameObject)home.LevelGrid.gameObject).transform.localPosition.x);
        daily.RewardItemClick();
        Assert.Equal(10, GameDataManager.Golds);
        Assert.Equal("1", GameDataManager.DayNum);
        Assert.False(daily.gameObject.activeSelf);
        Assert.Equal(0f, home.LevelGrid.localPosition.x);
    }

    [Fact]
    public void UnpaidPurchasesGrantNothingCostFallsBackAndAPaidWidgetGoes()
    {
        GameDataManager.DailyRewardTime = DateTime.Now.ToString();
        Open();
        var shop = new GameObject("ItemManager");
        shop.AddComponent<ItemManager>();
        GameObject coins = Child(shop, "coins");
        Item_Product product = coins.AddComponent<Item_Product>();
        Set(product, "productID", "coins_100");
        Set(product, "cost", "$ 1.99");
        Set(product, "m_productRewardValue", "100");
        // The shown cost is the text set on the item until product info arrives; then it becomes
        // "$ " before the SDK's price.
        Assert.Equal("$ 1.99", product.Cost);
        Yodo1U3dPurchase.Products.Add(new Yodo1U3dProductData { ProductId = "coins_100", Price = "0.99" });
        Yodo1SDKManager.Instance.RequestProductsInfo();
        Assert.Equal("$ 0.99", product.Cost);

        // While the purchase is unpaid, the buy gives no coins and leaves the loading panel
        // hidden.
        product.OnPurchase();
        Assert.Equal(0, GameDataManager.Golds);
        Assert.False(LoadingPanel.Instance.gameObject.activeSelf);

        // The revive widget's item: unpaid it gives nothing; paid it sets the widget's flag and the widget goes.
        Yodo1U3dOnlineConfig.Values["ShowWidget"] = "true";
        var widget = new GameObject("WidgetReviveButton");
        Item_Widget reviveItem = Child(shop, "revive").AddComponent<Item_Widget>();
        Set(reviveItem, "productID", "widget_revive");
        widget.AddComponent<WidgetAnimation>().IapItem = reviveItem;
        reviveItem.OnPurchase();
        Engine.Step();
        Assert.False(GameDataManager.BoughtWidgetRevive);
        Assert.True(widget);
        Yodo1U3dPurchase.Paid = true;
        reviveItem.OnPurchase();
        Engine.Step();
        Assert.True(GameDataManager.BoughtWidgetRevive);
        Assert.False(GameDataManager.BoughtWidgetBox);
        Assert.False(widget);
    }

    UIGacha gacha;
    GachaButton gachaButton;
    Buff_Item topBuff;

    void BuildGacha()
    {
        // The top bar is built inactive, reusing the Currency made in the constructor, and started
        // once its buff item and buttons are set.
        var topObj = new GameObject("UITopWeiget");
        topObj.SetActive(false);
        UITopWeiget top = topObj.AddComponent<UITopWeiget>();
        top.currency = GameObject.Find("Currency").GetComponent<Currency>();
        top.currency.gameObject.AddComponent<UIWidget>();
        top.buffItem = topBuff = BuffItem(topObj, "buffItem");
        top.shopBtn = Child(topObj, "shop");
        top.redeemBtn = Child(topObj, "redeem");
        top.redeemBtn.AddComponent<UIWidget>();
        topObj.SetActive(true);

        var g = new GameObject("Gacha");
        g.SetActive(false);
        gacha = g.AddComponent<UIGacha>();
        gacha.buff_Item = BuffItem(g, "buff");
        // The three skeleton animations are set by field name on the still-inactive gacha.
        foreach (string anim in new[] { "gachaAnim", "bigBangAnim", "eggAnim" })
            Set(gacha, anim, Child(g, anim).AddComponent<Spine.Unity.SkeletonAnimation>());
        Set(gacha, "continueLabel", Child(g, "continue").AddComponent<UILabel>());
        Set(gacha, "tipLabel", Child(g, "tip").AddComponent<UILabel>());
        Set(gacha, "ADObj", Child(g, "AD"));
        home.Gacha = gacha;

        // The gacha button sits under UIRootTop/top, with the label and video icon its countdown
        // uses.
        var button = Child(Child(new GameObject("UIRootTop"), "top"), "GachaButton");
        gachaButton = button.AddComponent<GachaButton>();
        gachaButton.m_label = Child(button, "label").AddComponent<UILabel>();
        gachaButton.m_videoIcon = Child(button, "video");
    }

    /// <summary>The gacha with a video, up to its reveal, with a roll (0..99 on the weights 40, 40, 20) that wanted takes.</summary>
    void RevealWithVideo(Func<int, bool> wanted)
    {
        GameDataManager.DailyRewardTime = DateTime.Now.ToString();
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        Yodo1U3dAdvert.VideoReady = true;
        BuildGacha();
        Open();
        Assert.True(gachaButton.m_videoIcon.activeSelf);
        int seed = 0;
        // Tries seeds from 0 upward until the first Range(0, 100) draw passes wanted, then
        // reseeds, so the next draw repeats that value. Roughly, below 40 picks the first weight,
        // 40 to 79 the second and 80 to 99 the third.
        for (; ; seed++) { UnityEngine.Random.InitState(seed); if (wanted(UnityEngine.Random.Range(0, 100))) break; }
        UnityEngine.Random.InitState(seed);

        // The button opens the gacha, whose private ADObj shows after 1.1 s. The gacha's own
        // PlayAD then leads to the reveal 1.1 s later.
        gachaButton.PlayAD();
        Assert.True(gacha.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.True(((GameObject)gacha.GetType().GetField("ADObj", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(gacha)).activeSelf);
        gacha.PlayAD();
        Engine.Run(1.1f);
        Assert.True(gacha.buff_Item.gameObject.activeSelf);
    }

    [Fact]
    public void GachaWithVideoRevealsAndGrantsATimedScoreBonus()
    {
        RevealWithVideo(r => r < 40);
        Assert.Equal("Score x2 for a while", GameObject.Find("Gacha/tip").GetComponent<UILabel>().text);
        Engine.Run(0.8f);
        gacha.ClickBackground();
        Engine.Run(1.1f);
        Assert.False(gacha.gameObject.activeSelf);
        // A score roll sets a x2 score buff for 600 s; the top bar shows "+2" and "09:59". The
        // gacha button drops its video icon and counts down from "10:00", to "09:58" two seconds
        // on, and a push for the countdown is logged.
        Assert.Equal(BuffType.SCORE, GameDataManager.ActiveBuffType);
        Assert.Equal(2f, GameDataManager.ActiveBuffValue);
        Assert.True(BuffBase.IsScoreBuffActive());
        Assert.InRange((GameDataManager.BuffExpirationTime - DateTime.Now).TotalSeconds, 590, 600);
        Assert.Equal("+2", topBuff.num.text);
        Assert.Equal("09:59", topBuff.time.text);
        Assert.False(gachaButton.m_videoIcon.activeSelf);
        Assert.Equal("10:00", gachaButton.m_label.text);
        Engine.Run(2f);
        Assert.Equal("09:58", gachaButton.m_label.text);
        Assert.True(Logged("PushNotification CountDownGacha 3"));
    }

    [Fact]
    public void GachaCoinsCountUpOnTheReveal()
    {
        RevealWithVideo(r => r >= 40 && r < 80);
        // A coin roll counts the shown amount up to "X50" within 1.6 s, and no exception from
        // Buff_Item may be logged on the way.
        Engine.Run(1.6f);
        Assert.Equal("X50", gacha.buff_Item.goldNum.text);
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception: ") && l.Contains("Buff_Item"));
    }

    [Fact]
    public void GachaWithoutVideoSaysNoAd()
    {
        GameDataManager.DailyRewardTime = DateTime.Now.ToString();
        BuildGacha();
        Open();
        // With no video ready, the gacha stays closed and the popup shows the TIP_NOAD text.
        gachaButton.PlayAD();
        Assert.False(gacha.gameObject.activeSelf);
        Assert.Equal(GUIUtils.GetTermTranslation("TIP_NOAD"), GameObject.Find("WinPopup(Clone)").GetComponent<WinPopup>().DefaultTip.text);
    }

    [Fact]
    public void TutorialFlagsAreKeptAndASkipStartsTheLevel()
    {
        GameDataManager.DailyRewardTime = DateTime.Now.ToString();
        // The tutorial timeline, a PlayableDirector lasting 1 s, is registered as the
        // TimelineLevel1 prefab.
        Engine.Prefab("TimelineLevel1").AddComponent<UnityEngine.Playables.PlayableDirector>().duration = 1;
        var t = new GameObject("Tutorial");
        TutorialTimeLineManager tutorial = t.AddComponent<TutorialTimeLineManager>();
        tutorial.content = Child(t, "content");
        tutorial.timelineObj = Child(t, "timeline");
        tutorial.SkipButton = Child(t, "skip");
        Set(tutorial, "m_tutorialCamera", Child(t, "camera").AddComponent<Camera>());
        Open();

        // Level 0 wants its tutorial, and tapping its tile shows the content with the skip button
        // hidden until the timeline has run.
        Assert.True(tutorial.LevelClickShowTutoral(0));
        Tile(0).LevelClick(0);
        Assert.True(tutorial.content.activeSelf);
        Assert.False(tutorial.SkipButton.activeSelf);
        // The tutorial ends with its timeline: the skip button shows.
        Engine.Run(3f);
        Assert.True(tutorial.SkipButton.activeSelf);
        // Skipping loads Scene_Fight and saves the flag string asserted below. Level 0 then no
        // longer asks for its tutorial, while level 1 still does.
        tutorial.SkipClick();
        Engine.Step();
        Assert.Equal("Scene_Fight", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("90101010", GameDataManager.MenuTutorial);
        Assert.False(tutorial.LevelClickShowTutoral(0));
        Assert.True(tutorial.LevelClickShowTutoral(1));
    }
}
