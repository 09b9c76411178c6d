using UnityEngine;

/// <summary>
/// A figure of level 4: moves onto its block, then follows it, as GKtenfiveRenMgr does in level 15.
/// </summary>
public class GKfourRenMgr : MonoBehaviour
{
    public bool isMoveToGun;
    public bool isFllow;
    public TwinRenSwapFight fightCtrl;
    Vector3 ToPos;

    void Start()
    {
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<TwinRenSwapFight>();
    }

    void Update()
    {
        if (isFllow)
        {
            // White stands on the right-hand block and black on the left one, whatever their colour.
            bool whiteRight = fightCtrl.WhiteGun.GetComponent<GKfourGunMgr>().GunPostionType == PostionType.Right;
            GameObject gun = (gameObject.tag == "WhiteRen") == whiteRight ? fightCtrl.WhiteGun : fightCtrl.BlackGun;
            gameObject.transform.parent.localPosition = gun.transform.Find("Renpos").position;
        }
        if (isMoveToGun)
        {
            gameObject.transform.parent.position = Vector3.MoveTowards(gameObject.transform.parent.position, ToPos, Time.deltaTime * 20);
            if (Vector3.Distance(ToPos, gameObject.transform.parent.position) < 0.001f)
            {
                isMoveToGun = false;
                fightCtrl.isTouch = true;
                if (gameObject.name == "RenWhite")
                {
                    fightCtrl.WhiteGun.GetComponent<GKfourGunMgr>().isMoveSelf = true;
                    fightCtrl.WhiteGun.GetComponent<GKfourGunMgr>().PingPoType = 1;
                }
                isFllow = true;
            }
        }
    }

    public void GoMoveToGun(Vector3 toPos)
    {
        ToPos = toPos;
        isMoveToGun = true;
    }

    /// <summary>
    /// Called when the fight animation finishes.
    /// </summary>
    public void StopedAnim()
    {
        fightCtrl.AfterFightAnimation();
    }
}
