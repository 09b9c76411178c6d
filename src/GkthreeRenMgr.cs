/*
 * Holds a soldier's link to its gun and the fight controller. ChangeGunPos lifts the soldier by
 * two gun heights, then asks the linked gun to reposition, so whichGun must be set first.
 */
using UnityEngine;
public class GkthreeRenMgr : MonoBehaviour {
	public GKthreeGunMgr whichGun { get; set; }
	public bool IsDead = false;
	public TwinRenDropFight fightCtrl;

	private Animator animator;
	// Use this for initialization
	void Start () {
		fightCtrl = GameObject.Find ("FightCtrl").GetComponent<TwinRenDropFight> ();
		animator = gameObject.GetComponent<Animator> ();
	}


    public void ChangeGunPos() {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 2 * fightCtrl.GunH);

        whichGun.ChangeGunPos();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
