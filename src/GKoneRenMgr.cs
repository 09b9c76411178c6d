/*
 * Drives one soldier in the stacking game. Start wires up the animator, the fight controller and a
 * state machine, and Update ticks that machine each frame. When the soldier touches a gun still in
 * state 0, the gun is marked as held and set to state 1. A gun matching the soldier's colour tag
 * is caught: it loses its rigidbody, the soldier climbs and enters the fight state. A gun of the
 * other colour kills the soldier and ends the game through the fight controller.
 */
using UnityEngine;


public class GKoneRenMgr : RenMgrBase {

    public FightCtrl_1 fightCtrl;
    /// <summary>
    /// Last object this soldier collided with; it is null until the first collision, so MoveUpRen
    /// must not run before one.
    /// </summary>
    GameObject coll_gun;
	
	void Start () {
        Animator = gameObject.GetComponent<Animator>();
		fightCtrl = GameObject.Find("FightCtrl").GetComponent<FightCtrl_1>();
        fsmMgr = new FSMMgr(this);
        ToNomal();
    }

    /// <summary>
    /// Flips between 0 and 1 on each caught white gun; both values play the same effect, and black
    /// guns leave it unchanged.
    /// </summary>
    private int music_ha_type = 0;

    void Update () {
        if (fsmMgr != null)
        {
            fsmMgr.OnUpdate();
        }
	}


    public void MoveUpRen()
    {
        Vector3 pos = gameObject.transform.localPosition;

        // Raises the soldier by two gun heights (GunH 0.5 lifts it 1 unit), then lets the caught
        // gun reposition itself.
        gameObject.transform.localPosition = new Vector3(pos.x, pos.y + 2 * fightCtrl.GunH, pos.z);
        coll_gun.GetComponent<GKoneGunMgr>().ChangeGunPos();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        coll_gun = collision.gameObject;

        coll_gun.GetComponent<GKoneGunMgr>().isJieHold = true;
        // Only a gun in state 0 is handled, and it moves to state 1 at once, so repeated contacts
        // with the same gun have no further effect.
        if (coll_gun.GetComponent<GKoneGunMgr>().GunState == 0)
        {
            coll_gun.GetComponent<GKoneGunMgr>().GunState = 1;
            switch (coll_gun.tag)
            {
                case "WhiteGun": {

                        if (gameObject.tag == "WhiteRen")
                        {
                            coll_gun.GetComponent<GKoneGunMgr>().DesTroyRigbody();
                            if (music_ha_type == 0)
                            {
                                SingleClass<MusicMgr>.Instance.PlayEffHa();
                                music_ha_type = 1;
                            }
                            else if (music_ha_type == 1) {
                                SingleClass<MusicMgr>.Instance.PlayEffHa();
                                music_ha_type = 0;
                            }
                            MoveUpRen();
                            ToFight();
                        }
                        else if (gameObject.tag == "BlackRen") {
                            ToDead();
                            SingleClass<MusicMgr>.Instance.PlayMusci(coll_gun, "hit");
                            // A soldier catching the other colour's gun ends the game.
                            fightCtrl.Over();
                        }
                        break;
                    }
                case "BlackGun": {
                        if (gameObject.tag == "WhiteRen")
                        {
                            ToDead();
                            SingleClass<MusicMgr>.Instance.PlayMusci(coll_gun, "hit");
                            fightCtrl.Over();
                        }
                        else if (gameObject.tag == "BlackRen") {
                            coll_gun.GetComponent<GKoneGunMgr>().DesTroyRigbody();
                            MoveUpRen();
                            ToFight();
                        }
                        break;
                    }
            }
        }
    }


}
