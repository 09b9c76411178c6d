/*
 * Sets up and runs a gun-drop round: two stacked columns of fixed guns in alternating colours,
 * plus a moving white/black gun pair with a figure standing on each gun. Init resets the speed,
 * computes side positions and builds the stack before spawning the first pair; InitGun must run
 * before InitGunToPos because it measures GunW. A tap in MoveRen starts both moving guns and
 * closes input. After the fight, AfterFightAnimation scores and drops the pair, and CreateGun
 * spawns the next pair on random sides. WhiteGun and BlackGun always point at the current pair,
 * and that pair is the one kept in the shop-hide list.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 枪落下玩法的关卡控制类
/// </summary>
public class GunDropFight : FightBase
{
    /// <summary>
    /// Height of a gun sprite, taken from the last gun InitGun spawned; used to stack guns and by
    /// CheckGunPosY to shift ParentTransform down one gun height. Stays 0 until InitGun spawns a
    /// gun.
    /// </summary>
    public float GunH;
    /// <summary>
    /// Width of a gun sprite, measured in InitGun and read by InitGunToPos.
    /// </summary>
    private float GunW;
    /// <summary>
    /// Reset from GKfourGunUpDownSpeedInit only in Init and raised by ChangeGunDownSpeed, so a soft
    /// Again keeps the raised speed.
    /// </summary>
    public float GunUpDownSpeed { get; private set; }
    private GameObject WhiteRen;
    private GameObject BlackRen;
    public GameObject WhiteGun;
    public GameObject BlackGun;

    /// <summary>
    /// Mirror x positions for newly spawned moving guns, ±CamareSize/4 from InitGunPos.
    /// </summary>
    private float LeftGunX;
    private float RightGunX;
    /// <summary>
    /// Equal to the x of the stacked columns in InitGun (left column and right column
    /// respectively), since both use the same ChaZhi ± GunW/2 formula.
    /// </summary>
    public float LeftToGunX;
    public float RightToGunX;
    /// <summary>
    /// Gates input: MoveRen runs only while true; cleared on a tap and in Over, set again by Init
    /// and Again.
    /// </summary>
    public bool isTouch=false;

    protected override void OnStart()
    {
        Init();
    }

    protected override void OnUpdate()
    {
        if (!isOver)
        {
            if (isTouch)
                MoveRen();
        }
    }
    /// <summary>
    /// Turns off isFllow on both figures, clears ToNomal and restarts GK4RenFight at time 0 on
    /// layer 0, so a repeat call replays the fight clip from its start.
    /// </summary>
    public void PlayAnimation()
    {
        BlackRen.transform.Find("RenBlack").GetComponent<GKtenfiveRenMgr>().isFllow = false;
        WhiteRen.transform.Find("RenWhite").GetComponent<GKtenfiveRenMgr>().isFllow = false;
        WhiteRen.transform.Find("RenWhite").GetComponent<Animator>().SetBool("ToNomal", false);
        BlackRen.transform.Find("RenBlack").GetComponent<Animator>().SetBool("ToNomal", false);
        BlackRen.transform.Find("RenBlack").GetComponent<Animator>().Play("GK4RenFight", 0, 0);
        WhiteRen.transform.Find("RenWhite").GetComponent<Animator>().Play("GK4RenFight", 0, 0);
    }
    public void AfterFightAnimation()
    {
        // Scoring comes first so that ChangeGunDownSpeed has already updated GunUpDownSpeed when
        // both guns are sent down.
        AddScore();
        BlackGun.GetComponent<GKtenfiveGunMgr>().DownGun();
        WhiteGun.GetComponent<GKtenfiveGunMgr>().DownGun();
    }
    public override void Over()
    {
        base.Over();
        // Only the white gun's self movement is stopped here.
        WhiteGun.GetComponent<GKtenfiveGunMgr>().isMoveSelf = false;
        isTouch = false;
        ShakeCamare();
    }
    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        // The current pair is taken off the shop-hide list before it is destroyed, so the list
        // keeps no destroyed references.
        base.Again(a_initData, a_clearGameScene);
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(WhiteGun);
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(BlackGun);

        // With a_initData, Init resets speed, rebuilds the stacked guns and spawns a new pair;
        // otherwise only the pair and figures are recreated, keeping score and speed. The stacked
        // guns from InitGun are not touched here.
        if (a_initData)
        {
            Destroy(WhiteGun);
            Destroy(BlackGun);
            Destroy(WhiteRen);
            Destroy(BlackRen);
            Init();
        }
        else
        {
            Destroy(WhiteGun);
            Destroy(BlackGun);
            Destroy(WhiteRen);
            Destroy(BlackRen);
            CreateGunAndRen();
            isOver = false;
            isTouch = true;
        }

    }

    protected override void InitRenPos()
    {
        // Mirror figure positions ±GKfourRenX into the inherited LeftPosX/RightPosX.
        LeftPosX = -SingleClass<GameInit>.Instance.GKfourRenX;
        RightPosX = SingleClass<GameInit>.Instance.GKfourRenX;
    }
    private void InitGunPos()
    {
        // Example: CamareSize 10 gives LeftGunX -2.5 and RightGunX 2.5.
        LeftGunX = -SingleClass<GameInit>.Instance.CamareSize / 4f;
        RightGunX = SingleClass<GameInit>.Instance.CamareSize / 4f;
    }
    private void InitGunToPos()
    {
        // Example: GKfourGunChaZhi 3 and GunW 1 give LeftToGunX 2.5 and RightToGunX -2.5.
        LeftToGunX = SingleClass<GameInit>.Instance.GKfourGunChaZhi - GunW / 2;
        RightToGunX = GunW / 2 - SingleClass<GameInit>.Instance.GKfourGunChaZhi;
    }
    public override void Init(int TheGkId = 0, int Type = 0)
    {
        // The Type argument is not forwarded; the base always gets 0.
        base.Init(TheGkId, 0);
        GunUpDownSpeed = SingleClass<GameInit>.Instance.GKfourGunUpDownSpeedInit;
        InitRenPos();
        InitGunPos();
        // Must come before InitGunToPos, which reads the GunW measured here.
        InitGun();
        InitGunToPos();
        CreateGunAndRen();
        isOver = false;
        isTouch = true;
    }
    private void InitGun()
    {
        string key = "";
        float x = 0;
        // Builds two columns of GKfourGunNum guns. Column 0 starts black and column 1 starts
        // white, alternating each row, so each row holds one gun of each colour. With GKfourGunNum
        // 0 nothing is spawned and GunH/GunW keep their old values.
        for (int index = 0; index < 2; index++)
        {
            for (int i = 0; i < SingleClass<GameInit>.Instance.GKfourGunNum; i++)
            {
                if (i % 2 == 0)
                {
                    if (index == 0)
                    {
                        key = "GunBlack";
                    }
                    else if (index == 1)
                    {
                        key = "GunWhite";
                    }
                }
                else
                {
                    if (index == 0)
                    {
                        key = "GunWhite";
                    }
                    else if (index == 1)
                    {
                        key = "GunBlack";
                    }
                }
                GameObject go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, key, "GK" + gkid);
                // Each stacked gun is made static: GunState 1, no movement, a solid collider and
                // no Rigidbody2D, parented under ParentTransform so CheckGunPosY moves the whole
                // stack.
                go.GetComponent<GKtenfiveGunMgr>().GunState = 1;
                go.GetComponent<GKtenfiveGunMgr>().isMove = false;
                go.GetComponent<GKtenfiveGunMgr>().isMoveSelf = false;
                go.GetComponent<BoxCollider2D>().isTrigger = false;
                Destroy(go.GetComponent<Rigidbody2D>());
                go.transform.parent = ParentTransform;
                GunH = go.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
                GunW = go.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
                if (index == 0)
                {
                    /*左边*/
                    x = SingleClass<GameInit>.Instance.GKfourGunChaZhi - GunW / 2;
                    if (key == "GunWhite")
                    {
                        // In the left column white guns are mirrored, and in the right column
                        // black ones are, so the two colours face opposite ways within a column.
                        go.transform.localScale = new Vector3(-1, 1, 1);
                    }
                }
                else if (index == 1)
                {
                    /*右边*/
                    x = GunW / 2 - SingleClass<GameInit>.Instance.GKfourGunChaZhi;
                    if (key == "GunBlack")
                    {
                        go.transform.localScale = new Vector3(-1, 1, 1);
                    }
                }
                // Rows sit edge to edge with the bottom at local y 0. Example: GunH 2 gives
                // centres at y 1, 3, 5.
                go.transform.localPosition = new Vector3(x, GunH / 2 + i * GunH, 0);
            }
        }
    }
    /// <summary>
    /// Spawns the first pair and both figures. White is always on the right at a random height
    /// between GKfourWhiteGunHmin and GKfourWhiteGunHmax, and black is on the left at y 0. Each
    /// figure is placed at its own gun's Renpos child.
    /// </summary>
    private void CreateGunAndRen()
    {
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(WhiteGun);
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(BlackGun);

        WhiteRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenWhite", "GK" + gkid);
        BlackRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenBlack", "GK" + gkid);
        WhiteGun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "GunWhite", "GK" + gkid);
        BlackGun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "GunBlack", "GK" + gkid);

        UIRootOverCtrl.Instance.m_showShopHideObj.Add(WhiteGun);
        UIRootOverCtrl.Instance.m_showShopHideObj.Add(BlackGun);

        WhiteGun.GetComponent<GKtenfiveGunMgr>().GunState = 0;
        WhiteGun.GetComponent<GKtenfiveGunMgr>().GunPostionType = PostionType.Right;
        BlackGun.GetComponent<GKtenfiveGunMgr>().GunState = 0;
        BlackGun.GetComponent<GKtenfiveGunMgr>().GunPostionType = PostionType.Left;

        WhiteGun.transform.localPosition = new Vector3(RightGunX, Random.Range(SingleClass<GameInit>.Instance.GKfourWhiteGunHmin, SingleClass<GameInit>.Instance.GKfourWhiteGunHmax));
        BlackGun.transform.localPosition = new Vector3(LeftGunX, 0);
        WhiteRen.transform.localPosition = WhiteGun.transform.Find("Renpos").position;
        BlackRen.transform.localPosition = BlackGun.transform.Find("Renpos").position;

        // Inherited side markers, matching the fixed layout of the first pair.
        WhiteRenPos = PostionType.Right;
        BlackRenPos = PostionType.Left;
    }
    /// <summary>
    /// Spawns the next pair; the previous pair objects are left in place and only dropped from the
    /// shop-hide list. CheckGunPosY runs first so the stack shifts before the new pair is
    /// positioned.
    /// </summary>
    public void CreateGun()
    {
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(WhiteGun);
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(BlackGun);

        CheckGunPosY();
        WhiteGun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "GunWhite", "GK" + gkid);
        BlackGun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "GunBlack", "GK" + gkid);

        UIRootOverCtrl.Instance.m_showShopHideObj.Add(WhiteGun);
        UIRootOverCtrl.Instance.m_showShopHideObj.Add(BlackGun);


        WhiteGun.GetComponent<GKtenfiveGunMgr>().GunState = 0;
        BlackGun.GetComponent<GKtenfiveGunMgr>().GunState = 0;

        WhiteGun.GetComponent<GKtenfiveGunMgr>().isMoveSelf = false;
        BlackGun.GetComponent<GKtenfiveGunMgr>().isMoveSelf = false;
        float whiteGunX = 0f;
        float blackGunX = 0f;
        // The int overload returns 0 or 1. On 0, white goes left and black right, and both are
        // mirrored; on 1, white goes right with default scale.
        int whiteSide = Random.Range(0, 2);
        if (whiteSide == 0)
        {
            WhiteGun.GetComponent<GKtenfiveGunMgr>().GunPostionType = PostionType.Left;
            BlackGun.GetComponent<GKtenfiveGunMgr>().GunPostionType = PostionType.Right;
            whiteGunX = LeftGunX;
            blackGunX = RightGunX;
            WhiteGun.transform.localScale = new Vector3(-1, 1, 1);
            BlackGun.transform.localScale = new Vector3(-1, 1, 1);

        }
        else if (whiteSide == 1)
        {
            WhiteGun.GetComponent<GKtenfiveGunMgr>().GunPostionType = PostionType.Right;
            BlackGun.GetComponent<GKtenfiveGunMgr>().GunPostionType = PostionType.Left;
            whiteGunX = RightGunX;
            blackGunX = LeftGunX;
        }
        WhiteGun.transform.localPosition = new Vector3(whiteGunX, Random.Range(SingleClass<GameInit>.Instance.GKfourWhiteGunHmin, SingleClass<GameInit>.Instance.GKfourWhiteGunHmax));
        BlackGun.transform.localPosition = new Vector3(blackGunX, 0);

        // Sets ToNomal back to true, which PlayAnimation had cleared.
        WhiteRen.transform.Find("RenWhite").GetComponent<Animator>().SetBool("ToNomal", true);
        BlackRen.transform.Find("RenBlack").GetComponent<Animator>().SetBool("ToNomal", true);

        Vector3 blackPos = new Vector3();
        Vector3 whitePos = new Vector3();
        // Both branches send WhiteRen to the right-side gun and BlackRen to the left-side gun,
        // whatever colour those guns are. Example: white gun on the left gives whitePos from
        // BlackGun, which is the right-hand gun.
        if (WhiteGun.GetComponent<GKtenfiveGunMgr>().GunPostionType == PostionType.Right)
        {
            whitePos = WhiteGun.transform.Find("Renpos").position;
            blackPos = BlackGun.transform.Find("Renpos").position;
        }
        else if (WhiteGun.GetComponent<GKtenfiveGunMgr>().GunPostionType == PostionType.Left)
        {
            whitePos = BlackGun.transform.Find("Renpos").position;
            blackPos = WhiteGun.transform.Find("Renpos").position;
        }
        WhiteRen.transform.Find("RenWhite").GetComponent<GKtenfiveRenMgr>().GoMoveToGun(whitePos);
        BlackRen.transform.Find("RenBlack").GetComponent<GKtenfiveRenMgr>().GoMoveToGun(blackPos);
    }
    private void ChangeRenDirection()
    {

    }
    private void AddScore()
    {

        // Adds one point per fight and refreshes the label before the speed check.
        Score = Score + 1;
        SclorLabel.text = Score.ToString();
        ChangeGunDownSpeed();

    }
    private void ChangeGunDownSpeed()
    {
        // Raises speed on every fifth point while still under the max. The test comes before the
        // add, so speed can end up to one step above the max. Example: init 2, step 0.5 gives 2.5
        // at score 5 and 3 at score 10.
        if (GunUpDownSpeed < SingleClass<GameInit>.Instance.GKfourGunUpDownSpeedMax && Score % 5 == 0)
        {
            GunUpDownSpeed = GunUpDownSpeed + SingleClass<GameInit>.Instance.GKfourGunDownUpSpeedPerAdd;
        }

    }
    public void CheckGunPosY()
    {
        // Example: AllMoveDownScore 20 means every CreateGun from score 7 upward lowers
        // ParentTransform by one GunH.
        if (Score > SingleClass<GameInit>.Instance.AllMoveDownScore - 14)
        {
            ParentTransform.localPosition = new Vector3(0, ParentTransform.localPosition.y - GunH);
        }
    }
    private void MoveRen()
    {
        if (InputManager.GetMouseButtonDown(0))
        {
            // A tap while the inherited TouchTimes is non-zero only resets it to 0, so that tap
            // moves nothing and the next one does.
            if (TouchTimes == 0)
            {
                // One tap a pair: the figures' arrival at the next pair allows the next.
                isTouch = false;
                SingleClass<MusicMgr>.Instance.PlayMusci(WhiteRen, "ha2");
                WhiteGun.GetComponent<GKtenfiveGunMgr>().Move(0);
                BlackGun.GetComponent<GKtenfiveGunMgr>().Move(0);
            }
            else
            {
                TouchTimes = 0;
            }
        }
    }
    private void FarFightCamare()
    {
        if (FightCamera.GetComponent<Camera>().orthographicSize < (Camera.main.orthographicSize * SingleClass<GameInit>.Instance.CameraFarMax))
        {
            FightCamera.GetComponent<Camera>().orthographicSize = FightCamera.GetComponent<Camera>().orthographicSize + 0.005f;
        }
    }
}
