using System.Collections;
using UnityEngine;

/// <summary>
/// Animates a number on its label: the score counting up, or the seconds left to take the video
/// offer, which end in OverContainerCenterCtrlSelf.VideoTimerEnd.
/// </summary>
public class OverNumAnimator : MonoBehaviour
{
    public float Duration = 1f;
    public int AdCountDownSeconds = 5;

    public void StartAnimate(int from, int to)
    {
        StopAllCoroutines();
        StartCoroutine(Animate(from, to));
    }

    IEnumerator Animate(int from, int to)
    {
        UILabel label = GetComponent<UILabel>();
        for (float t = 0f; t < Duration; t += Time.deltaTime)
        {
            label.text = string.Format(GUIUtils.GetTermTranslation("OVER_CURRENTSCORE"), (int)Mathf.Lerp(from, to, t / Duration));
            yield return null;
        }
        label.text = string.Format(GUIUtils.GetTermTranslation("OVER_CURRENTSCORE"), to);
    }

    public void ShowAdCountDown()
    {
        StopAllCoroutines();
        StartCoroutine(AdCountDown());
    }

    IEnumerator AdCountDown()
    {
        UILabel label = GetComponent<UILabel>();
        for (int i = AdCountDownSeconds; i > 0; i--)
        {
            label.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }
        OverContainerCenterCtrlSelf.Instance.VideoTimerEnd();
    }
}
