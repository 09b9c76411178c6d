using UnityEngine;

/// <summary>
/// The loading screen. Shown while a scene loads, it hides itself once the scene has loaded; shown
/// for a purchase, it stays until the purchase result hides it.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    public static LoadingPanel Instance;
    private bool m_coversSceneLoad;

    private void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        Instance = this;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Shown by a scene's UI root as it wakes: the scene has loaded by the panel's first frame.
    /// </summary>
    public void ShowWhileLoading()
    {
        Show();
        m_coversSceneLoad = true;
    }

    void Update()
    {
        if (m_coversSceneLoad)
        {
            m_coversSceneLoad = false;
            Hide();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
