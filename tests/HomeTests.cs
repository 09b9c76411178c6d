using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The home scene as the editor would hold it, with the level tile and popup prefabs.</summary>
public class HomeTests : GameTest
{
    UIRootHomeCtrlSelf home;
    DailyRewardPanel daily;

    public HomeTests()
    {
        SingleClass<UserDataInit>.Instance.Init(0);
        PopupPrefab(Engine.Prefab("UIPrefab/UIWindows/Home/WinPopup"));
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
        foreach (GameObject g in new[] { item.m_gkBlock, item.m_gkLock, item.m_AdTryGame, item.m_miniLock, item.m_thanksContent })
            g.SetActive(false);

        MainCamera();
        var currency = new GameObject("Currency");
        currency.SetActive(false);
        Set(currency.AddComponent<Currency>(), "CurrencyNum", currency.AddComponent<UILabel>());
        currency.SetActive(true);

        var over = new GameObject("UIRootOver");
        var free = Child(over, "FreeAward");
        free.AddComponent<UISprite>();
        RenAnimation ren = free.AddComponent<RenAnimation>();
        var loading = Child(over, "Loading");
        LoadingPanel loadingPanel = loading.AddComponent<LoadingPanel>();
        loading.SetActive(false);
        var shop = Child(over, "Shop");
        shop.SetActive(false);
        var grid = new GameObject("Grid");
        over.SetActive(false);
        UIRootOverCtrl overCtrl = over.AddComponent<UIRootOverCtrl>();
        overCtrl.renAnimation = ren;
        overCtrl.m_loadingPanel = loadingPanel;
        overCtrl.m_shopPanel = shop.AddComponent<ShopPanel>();
        overCtrl.m_showShopHideObj = new System.Collections.Generic.List<GameObject> { grid };
        overCtrl.m_showShopHideLabel = Child(over, "title").AddComponent<UILabel>();
        overCtrl.m_showShopHideBtn = Child(over, "btn");
        over.SetActive(true);

        var root = new GameObject("UIRootHome");
        var panel = Child(root, "DailyReward");
        panel.SetActive(false);
        daily = panel.AddComponent<DailyRewardPanel>();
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
        root.SetActive(false);
        home = root.AddComponent<UIRootHomeCtrlSelf>();
        home.LevelGrid = grid.transform;
        home.DailyReward = daily;
    }

    void Open()
    {
        home.gameObject.SetActive(true);
        Engine.Step();
        foreach (Transform t in home.GKButtonList)
        {
            LevelBlockItem tile = t.GetComponent<LevelBlockItem>();
            EventDelegate.Add(tile.m_gkBlock.GetComponent<TweenAlpha>().onFinished, tile.TweenAlphaFinish);
        }
    }

    LevelBlockItem Tile(int i) { return ((Transform)home.GKButtonList[i]).GetComponent<LevelBlockItem>(); }

    [Fact]
    public void TilesShowEachState()
    {
        GameDataManager.DailyRewardTime = DateTime.Now.ToString();
        Open();
        Assert.Equal(16, home.GKButtonList.Count);
        Assert.Equal("level1_1", Tile(0).name);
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
        Tile(2).levelItemClick();
        Assert.Equal(GUIUtils.GetTermTranslation("TIP_NOUNLOCK"), GameObject.Find("WinPopup(Clone)").GetComponent<WinPopup>().DefaultTip.text);

        Tile(1).levelItemClick();
        Assert.Equal(70, GameDataManager.Golds);
        Assert.Equal(0, GKDataManager.Instance.getUnLockByGkId(1));
        Engine.Run(0.6f);
        Assert.Equal(1, GKDataManager.Instance.getUnLockByGkId(1));
        Assert.Equal(1, GameInit.Instance.InFightType);
        Assert.True(Tile(2).m_gkBlock.activeSelf);
    }

    [Fact]
    public void DailyRewardOpensOnANewDayAndWrapsAfterTheSeventh()
    {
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
    public void UnpaidPurchaseGrantsNothingAndCostFallsBack()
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
        Assert.Equal("$ 1.99", product.Cost);
        Yodo1U3dPurchase.Products.Add(new Yodo1U3dProductData { ProductId = "coins_100", Price = "0.99" });
        Yodo1SDKManager.Instance.RequestProductsInfo();
        Assert.Equal("$ 0.99", product.Cost);

        product.OnPurchase();
        Assert.Equal(0, GameDataManager.Golds);
        Assert.False(LoadingPanel.Instance.gameObject.activeSelf);
    }
}
