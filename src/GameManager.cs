using UnityEngine;

/// <summary>
/// A kept GameObject that runs coroutines for classes that are not MonoBehaviours. Made on first use.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager m_instance;
    public static GameManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("GameManager");
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<GameManager>();
            }
            return m_instance;
        }
    }
}
