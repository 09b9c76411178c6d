using UnityEngine;

/// <summary>
/// A small ball of level 5, falling at the level's BallDownSpeed. Meeting the figure, a ball in a
/// side lane scores when the figure faces that side (RenSide 0: the black, left side; 1: the
/// white, right side) and ends the round otherwise. A ball in any other lane than the figure's
/// two (LeftPosX, RightPosX) is a decoy that passes. After a revive, IsContinue sets the stopped
/// balls falling again.
/// </summary>
public class GKfiveBallMgr : MonoBehaviour
{
    public bool IsContinue = false;
    private FightCtrl_5 fightCtrl;

    void Awake()
    {
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<FightCtrl_5>();
    }

    void Start()
    {
        Fall();
    }

    void Update()
    {
        if (IsContinue)
        {
            Fall();
            IsContinue = false;
        }
    }

    void Fall()
    {
        Rigidbody2D rig = gameObject.GetComponent<Rigidbody2D>();
        if (rig != null)
        {
            rig.AddForce(Vector3.down * fightCtrl.BallDownSpeed);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (fightCtrl.isOver || fightCtrl.Ren == null || !collision.gameObject.transform.IsChildOf(fightCtrl.Ren.transform))
        {
            return;
        }
        float x = transform.localPosition.x;
        if (Mathf.Abs(x - fightCtrl.LeftPosX) > 0.01f && Mathf.Abs(x - fightCtrl.RightPosX) > 0.01f)
        {
            return;
        }
        if ((x < 0 ? 0 : 1) == fightCtrl.RenSide)
        {
            Destroy(gameObject);
            fightCtrl.AddScore();
        }
        else
        {
            fightCtrl.Over();
        }
    }
}
