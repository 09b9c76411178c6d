using UnityEngine;

/// <summary>
/// A block of level 4. PingPoType -1 marks a white block whose own up and down move a tap has
/// stopped. A falling block lands on the first block of the stack it meets; the white one then
/// has the next pair made.
/// </summary>
public class GKfourGunMgr : GunPairMgr
{
    public int PingPoType;
    private TwinRenSwapFight fightCtrl;

    void Awake()
    {
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<TwinRenSwapFight>();
    }

    protected override FightBase Fight { get { return fightCtrl; } }
    protected override GunPairMgr Other { get { return (IsWhite ? fightCtrl.BlackGun : fightCtrl.WhiteGun).GetComponent<GKfourGunMgr>(); } }
    protected override bool IsWhite { get { return gameObject == fightCtrl.WhiteGun; } }
    protected override float GunH { get { return fightCtrl.GunH; } }
    protected override float UpDownSpeed { get { return fightCtrl.GunUpDownSpeed; } }
    protected override float ToGunX(PostionType from) { return from == PostionType.Left ? fightCtrl.LeftToGunX : fightCtrl.RightToGunX; }
    protected override void PlayAnimation() { fightCtrl.PlayAnimation(); }

    protected override void Update()
    {
        if (PingPoType == -1) isMoveSelf = false;
        base.Update();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (Land(collision) && IsWhite)
        {
            fightCtrl.CreateGun();
        }
    }
}
