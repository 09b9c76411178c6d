/*
 * Starts the animator's ad countdown each time the object is enabled.
 */
using UnityEngine;

public class VideoButtonCountDown : MonoBehaviour
{
    [SerializeField]
    private OverNumAnimator overNumAnimator; 
    private void OnEnable()
    {
        overNumAnimator.ShowAdCountDown();
    }
}
