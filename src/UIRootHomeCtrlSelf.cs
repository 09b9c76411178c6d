using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// On the GameObject "UIRootHome" of the home scene: the level tiles, the gacha, the shop, the
/// daily reward and the way into a fight.
/// </summary>
public class UIRootHomeCtrlSelf : MonoBehaviour
{
    public static UIRootHomeCtrlSelf Instance;

    public UIGacha Gacha;
    public Transform LevelGrid;
    public DailyRewardPanel DailyReward;
    // One LevelBlockItem's transform a tile, the thanks tile last
    public ArrayList GKButtonList = new ArrayList();

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The login root is kept across scene loads; the home does without it.
        if (SingleClass<GameInit>.Instance.UIRoot_Login != null)
        {
            SingleClass<GameInit>.Instance.UIRoot_Login.SetActive(false);
        }
        GameObject prefab = Resources.Load("UIPrefab/LevelItem/LevelBlockItem") as GameObject;
        for (int i = 0; i < SingleClass<GameInit>.Instance.GKNum; i++)
        {
            GameObject tile = Instantiate(prefab, LevelGrid);
            GKButtonList.Add(tile.transform);
            tile.GetComponent<LevelBlockItem>().InitData(i);
        }
        ShowDailyReward();
    }

    /// <summary>
    /// Opens the daily reward on the first visit of a day; after the seventh day the days start again.
    /// </summary>
    void ShowDailyReward()
    {
        DateTime last;
        if (DateTime.TryParse(GameDataManager.DailyRewardTime, out last) && last.Date >= DateTime.Now.Date)
        {
            return;
        }
        if (int.Parse(GameDataManager.DayNum) >= RewardData.instance.RwardDataList.Count)
        {
            GameDataManager.DayNum = "0";
        }
        DailyReward.gameObject.SetActive(true);
        DailyReward.showAward();
    }

    public static void updateLevelBlockUI()
    {
        for (int i = 0; i < Instance.GKButtonList.Count; i++)
        {
            (Instance.GKButtonList[i] as Transform).GetComponent<LevelBlockItem>().InitData(i);
        }
    }

    public void HideLevelsUIForShopOrDaily()
    {
        UIRootOverCtrl.Instance.HideLevelsUIForShop();
    }

    public void ShowLevelsUIAfterShopOrDaily()
    {
        UIRootOverCtrl.Instance.ShowLevelsUIAfterShop();
    }

    public void ShowShop(Item item)
    {
        UIRootOverCtrl.Instance.ShowShop(item);
    }

    public static void GoRank()
    {
        Yodo1SDKManager.OpenRank();
    }

    public static void GoShare()
    {
        Yodo1SDKManager.Instance.AnalyticsData("Share", "1");
    }

    public void AlahLoding()
    {
        UIRootOverCtrl.Instance.m_loadingPanel.Show();
    }

    /// <summary>
    /// Plays the level NowGKid: LevelID is its 1-based place in FightBase.levelIDs.
    /// </summary>
    public void GoFight()
    {
        SingleClass<GameInit>.Instance.LevelID = Array.IndexOf(FightBase.levelIDs, SingleClass<GameInit>.Instance.NowGKid) + 1;
        SingleClass<SceneMgr>.Instance.ToScene(SceneType.Fight);
    }
}
