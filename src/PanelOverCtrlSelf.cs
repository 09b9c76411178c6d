/*
 * Hides the native ad whenever this panel is disabled, unless ads have been removed.
 */
using UnityEngine;

public class PanelOverCtrlSelf : UnityEngine.MonoBehaviour
{
    private void OnDisable()
    {
        if (!Yodo1OnlineManager.RemoveAds)
        {
            Yodo1SDKManager.Instance.HideNativeAd();
        }
    }
}
