using UnityEngine;

/// <summary>
/// The loading screen shown while the next scene loads.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    public static LoadingPanel Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        Instance = this;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
