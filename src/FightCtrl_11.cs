/*
 * Turns level 11 into a host. Go marks the set as hosted, adds a FightCtrl_5 to the same
 * GameObject as the current mode and starts it as level 5. That mode's points come back through
 * AddScore, and Over, clearing and revives are passed on to it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Level 11: hosts level 5 in its own set (GKType 1), as SingleModeFight hosts level 6.
/// </summary>
public class FightCtrl_11 : FightBase
{
    private FightCtrl_5 fight5;

    protected override void OnStart()
    {
        Init();
        Go();
    }

    public override void Go(int type = 0)
    {
        SingleClass<GameInit>.Instance.GKType = 1;
        fight5 = gameObject.AddComponent<FightCtrl_5>();
        GameObject.Find("FightCtrl").GetComponent<FightCtrol>().The_fightCtrl = fight5;
        // Type 0 has the level 5 mode build its own figure.
        fight5.Init(5, 0);
        if (SingleClass<GameInit>.Instance.InFightType == 1)
        {
            fight5.GoDeleaGo(1);
        }
        else
        {
            fight5.Go(1);
        }
    }

    public void AddScore(int theScore)
    {
        Score += theScore;
    }

    public override void Over()
    {
        base.Over();
        fight5.TheOver();
        ShakeCamare();
    }

    public override void OnClearGameScene()
    {
        fight5.OnClearGameScene();
    }

    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        if (!a_initData)
        {
            fight5.TheAgain(false);
            return;
        }
        // FightBase.Again has emptied the scene, level 5's figure and guns with it.
        Destroy(fight5);
        StartCoroutine(TheGo());
    }

    private IEnumerator TheGo()
    {
        // The wait lets the destroyed mode go before a new one is added; InFightType 0 then starts
        // it without the delayed start.
        yield return new WaitForSeconds(0.1f);
        SingleClass<GameInit>.Instance.InFightType = 0;
        Init();
        Go();
    }
}
