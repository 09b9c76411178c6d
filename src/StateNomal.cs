/*
 * Normal state for the finite state machine. Entering it sets the animator's toNomal flag, and
 * exiting it clears the flag. Each update writes the Nomal number into CurrState.
 */
using UnityEngine;

/// <summary>
/// 普通状态
/// </summary>
public class StateNomal : StateBase
{
    public StateNomal(FSMMgr renfsmMgr) : base(renfsmMgr)
    {
    }
    public override void OnEnter()
    {
        base.OnEnter();
        fsmMgr.CurrRenMgr.Animator.SetBool(ToAnimatorCondition.toNomal.ToString(), true);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        CurrRenAnimatorStateInfo = fsmMgr.CurrRenMgr.Animator.GetCurrentAnimatorStateInfo(0);
        // CurrState is written only when layer 0 is in the Nomal state, so it waits until the
        // transition has arrived.
        if (CurrRenAnimatorStateInfo.IsName(RenAnimatorName.Nomal.ToString()))
        {
            fsmMgr.CurrRenMgr.Animator.SetInteger(ToAnimatorCondition.CurrState.ToString(), (int)NumAnimatorEnum.Nomal);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        fsmMgr.CurrRenMgr.Animator.SetBool(ToAnimatorCondition.toNomal.ToString(), false);
    }
}
