/*
 * Runs the daily-reward window. While it is enabled, the home level UI and animated widgets stay
 * hidden, and disabling it restores them. showAward fills seven slots by index. A claim grants the
 * reward at the stored day counter, advances that counter, and refreshes the gold display and
 * level blocks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardPanel : UIWindowBase
{
    [SerializeField]
    GameObject DailyRewrardPanel;
    [SerializeField]
    DailyReward[] DailyRewards;
    GameObject instantiate;

    void OnEnable()
    {
        UIRootHomeCtrlSelf.Instance.HideLevelsUIForShopOrDaily();
        WidgetAnimation.SetWidgetsActive(false);
    }
    private void OnDisable()
    {
        UIRootHomeCtrlSelf.Instance.ShowLevelsUIAfterShopOrDaily();
        WidgetAnimation.SetWidgetsActive(true);
    }

    public void showAward()
    {
        StartCoroutine(WaitForFrame(1));
        // Each index 0–6 needs an assigned DailyRewards slot, and a non-empty reward list needs an
        // entry at that index.
        for (int i = 0; i < 7; i++)
        {
            DailyRewards[i].Init(i);
        }
    }

    IEnumerator WaitForFrame(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            yield return new WaitForEndOfFrame();
        }
    }


    public void RewardItemClick()
    {
        // DayNum is stored as a string and is used directly as the index of the reward to grant.
        Reward reward = RewardData.instance.RwardDataList[int.Parse(GameDataManager.DayNum)];
        Debug.Log("add gold " + reward.rewardNum);
        GameDataManager.AddGolds(reward.rewardNum);
        GameDataManager.DailyRewardTime = System.DateTime.Now.ToString();
        // For example, DayNum "2" grants entry 2 and then stores "3", so the next claim takes
        // entry 3.
        int dayNum = int.Parse(GameDataManager.DayNum) + 1;
        GameDataManager.DayNum = dayNum.ToString();
        Debug.Log(" dayNum :" + GameDataManager.DayNum + " dailyTime :" + GameDataManager.DailyRewardTime + " num " + dayNum);
        DailyRewrardPanel.SetActive(false);
        Currency.instance.UpdateUI(Currency.CurrencyType.Gold,GameDataManager.Golds);
        UIRootHomeCtrlSelf.updateLevelBlockUI();
    }
}
