using UnityEngine;

/// <summary>
/// A gun of level 15. The black gun of the pair lands as level 4's do; the white one's landing is
/// told by GKtenfiveWhiteGunBody, which has the next pair made.
/// </summary>
public class GKtenfiveGunMgr : GunPairMgr
{
    private GunDropFight fightCtrl;

    void Awake()
    {
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<GunDropFight>();
    }

    protected override FightBase Fight { get { return fightCtrl; } }
    protected override GunPairMgr Other { get { return (IsWhite ? fightCtrl.BlackGun : fightCtrl.WhiteGun).GetComponent<GKtenfiveGunMgr>(); } }
    protected override bool IsWhite { get { return gameObject == fightCtrl.WhiteGun; } }
    protected override float GunH { get { return fightCtrl.GunH; } }
    protected override float UpDownSpeed { get { return fightCtrl.GunUpDownSpeed; } }
    protected override float ToGunX(PostionType from) { return from == PostionType.Left ? fightCtrl.LeftToGunX : fightCtrl.RightToGunX; }
    protected override void PlayAnimation() { fightCtrl.PlayAnimation(); }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!IsWhite)
        {
            Land(collision);
        }
    }
}
