using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The seven daily rewards, the five star rewards of each level (level 1 at index 0) and the coins
/// that unlock each level after the first (the level at 0-based place n at index n - 1), read
/// from Resources/RewardData.
/// </summary>
public class RewardData
{
    [System.Serializable]
    public class RewardTable
    {
        public int[] DailyRewards;
        public int[][] StarRewards;
        public int[] UnlockCosts;
    }

    private static RewardData m_instance;
    public static RewardData instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RewardData();
            }
            return m_instance;
        }
    }

    public List<Reward> RwardDataList = new List<Reward>();
    public List<int[]> StarRewardDataList = new List<int[]>();
    public List<UnlockGK> UnlockGKDataList = new List<UnlockGK>();

    RewardData()
    {
        RewardTable table = JsonUtility.FromJson<RewardTable>(SingleClass<ResourceMgr>.Instance.LoadJson("RewardData"));
        for (int i = 0; i < table.DailyRewards.Length; i++)
        {
            RwardDataList.Add(new Reward(i, table.DailyRewards[i]));
        }
        StarRewardDataList.AddRange(table.StarRewards);
        for (int i = 0; i < table.UnlockCosts.Length; i++)
        {
            UnlockGKDataList.Add(new UnlockGK { gkid = (i + 2).ToString(), glod = table.UnlockCosts[i] });
        }
    }
}
