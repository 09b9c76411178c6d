/*
 * Holds one state object per animation state (Nomal, Fight and Dead), each built once with a
 * reference back here. ChangeState exits the current state before entering the next. OnUpdate
 * forwards to whichever state is current and does nothing before the first ChangeState.
 */
using System.Collections.Generic;

/// <summary>
/// The figure's state machine: one state at a time, left through OnExit and entered through OnEnter.
/// </summary>
public class FSMMgr
{
    public RenMgrBase CurrRenMgr;
    public RenAnimationState mNorStateEnum;
    private StateBase m_state;
    private Dictionary<RenAnimationState, StateBase> m_states = new Dictionary<RenAnimationState, StateBase>();

    public FSMMgr(RenMgrBase renMgr)
    {
        CurrRenMgr = renMgr;
        m_states[RenAnimationState.Nomal] = new StateNomal(this);
        m_states[RenAnimationState.Fight] = new StateFight(this);
        m_states[RenAnimationState.Dead] = new StateDead(this);
    }

    public void ChangeState(RenAnimationState state)
    {
        if (m_state != null)
        {
            m_state.OnExit();
        }
        mNorStateEnum = state;
        // Only the three constructor keys exist; any other value throws here.
        m_state = m_states[state];
        m_state.OnEnter();
    }

    public void OnUpdate()
    {
        if (m_state != null)
        {
            m_state.OnUpdate();
        }
    }
}
