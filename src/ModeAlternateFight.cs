using System.Collections;
using UnityEngine;

/// <summary>
/// The base of the levels that alternate two modes as ModeChangeFight does: the first mode plays
/// until NextChangeScore, the figure is carried over into the other mode, and so on. The modes
/// forward their points (AddScore) and, once the change is due, their change request (GoChange).
/// </summary>
public abstract class ModeAlternateFight : FightBase
{
    protected int NowType = -1;
    public bool isCanChangeNowType;
    public bool isWillChangeNowType;
    public int NextChangeScore;

    protected override void OnStart()
    {
        Init();
        Go();
    }

    protected override void OnUpdate()
    {
        if (isCanChangeNowType)
        {
            isCanChangeNowType = false;
            isWillChangeNowType = false;
            NowType = -NowType;
            Go();
        }
    }

    public override void Init(int TheGkId = 0, int Type = 0)
    {
        base.Init(TheGkId);
        NowType = -1;
        isCanChangeNowType = false;
        isWillChangeNowType = false;
        isOver = false;
    }

    /// <summary>
    /// Points a mode scores at a time, which NextChangeScore is a multiple of from the change on.
    /// </summary>
    protected abstract int PointStep(int nowType);
    protected abstract void GoFirstMode();
    protected abstract void GoSecondMode();
    protected abstract void OverModes();
    protected abstract void AgainModes(bool a_initData);

    public override void Go(int type = 0)
    {
        int gap = Random.Range(SingleClass<GameInit>.Instance.GKsevenChangeGameTypeScorMin, SingleClass<GameInit>.Instance.GKsevenChangeGameTypeScorMax);
        NextChangeScore = gap - gap % PointStep(NowType) + Score;
        SingleClass<GameInit>.Instance.GKType = 1;
        if (NowType == -1)
        {
            GoFirstMode();
        }
        else
        {
            GoSecondMode();
        }
    }

    public void AddScore(int theScore)
    {
        Score += theScore;
        if (Score == NextChangeScore)
        {
            isWillChangeNowType = true;
        }
    }

    public void GoChange()
    {
        isCanChangeNowType = true;
    }

    public override void Over()
    {
        base.Over();
        OverModes();
        ShakeCamare();
    }

    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        AgainModes(a_initData);
        if (a_initData)
        {
            StartCoroutine(TheGo());
        }
    }

    private IEnumerator TheGo()
    {
        yield return new WaitForSeconds(0.1f);
        SingleClass<GameInit>.Instance.InFightType = 0;
        Init();
        Go();
    }

    protected T AddMode<T>() where T : FightBase
    {
        T mode = gameObject.AddComponent<T>();
        mode.Score = Score;
        GetComponent<FightCtrol>().The_fightCtrl = mode;
        return mode;
    }
}
