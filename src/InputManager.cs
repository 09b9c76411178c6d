using UnityEngine;

/// <summary>
/// Taps for the fights. While the app has lost focus no tap counts.
/// </summary>
public class InputManager : MonoBehaviour
{
    private static InputManager m_instance;
    public static InputManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("InputManager");
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<InputManager>();
            }
            return m_instance;
        }
    }

    public bool IsOutScreen { get; private set; }

    // When the app lost focus, in real time
    private float m_awayTime;

    /// <summary>
    /// On return, the time away is handed to the resume countdown, which goes on from where it stood.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus && IsOutScreen && LabDaoJiShiCtrlSelf.Instance != null)
        {
            LabDaoJiShiCtrlSelf.Instance.AddCountDownStartTime(Time.realtimeSinceStartup - m_awayTime);
        }
        if (!focus)
        {
            m_awayTime = Time.realtimeSinceStartup;
        }
        IsOutScreen = !focus;
    }

    public static bool GetMouseButtonDown(int button)
    {
        return !Instance.IsOutScreen && Input.GetMouseButtonDown(button);
    }
}
