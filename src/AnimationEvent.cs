/*
 * Clears the shared coin-animation playing flag; GetCoin does nothing.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour
{
    public void UseCoin()
    {
        OverContainerCenterCtrlSelf.IsPlayingCoinAnimation = false;
    }

    public void GetCoin()
    {
    }
}
