/*
 * Static helpers for local push notifications. On Android they call a Java class's InitPushIcon,
 * and they schedule or cancel notifications through the SDK's local-push class.
 */
using UnityEngine;

public class PushIconUtils
{
    static AndroidJavaClass androidCall;
    public static void InitPushIcon()
    {
        AndroidInitPushIcon();
    }
    static void AndroidInitPushIcon()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                // If the Java class cannot be loaded, the failure is only logged and androidCall
                // stays null, so the static call below is skipped.
                androidCall = new AndroidJavaClass("com.yodo1.push.custom.CustomPush");
            }
            catch
            {
                Debug.LogWarning("com.yodo1.push.custom.CustomPush");
            }

            if (androidCall != null)
            {
                androidCall.CallStatic("InitPushIcon");
            }
        }
    }


    /// <summary>
    /// 发送推送
    /// </summary>
    /// <param name="_key">推送key</param>
    /// <param name="_id">推送标识ID</param>
    /// <param name="_countDown">间隔时间</param>
    /// <param name="_msg">推送内容</param>
    public static void PushNotification(string _key, int _id, long _countDown, string _msg)
    {
        // The title argument is passed as an empty string; only the message text is supplied.
        Yodo1LocalPushNotification.PushNotification(_key, _id, _countDown, "", _msg);
    }

    /// <summary>
    /// 废除推送
    /// </summary>
    public static void RemoveNotification(string _key, int _id)
    {
        Yodo1LocalPushNotification.CancelNotification(_key, _id);
    }
}
