/*
 * Shows a cooldown between video ads on a gacha button. The last ad time is stored as DateTime
 * ticks, and the time left comes from subtracting the elapsed time from
 * Yodo1OnlineManager.GachaTimeInterval. While time is left, a mm:ss label ticks down once a
 * second, and the label swaps for the video icon when it reaches zero. The time is worked out
 * again on enable and when the app regains focus, so time spent away is counted. PlayAD ignores
 * taps during the cooldown.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GachaButton : MonoBehaviour
{

    public static GachaButton Instance;
    public UILabel m_label;
    public GameObject m_videoIcon;

    private DateTime dateTime;
    private int m_currentTimeCountDown;
    public int CurrentTimeCountDown
    {
        get
        {
            return m_currentTimeCountDown;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        CalculationTime();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void CalculationTime()
    {
        if (string.IsNullOrEmpty(GameDataManager.LastVideoAdvertTime))
        {
            SetState(true);
            return;
        }
        // The stored value is parsed as a decimal count of ticks. A non-numeric string makes
        // long.Parse throw.
        long ticks = long.Parse(GameDataManager.LastVideoAdvertTime);
        DateTime lastVideoTime = new DateTime(ticks);
        TimeSpan ts = DateTime.Now - lastVideoTime;

        // The elapsed seconds are truncated by the cast. For example, with an interval of 300 and
        // 120.7 s elapsed, 300 - 120 gives 180 seconds left.
        m_currentTimeCountDown = Yodo1OnlineManager.GachaTimeInterval - (int)ts.TotalSeconds;
        if (m_currentTimeCountDown <= 0)
        {
            SetState(true);
            return;
        }
        SetState(false);
        Yodo1SDKManager.Instance.PushNotification("CountDownGacha", 3, m_currentTimeCountDown, GUIUtils.GetTermTranslation("NOTIFICATION_GACHA"));
        // A running countdown is stopped first. Without this, a second call from OnEnable or a
        // focus change would run two loops, each decrementing the shared counter once a second.
        StopAllCoroutines();
        StartCoroutine(CountDown());
    }

    private void SetState(bool act)
    {
        m_videoIcon.SetActive(act);
        m_label.gameObject.SetActive(!act);
    }


    private IEnumerator CountDown()
    {
        // Shows each second, then counts it down. Once it is at 0 the icon is shown.
        while (m_currentTimeCountDown > 0)
        {
            m_label.text = CountDownTimeToString();
            yield return new WaitForSeconds(1);
            m_currentTimeCountDown--;
        }
        m_currentTimeCountDown = 0;
        m_videoIcon.SetActive(true);
        m_label.gameObject.SetActive(false);
        StopAllCoroutines();
    }

    private string CountDownTimeToString()
    {
        // For example, 125 seconds gives m = 2 and s = 5, formatted as "02:05".
        int m = m_currentTimeCountDown / 60;
        int s = m_currentTimeCountDown % 60;
        return string.Format("{0:00}:{1:00}", m, s);
    }

    public void PlayAD()
    {
        if (m_currentTimeCountDown > 0)
        {
            return;
        }
        // The ready branch returns early, so the "VideoNotReady" event below is sent only after
        // the no-ad popup.
        if (Yodo1SDKManager.Instance.CheckVideoIsReady() && !Yodo1OnlineManager.RemoveAds)
        {
            UIRootHomeCtrlSelf.Instance.Gacha.PlayAnimation();

            Yodo1SDKManager.Instance.AnalyticsData("Click_Gacha", "1");

            return;
        }
        else
        {
            GameObject PanelWinPopup = Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup")) as GameObject;
            PanelWinPopup.transform.parent = transform.parent.parent;
            PanelWinPopup.transform.localScale = new Vector3(1f, 1f, 1f);
            string strValue = GUIUtils.GetTermTranslation("TIP_NOAD");
            PanelWinPopup.GetComponent<WinPopup>().Init(strValue, null, WinPopup.WinType.defaultWin, null, null);
        }

        Yodo1SDKManager.Instance.AnalyticsData("VideoNotReady", "1");
    }

    /// <summary>
    /// On regaining focus the remaining time is computed again from the wall clock, because
    /// coroutines may not advance while the app is in the background.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            CalculationTime();
        }
    }
}
