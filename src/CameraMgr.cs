using UnityEngine;

public class CameraMgr : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Orthographic size is half the view height, so 21.6 world units show vertically.
        Camera.main.orthographicSize = 10.8f;
    }
}
