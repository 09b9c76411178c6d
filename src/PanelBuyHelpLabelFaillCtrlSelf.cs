/*
 * Shows in this object's UILabel the failure count that FaillTimesDataManager returns for id 0,
 * and refreshes it on the first Start and on each OnEnable.
 */
using UnityEngine;

public class PanelBuyHelpLabelFaillCtrlSelf : UnityEngine.MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        int faillTimes = FaillTimesDataManager.Instance.getoTimesByGkId(0);
        gameObject.GetComponent<UILabel>().text = faillTimes.ToString();
    }

    private void OnEnable()
    {
        int faillTimes = FaillTimesDataManager.Instance.getoTimesByGkId(0);
        gameObject.GetComponent<UILabel>().text = faillTimes.ToString();
    }
}
