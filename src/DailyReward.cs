/*
 * Fills one daily-reward slot from the shared reward list. It shows the day as key plus one and
 * the coin count, and shows the tip for slots below the stored day counter.
 */
using UnityEngine;

public class DailyReward : MonoBehaviour
{
    public UILabel day;
    public GameObject tip;
    public UILabel coinNum;

    public void Init(int i)
    {
        if (RewardData.instance.RwardDataList.Count > 0)
        {
            Reward reward = RewardData.instance.RwardDataList[i];
            day.text = (reward.key+1).ToString();
            coinNum.text = "x" + reward.rewardNum;
            // DayNum is parsed from a string. For example, with DayNum "3", slots 0–2 show the tip
            // and the rest hide it.
            if(i< int.Parse(GameDataManager.DayNum))
            {
                tip.SetActive(true);
            }
            else
            {
                tip.SetActive(false);
            }
        }
    }
}
