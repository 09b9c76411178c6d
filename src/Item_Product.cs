/*
 * An Item whose description fills the translated term's {0} placeholder with a reward value set in
 * the inspector.
 */
using UnityEngine;

public class Item_Product : Item
{
    [SerializeField]
    string m_productRewardValue;
    public string RewardValue { get { return m_productRewardValue; } }

    /// <summary>
    /// Gets the description term content.
    /// </summary>
    public override string Description
    {
        get
        {
            return string.Format(GUIUtils.GetTermTranslation(DesTerm), m_productRewardValue);
        }
    }
}
