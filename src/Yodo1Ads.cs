/*
 * Demo screen for the Yodo1 ad SDK. Start registers one callback per ad type (interstitial, reward
 * video, banner, native) with Yodo1U3dAdvert, and each callback only logs the events it receives.
 * OnGUI draws one centered column of immediate-mode buttons that show, hide or query ads. The
 * Escape key and the last button both load the "Yodo1Demo" scene. The isRunTimes flag ensures the
 * banner alignment is set only on the first banner request.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class Yodo1Ads : MonoBehaviour
{
    /// <summary>
    /// Stays false until the first banner button press, so SetBannerAlign runs at most once per
    /// instance of this component.
    /// </summary>
    private bool isRunTimes = false;

    /// <summary>
    /// Unity calls Start before the first Update and OnGUI, so the delegates are in place before
    /// any button can show an ad.
    /// </summary>
    void Start()
    {
        // 设置delegate方法
        Yodo1U3dAdvert.SetInterstitialAdDelegate(InterstitialAdDelegate);
        Yodo1U3dAdvert.SetRewardVideoDelegate(RewardVideoDelegate);
        Yodo1U3dAdvert.SetBannerdDelegate(BannerdDelegate);
        Yodo1U3dAdvert.SetNativeAdDelegate(NativeAdDelegate);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyUp is true only on the release frame, so one press triggers one scene load; Unity
        // also maps the Android back button to Escape.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            SceneManager.LoadScene("Yodo1Demo");
        }
    }

    void InterstitialAdDelegate(Yodo1U3dConstants.AdEvent adEvent)
    {
        Debug.Log("[yodo1-games-sdk] InterstitialAdDelegate--adEvent:-----" + adEvent);
        // Only Close and Click get their own message; every other interstitial event is recorded
        // only by the generic log above.
        switch (adEvent)
        {
            case Yodo1U3dConstants.AdEvent.AdEventClose:
                Debug.Log("[yodo1-games-sdk] Close Interstital Ads.");
                break;
            case Yodo1U3dConstants.AdEvent.AdEventClick:
                Debug.Log("[yodo1-games-sdk] Click Interstital Ads.");
                break;
            default:
                break;
        }
    }

    void NativeAdDelegate(Yodo1U3dConstants.AdEvent adEvent)
    {
        Debug.Log("[yodo1-games-sdk] NativeAdDelegate--adEvent:-----" + adEvent);
        switch (adEvent)
        {
            case Yodo1U3dConstants.AdEvent.AdEventClose:
                Debug.Log("[yodo1-games-sdk] Close Interstital Ads.");
                break;
            case Yodo1U3dConstants.AdEvent.AdEventShowSuccess:
                Debug.Log("[yodo1-games-sdk] AdEventShowSuccess Ads.");
                break;
            case Yodo1U3dConstants.AdEvent.AdEventClick:
                Debug.Log("[yodo1-games-sdk] Click Interstital Ads.");
                break;	
            default:
                break;
        }
    }

    void RewardVideoDelegate(Yodo1U3dConstants.AdEvent adEvent)
    {
        Debug.Log("[yodo1-games-sdk] RewardVideoDelegate--adEvent:-----" + adEvent);
        switch (adEvent)
        {
            case Yodo1U3dConstants.AdEvent.AdEventClose:
                Debug.Log("[yodo1-games-sdk] 视频广告播关闭");
                break;
            // AdEventFinish marks a fully watched video; this demo only logs it and grants
            // nothing.
            case Yodo1U3dConstants.AdEvent.AdEventFinish:
                Debug.Log("[yodo1-games-sdk] 视频广告播放完，给奖励！");
                break;
            case Yodo1U3dConstants.AdEvent.AdEventShowSuccess:
                Debug.Log("[yodo1-games-sdk] 展示视频广告！");
                break;
            case Yodo1U3dConstants.AdEvent.AdEventClick:
                Debug.Log("[yodo1-games-sdk] 点击视频广告");
                break;
            default:
                break;
        }
    }

    void BannerdDelegate(Yodo1U3dConstants.AdEvent adEvent)
    {
        Debug.Log("[yodo1-games-sdk] BannerdDelegate--adEvent:-----" + adEvent);
        switch (adEvent)
        {
            case Yodo1U3dConstants.AdEvent.AdEventClose:
                Debug.Log("[yodo1-games-sdk] Close Banner Ads.");
                break;
            case Yodo1U3dConstants.AdEvent.AdEventClick:
                Debug.Log("[yodo1-games-sdk] Click Banner Ads.");
                break;
            default:
                break;
        }
    }


    void OnGUI()
    {
        // Buttons span 60% of the screen width and are centered. On a 1080-pixel-wide screen, wBtn
        // is 648 and xBtn is 540 - 324 = 216.
        float wBtn = Screen.width * 0.6f;
        float hBtn = 100;

        float xBtn = Screen.width * 0.5f - wBtn / 2f;
        float yBtn = 15;

        GUI.skin.button.fontSize = 35;

        // yBtn is both the top margin and the gap between buttons, so raising it to 110 on iPhone
        // X pushes the whole column down and widens every gap.
        if (Yodo1Demo.isiPhoneX())
        {
            yBtn = 110;
        }

        if (GUI.Button(new Rect(xBtn, yBtn, wBtn, hBtn), "播放插屏广告"))
        {
            Yodo1U3dAdvert.ShowInterstitialAd();
        }
        // Button n (counting from 1) sits at yBtn * n + hBtn * (n - 1). With yBtn 15 and hBtn 100,
        // the second button is at 130 and the ninth at 935.
        if (GUI.Button(new Rect(xBtn, yBtn * 2 + hBtn, wBtn, hBtn), "播放视频广告"))
        {
            Yodo1U3dAdvert.ShowRewardVideo();
        }
        if (GUI.Button(new Rect(xBtn, yBtn * 3 + hBtn * 2, wBtn, hBtn), "播放原生广告"))
        {

            Yodo1U3dAdvert.ShowNativeAd(0, 100, 500, 150);
        }
        if (GUI.Button(new Rect(xBtn, yBtn * 4 + hBtn * 3, wBtn, hBtn), "播放Banner"))
        {
            // 第一次播放Banner的时候可设置位置
            if (!isRunTimes)
            {
                Yodo1U3dAdvert.SetBannerAlign(Yodo1U3dConstants.BannerAdAlign.BannerAdAlignBottomCenter);
                isRunTimes = true;
            }

            // ShowBanner runs on every press, while the alignment above is applied only the first
            // time.
            Yodo1U3dAdvert.ShowBanner();
        }
        if (GUI.Button(new Rect(xBtn, yBtn * 5 + hBtn * 4, wBtn, hBtn), "隐藏Banner"))
        {
            Yodo1U3dAdvert.HideBanner();
        }

        if (GUI.Button(new Rect(xBtn, yBtn * 6 + hBtn * 5, wBtn, hBtn), "是否有视频广告"))
        {
            // The readiness result is only logged; nothing on this screen acts on it.
            Boolean ready = Yodo1U3dAdvert.VideoIsReady();
            Debug.Log("[yodo1-games-sdk] ready==" + ready);
        }
        if (GUI.Button(new Rect(xBtn, yBtn * 7 + hBtn * 6, wBtn, hBtn), "关闭原生广告"))
        {
            Yodo1U3dAdvert.RemoveNativeAd();
        }
        if (GUI.Button(new Rect(xBtn, yBtn * 8 + hBtn * 7, wBtn, hBtn), "是否有原生广告"))
        {
            Boolean ready = Yodo1U3dAdvert.NativeIsReady();
            Debug.Log("[yodo1-games-sdk] ready==" + ready);
        }
        if (GUI.Button(new Rect(xBtn, yBtn * 9 + hBtn * 8, wBtn, hBtn), "返回"))
        {
            // Does the same as the Escape key in Update.
            SceneManager.LoadScene("Yodo1Demo");
        }
    }

}
