/*
 * Exposes game settings that are set remotely through Yodo1SDKManager's online parameters, as
 * static properties. Each getter fetches the value again on every read, passing the key and
 * default from Yodo1OnlineConfig. Integer and array values are parsed from strings and fall back
 * to fixed numbers when parsing throws. Switches come straight from GetOnlineBool. The static
 * fields only keep the last parsed result, so no read depends on an earlier one.
 */
using System;

public class Yodo1OnlineManager : System.Object
{
    /// <summary>
    /// Pairs each online parameter key with the default handed to the SDK; string defaults are
    /// parsed by the getters below, and bool defaults go to GetOnlineBool.
    /// </summary>
    public class Yodo1OnlineConfig
    {
        // 复活币界面打开方式1.码表模式 2.次数模式
        public const string OpenReviveCoinFunctionConfig = "OpenReviveCoinFunctionConfig";
        public const string OpenReviveCoinFunctionConfigDefaultValue = "3";
        // 复活币时间间隔
        public const string ReviveCoinTimeInterval = "ReviveCoinTimeInterval";
        public const string ReviveCoinTimeIntervalDefaultValue = "600";
        // 抽卡道具超时时常
        public const string GachaTimeInterval = "GachaTimeInterval";
        public const string GachaTimeIntervalDefaultValue = "600";
        // KTPlay SDK开关
        public const string KTPlaySwitch = "KTPlaySwitch";
        public const bool KTPlaySwitchValue = false;
        //控制评论关卡
        public const string ReviewLevelControl = "ReviewLevelControl";
        public const string ReviewLevelControlDefaultValue = "3";
        //控制评论最小游戏时长
        public const string TurtorialGameSuccesTime = "TurtorialGameSuccesTime";
        public const string TurtorialGameSuccesTimeDefaultValue = "5";
        // 原生广告设置
        public const string NativeAdvertSetting = "NativeAdvertSetting";
        /// <summary>
        /// Four comma-separated numbers, matching the four slots NativeAdvertSetting fills in
        /// order.
        /// </summary>
        public const string NativeAdvertSettingDefaultValue = "0,1632,500,150";
        // 奖励领取控制
        public const string AwardTimeInterval = "AwardTimeInterval";
        public const string AwardTimeIntervalDefaultValue = "60";
        public const string AwardNumInterval = "AwardNumInterval";
        public const string AwardNumIntervalDefaultValue = "10";
        public const string RedeemAwitch = "RedeemAwitch";
        public const bool RedeemAwitchValue = false;
        // 桌面推送扩展
        public const string WidgetPush = "WidgetPush";
        public const bool WidgetPushValue = false;
        // 开关 3 个Widget(宠物收集提示，广告积分奖励提示，游戏内道具提示)
        public const string ShowWidget = "ShowWidget";
        public const bool ShowWidgetValue = false;
        // 去除广告
        public const string RemoveAds = "RemoveAds";
        public const bool RemoveAdsValue = true;

    }
    /// <summary>
    /// Each field holds the most recent result of its getter, which overwrites it before returning
    /// it.
    /// </summary>
    static int m_openRcfConfigValue;
    static int m_RcTimeInterval;
    static int m_GachaTimeInterval;
    static int m_ReviewControl;
    static int m_GameSuccesTime;
    /// <summary>
    /// Created on first read and then refilled in place, so every caller gets back the same array
    /// instance.
    /// </summary>
    static float[] m_NativeAdvertSetting;
    static int m_AwardTimeInterval;
    static int m_AwardNumInterval;

    public static int OpenRcfConfig
    {
        get
        {
            string s = Yodo1SDKManager.Instance.GetOnlineString(Yodo1OnlineConfig.OpenReviveCoinFunctionConfig, Yodo1OnlineConfig.OpenReviveCoinFunctionConfigDefaultValue, Yodo1OnlineConfig.OpenReviveCoinFunctionConfigDefaultValue);
            try
            {
                // Null, empty or non-numeric text throws into the catch and yields 3, the same as
                // the configured default.
                m_openRcfConfigValue = int.Parse(s);
            }
            catch
            {
                m_openRcfConfigValue = 3;
            }

            return m_openRcfConfigValue;
        }
    }

    public static int RcTimeInterval
    {
        get
        {
            // Here the third argument, 60, differs from the configured default, and the catch
            // falls back to 600, matching the default rather than the third argument.
            string s = Yodo1SDKManager.Instance.GetOnlineString(Yodo1OnlineConfig.ReviveCoinTimeInterval, Yodo1OnlineConfig.ReviveCoinTimeIntervalDefaultValue, "60");
            try
            {
                m_RcTimeInterval = int.Parse(s);
            }
            catch
            {
                m_RcTimeInterval = 600;
            }
            return m_RcTimeInterval;
        }
    }

    public static int GachaTimeInterval
    {
        get
        {
            // Follows the same pattern as RcTimeInterval: the third argument is 8, and the
            // fallback on a parse failure is 600.
            string s = Yodo1SDKManager.Instance.GetOnlineString(Yodo1OnlineConfig.GachaTimeInterval, Yodo1OnlineConfig.GachaTimeIntervalDefaultValue, "8");
            try
            {
                m_GachaTimeInterval = int.Parse(s);
            }
            catch
            {
                m_GachaTimeInterval = 600;
            }

            return m_GachaTimeInterval;
        }
    }

    public static int ReviewControl
    {
        get
        {
            string s = Yodo1SDKManager.Instance.GetOnlineString(Yodo1OnlineConfig.ReviewLevelControl, Yodo1OnlineConfig.ReviewLevelControlDefaultValue, Yodo1OnlineConfig.ReviewLevelControlDefaultValue);
            try
            {
                m_ReviewControl = int.Parse(s);
            }
            catch
            {
                m_ReviewControl = 3;
            }
            return m_ReviewControl;
        }
    }

    public static bool KTPlaySwitch
    {
        get
        {
            // The value is read directly as a bool, so there is no parsing fallback; the SDK call
            // receives only the key and the default.
            return Yodo1SDKManager.Instance.GetOnlineBool(Yodo1OnlineConfig.KTPlaySwitch, Yodo1OnlineConfig.KTPlaySwitchValue);
        }
    }

    public static int GameSuccesTime
    {
        get
        {
            string s = Yodo1SDKManager.Instance.GetOnlineString(Yodo1OnlineConfig.TurtorialGameSuccesTime, Yodo1OnlineConfig.TurtorialGameSuccesTimeDefaultValue, Yodo1OnlineConfig.TurtorialGameSuccesTimeDefaultValue);
            try
            {
                m_GameSuccesTime = int.Parse(s);
            }
            catch
            {
                m_GameSuccesTime = 5;
            }

            return m_GameSuccesTime;
        }
    }

    public static float[] NativeAdvertSetting
    {
        get
        {
            // The raw string is split on commas; e.g. the default yields "0", "1632", "500" and
            // "150".
            string[] s = Yodo1SDKManager.Instance.GetOnlineString(Yodo1OnlineConfig.NativeAdvertSetting, Yodo1OnlineConfig.NativeAdvertSettingDefaultValue, Yodo1OnlineConfig.NativeAdvertSettingDefaultValue).Split(new char[] { ',' });
            if (m_NativeAdvertSetting == null)
            {
                m_NativeAdvertSetting = new float[4];
            }

            // If fewer than four parts arrive or any part is not a number, the exception lands in
            // the catch, which rewrites all four slots and discards entries parsed before the
            // failure; e.g. "0,1632,500" fails on s[3] and returns 0, 1632, 500, 150.
            try
            {
                m_NativeAdvertSetting[0] = float.Parse(s[0]);
                m_NativeAdvertSetting[1] = float.Parse(s[1]);
                m_NativeAdvertSetting[2] = float.Parse(s[2]);
                m_NativeAdvertSetting[3] = float.Parse(s[3]);

            }
            catch
            {
                m_NativeAdvertSetting[0] = 0;
                m_NativeAdvertSetting[1] = 1632;
                m_NativeAdvertSetting[2] = 500;
                m_NativeAdvertSetting[3] = 150;
            }
            return m_NativeAdvertSetting;
        }
    }


    public static int AwardTimeInterval
    {
        get
        {
            string s = Yodo1SDKManager.Instance.GetOnlineString(Yodo1OnlineConfig.AwardTimeInterval, Yodo1OnlineConfig.AwardTimeIntervalDefaultValue, Yodo1OnlineConfig.AwardTimeIntervalDefaultValue);
            try
            {
                // Non-numeric input gives 60, the same as the configured default.
                m_AwardTimeInterval = int.Parse(s);
            }
            catch
            {
                m_AwardTimeInterval = 60;
            }

            return m_AwardTimeInterval;
        }
    }

    public static int AwardNumInterval
    {
        get
        {
            string s = Yodo1SDKManager.Instance.GetOnlineString(Yodo1OnlineConfig.AwardNumInterval, Yodo1OnlineConfig.AwardNumIntervalDefaultValue, Yodo1OnlineConfig.AwardNumIntervalDefaultValue);
            try
            {
                m_AwardNumInterval = int.Parse(s);
            }
            catch
            {
                m_AwardNumInterval = 10;
            }

            return m_AwardNumInterval;
        }
    }

    public static bool RedeemAwitch
    {
        get
        {
            // Unlike WidgetPush and KTPlaySwitch, this call passes an extra true argument, as
            // ShowWidget and RemoveAds also do.
            return Yodo1SDKManager.Instance.GetOnlineBool(Yodo1OnlineConfig.RedeemAwitch, Yodo1OnlineConfig.RedeemAwitchValue,true);
        }
    }

    public static bool WidgetPush
    {
        get
        {
            return Yodo1SDKManager.Instance.GetOnlineBool(Yodo1OnlineConfig.WidgetPush, Yodo1OnlineConfig.WidgetPushValue);
        }
    }

    public static bool ShowWidget
    {
        get
        {
            return Yodo1SDKManager.Instance.GetOnlineBool(Yodo1OnlineConfig.ShowWidget, Yodo1OnlineConfig.ShowWidgetValue, true);
        }
    }

    public static bool RemoveAds
    {
        get
        {
            // RemoveAds is the only switch whose default is true.
            return Yodo1SDKManager.Instance.GetOnlineBool(Yodo1OnlineConfig.RemoveAds, Yodo1OnlineConfig.RemoveAdsValue, true);
        }
    }
}
