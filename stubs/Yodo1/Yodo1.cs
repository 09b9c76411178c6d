// Stand-in for the Yodo1 SDK (ads, push, utilities). Ad services are not rebuilt: every call is logged,
// a video ad is not ready unless a test's own call sets VideoReady, and no ad is shown.
using System;
using UnityEngine;

public static class Yodo1U3dConstants
{
    public enum AdEvent { AdEventClose = 0, AdEventFinish = 1, AdEventClick = 2, AdEventLoaded = 3, AdEventShowSuccess = 4, AdEventShowFail = 5, AdEventPurchase = 6, AdEventLoadFail = -1 }
    public enum BannerAdAlign { BannerAdAlignLeft = 1, BannerAdAlignHorizontalCenter = 2, BannerAdAlignRight = 4, BannerAdAlignTop = 8, BannerAdAlignVerticalCenter = 16, BannerAdAlignBottom = 32, BannerAdAlignBottomCenter = 34 }
}

public static class Yodo1U3dAdvert
{
    public delegate void AdDelegate(Yodo1U3dConstants.AdEvent adEvent);
    /// <summary>Only a test's own call sets it: then a video is shown to its end.</summary>
    public static bool VideoReady;
    static AdDelegate interstitialDelegate, videoDelegate, bannerDelegate, nativeDelegate;

    static void Log(string call) { Debug.Log("[Yodo1 stand-in] " + call); }
    public static void SetInterstitialAdDelegate(AdDelegate d) { interstitialDelegate = d; }
    public static void SetRewardVideoDelegate(AdDelegate d) { videoDelegate = d; }
    public static void SetBannerdDelegate(AdDelegate d) { bannerDelegate = d; }
    public static void SetNativeAdDelegate(AdDelegate d) { nativeDelegate = d; }

    public static bool VideoIsReady() { return VideoReady; }
    public static void ShowRewardVideo()
    {
        Log("ShowRewardVideo");
        if (videoDelegate == null) return;
        if (!VideoReady) { videoDelegate(Yodo1U3dConstants.AdEvent.AdEventShowFail); return; }
        videoDelegate(Yodo1U3dConstants.AdEvent.AdEventShowSuccess);
        videoDelegate(Yodo1U3dConstants.AdEvent.AdEventFinish);
        videoDelegate(Yodo1U3dConstants.AdEvent.AdEventClose);
    }
    public static void ShowInterstitialAd() { Log("ShowInterstitialAd"); }
    public static void ShowBanner() { Log("ShowBanner"); }
    public static void HideBanner() { Log("HideBanner"); }
    public static void SetBannerAlign(Yodo1U3dConstants.BannerAdAlign align) { Log("SetBannerAlign " + align); }
    public static void ShowNativeAd(float x, float y, float width, float height) { Log("ShowNativeAd " + x + "," + y + "," + width + "," + height); }
    public static void RemoveNativeAd() { Log("RemoveNativeAd"); }
    public static bool NativeIsReady() { return false; }
}

public static class Yodo1LocalPushNotification
{
    public static void PushNotification(string notificationKey, int notificationId, long alarmTime, string title, string msg)
    {
        Debug.Log("[Yodo1 stand-in] PushNotification " + notificationKey + " " + notificationId + " in " + alarmTime + "s: " + title + msg);
    }
    public static void CancelNotification(string notificationKey, int notificationId)
    {
        Debug.Log("[Yodo1 stand-in] CancelNotification " + notificationKey + " " + notificationId);
    }
}

public static class Yodo1U3dUtils
{
    public static string getVersionName() { return "1.0"; }
    public static void openReviewPage(string url) { Debug.Log("[Yodo1 stand-in] openReviewPage " + url); }
}

public class Yodo1Demo : MonoBehaviour
{
    public static bool isiPhoneX() { return false; }
}

/// <summary>A store product as the billing service describes it.</summary>
public class Yodo1U3dProductData
{
    public string ProductId;
    public string PriceDisplay;
    public string Price;
}

/// <summary>
/// Billing is not rebuilt: the store has only the products a test's own call lists, and a purchase
/// or restore is paid only when a test's own call sets Paid.
/// </summary>
public static class Yodo1U3dPurchase
{
    public static readonly System.Collections.Generic.List<Yodo1U3dProductData> Products = new System.Collections.Generic.List<Yodo1U3dProductData>();
    public static bool Paid;
    public static void RequestProductsInfo(Action<System.Collections.Generic.List<Yodo1U3dProductData>> callback) { callback(new System.Collections.Generic.List<Yodo1U3dProductData>(Products)); }
    public static void Purchase(string productId, Action<bool, string> callback)
    {
        Debug.Log("[Yodo1 stand-in] Purchase " + productId + (Paid ? " paid" : " not paid"));
        callback(Paid, productId);
    }
    public static void RestorePurchase(Action<System.Collections.Generic.List<string>> callback)
    {
        var restored = new System.Collections.Generic.List<string>();
        if (Paid) foreach (Yodo1U3dProductData p in Products) restored.Add(p.ProductId);
        callback(restored);
    }
}

/// <summary>Sign-in is not rebuilt: no account is ever found.</summary>
public static class Yodo1U3dAccount
{
    public static void Login(Action<bool> callback) { Debug.Log("[Yodo1 stand-in] Login: no account"); callback(false); }
    public static void OpenRank() { Debug.Log("[Yodo1 stand-in] OpenRank"); }
}

/// <summary>Analytics events are logged.</summary>
public static class Yodo1U3dAnalytics
{
    public static void CustomEvent(string eventName, string value) { Debug.Log("[Yodo1 stand-in] Event " + eventName + " = " + value); }
}

/// <summary>Online settings: a key answers the default the caller passes, unless a test's own call put a value in Values.</summary>
public static class Yodo1U3dOnlineConfig
{
    public static readonly System.Collections.Generic.Dictionary<string, string> Values = new System.Collections.Generic.Dictionary<string, string>();
    public static string GetConfigParameter(string key, string defaultValue)
    {
        string value;
        return Values.TryGetValue(key, out value) ? value : defaultValue;
    }
}
