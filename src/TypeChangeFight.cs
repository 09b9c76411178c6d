/*
 * Alternates two fight modes on one object. GoFirstMode and GoSecondMode each build their mode
 * component the first time. Later they instead hand it the running score and make it the
 * FightCtrol's current fight. Each then moves the figure over from the other mode and destroys it
 * there, and sets how many creations remain before NextChangeScore. AgainModes either restarts
 * only the current mode or resets both, destroying the components so that the next switch builds
 * them afresh.
 */
using UnityEngine;

/// <summary>
/// Level 9: alternates level 1 (FightCtrl_1, first) and level 3 (TwinRenDropFight).
/// </summary>
public class TypeChangeFight : ModeAlternateFight
{
    private FightCtrl_1 fight1;
    private TwinRenDropFight twinRenFight;
    private float GKoneRenH;

    /// <summary>
    /// Type -1, the first mode, gives 1; any other type gives 2.
    /// </summary>
    protected override int PointStep(int nowType) { return nowType == -1 ? 1 : 2; }

    protected override void GoFirstMode()
    {
        bool isNew = fight1 == null;
        if (isNew)
        {
            fight1 = AddMode<FightCtrl_1>();
            fight1.Init(1, twinRenFight == null ? 0 : 1);
            // Measured only when the first mode is built while no second mode exists. Half of it
            // is added when going to the first mode and taken off when going to the second, so the
            // figure's height shifts by the same amount each way.
            if (twinRenFight == null) GKoneRenH = fight1.RenH;
        }
        else
        {
            fight1.Score = Score;
            GetComponent<FightCtrol>().The_fightCtrl = fight1;
        }
        if (twinRenFight != null)
        {
            fight1.CreateRen(twinRenFight.WhiteRen.transform.localPosition.y + GKoneRenH * 0.5f);
            twinRenFight.DestroyRen();
            twinRenFight.isCurrModol = false;
        }
        fight1.isCurrModol = true;
        fight1.willCreateTimes_jishu = 0;
        fight1.WillcreateTimes = NextChangeScore - Score;
        if (!isNew) fight1.Go(2);
        else if (SingleClass<GameInit>.Instance.InFightType == 1) fight1.GoDeleaGo(1);
        else fight1.Go(1);
    }

    protected override void GoSecondMode()
    {
        bool isNew = twinRenFight == null;
        if (isNew)
        {
            twinRenFight = AddMode<TwinRenDropFight>();
            twinRenFight.Init(3, 1);
        }
        else
        {
            twinRenFight.Score = Score;
            GetComponent<FightCtrol>().The_fightCtrl = twinRenFight;
        }
        twinRenFight.CreateOneRen(fight1.WhiteRen.transform.localPosition.y - GKoneRenH * 0.5f);
        fight1.DestroyRen();
        fight1.isCurrModol = false;
        twinRenFight.isCurrModol = true;
        twinRenFight.willCreateTimes_jishu = 0;
        // Halved with integer division, in line with the step of 2 for this mode: 7 left to the
        // change score gives 3.
        twinRenFight.WillcreateTimes = (NextChangeScore - Score) / 2;
        twinRenFight.Go(isNew ? 1 : 2);
    }

    protected override void OverModes()
    {
        if (fight1 != null) fight1.TheOver();
        if (twinRenFight != null) twinRenFight.TheOver();
    }

    public override void OnClearGameScene()
    {
        if (fight1 != null) fight1.OnClearGameScene();
        if (twinRenFight != null) twinRenFight.OnClearGameScene();
    }

    protected override void AgainModes(bool a_initData)
    {
        if (!a_initData)
        {
            if (NowType == -1) fight1.TheAgain(false);
            else twinRenFight.TheAgain(false);
            return;
        }
        if (fight1 != null)
        {
            fight1.TheAgain(true);
            Destroy(fight1);
            fight1 = null;
        }
        if (twinRenFight != null)
        {
            twinRenFight.TheAgain(true);
            Destroy(twinRenFight);
            twinRenFight = null;
        }
    }
}
