using UnityEngine;

/// <summary>
/// IsPause is true while the fight is paused: pausing stops time.
/// </summary>
public class PausePanel : MonoBehaviour
{
    public static bool IsPause
    {
        get { return Time.timeScale == 0f; }
    }
}
