/*
 * Death state for the finite state machine. Entering it sets the animator's toDead flag, and
 * exiting it clears the flag. Each update writes the Dead number into CurrState.
 */
using UnityEngine;


/// <summary>
///死亡状态
/// </summary>
public class StateDead : StateBase {

    public StateDead(FSMMgr renfsmMgr) : base(renfsmMgr) {
    }
    public override void OnEnter()
    {
        base.OnEnter();
        fsmMgr.CurrRenMgr.Animator.SetBool(ToAnimatorCondition.toDead.ToString(), true);

    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        CurrRenAnimatorStateInfo = fsmMgr.CurrRenMgr.Animator.GetCurrentAnimatorStateInfo(0);
        // Only layer 0 is checked. CurrState changes only once the animator has reached the Dead
        // state, not while it is still in the previous one.
        if (CurrRenAnimatorStateInfo.IsName(RenAnimatorName.Dead.ToString()))
        {
            fsmMgr.CurrRenMgr.Animator.SetInteger(ToAnimatorCondition.CurrState.ToString(), (int)NumAnimatorEnum.Dead);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        fsmMgr.CurrRenMgr.Animator.SetBool(ToAnimatorCondition.toDead.ToString(), false);
    }
}
