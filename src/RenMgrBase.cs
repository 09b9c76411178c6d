using UnityEngine;

/// <summary>
/// The figure's animation states.
/// </summary>
public enum RenAnimationState
{
    Nomal,
    Fight,
    Dead,
}

/// <summary>
/// The parameters of the figure's Animator.
/// </summary>
public enum ToAnimatorCondition
{
    toNomal,
    toFight,
    toDead,
    CurrState,
}

/// <summary>
/// The names of the figure's Animator states.
/// </summary>
public enum RenAnimatorName
{
    Nomal,
    Fight,
    Dead,
}

/// <summary>
/// The values of the CurrState parameter.
/// </summary>
public enum NumAnimatorEnum
{
    Nomal,
    Fight,
    Dead,
}

/// <summary>
/// The two figure sizes of level 3: the big one reaches the top row, the small one the bottom row.
/// </summary>
public enum GK3RenType
{
    Top,
    Bottom,
}

/// <summary>
/// A figure driven by the state machine FSMMgr through its Animator.
/// </summary>
public class RenMgrBase : MonoBehaviour
{
    public Animator Animator;
    public FSMMgr fsmMgr;

    public void ToNomal()
    {
        fsmMgr.ChangeState(RenAnimationState.Nomal);
    }

    public void ToFight()
    {
        fsmMgr.ChangeState(RenAnimationState.Fight);
    }

    public void ToDead()
    {
        fsmMgr.ChangeState(RenAnimationState.Dead);
    }
}
