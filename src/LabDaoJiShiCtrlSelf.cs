/*
 * Runs a short real-time countdown label before play resumes. DaoJiShi records the start time and
 * the reason, and Update refreshes the label each frame while a reason is set. When one second or
 * less remains, the reason picks the next step: VIDEO and BUFFER go to HelpAgain, PAUSE restores
 * the time scale, and RESTART goes to GoAgain. Each of these steps clears the reason to NONE, so
 * the finishing step runs once per countdown.
 */
using UnityEngine;

public class LabDaoJiShiCtrlSelf : MonoBehaviour
{

    public enum Source
    {
        NONE,
        VIDEO,
        RESTART,
        PAUSE,
        BUFFER,
    }
    private Source m_source;
    void Awake()
    {
        Instance = this;

    }
    void OnEnable()
    {
        gameObject.GetComponent<UILabel>().text = "";
    }
    void OnDisable()
    {

    }

    private float startTime;
    private float times = 4;
    public void DaoJiShi(Source a_source)
    {
        // Real time is used because it keeps advancing while Time.timeScale is 0, which
        // CancelPause later sets back to 1.
        startTime = Time.realtimeSinceStartup;
        UITopWeiget.Instance.gameObject.SetActive(false);
        times = 4;
        gameObject.transform.parent.GetComponent<TweenScale>().PlayForward();
       
        m_source = a_source;
    }
    /// <summary>
    /// This pushes the start forward, so the countdown lasts longer. Adding 2 makes the label show
    /// its numbers 2 seconds later.
    /// </summary>
    public void AddCountDownStartTime(float _value)
    {
        startTime += _value;
    }

    void Update()
    {
        // Elapsed time is measured from realtimeSinceStartup, so it keeps accumulating while the
        // screen is out. On return, the label jumps to the time that is really left.
        if (m_source != Source.NONE && !InputManager.Instance.IsOutScreen)
        {
            UpdateGoDaoJishi();
        }
    }
    private void UpdateGoDaoJishi()
    {
        // With times = 4, the label reads "3" while 2 < jishi < 3 seconds left, then "2", then
        // "1", and the countdown finishes at 1. The three numbers therefore show for about three
        // seconds in total.
        double jishi = times - (Time.realtimeSinceStartup - startTime);
        gameObject.GetComponent<UILabel>().text = ((int)jishi).ToString();
        if (jishi <= 1)
        {
            switch (m_source)
            {
                case Source.VIDEO:
                case Source.BUFFER:
                    HelpAgain();
                    break;
                case Source.PAUSE:
                    CancelPause(); break;
                case Source.RESTART: GoAgain(); break;
                default:
                    return;
            }
        }
    }
    private void HelpAgain()
    {
        // The reason is cleared first so that Update stops calling this on the following frames.
        m_source = Source.NONE;
        FightBase.SetGameState = FightBase.GameState.Fight;
        PauseButtonCtrl.Instance.ButtonWideget.gameObject.SetActive(true);
        gameObject.SetActive(false);
        gameObject.transform.parent.parent.GetComponent<OverContainerCenterCtrlSelf>().HelpAgain();
    }

    private void CancelPause()
    {
        Time.timeScale = 1f;
        m_source = Source.NONE;
        FightBase.SetGameState = FightBase.GameState.Fight;
        PauseButtonCtrl.Instance.ButtonWideget.gameObject.SetActive(true);
        gameObject.SetActive(false);
        OverContainerCenterCtrlSelf.Instance.gameObject.SetActive(false);
    }
    private void GoAgain()
    {
        m_source = Source.NONE;
        FightBase.SetGameState = FightBase.GameState.Fight;
        PauseButtonCtrl.Instance.ButtonWideget.gameObject.SetActive(true);
        gameObject.SetActive(false);
        gameObject.transform.parent.parent.GetComponent<OverContainerCenterCtrlSelf>().GoAgain();
    }
    public static LabDaoJiShiCtrlSelf Instance;
}
