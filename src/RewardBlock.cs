using UnityEngine;

/// <summary>
/// One star's coin reward on the results screen.
/// </summary>
public class RewardBlock : MonoBehaviour
{
    [SerializeField]
    private UILabel m_countLabel;

    public void SetCount(int count)
    {
        m_countLabel.text = "+" + count;
    }
}
