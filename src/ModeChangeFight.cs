/*
 * Alternates a round between two sub-controllers added to this GameObject: BlockFightCtrl while
 * NowType is -1 and TwinRenDropFight while it is 1. Go picks a point target, NextChangeScore,
 * registers the active controller as FightCtrl's The_fightCtrl, and moves the figure from the old
 * mode into the new one at a y offset of half GKtwoRenH. AddScore raises isWillChangeNowType when
 * the target is reached. GoChange sets isCanChangeNowType, which OnUpdate turns into
 * ChangeNowType: the sign of NowType flips and Go runs again. Both sub-controllers are reused
 * across switches and are discarded only by a full Again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 交替切换两种玩法的关卡控制类
/// </summary>
public class ModeChangeFight : FightBase
{
    /// <summary>
    /// Created on first use in Go and kept for later switches; set to null only by Again with
    /// a_initData.
    /// </summary>
    private BlockFightCtrl blockFight;
    private TwinRenDropFight twinRenFight;

    //当前类型
    private int NowType = -1;
    /// <summary>
    /// 可以切换类型标签
    /// </summary>
    public bool isCanChangeNowType;
    /// <summary>
    /// 将要切换玩法
    /// </summary>
    public bool isWillChangeNowType;
    /// <summary>
    /// Point total at which the current mode asks to switch. AddScore tests with ==, so an
    /// increment that jumps past it sets no flag.
    /// </summary>
    public int NextChangeScore;
    /// <summary>
    /// Figure height, captured only when the block controller is first created with no twin
    /// controller present, then used to offset figures between modes.
    /// </summary>
    private float GKtwoRenH;

    protected override void OnStart()
    {
        Init();
        // Init leaves NowType at -1, so the first Go starts in block mode.
        Go();
    }

    protected override void OnUpdate()
    {
        if (isCanChangeNowType)
        {
            ChangeNowType();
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
    /// 切换玩法
    /// </summary>
    public void ChangeNowType()
    {
        isCanChangeNowType = false;
        isWillChangeNowType = false;
        // Toggles -1 and 1; any other value would fall through both branches of Go.
        NowType = -NowType;
        Go();
    }

    public override void Go(int type = 0)
    {

        if (NowType == -1)
        {
            // The int overload excludes the max. The gap is rounded down to a multiple of 3 in
            // block mode and of 2 in twin mode, so (NextChangeScore - Score)/2 is whole. Example:
            // gap 11 and Score 4 give 9 + 4 = 13; a gap under 3 makes the target equal to the
            // current Score.
            int gap = UnityEngine.Random.Range(SingleClass<GameInit>.Instance.GKsevenChangeGameTypeScorMin, SingleClass<GameInit>.Instance.GKsevenChangeGameTypeScorMax);
            NextChangeScore = (gap - gap % 3) + Score;
        }
        else if (NowType == 1)
        {
            int gap = UnityEngine.Random.Range(SingleClass<GameInit>.Instance.GKsevenChangeGameTypeScorMin, SingleClass<GameInit>.Instance.GKsevenChangeGameTypeScorMax);
            NextChangeScore = (gap - gap % 2) + Score;
        }

        if (NowType == -1)
        {
            if (blockFight == null)
            {
                // These GameInit globals are set only when the block controller is first created.
                SingleClass<GameInit>.Instance.GKtwoKuaiNumPerCen = 3;
                SingleClass<GameInit>.Instance.GKType = 1;
                blockFight = this.gameObject.AddComponent<BlockFightCtrl>();
                blockFight.Score = Score;
                GameObject.Find("FightCtrl").GetComponent<FightCtrol>().The_fightCtrl = blockFight;

                if (twinRenFight == null)
                {
                    blockFight.Init(2, 0);
                    GKtwoRenH = blockFight.RenH;
                }
                else
                {
                    // Type 1 marks arrival from twin mode: the block figure is created half a
                    // height above the twin white figure, then the twin figures are removed.
                    blockFight.Init(2, 1);
                    blockFight.CreateRen(twinRenFight.WhiteRen.transform.localPosition.y + GKtwoRenH * 0.5f);
                    twinRenFight.DestroyRen();
                    twinRenFight.isCurrModol = false;
                }
                blockFight.isCurrModol = true;
                blockFight.willCreateTimes_jishu = 0;
                // The block controller's run length is the full remaining point count; the twin
                // controller gets half of it.
                blockFight.WillcreateTimes = (NextChangeScore - Score);

                // InFightType 0 starts with Go(1) and 1 with GoDeleaGo(1); any other value starts
                // nothing.
                if (SingleClass<GameInit>.Instance.InFightType == 0)
                {
                    blockFight.Go(1);
                }
                else if (SingleClass<GameInit>.Instance.InFightType == 1)
                {
                    blockFight.GoDeleaGo(1);
                }
            }
            else
            {
                blockFight.Score = Score;
                GameObject.Find("FightCtrl").GetComponent<FightCtrol>().The_fightCtrl = blockFight;
                if (twinRenFight != null)
                {
                    blockFight.CreateRen(twinRenFight.WhiteRen.transform.localPosition.y + GKtwoRenH * 0.5f);
                    twinRenFight.DestroyRen();
                    twinRenFight.isCurrModol = false;
                }
                blockFight.isCurrModol = true;
                blockFight.willCreateTimes_jishu = 0;
                blockFight.WillcreateTimes = (NextChangeScore - Score);
                // A reused block controller always resumes with Go(2).
                blockFight.Go(2);
            }
        }
        else if (NowType == 1)
        {
            if (twinRenFight == null)
            {
                SingleClass<GameInit>.Instance.GKType = 1;
                twinRenFight = this.gameObject.AddComponent<TwinRenDropFight>();
                twinRenFight.Score = Score;
                GameObject.Find("FightCtrl").GetComponent<FightCtrol>().The_fightCtrl = twinRenFight;

                if (blockFight == null)
                {
                    twinRenFight.Init(3, 0);
                }
                else
                {
                    twinRenFight.Init(3, 1);
                    // Mirror of the block hand-over: the new figure is placed half a height below
                    // the block white figure.
                    twinRenFight.CreateOneRen(blockFight.WhiteRen.transform.localPosition.y - GKtwoRenH * 0.5f);
                    blockFight.DestroyRen();
                    blockFight.isCurrModol = false;
                }
                twinRenFight.isCurrModol = true;
                twinRenFight.willCreateTimes_jishu = 0;
                twinRenFight.WillcreateTimes = (NextChangeScore - Score) / 2;
                twinRenFight.Go(1);
            }
            else
            {
                twinRenFight.Score = Score;
                GameObject.Find("FightCtrl").GetComponent<FightCtrol>().The_fightCtrl = twinRenFight;
                if (blockFight != null)
                {
                    twinRenFight.CreateOneRen(blockFight.WhiteRen.transform.localPosition.y - GKtwoRenH * 0.5f);
                    blockFight.DestroyRen();
                    blockFight.isCurrModol = false;
                }
                twinRenFight.isCurrModol = true;
                twinRenFight.willCreateTimes_jishu = 0;
                twinRenFight.WillcreateTimes = (NextChangeScore - Score) / 2;
                twinRenFight.Go(2);
            }
        }
    }
    /// <summary>
    /// 加分数
    /// </summary>
    /// <param name="theScore"></param>
    public void AddScore(int theScore)
    {
        // Both modes use the same equality test against NextChangeScore.
        Score += theScore;
        if (NowType == 1)
        {
            if (Score == NextChangeScore)
            {
                isWillChangeNowType = true;
            }
        }
        else if (NowType == -1)
        {
            if (Score == NextChangeScore)
            {
                isWillChangeNowType = true;
            }
        }
    }

    public void GoChange()
    {
        // Only marks the switch; it happens on the next OnUpdate.
        isCanChangeNowType = true;
    }

    public override void Over()
    {
        base.Over();
        if (blockFight != null)
        {
            // Ends whichever sub-controllers exist, then shakes the camera.
            blockFight.TheOver();
        }
        if (twinRenFight != null)
        {
            twinRenFight.TheOver();
        }
        ShakeCamare();
    }

    public override void OnClearGameScene()
    {
        // Forwards the scene clear to every existing sub-controller.
        if (blockFight != null)
        {
            blockFight.OnClearGameScene();
        }
        if (twinRenFight != null)
        {
            twinRenFight.OnClearGameScene();
        }
    }

    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        if (a_initData)
        {
            // A full reset gives each controller its TheAgain call, then destroys it, so the next
            // Go creates fresh ones.
            if (blockFight != null)
            {
                blockFight.TheAgain(a_initData);
                Destroy(blockFight);
                blockFight = null;
            }
            if (twinRenFight != null)
            {
                twinRenFight.TheAgain(a_initData);
                Destroy(twinRenFight);
                twinRenFight = null;
            }
            StartCoroutine(TheGo());
        }
        else
        {
            // A soft reset restarts only the controller that matches NowType, which is expected to
            // exist.
            if (NowType == -1)
            {
                blockFight.TheAgain(a_initData);
            }
            else if (NowType == 1)
            {
                twinRenFight.TheAgain(a_initData);
            }
        }
    }
    private IEnumerator TheGo()
    {
        // After 0.1 s, InFightType is reset to 0 and Init sets NowType back to -1, so the restart
        // runs the block Go(1) path.
        yield return new WaitForSeconds(0.1f);
        SingleClass<GameInit>.Instance.InFightType = 0;
        Init();
        Go();
    }
}
