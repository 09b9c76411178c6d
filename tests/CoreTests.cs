using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CoreTests : GameTest
{
    [Fact]
    public void NewSaveHasOneRowALevelWithTheFirstUnlocked()
    {
        // Init(0) creates the save that GKDataManager and FaillTimesDataManager read from.
        SingleClass<UserDataInit>.Instance.Init(0);
        GKDataManager gk = GKDataManager.Instance;
        Assert.Equal(15, gk.GkDatasList.Count);
        Assert.Equal(1, gk.getUnLockByGkId(0));
        Assert.Equal(0, gk.getUnLockByGkId(1));
        gk.UpdateScoreByGkId(3, 77);
        gk.UpdateSartNumByGkId(3, 2);
        gk.UpdateUnlock(3, 1);
        Assert.Equal(77, gk.getScoreByGkId(3));
        Assert.Equal(2, gk.GkDatasList[3].m_startNum);
        Assert.Equal(1, gk.getUnLockByGkId(3));
        // A missing row reads as -1 and "".
        Assert.Equal(-1, gk.getUnLockByGkId(99));
        // SelectString takes parallel arrays of columns, operators and values for its WHERE
        // clause, here gkid = 99.
        Assert.Equal("", SqliteMgr.Instance.SelectString("GK", new[] { "gkid" }, new[] { "gkid" }, new[] { "=" }, new[] { "99" }));

        // The failure count is written straight to the table, so LoadGameData is needed to refresh
        // the manager's copy. The label shows "4" as soon as the component is added, without
        // stepping a frame.
        SqliteMgr.Instance.Update("FaillTimes", new[] { "oTimes" }, new[] { "4" }, "gkid", "=", "0");
        FaillTimesDataManager.Instance.LoadGameData();
        var label = new GameObject("fails");
        label.AddComponent<UILabel>();
        label.AddComponent<PanelBuyHelpLabelFaillCtrlSelf>();
        Assert.Equal("4", label.GetComponent<UILabel>().text);
    }

    [Fact]
    public void OldSaveGetsTheMissingColumnWithItsDefault()
    {
        // Builds a save in the old layout before Init runs, so Init finds the tables already
        // there: the GK table has no startNum column.
        var db = new SQLiteHelper("data source=" + Application.persistentDataPath + "/test.db");
        db.CreateTable("GK", new[] { "id", "gkid", "unLock", "score" }, new[] { "int", "int", "int", "int" });
        db.InsertValues("GK", new[] { "0", "0", "1", "12" });
        db.CreateTable("FaillTimes", FaillTimesData.colNames, FaillTimesData.colTypes);
        db.InsertValues("FaillTimes", new[] { "0", "0", "2", "3" });
        db.CreateTable("HelpTimes", new[] { "id", "IsAdd" }, new[] { "int", "int" });
        db.InsertValues("HelpTimes", new[] { "0", "0" });
        db.CloseConnection();

        // Init adds startNum with value 0 to the existing row and keeps its score of 12 and the
        // failure count of 3.
        SingleClass<UserDataInit>.Instance.Init(0);
        Assert.Contains("startNum,0;", SqliteMgr.Instance.SelectStringAll("GK"));
        Assert.Equal(12, GKDataManager.Instance.GkDatasList[0].m_score);
        Assert.Equal(3, FaillTimesDataManager.Instance.getoTimesByGkId(0));
    }

    [Fact]
    public void GachaDrawsByWeightPreferringTheDownloadedTable()
    {
        // Weights 40, 40, 20: a roll of 0..39 gives the first row, 40..79 the second, 80..99 the last.
        Assert.Equal("score", DrawWithRoll(r => r < 40).Type);
        Assert.Equal("currency", DrawWithRoll(r => r == 40).Type);
        Assert.Equal("relive", DrawWithRoll(r => r >= 80).Type);
        // The overAdRward type draws from its own table, where a first roll of 90 or more lands on
        // "4X".
        Assert.Equal("4X", DrawWithRoll(r => r >= 90, GameConfigManager.GType.overAdRward).Type);

        // A row of weight 0 is never drawn.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "GachaConfig.csv"), "Type,Weight,RewardAmount,BuffTime\nscore,0,2,600\ncurrency,1,75,0\n");
        // The file written above replaces the built-in table. Across ten seeds the draw is always
        // "currency", the only row with a nonzero weight.
        for (int seed = 0; seed < 10; seed++)
        {
            UnityEngine.Random.InitState(seed);
            GachaData only = GameConfigManager.Instance.RandomGachaData(GameConfigManager.GType.MenuAdRward);
            Assert.Equal("currency", only.Type);
            Assert.Equal(75f, only.RewardAmount);
        }
    }

    /// <summary>
    /// Tries seeds from 0 upward until the first Range(0, 100) roll satisfies wanted, then reseeds
    /// with that seed. This assumes RandomGachaData's first random call is that same roll. For
    /// example, r == 40 stops at the first seed whose opening roll is exactly 40, which picks the
    /// second row.
    /// </summary>
    static GachaData DrawWithRoll(Func<int, bool> wanted, GameConfigManager.GType type = GameConfigManager.GType.MenuAdRward)
    {
        int seed = 0;
        while (true)
        {
            UnityEngine.Random.InitState(seed);
            if (wanted(UnityEngine.Random.Range(0, 100))) break;
            seed++;
        }
        UnityEngine.Random.InitState(seed);
        return GameConfigManager.Instance.RandomGachaData(type);
    }

    [Fact]
    public void ConfigUpdateDownloadsSavesAndReloads()
    {
        var listener = new HttpListener();
        int port = 0;
        // Tries ports from 18231 upward. When Start throws HttpListenerException, a fresh listener
        // is made on the next port, and the loop ends once one is listening.
        for (int p = 18231; listener.Prefixes.Count == 0 || !listener.IsListening; p++)
        {
            try { listener = new HttpListener(); listener.Prefixes.Add("http://127.0.0.1:" + p + "/"); listener.Start(); port = p; }
            catch (HttpListenerException) { }
        }
        // Serves the new gacha table only at paths ending in /GachaConfig.csv. Any other config
        // file gets a 404.
        var server = new Thread(() =>
        {
            try
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes("Type,Weight,RewardAmount,BuffTime\nrelive,5,1,30\n");
                    if (!ctx.Request.Url.AbsolutePath.EndsWith("/GachaConfig.csv")) ctx.Response.StatusCode = 404;
                    else ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true };
        server.Start();
        try
        {
            // Drawing first loads the old table, so the final draw shows that the download
            // replaced it in memory as well as on disk.
            GameConfigManager.Instance.RandomGachaData(GameConfigManager.GType.MenuAdRward);
            GameConfig.UpdateAllConfigFiles("http://127.0.0.1:" + port);
            // The assertions after a single frame expect the download, the file write and the
            // reload to be done by then.
            Engine.Step();
            Assert.Contains("relive,5,1,30", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GachaConfig.csv")));
            Assert.True(Logged("Update config from url finish"));
            Assert.Equal("relive", GameConfigManager.Instance.RandomGachaData(GameConfigManager.GType.MenuAdRward).Type);
        }
        finally { listener.Stop(); }
    }

    [Fact]
    public void OnlineSettingIsUsedOrFallsBack()
    {
        // With no online value the default is 600. A value that is not a number, such as "soon",
        // also falls back to 600.
        Assert.Equal(600, Yodo1OnlineManager.GachaTimeInterval);
        Yodo1U3dOnlineConfig.Values["GachaTimeInterval"] = "30";
        Assert.Equal(30, Yodo1OnlineManager.GachaTimeInterval);
        Yodo1U3dOnlineConfig.Values["GachaTimeInterval"] = "soon";
        Assert.Equal(600, Yodo1OnlineManager.GachaTimeInterval);
        Yodo1U3dOnlineConfig.Values["NativeAdvertSetting"] = "1,2";
        // "1,2" does not give a usable setting here, so the default of four numbers comes back.
        Assert.Equal(new float[] { 0, 1632, 500, 150 }, Yodo1OnlineManager.NativeAdvertSetting);
        // RemoveAds reads as true until the online value is "false".
        Assert.True(Yodo1OnlineManager.RemoveAds);
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        Assert.False(Yodo1OnlineManager.RemoveAds);
    }

    [Fact]
    public void CurrencyCountsUpToTheNewAmount()
    {
        GameDataManager.AddGolds(10);
        var go = new GameObject("currency");
        UILabel label = go.AddComponent<UILabel>();
        // The object stays inactive until CurrencyNum is set, so Currency's activation code finds
        // its label. On activation it shows "X 10".
        go.SetActive(false);
        Currency currency = go.AddComponent<Currency>();
        Set(currency, "CurrencyNum", label);
        go.SetActive(true);
        Assert.Equal("X 10", label.text);
        Engine.Step();
        GameDataManager.AddGolds(20);
        currency.UpdateUI(Currency.CurrencyType.Gold, GameDataManager.Golds);
        // Counting from 10 to 30 passes through the middle values: after 0.75 s the label shows
        // between 15 and 25, and by 1.75 s it shows 30.
        Engine.Run(0.75f);
        int shown = int.Parse(label.text.Substring(2));
        Assert.InRange(shown, 15, 25);
        Engine.Run(1f);
        Assert.Equal("X 30", label.text);
    }

    [Fact]
    public void DailyRewardShowsDayCoinsAndClaimedMark()
    {
        // DayNum is kept as a string. With day 3 current, index 2 is marked claimed and index 3 is
        // not.
        GameDataManager.DayNum = "3";
        DailyReward MakeDay(int i)
        {
            var go = new GameObject("day" + i);
            DailyReward day = go.AddComponent<DailyReward>();
            day.day = Child(go, "day").AddComponent<UILabel>();
            day.coinNum = Child(go, "coin").AddComponent<UILabel>();
            day.tip = Child(go, "tip");
            day.Init(i);
            return day;
        }
        DailyReward claimed = MakeDay(2), next = MakeDay(3);
        // Day index 2 is displayed as "3", with its coin amount shown as "x30".
        Assert.Equal("3", claimed.day.text);
        Assert.Equal("x30", claimed.coinNum.text);
        Assert.True(claimed.tip.activeSelf);
        Assert.False(next.tip.activeSelf);
    }

    WinPopup MakePopup() { return PopupPrefab(new GameObject("WinPopup")); }

    [Fact]
    public void PopupTipHidesItselfAndFormConfirms()
    {
        WinPopup tip = MakePopup();
        tip.Init("hello");
        Assert.Equal("hello", tip.DefaultTip.text);
        // A plain tip is still alive at 2.4 s and destroyed by 2.6 s. Assert.True and Assert.False
        // rely on Unity's bool conversion, which is false for a destroyed object.
        Engine.Run(2.4f);
        Assert.True(tip);
        Engine.Run(0.2f);
        Assert.False(tip);

        WinPopup tapped = MakePopup();
        tapped.Init("tap me");
        // A tap anywhere only deactivates a plain tip. It is not destroyed.
        Engine.PressMouse();
        Engine.Step();
        Assert.False(tapped.gameObject.activeSelf);

        bool confirmed = false;
        WinPopup form = MakePopup();
        form.Init("sure?", "OK", WinPopup.WinType.TwoOption, () => confirmed = true);
        // The two-option form is widened to 1180.
        Assert.Equal(1180, form.transform.Find("form").GetComponent<UIWidget>().width);
        // Confirming runs the callback and destroys the popup within one frame.
        form.PopupConfirmed();
        Engine.Step();
        Assert.True(confirmed);
        Assert.False(form);
    }

    [Fact]
    public void ScenesAndWindowsLoadByName()
    {
        // The scene is only swapped at the end of the frame, so Step comes before the active scene
        // name is checked.
        SceneMgr.Instance.ToScene(SceneType.Home);
        Engine.Step();
        Assert.Equal("Scene_Home", SceneManager.GetActiveScene().name);

        Assert.Equal("SpriteBg", UIWindowMgr.Instance.LoadWindow(WindowType.LoginBg).name);
        Assert.Equal("BgOrnamental2", UIWindowMgr.Instance.LoadWindow(WindowType.BgOrnamental, 2).name);
        Assert.Equal("Bottom3", UIWindowMgr.Instance.LoadWindow(WindowType.LoginBottom, 3).name);
        Assert.Equal("OverContainerCenter", UIWindowMgr.Instance.LoadWindow(WindowType.Over).name);
        // A window type with no mapping gives null rather than throwing.
        Assert.Null(UIWindowMgr.Instance.LoadWindow((WindowType)99));
    }

    [Fact]
    public void LoginRootIsKeptAndOverPanelHidesNativeAd()
    {
        // The root registers itself with GameInit in its first frame and survives a scene load,
        // which destroys every object not kept with DontDestroyOnLoad.
        var root = new GameObject("UIRoot_Login");
        root.AddComponent<UIRootLoginCtrlSelf>();
        Engine.Step();
        Assert.Same(root, GameInit.Instance.UIRoot_Login);
        SceneManager.LoadScene("Scene_Home");
        Engine.Step();
        Assert.True(root);

        var over = new GameObject("PanelOver");
        over.AddComponent<PanelOverCtrlSelf>();
        // While RemoveAds is at its default of true, toggling the panel does not log
        // RemoveNativeAd. Once it is "false", showing and hiding the panel calls it.
        over.SetActive(false);
        Assert.False(Logged("RemoveNativeAd"));
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        over.SetActive(true);
        over.SetActive(false);
        Assert.True(Logged("RemoveNativeAd"));
    }
}
