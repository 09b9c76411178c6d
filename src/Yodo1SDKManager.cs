using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's wrapper over the Yodo1 SDK: ads, analytics, products and purchase, sign-in, online
/// settings, push and rank.
/// </summary>
public class Yodo1SDKManager : SingleClass<Yodo1SDKManager>
{
    // Set while the sign-in started from the login panel has not answered
    public bool IsStartLogin = false;
    // Set when the results screen offers a video
    public bool ShowVideoAdvert = false;

    private Dictionary<string, Yodo1U3dProductData> m_productData = new Dictionary<string, Yodo1U3dProductData>();
    public Dictionary<string, Yodo1U3dProductData> GetYodo1U3dProductData
    {
        get { return m_productData; }
    }

    //在线参数: the editor has no online settings and uses editorValue
    public string GetOnlineString(string key, string defaultValue, string editorValue)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return editorValue;
        }
        return Yodo1U3dOnlineConfig.GetConfigParameter(key, defaultValue);
    }

    public bool GetOnlineBool(string key, bool defaultValue, bool editorValue = false)
    {
        bool result;
        return bool.TryParse(GetOnlineString(key, defaultValue.ToString(), editorValue.ToString()), out result) ? result : defaultValue;
    }

    //广告
    public bool CheckVideoIsReady()
    {
        return Yodo1U3dAdvert.VideoIsReady();
    }

    /// <summary>
    /// The callback gets true once the video was watched to its end, false when it failed or was closed early.
    /// </summary>
    public void ShowVideoAD(Action<bool> callback)
    {
        bool answered = false;
        Yodo1U3dAdvert.SetRewardVideoDelegate(adEvent =>
        {
            if (answered) return;
            if (adEvent == Yodo1U3dConstants.AdEvent.AdEventFinish || adEvent == Yodo1U3dConstants.AdEvent.AdEventClose || adEvent == Yodo1U3dConstants.AdEvent.AdEventShowFail)
            {
                answered = true;
                if (callback != null) callback(adEvent == Yodo1U3dConstants.AdEvent.AdEventFinish);
            }
        });
        Yodo1U3dAdvert.ShowRewardVideo();
    }

    /// <summary>
    /// As ShowVideoAD, the callback gets "fail" when the video was not watched.
    /// </summary>
    public void ShowAD(Action<string> callback)
    {
        ShowVideoAD(isSuccessful => callback(isSuccessful ? "success" : "fail"));
    }

    public void ShowInterstitialAd()
    {
        Yodo1U3dAdvert.ShowInterstitialAd();
    }

    public void ShowNativeAd(float x, float y, float width, float height)
    {
        Yodo1U3dAdvert.ShowNativeAd(x, y, width, height);
    }

    public void HideNativeAd()
    {
        Yodo1U3dAdvert.RemoveNativeAd();
    }

    //统计
    public void AnalyticsData(string eventName, string value)
    {
        Yodo1U3dAnalytics.CustomEvent(eventName, value);
    }

    //支付
    public void RequestProductsInfo()
    {
        Yodo1U3dPurchase.RequestProductsInfo(products =>
        {
            foreach (Yodo1U3dProductData product in products)
            {
                m_productData[product.ProductId] = product;
            }
        });
    }

    /// <summary>
    /// The callback gets whether the purchase was paid, and the product id.
    /// </summary>
    public void Purchase(string productId, Action<bool, string> callback)
    {
        Yodo1U3dPurchase.Purchase(productId, callback);
    }

    /// <summary>
    /// The callback runs only when the store gave a product back.
    /// </summary>
    public void RestorePurchase(Action callback)
    {
        Yodo1U3dPurchase.RestorePurchase(restored =>
        {
            if (restored.Count > 0) callback();
        });
    }

    //登录: the game goes on whether an account was found or not
    public void Login(Action callback)
    {
        Yodo1U3dAccount.Login(isSuccessful => callback());
    }

    public static void OpenRank()
    {
        Yodo1U3dAccount.OpenRank();
    }

    //推送
    public void PushNotification(string key, int id, long countDown, string msg)
    {
        PushIconUtils.PushNotification(key, id, countDown, msg);
    }
}
