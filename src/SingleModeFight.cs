/*
 * Runs a round with a single PlainFight sub-controller added to this GameObject. Go registers it
 * with FightCtrl and starts it according to InFightType; Over, OnClearGameScene and Again forward
 * to it, and a full Again rebuilds it after 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单一玩法的关卡控制类
/// </summary>
public class SingleModeFight : FightBase
{
    private PlainFight plainFight;

    protected override void OnStart()
    {
        Init();
        Go();
    }
    public override void Init(int TheGkId = 0, int Type = 0)
    {
        base.Init(TheGkId);
        isOver = false;
    }

    public override void Go(int type = 0)
    {
        SingleClass<GameInit>.Instance.GKType = 1;
        // Each call adds a new PlainFight component, carrying over the current Score.
        plainFight = this.gameObject.AddComponent<PlainFight>();
        plainFight.Score = Score;
        GameObject.Find("FightCtrl").GetComponent<FightCtrol>().The_fightCtrl = plainFight;
        plainFight.Init(6, 0);
        // InFightType 1 uses GoDeleaGo(1), and 0 uses Go(1) followed by GoChange.
        if (SingleClass<GameInit>.Instance.InFightType == 1)
        {
            plainFight.GoDeleaGo(1);
        }
        else if (SingleClass<GameInit>.Instance.InFightType == 0)
        {
            plainFight.Go(1);
            plainFight.GoChange();
        }
    }

    public void AddScore(int theScore)
    {
        // Only adds to the local total; unlike ModeChangeFight, no mode switch is tracked.
        Score += theScore;
    }

    public override void Over()
    {
        base.Over();
        if (plainFight != null)
        {
            plainFight.TheOver();
        }
        ShakeCamare();
    }

    public override void OnClearGameScene()
    {
        plainFight.OnClearGameScene();
    }

    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        // A full reset destroys the PlainFight and, after 0.1 s, restarts with InFightType 0; a
        // soft reset only forwards to the existing one.
        if (a_initData)
        {
            if (plainFight != null)
            {
                plainFight.TheAgain(a_initData);
                Destroy(plainFight);
                plainFight = null;
            }
            StartCoroutine(TheGo());
        }
        else
        {
            plainFight.TheAgain(a_initData);
        }
    }

    private IEnumerator TheGo()
    {
        yield return new WaitForSeconds(0.1f);
        SingleClass<GameInit>.Instance.InFightType = 0;
        Init();
        Go();
    }
}
