/*
 * Controls a falling big ball. Start pushes it down with a force based on the controller's speed.
 * It also sets a per-step scale increment so the ball grows by 0.5 by the time it reaches the
 * white soldier's BallPos height. FixedUpdate applies that growth until the scale reaches 1.
 * Hitting a small ball of the same colour in state 1 scores, then makes the ball grow, fade and be
 * destroyed. Any other small ball ends the game and lets the ball drop under gravity.
 */
using UnityEngine;

public class GksixBallMgr : MonoBehaviour {

    private PlainFight fightCtrl;
    private int BallDowSpeed;
    public BallColorType BallColor { get;  set; }
    public bool IsScale = false;
    private float PerScale;
    public bool isCheck = false;
    private bool isChangeColor = false;

    public bool Iscontinue = false;
	
	// Use this for initialization
	void Start () {
        fightCtrl= GameObject.Find("FightCtrl").GetComponent<PlainFight>();
        BallDowSpeed = fightCtrl.BallDownSpeed;
        // Replaces the field's initial 0.0004 with a value scaled by speed, which ScaleBall treats
        // as the distance covered per step; for example, speed 10 gives 0.004.
        ForceToSpeed = 0.0004f * BallDowSpeed;
        Rigidbody2D rigbodyNow = gameObject.GetComponent<Rigidbody2D>();
        if (rigbodyNow != null) {
            rigbodyNow.AddForce(Vector3.down * BallDowSpeed);
            ScaleBall();
        }
    }
	
	// Update is called once per frame
	void Update () {
        

        if (Iscontinue) {
            Rigidbody2D rigbodyNow = gameObject.GetComponent<Rigidbody2D>();
            if (rigbodyNow != null)
            {
                // Iscontinue is a one-shot request. It locks horizontal movement, pushes again and
                // recomputes the growth rate, then clears itself.
                rigbodyNow.constraints = RigidbodyConstraints2D.FreezePositionX;
                rigbodyNow.AddForce(Vector3.down * BallDowSpeed);
                ScaleBall();
            }
            Iscontinue = false;
        }
    }

    private void FixedUpdate()
    {
        if (IsScale == true)
        {

            if (gameObject.transform.localScale != new Vector3(1, 1, 1))
            {
                // Clamping to 1 makes the scale land exactly on 1, which ends growth and lets the
                // else branch run; z is held at 1.
                gameObject.transform.localScale = new Vector3(Mathf.Clamp((gameObject.transform.localScale.x + PerScale), 0, 1), Mathf.Clamp((gameObject.transform.localScale.y + PerScale), 0, 1), 1);
                if (isChangeColor == true)
                {
                    gameObject.GetComponent<SpriteRenderer>().color = new Color(gameObject.GetComponent<SpriteRenderer>().color.r, gameObject.GetComponent<SpriteRenderer>().color.g, gameObject.GetComponent<SpriteRenderer>().color.b, gameObject.GetComponent<SpriteRenderer>().color.a - 0.2f);
                }
            }
            else
            {
                if (isCheck == true)
                {
                    CheckBigBallScale();
                }
            }
        }

    }
    private float ForceToSpeed = 0.0004f;
    void ScaleBall() {
       
        // Example: a distance of 4 with ForceToSpeed 0.004 gives 1000 steps, so PerScale is 0.0005
        // and the scale gains 0.5 over them. A zero distance gives an infinite PerScale, which the
        // clamp turns into an instant jump to 1.
        float steps = Mathf.Abs(fightCtrl.WhiteRen.transform.Find("BallPos").localPosition.y + fightCtrl.WhiteRen.transform.localPosition.y - gameObject.transform.localPosition.y) / ForceToSpeed;
        PerScale = 0.5f / steps;
        IsScale = true;
    }

    void CheckBigBallScale() {
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject gameObjectColl = collision.gameObject;
        switch (gameObjectColl.tag) {
            case "SmallBall": {

                    if (gameObjectColl.GetComponent<GKsixSmallBallMgr>().SmallBallColor == BallColor)
                    {
                        if (gameObjectColl.GetComponent<GKsixSmallBallMgr>().SmallBallState == 1)
                        {
                            Destroy(gameObjectColl);
                            Destroy(gameObject.GetComponent<Rigidbody2D>());
                            // At 0.1 per step the ball reaches scale 1 within ten fixed steps
                            // while losing 0.2 alpha each step; then CheckBigBallScale destroys
                            // it.
                            PerScale = 0.1f;
                            isCheck = true;
                            isChangeColor = true;
                            fightCtrl.AddScore();
                        }
                        else {
                            gameObjectColl.SetActive(false);
                            gameObject.tag = "GK6DeadBigBall";
                            // Forcing scale 1 stops any further growth in FixedUpdate.
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
                            fightCtrl.Over();
                        }
                    }
                    else {
                        
                        gameObjectColl.SetActive(false);
                        gameObject.tag = "GK6DeadBigBall";
                        gameObject.transform.localScale = new Vector3(1, 1, 1);
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 2f;
                        fightCtrl.Over();
                    }
                    break;
                }
            case "Ren": {
                    SingleClass<MusicMgr>.Instance.PlayMusci(gameObject, "hit");
                    break;
                }
            case "BigBall":
                {
                    gameObjectColl.GetComponent<Rigidbody2D>().Sleep();
                    break;
                }
        }
    }
}
