/*
 * The fight state. Entering sets the animator bool toFight. Each update, once layer 0 is playing
 * the Fight state, it writes NumAnimatorEnum.Fight into the CurrState integer. Leaving clears
 * toFight.
 */
using UnityEngine;

/// <summary>
/// 战斗状态, as StateNomal and StateDead do for theirs.
/// </summary>
public class StateFight : StateBase
{
    public StateFight(FSMMgr renfsmMgr) : base(renfsmMgr)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        fsmMgr.CurrRenMgr.Animator.SetBool(ToAnimatorCondition.toFight.ToString(), true);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Layer 0 is read again each frame, because the animator reaches Fight only after toFight
        // has been set.
        CurrRenAnimatorStateInfo = fsmMgr.CurrRenMgr.Animator.GetCurrentAnimatorStateInfo(0);
        if (CurrRenAnimatorStateInfo.IsName(RenAnimatorName.Fight.ToString()))
        {
            fsmMgr.CurrRenMgr.Animator.SetInteger(ToAnimatorCondition.CurrState.ToString(), (int)NumAnimatorEnum.Fight);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        fsmMgr.CurrRenMgr.Animator.SetBool(ToAnimatorCondition.toFight.ToString(), false);
    }
}
