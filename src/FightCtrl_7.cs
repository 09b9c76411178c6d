/*
 * Supplies the two modes for ModeAlternateFight. Each Go…Mode adds its mode component on first use
 * or reuses it with the shared Score. It builds that mode's figures at the height of the outgoing
 * mode's figures, retires the other mode, and gives it a spawn budget ending at NextChangeScore.
 */
using UnityEngine;

/// <summary>
/// Level 7: alternates level 2 (BlockFightCtrl, first) and level 1 (FightCtrl_1). The figures of
/// both are placed by their centre, so the figure carried over keeps its height.
/// </summary>
public class FightCtrl_7 : ModeAlternateFight
{
    private BlockFightCtrl blockFight;
    private FightCtrl_1 fight1;

    /// <summary>
    /// Returns 3 while NowType is -1 (the block mode) and 1 otherwise.
    /// </summary>
    protected override int PointStep(int nowType) { return nowType == -1 ? 3 : 1; }

    protected override void GoFirstMode()
    {
        SingleClass<GameInit>.Instance.GKtwoKuaiNumPerCen = 3;
        bool isNew = blockFight == null;
        if (isNew)
        {
            blockFight = AddMode<BlockFightCtrl>();
            // Init type 0 makes the block mode create its own figures on the first start; with
            // level 1 already present, the figures come from CreateRen below.
            blockFight.Init(2, fight1 == null ? 0 : 1);
        }
        else
        {
            blockFight.Score = Score;
            GetComponent<FightCtrol>().The_fightCtrl = blockFight;
        }
        if (fight1 != null)
        {
            blockFight.CreateRen(fight1.WhiteRen.transform.localPosition.y);
            fight1.DestroyRen();
            fight1.isCurrModol = false;
        }
        blockFight.isCurrModol = true;
        blockFight.willCreateTimes_jishu = 0;
        // Budget up to the switch: at score 7 with the change at 10, three spawns, counted from 0.
        blockFight.WillcreateTimes = NextChangeScore - Score;
        // A reused mode goes on with Go(2), keeping its paced interval; a new one starts fresh
        // with type 1, delayed when InFightType is 1.
        if (!isNew) blockFight.Go(2);
        else if (SingleClass<GameInit>.Instance.InFightType == 1) blockFight.GoDeleaGo(1);
        else blockFight.Go(1);
    }

    protected override void GoSecondMode()
    {
        bool isNew = fight1 == null;
        if (isNew)
        {
            fight1 = AddMode<FightCtrl_1>();
            fight1.Init(1, 1);
        }
        else
        {
            fight1.Score = Score;
            GetComponent<FightCtrol>().The_fightCtrl = fight1;
        }
        fight1.CreateRen(blockFight.WhiteRen.transform.localPosition.y);
        blockFight.DestroyRen();
        blockFight.isCurrModol = false;
        fight1.isCurrModol = true;
        fight1.willCreateTimes_jishu = 0;
        fight1.WillcreateTimes = NextChangeScore - Score;
        fight1.Go(isNew ? 1 : 2);
    }

    protected override void OverModes()
    {
        if (blockFight != null) blockFight.TheOver();
        if (fight1 != null) fight1.TheOver();
    }

    public override void OnClearGameScene()
    {
        if (blockFight != null) blockFight.OnClearGameScene();
        if (fight1 != null) fight1.OnClearGameScene();
    }

    protected override void AgainModes(bool a_initData)
    {
        if (!a_initData)
        {
            if (NowType == -1) blockFight.TheAgain(false);
            else fight1.TheAgain(false);
            return;
        }
        // A replay drops both modes, so the next GoFirstMode builds fresh ones.
        if (blockFight != null)
        {
            blockFight.TheAgain(true);
            Destroy(blockFight);
            blockFight = null;
        }
        if (fight1 != null)
        {
            fight1.TheAgain(true);
            Destroy(fight1);
            fight1 = null;
        }
    }
}
