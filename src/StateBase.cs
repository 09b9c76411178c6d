using UnityEngine;

/// <summary>
/// A state of the figure's state machine.
/// </summary>
public class StateBase
{
    protected FSMMgr fsmMgr;
    protected AnimatorStateInfo CurrRenAnimatorStateInfo;

    public StateBase(FSMMgr renfsmMgr)
    {
        fsmMgr = renfsmMgr;
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnExit()
    {
    }
}
