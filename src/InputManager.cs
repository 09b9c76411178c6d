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

    void OnApplicationFocus(bool focus)
    {
        IsOutScreen = !focus;
    }

    public static bool GetMouseButtonDown(int button)
    {
        return !Instance.IsOutScreen && Input.GetMouseButtonDown(button);
    }
}
