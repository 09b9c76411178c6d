/*
 * Chooses the level's controller once, in Start, from GameInit's NowGKid, and adds it to this
 * GameObject, where the controller's own Start reads fightCtrl back through GetComponent. An
 * unknown level is logged and leaves both fields null.
 */
using UnityEngine;

/// <summary>
/// On the GameObject "FightCtrl" of the fight scene: Start adds the controller of the level being
/// played (levels 8, 10, 12 and 14 host level 6). fightCtrl is that controller; The_fightCtrl
/// is the mode playing now inside it.
/// </summary>
public class FightCtrol : MonoBehaviour
{
    public FightBase fightCtrl;
    public FightBase The_fightCtrl;

    void Start()
    {
        switch (SingleClass<GameInit>.Instance.NowGKid)
        {
            case 1:
                // fightCtrl is set right after AddComponent, before the added controller's Start
                // runs, so that controller's check that it is the level's controller succeeds.
                fightCtrl = gameObject.AddComponent<FightCtrl_1>();
                break;
            case 2:
                fightCtrl = gameObject.AddComponent<BlockFightCtrl>();
                break;
            case 3:
                fightCtrl = gameObject.AddComponent<TwinRenDropFight>();
                break;
            case 4:
                fightCtrl = gameObject.AddComponent<TwinRenSwapFight>();
                break;
            case 5:
                fightCtrl = gameObject.AddComponent<FightCtrl_5>();
                break;
            case 6:
                fightCtrl = gameObject.AddComponent<PlainFight>();
                break;
            case 7:
                fightCtrl = gameObject.AddComponent<FightCtrl_7>();
                break;
            case 9:
                fightCtrl = gameObject.AddComponent<TypeChangeFight>();
                break;
            case 11:
                fightCtrl = gameObject.AddComponent<FightCtrl_11>();
                break;
            case 13:
                fightCtrl = gameObject.AddComponent<ModeChangeFight>();
                break;
            case 15:
                fightCtrl = gameObject.AddComponent<GunDropFight>();
                break;
            case 8:
            case 10:
            case 12:
            case 14:
                fightCtrl = gameObject.AddComponent<SingleModeFight>();
                break;
            default:
                Debug.LogError("No controller for level " + SingleClass<GameInit>.Instance.NowGKid);
                return;
        }
        // The level's controller is also the first current mode; hosting levels later point
        // The_fightCtrl at the inner mode they add.
        The_fightCtrl = fightCtrl;
    }
}
