/*
 * Holds one reward entry: a day key, displayed as key plus one, and a coin amount.
 */
using UnityEngine;

public class Reward
{
    public int key;
    public int rewardNum;
    public Reward(int index, int num)
    {
        key = index;
        rewardNum = num;
    }
}
