/*
 * Runs a falling block that reacts to characters and the stack below it. While the block is
 * DownIng, every frame it scans a box the size of one block on the "RenChild" layer. A "Head" in
 * that box ends the game, and a "Body" makes that character step up one block height. A physical
 * hit on a "Zhuan" or "WhiteGun" object lands the block: its Rigidbody2D is removed, it joins the
 * level's parent and the score rises. A "Zhuan" landing also stacks the block on the hit object
 * and updates the shared CreatedPos list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// A block's state, numbered as GKtwoKuaiMgr's comment gives them.
/// </summary>
public enum KuaiState
{
    DownIng = 0,
    Normal = 1,
    Still = 3,
}

public class GKtwoKuaiMgr : MonoBehaviour 
{
    public PostionType posType = PostionType.Left;

    private BlockFightCtrl fightCtrl;
    private int KuaiDowSpeed;
    public bool IsContinue=false;

    public KuaiState KuaiState { get; set; }//0下落未落地，1已落地，正常，2碰到红猫掉落，3碰到头该赢，4石头卡住

    private List<string> CollList = new List<string>();

    public int KuaiWhichCen { get; set; }

    /// <summary>
    /// Shared by every block. Each entry is cast to PostionType, and the list is refilled with 0, 1
    /// and 2 whenever a landing finds it empty.
    /// </summary>
    public static List<int> CreatedPos = new List<int>()
    {
        0,1,2,
    };

    // Use this for initialization
    void Start () 
    {
        gameObject.AddComponent<ILeaveScreen>();
        fightCtrl = GameObject.Find("FightCtrl").GetComponent<BlockFightCtrl>();
        // Ceiling division of (Score + GKTwoKuaiNum) by GKtwoKuaiNumPerCen. For example, Score 5,
        // KuaiNum 2 and PerCen 3 give 7/3 = 2 plus 1 for the remainder, so 3. A PerCen of 0 throws
        // DivideByZeroException.
        KuaiWhichCen = (fightCtrl.Score+SingleClass<GameInit>.Instance.GKTwoKuaiNum) / SingleClass<GameInit>.Instance.GKtwoKuaiNumPerCen + ((fightCtrl.Score + SingleClass<GameInit>.Instance.GKTwoKuaiNum) % SingleClass<GameInit>.Instance.GKtwoKuaiNumPerCen > 0 ? 1 : 0);
        // An unset KuaiState is 0, which is DownIng, so a block that nobody has set gets the
        // initial downward push.
        if (KuaiState == KuaiState.DownIng)
        {
            KuaiDowSpeed = fightCtrl.KuaiDownSpeed;
            var rig = gameObject.GetComponent<Rigidbody2D>();
            if (rig!=null)
            {
                rig.AddForce(Vector3.down * KuaiDowSpeed);
            }
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        CheckRenOverlap();
        // One-shot flag: it gives one more push of the same force, then clears itself.
        if (IsContinue)
        {
            var rig = gameObject.GetComponent<Rigidbody2D>();
            if (rig != null)
            {                
                rig.AddForce(Vector3.down * KuaiDowSpeed);
            }
            IsContinue = false;
        }
	}
    /// <summary>
    /// 检测
    /// </summary>
    private void CheckRenOverlap()
    {
        if (KuaiState == KuaiState.DownIng)
        {
            // The box is centred on the block and unrotated, and it only hits colliders on the
            // RenChild layer.
            var Colls = Physics2D.OverlapBoxAll(gameObject.transform.position, new Vector2(fightCtrl.KuaiW, fightCtrl.KuaiH), 0, 1 << LayerMask.NameToLayer("RenChild"));
            CollList.Clear();
            for (int j = 0; j < Colls.Length; j++)
            {
                CollList.Add(Colls[j].name);
            }
            // A head hit wins over a body hit when both are in the box.
            if (CollList.Contains("Head"))
            {
                SingleClass<MusicMgr>.Instance.PlayMusci(gameObject, "hit");


                // Leaving DownIng stops CheckRenOverlap() on later frames, so the game-over steps run
                // once.
                KuaiState = KuaiState.Still;

                // This index also works on Colls, because CollList was filled from Colls in the
                // same order.
                int HeadIdx = CollList.FindIndex(IsHead);


                fightCtrl.isOver = true;

                var headPare = Colls[HeadIdx].gameObject.transform.parent;
                headPare.GetComponent<GKtwoRenMgr>().isMove = false;

                headPare.GetComponent<GKtwoRenMgr>().ToDead();

                // Moves the character under the block horizontally and keeps its own height.
                headPare.localPosition = new Vector3(gameObject.transform.localPosition.x, headPare.localPosition.y);
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 2;

                fightCtrl.Over();
            }
            else if (!CollList.Contains("Head") && CollList.Contains("Body"))
            {
                // This repeats on every frame the body stays in the box, so Jump can lift the
                // character several block heights during one fall.
                int BodyIdx = CollList.FindIndex(IsBody);

                Colls[BodyIdx].gameObject.transform.parent.GetComponent<GKtwoRenMgr>().Jump();
            }
            Colls = null;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (KuaiState == KuaiState.DownIng && fightCtrl != null)
        {
            // Draws the same box the overlap check uses (once Start has found the level).
            Gizmos.DrawCube(this.gameObject.transform.position, new Vector2(fightCtrl.KuaiW, fightCtrl.KuaiH));
        }
    }
    bool IsBody(string str)
    {
        if(str=="Body")
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    bool IsHead(string str)
    {
        if (str == "Head")
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Only a falling block reacts, so a landed block ignores later contacts.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        var colGo = collision.gameObject;
        if(KuaiState == KuaiState.DownIng)
        {
            if(colGo.tag=="Zhuan")
            {
                KuaiState = KuaiState.Normal;
                // Removing the Rigidbody2D stops physics motion, so the position set below stays
                // where it is.
                Destroy(gameObject.GetComponent<Rigidbody2D>());
                gameObject.transform.parent = fightCtrl.ParentTransform;
                // Stacks the block exactly one block height above the object it hit.
                gameObject.transform.localPosition = colGo.transform.localPosition+new Vector3(0,fightCtrl.KuaiH,0);
                fightCtrl.Addscore();
                if (CreatedPos.Count == 0)
                {
                    CreatedPos.Add(0);
                    CreatedPos.Add(1);                    
                    CreatedPos.Add(2);
                }
                // Drops this block's posType from the shared list. For example, Right taken from
                // [0,1,2] leaves the other two entries.
                for (int i = 0; i < CreatedPos.Count; i++)
                {
                    if (posType == (PostionType)CreatedPos[i])
                    {
                        CreatedPos.RemoveAt(i);
                    }
                }
            }
            else if(colGo.tag== "WhiteGun")
            {
                // A WhiteGun landing keeps the block where the physics left it and leaves
                // CreatedPos unchanged.
                KuaiState = KuaiState.Normal;
                Destroy(gameObject.GetComponent<Rigidbody2D>());
                gameObject.transform.parent = fightCtrl.ParentTransform;
                fightCtrl.Addscore();
            }
        }
        
    }
}
