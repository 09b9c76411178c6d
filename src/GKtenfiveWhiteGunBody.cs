/*
 * Lands a falling gun on the stack. The collider sits on a child of the gun, and the gun must
 * still be in state 0. It lands on touching an object named Body whose parent gun is in state 1,
 * or a BlackGun-tagged object in state 1. The gun is then reparented and loses its physics, and it
 * and its GunBlack child are set to state 1.
 */
using UnityEngine;

public class GKtenfiveWhiteGunBody : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Transform gunNow = gameObject.transform.parent;
        GameObject objectColl = collision.gameObject;
        // Without a parent there is no gun to update.
        if (gunNow == null)
        {
            return;
        }
        else
        {
            if (gunNow.GetComponent<GKtenfiveGunMgr>().GunState == 0)
            {
                if (objectColl.name == "Body")
                {
                    if (objectColl.transform.parent.GetComponent<GKtenfiveGunMgr>().GunState == 1)
                    {
                        // The landed gun joins the stack before the next pair may lower it.
                        gunNow.parent = GameObject.Find("FightCtrl").GetComponent<GunDropFight>().ParentTransform;
                        Rigidbody2D rigNow = gunNow.GetComponent<Rigidbody2D>();

                        // The next gun is created only when a rigidbody was actually removed, so
                        // each spawn is tied to one landing.
                        if (rigNow != null)
                        {
                            Destroy(rigNow);
                            GameObject.Find("FightCtrl").GetComponent<GunDropFight>().CreateGun();
                        }
                        // State 1 together with isMoveDown false keeps this gun from being handled
                        // as a falling gun again.
                        gunNow.GetComponent<GKtenfiveGunMgr>().GunState = 1;
                        gunNow.GetComponent<GKtenfiveGunMgr>().isMoveDown = false;
                        gunNow.Find("GunBlack").GetComponent<GKtenfiveGunMgr>().GunState = 1;



                    }

                }
                else if (objectColl.tag == "BlackGun")
                {
                    // Here the gun manager is read from the collided object itself, not from its
                    // parent.
                    if (objectColl.transform.GetComponent<GKtenfiveGunMgr>().GunState == 1)
                    {
                        // The landed gun joins the stack before the next pair may lower it.
                        gunNow.parent = GameObject.Find("FightCtrl").GetComponent<GunDropFight>().ParentTransform;
                        Rigidbody2D rigNow = gunNow.GetComponent<Rigidbody2D>();

                        if (rigNow != null)
                        {
                            Destroy(rigNow);
                            GameObject.Find("FightCtrl").GetComponent<GunDropFight>().CreateGun();
                        }
                        gunNow.GetComponent<GKtenfiveGunMgr>().GunState = 1;
                        gunNow.GetComponent<GKtenfiveGunMgr>().isMoveDown = false;
                        gunNow.Find("GunBlack").GetComponent<GKtenfiveGunMgr>().GunState = 1;
                    }
                }
            }

        }
    }
}
