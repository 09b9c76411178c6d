/*
 * Runs a character through a state machine made in Start, which begins in the normal state.
 * MoveRen sets a horizontal target and enters the fight state, and FixedUpdate then walks toward
 * it. Jump lifts the character one block height; falling blocks call it when they overlap the
 * body.
 */
using UnityEngine;

public class GKtwoRenMgr : RenMgrBase
{
    public BlockFightCtrl fightCtrl;

    public int RenWhichCen { get; set; }

    public bool isMove;

    private bool isChangeDirection;//切换方向


    public bool isBodyCollisSkyKuai { get; set; }//身体碰到卡碰白的块
    public bool isHeadCollisSkyKuai { get; set; }//头碰到卡碰白的块

    // Use this for initialization
    void Start () 
    {
        isBodyCollisSkyKuai = false;
        isHeadCollisSkyKuai = false;
        Animator = gameObject.GetComponent<Animator>();
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<BlockFightCtrl>();
        // Uses floor division, unlike a block's layer. With a sum of 7 and PerCen 3 this gives 2,
        // where a block gets 3.
        RenWhichCen = (fightCtrl.Score + SingleClass<GameInit>.Instance.GKTwoKuaiNum) / SingleClass<GameInit>.Instance.GKtwoKuaiNumPerCen;
        fsmMgr = new FSMMgr(this);
        ToNomal();
    }
    public void Jump()
    {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y+fightCtrl.KuaiH);
    }

    // Update is called once per frame
    void Update () 
    {
        if (fsmMgr!= null)
        {
            fsmMgr.OnUpdate();
        }
    }

    private Vector3 ToPos;

    private float dir_x;

    public Vector3 OldPos { get; set; }

    void FixedUpdate()
    {
        if (isMove)
        {
           gameObject.transform.localPosition =  Vector3.MoveTowards(gameObject.transform.localPosition,ToPos, dir_x);

            // Only x is compared, because MoveRen keeps the current y and z as the target.
            if (Mathf.Abs(gameObject.transform.localPosition.x - ToPos.x) < 0.01f)
            {
                // A move started after ChangeDirection(true) flips once more on arrival, which
                // restores the original facing.
                if (isChangeDirection)
                {
                    isChangeDirection = false;
                    ChangeDirection(false);
                }
                isMove = false;
            }
        }
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="toPosx">去的位置</param>

    public void MoveRen(float toPosx)
    {
        ToPos = new Vector3(toPosx, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        ToFight();
        // The step is a quarter of the distance, so the target is reached in four FixedUpdate
        // ticks. A distance of 2 gives 0.5 per tick, and a distance of 0 stops on the first tick.
        dir_x = Mathf.Abs(ToPos.x - gameObject.transform.localPosition.x) / 4;
        isMove = true;
    }
    //换方向
    public void ChangeDirection(bool type)
    {
        if (type)
        {
            isChangeDirection = true;
        }
        //右为正，左方向是负的
        gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x, 1, 1);
    }
}
