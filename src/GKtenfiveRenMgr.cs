/*
 * Moves a soldier's parent object. GoMoveToGun starts a glide toward a target point. On arrival
 * the soldier flags the controller as touched, lets its own gun move by itself and switches to
 * following. While following, each frame places the parent at the Renpos child of a gun chosen
 * from the white gun's side and the soldier's tag.
 */
using UnityEngine;



public class GKtenfiveRenMgr : MonoBehaviour {

    public bool isMoveToGun;
    Vector3 ToPos;
	// Use this for initialization
	void Start () {
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<GunDropFight>();
	}
	
    public GunDropFight fightCtrl;
    public bool isFllow;
	void Update () {

        // The white soldier rides the black gun when the white gun is on the Left and the white
        // gun when it is on the Right; the black soldier takes the other gun.
        if (isFllow) {
            if (fightCtrl.WhiteGun.GetComponent<GKtenfiveGunMgr>().GunPostionType == PostionType.Left)
            {
                if (gameObject.tag == "WhiteRen")
                {
                    gameObject.transform.parent.localPosition = fightCtrl.BlackGun.transform.Find("Renpos").position;
                }
                else if (gameObject.tag == "BlackRen") {
                    gameObject.transform.parent.localPosition = fightCtrl.WhiteGun.transform.Find("Renpos").position;
                }
            }
            else if (fightCtrl.WhiteGun.GetComponent<GKtenfiveGunMgr>().GunPostionType == PostionType.Right) {
                if (gameObject.tag == "WhiteRen")
                {
                    gameObject.transform.parent.localPosition = fightCtrl.WhiteGun.transform.Find("Renpos").position;
                }
                else if (gameObject.tag == "BlackRen")
                {
                    gameObject.transform.parent.localPosition = fightCtrl.BlackGun.transform.Find("Renpos").position;
                }
            }
        }

        if (isMoveToGun) {
            MoveToGun();
        }
	}


    private void OnCollisionEnter2D(Collision2D collision)
    {

    }

    public void GoMoveToGun(Vector3 toPos) {
        ToPos = toPos;
        isMoveToGun = true;
    }


    private void MoveToGun() {
        // Speed is 20 units per second, about 0.33 units per frame at 60 fps; MoveTowards stops at
        // the target without overshooting, so the check below is eventually met.
        gameObject.transform.parent.position = Vector3.MoveTowards(gameObject.transform.parent.position, ToPos,Time.deltaTime*20);
        if (Mathf.Abs(ToPos.x - gameObject.transform.parent.position.x) < 0.001f  && Mathf.Abs(ToPos.y - gameObject.transform.parent.position.y) < 0.001 ) {
            isMoveToGun = false;
            fightCtrl.isTouch = true;
            // The gun is picked by object name here, not by tag.
            if (gameObject.name == "RenBlack")
            {
                fightCtrl.BlackGun.GetComponent<GKtenfiveGunMgr>().isMoveSelf = true;
            }
            else if (gameObject.name == "RenWhite") {
                fightCtrl.WhiteGun.GetComponent<GKtenfiveGunMgr>().isMoveSelf = true;
            }
            isFllow = true;
        }

        
    }

    public void StopedAnim() {
        fightCtrl.AfterFightAnimation();
    }
}
