/*
 * Keeps the player's saved values as PlayerPrefs entries, one key per property, each read with a
 * default when the key is absent. Bools are stored as the ints 1 and 0, and the buff's expiry as a
 * string of ticks, since PlayerPrefs holds only ints, floats and strings. The two counting methods
 * build their keys from the level being played, so they write the same keys that the
 * PlayedCountLevelN, WacthedTutorialLevelN and isShowTutorialLevelN properties read.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's saved values, kept in PlayerPrefs.
/// </summary>
public static class GameDataManager
{
    /// <summary>
    /// The default becomes 1 or 0 before the lookup, so a missing key gives the default back; any
    /// stored int other than 1 reads as false.
    /// </summary>
    static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
    static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

    //金币
    public static int Golds
    {
        get { return PlayerPrefs.GetInt("Golds", 0); }
        private set { PlayerPrefs.SetInt("Golds", value); }
    }
    /// <summary>
    /// Golds can only change through these two, each reading the stored total and then writing the
    /// sum; for example, 120 stored and AddGolds(30) stores 150.
    /// </summary>
    public static void AddGolds(int num) { Golds += num; }
    public static void RemoveGolds(int num) { Golds -= num; }

    //每日奖励: DayNum is the number of days already claimed
    public static string DayNum { get { return PlayerPrefs.GetString("DayNum", "0"); } set { PlayerPrefs.SetString("DayNum", value); } }
    /// <summary>
    /// Empty until first set; the format of the stored time is up to its callers.
    /// </summary>
    public static string DailyRewardTime { get { return PlayerPrefs.GetString("DailyRewardTime", ""); } set { PlayerPrefs.SetString("DailyRewardTime", value); } }

    //抽卡: ticks of the last gacha video
    public static string LastVideoAdvertTime { get { return PlayerPrefs.GetString("LastVideoAdvertTime", ""); } set { PlayerPrefs.SetString("LastVideoAdvertTime", value); } }
    /// <summary>
    /// Stored as the enum's int, so an absent key reads as the first member, NONE.
    /// </summary>
    public static BuffType ActiveBuffType { get { return (BuffType)PlayerPrefs.GetInt("ActiveBuffType", 0); } set { PlayerPrefs.SetInt("ActiveBuffType", (int)value); } }
    public static float ActiveBuffValue { get { return PlayerPrefs.GetFloat("ActiveBuffValue", 0f); } set { PlayerPrefs.SetFloat("ActiveBuffValue", value); } }
    public static DateTime BuffExpirationTime
    {
        // An absent key parses "0" into a DateTime of tick zero, the earliest DateTime; a stored
        // string that is not a whole number makes long.Parse throw.
        get { return new DateTime(long.Parse(PlayerPrefs.GetString("BuffExpirationTime", "0"))); }
        set { PlayerPrefs.SetString("BuffExpirationTime", value.Ticks.ToString()); }
    }

    //免费金币: seconds left of the cooldown
    public static int FreeAwardExpirationTime { get { return PlayerPrefs.GetInt("FreeAwardExpirationTime", 0); } set { PlayerPrefs.SetInt("FreeAwardExpirationTime", value); } }

    //购买
    public static bool BoughtRemoveAds { get { return GetBool("BoughtRemoveAds", false); } set { SetBool("BoughtRemoveAds", value); } }
    public static bool BoughtWidgetBox { get { return GetBool("BoughtWidgetBox", false); } set { SetBool("BoughtWidgetBox", value); } }
    public static bool BoughtWidgetRevive { get { return GetBool("BoughtWidgetRevive", false); } set { SetBool("BoughtWidgetRevive", value); } }

    //插屏与评论
    public static int ControlInterstitial { get { return PlayerPrefs.GetInt("ControlInterstitial", 0); } set { PlayerPrefs.SetInt("ControlInterstitial", value); } }
    /// <summary>
    /// Unlike the other counters, this one starts at 1 when nothing is stored.
    /// </summary>
    public static int ControlReview { get { return PlayerPrefs.GetInt("ControlReview", 1); } set { PlayerPrefs.SetInt("ControlReview", value); } }
    public static string CurrentVision { get { return PlayerPrefs.GetString("CurrentVision", ""); } set { PlayerPrefs.SetString("CurrentVision", value); } }
    public static int PreLevel { get { return PlayerPrefs.GetInt("PreLevel", 0); } set { PlayerPrefs.SetInt("PreLevel", value); } }

    //教程: MenuTutorial holds one flag a level, "1" while the tutorial of the first four is still to show
    public static string MenuTutorial { get { return PlayerPrefs.GetString("MenuTutorial", "10101010"); } set { PlayerPrefs.SetString("MenuTutorial", value); } }
    /// <summary>
    /// Each tutorial flag reads true until it is set false, so on a fresh install the tutorials of
    /// levels 1 to 4 all show.
    /// </summary>
    public static bool isShowTutorialLevel1 { get { return GetBool("isShowTutorialLevel1", true); } set { SetBool("isShowTutorialLevel1", value); } }
    public static bool isShowTutorialLevel2 { get { return GetBool("isShowTutorialLevel2", true); } set { SetBool("isShowTutorialLevel2", value); } }
    public static bool isShowTutorialLevel3 { get { return GetBool("isShowTutorialLevel3", true); } set { SetBool("isShowTutorialLevel3", value); } }
    public static bool isShowTutorialLevel4 { get { return GetBool("isShowTutorialLevel4", true); } set { SetBool("isShowTutorialLevel4", value); } }
    /// <summary>
    /// These counts have no setter; only the two counting methods below change them, through the
    /// same key strings.
    /// </summary>
    public static int PlayedCountLevel1 { get { return PlayerPrefs.GetInt("PlayedCountLevel1", 0); } }
    public static int PlayedCountLevel2 { get { return PlayerPrefs.GetInt("PlayedCountLevel2", 0); } }
    public static int PlayedCountLevel3 { get { return PlayerPrefs.GetInt("PlayedCountLevel3", 0); } }
    public static int PlayedCountLevel4 { get { return PlayerPrefs.GetInt("PlayedCountLevel4", 0); } }
    public static int WacthedTutorialLevel1 { get { return PlayerPrefs.GetInt("WacthedTutorialLevel1", 0); } }
    public static int WacthedTutorialLevel2 { get { return PlayerPrefs.GetInt("WacthedTutorialLevel2", 0); } }
    public static int WacthedTutorialLevel3 { get { return PlayerPrefs.GetInt("WacthedTutorialLevel3", 0); } }
    public static int WacthedTutorialLevel4 { get { return PlayerPrefs.GetInt("WacthedTutorialLevel4", 0); } }

    /// <summary>
    /// Counts one more play of the level being played, for levels 1 to 4, which have tutorials.
    /// </summary>
    public static void CalulatorPlayedCountLevel()
    {
        // LevelID is the level's 1-based place, so any level outside 1 to 4 has no counter and is
        // skipped.
        int level = SingleClass<GameInit>.Instance.LevelID;
        if (level >= 1 && level <= 4)
        {
            // The key is built from the level: level 3 gives PlayedCountLevel3, a stored 2 becomes
            // 3, and a missing key goes from 0 to 1.
            PlayerPrefs.SetInt("PlayedCountLevel" + level, PlayerPrefs.GetInt("PlayedCountLevel" + level, 0) + 1);
        }
    }

    /// <summary>
    /// Counts one more play with the tutorial of the level being played still shown.
    /// </summary>
    public static void CalulatorWacthedTutorialLevel()
    {
        int level = SingleClass<GameInit>.Instance.LevelID;
        // Reads the same key and default as isShowTutorialLevelN, so a level whose flag was never
        // set still counts as shown.
        if (level >= 1 && level <= 4 && GetBool("isShowTutorialLevel" + level, true))
        {
            PlayerPrefs.SetInt("WacthedTutorialLevel" + level, PlayerPrefs.GetInt("WacthedTutorialLevel" + level, 0) + 1);
        }
    }
}
