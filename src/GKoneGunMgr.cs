using UnityEngine;

/// <summary>
/// A gun of level 1, falling at the level's GunDownSpeed onto the figures. GKoneRenMgr decides a
/// catch or a death: GunState 1 once a figure has touched it, isJieHold once it is held.
/// </summary>
public class GKoneGunMgr : MonoBehaviour
{
    public int GunState;
    public bool isJieHold;
    private FightCtrl_1 fightCtrl;

    void Awake()
    {
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<FightCtrl_1>();
    }

    void Update()
    {
        if (GunState == 0 && !isJieHold && !fightCtrl.isOver && FightBase.GetGameState == FightBase.GameState.Fight)
        {
            transform.localPosition += Vector3.down * fightCtrl.GunDownSpeed * Time.deltaTime;
        }
    }

    public void DesTroyRigbody()
    {
        Destroy(GetComponent<Rigidbody2D>());
    }

    /// <summary>
    /// The caught gun goes under the figure that climbed onto it, and the catch scores.
    /// </summary>
    public void ChangeGunPos()
    {
        Transform ren = tag == "WhiteGun" ? fightCtrl.WhiteRen.transform : fightCtrl.BlackRen.transform;
        transform.parent = fightCtrl.ParentTransform;
        transform.localPosition = new Vector3(ren.localPosition.x, ren.localPosition.y - fightCtrl.RenH / 2f - fightCtrl.GunH / 2f, 0f);
        fightCtrl.AddScore();
    }
}
