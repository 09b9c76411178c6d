using UnityEngine;

/// <summary>
/// A gun of level 3. It comes in along its row at the level's GunSpeed; at the figures, the figure
/// whose size reaches that row (the big one the top row) catches it if it has the gun's colour and
/// climbs, the gun then joining the stack; a figure of the other colour dies and the round is over.
/// GunState is 0 while coming in and 1 in the stack.
/// </summary>
public class GKthreeGunMgr : MonoBehaviour
{
    public int GunState;
    private TwinRenDropFight fightCtrl;

    void Awake()
    {
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<TwinRenDropFight>();
    }

    void Update()
    {
        if (GunState != 0 || fightCtrl.isOver || FightBase.GetGameState != FightBase.GameState.Fight)
        {
            return;
        }
        Vector3 p = transform.localPosition;
        float reach = fightCtrl.GunW / 2f;
        transform.localPosition = Vector3.MoveTowards(p, new Vector3(p.x < 0 ? -reach : reach, p.y, p.z), fightCtrl.GunSpeed * Time.deltaTime);
        if (Mathf.Abs(transform.localPosition.x) <= reach + 0.0001f)
        {
            Meet();
        }
    }

    private void Meet()
    {
        bool isWhite = gameObject.name == "GunWhite";
        GK3RenType row = Mathf.Abs(transform.localPosition.y - fightCtrl.TopPosY) < Mathf.Abs(transform.localPosition.y - fightCtrl.BottomPosY) ? GK3RenType.Top : GK3RenType.Bottom;
        GameObject ren = fightCtrl.WhiteRenType == row ? fightCtrl.WhiteRen : fightCtrl.BlackRen;
        GkthreeRenMgr renMgr = ren.GetComponent<GkthreeRenMgr>();
        if ((ren == fightCtrl.WhiteRen) == isWhite)
        {
            renMgr.whichGun = this;
            renMgr.ChangeGunPos();
        }
        else
        {
            GunState = 1;
            renMgr.IsDead = true;
            fightCtrl.Over();
        }
    }

    /// <summary>
    /// The caught gun joins the stack under the figures, without its body as the stack's own guns,
    /// and tells the level it is in place.
    /// </summary>
    public void ChangeGunPos()
    {
        GunState = 1;
        Destroy(GetComponent<Rigidbody2D>());
        transform.parent = fightCtrl.ParentTransform;
        transform.localPosition = new Vector3(0f, transform.localPosition.y, 0f);
        if (gameObject.name == "GunWhite")
        {
            fightCtrl.isWhiteGunChangedPos = true;
        }
        else
        {
            fightCtrl.isBlackGunChangedPos = true;
        }
    }
}
