/*
 * Runs a level in which WhiteRen and BlackRen ride a white and a black bar placed on opposite
 * sides. A tap moves both bars and blocks further taps until isTouch is set again. PlayAnimation
 * and AfterFightAnimation are public: the first plays the fight animation, the second scores and
 * lowers both bars. CreateGun then lowers the stack once the score is high enough, spawns a new
 * pair on random sides and sends each figure to a Renpos point on the bar on its own side. Each
 * current pair is added to UIRootOverCtrl's m_showShopHideObj and removed before it is replaced.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class TwinRenSwapFight : FightBase
{
    /// <summary>
    /// Bar height. CheckGunPosY lowers the parent by one of it per new pair.
    /// </summary>
    public float GunH;

    private float GunW;

    public GameObject WhiteRen;

    public GameObject BlackRen;

    public GameObject WhiteGun;

    public GameObject BlackGun;

    /// <summary>
    /// Spawn x of the moving bars, a quarter of CamareSize each side of centre, e.g. CamareSize 8
    /// gives -2 and 2.
    /// </summary>
    private float LeftGunX;

    private float RightGunX;

    /// <summary>
    /// Equal to the x of the two stack columns that InitGun builds.
    /// </summary>
    public float LeftToGunX;

    public float RightToGunX;

    /// <summary>
    /// Gates tap handling in OnUpdate. MoveRen clears it on an accepted tap, and Init and Again set
    /// it.
    /// </summary>
    public bool isTouch;

    /// <summary>
    /// Float speed starting at InitDownSpeed and raised on every fifth score.
    /// </summary>
    public float GunUpDownSpeed { get; private set; }

    protected override void OnStart()
    {
        Init();
    }

    /// <summary>
    /// Stops both figures following, clears ToNomal and restarts GK4RenFight from frame 0.
    /// </summary>
    public void PlayAnimation()
    {
        BlackRen.transform.Find("RenBlack").GetComponent<GKfourRenMgr>().isFllow = false;
        WhiteRen.transform.Find("RenWhite").GetComponent<GKfourRenMgr>().isFllow = false;
        WhiteRen.transform.Find("RenWhite").GetComponent<Animator>().SetBool("ToNomal", false);
        BlackRen.transform.Find("RenBlack").GetComponent<Animator>().SetBool("ToNomal", false);
        BlackRen.transform.Find("RenBlack").GetComponent<Animator>().Play("GK4RenFight", 0, 0f);
        WhiteRen.transform.Find("RenWhite").GetComponent<Animator>().Play("GK4RenFight", 0, 0f);
    }

    /// <summary>
    /// The score is counted before both bars are lowered.
    /// </summary>
    public void AfterFightAnimation()
    {
        AddScore();
        BlackGun.GetComponent<GKfourGunMgr>().DownGun();
        WhiteGun.GetComponent<GKfourGunMgr>().DownGun();
    }

    protected override void OnUpdate()
    {
        if (isOver)
        {
            return;
        }
        if (isTouch)
        {
            MoveRen();
        }
    }

    /// <summary>
    /// Clears isMoveSelf only on the white bar, and disables taps.
    /// </summary>
    public override void Over()
    {
        base.Over();
        WhiteGun.GetComponent<GKfourGunMgr>().isMoveSelf = false;
        isTouch = false;
        ShakeCamare(GameOverType.Normal);
    }

    /// <summary>
    /// Both branches deregister and destroy the current pair and figures. True rebuilds the whole
    /// level through Init, including a new stack. False only recreates the starting pair and
    /// figures on the existing stack.
    /// </summary>
    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(WhiteGun);
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(BlackGun);
        if (a_initData)
        {
            Object.Destroy(WhiteGun);
            Object.Destroy(BlackGun);
            Object.Destroy(WhiteRen);
            Object.Destroy(BlackRen);
            Init();
        }
        else
        {
            Object.Destroy(WhiteGun);
            Object.Destroy(BlackGun);
            Object.Destroy(WhiteRen);
            Object.Destroy(BlackRen);
            CreateGunAndRen();
        }
        isOver = false;
        isTouch = true;
    }

    protected override void InitRenPos()
    {
        LeftPosX = -SingleClass<GameInit>.Instance.GKfourRenX;
        RightPosX = SingleClass<GameInit>.Instance.GKfourRenX;
    }

    private void InitGunPos()
    {
        LeftGunX = -SingleClass<GameInit>.Instance.CamareSize / 4f;
        RightGunX = SingleClass<GameInit>.Instance.CamareSize / 4f;
    }

    /// <summary>
    /// E.g. GKfourGunChaZhi 1 and GunW 0.6 give LeftToGunX 0.7 and RightToGunX -0.7.
    /// </summary>
    private void InitGunToPos()
    {
        LeftToGunX = SingleClass<GameInit>.Instance.GKfourGunChaZhi - GunW / 2f;
        RightToGunX = GunW / 2f - SingleClass<GameInit>.Instance.GKfourGunChaZhi;
    }

    /// <summary>
    /// Order matters: InitGun sets GunW, which InitGunToPos reads.
    /// </summary>
    public override void Init(int TheGkId = 0, int Type = 0)
    {
        base.Init(TheGkId);
        GunUpDownSpeed = theGkDate.TheGkDates[Datteid].InitDownSpeed;
        InitRenPos();
        InitGunPos();
        InitGun();
        InitGunToPos();
        CreateGunAndRen();
        isOver = false;
        isTouch = true;
    }

    /// <summary>
    /// Builds two static columns of GKfourGunNum bars: i = 0 at x = GKfourGunChaZhi - GunW / 2 and
    /// i = 1 mirrored. In each row the two columns hold opposite colours, e.g. row 0 is black in
    /// column 0 and white in column 1. White bars in column 0 and black bars in column 1 are
    /// flipped by an x scale of -1.
    /// </summary>
    private void InitGun()
    {
        string a_resourcesName = "";
        float gunX = 0f;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < SingleClass<GameInit>.Instance.GKfourGunNum; j++)
            {
                if (j % 2 == 0)
                {
                    if (i == 0)
                    {
                        a_resourcesName = "GunBlack";
                    }
                    else if (i == 1)
                    {
                        a_resourcesName = "GunWhite";
                    }
                }
                else if (i == 0)
                {
                    a_resourcesName = "GunWhite";
                }
                else if (i == 1)
                {
                    a_resourcesName = "GunBlack";
                }
                GameObject gun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, a_resourcesName, "GK" + gkid);
                // Makes the bar static: GunState 1, no movement, a solid collider and no
                // Rigidbody2D.
                gun.GetComponent<GKfourGunMgr>().GunState = 1;
                gun.GetComponent<GKfourGunMgr>().isMove = false;
                gun.GetComponent<GKfourGunMgr>().isMoveSelf = false;
                gun.GetComponent<BoxCollider2D>().isTrigger = false;
                Object.Destroy(gun.GetComponent<Rigidbody2D>());
                gun.transform.parent = ParentTransform;
                GunH = gun.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
                GunW = gun.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
                if (i == 0)
                {
                    gunX = SingleClass<GameInit>.Instance.GKfourGunChaZhi - GunW / 2f;
                    if (a_resourcesName == "GunWhite")
                    {
                        gun.transform.localScale = new Vector3(-1f, 1f, 1f);
                    }
                }
                else if (i == 1)
                {
                    gunX = GunW / 2f - SingleClass<GameInit>.Instance.GKfourGunChaZhi;
                    if (a_resourcesName == "GunBlack")
                    {
                        gun.transform.localScale = new Vector3(-1f, 1f, 1f);
                    }
                }
                // E.g. GunH 0.5 and j 2 put the bar's centre at 1.25.
                gun.transform.localPosition = new Vector3(gunX, GunH / 2f + j * GunH, 0f);
            }
        }
    }

    /// <summary>
    /// The starting pair puts white on the right at a random height between GKfourWhiteGunHmin and
    /// GKfourWhiteGunHmax, and black on the left at y 0.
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
        WhiteGun.GetComponent<GKfourGunMgr>().GunState = 0;
        WhiteGun.GetComponent<GKfourGunMgr>().GunPostionType = PostionType.Right;
        BlackGun.GetComponent<GKfourGunMgr>().GunState = 0;
        BlackGun.GetComponent<GKfourGunMgr>().GunPostionType = PostionType.Left;
        WhiteGun.transform.localPosition = new Vector3(RightGunX, Random.Range(SingleClass<GameInit>.Instance.GKfourWhiteGunHmin, SingleClass<GameInit>.Instance.GKfourWhiteGunHmax));
        BlackGun.transform.localPosition = new Vector3(LeftGunX, 0f);
        // Each figure takes the world position of its bar's Renpos child as its own local
        // position.
        WhiteRen.transform.localPosition = WhiteGun.transform.Find("Renpos").position;
        BlackRen.transform.localPosition = BlackGun.transform.Find("Renpos").position;
        WhiteRenPos = PostionType.Right;
        BlackRenPos = PostionType.Left;
    }

    /// <summary>
    /// Spawns the next pair and starts each figure moving toward a Renpos point. ChangeGunDownSpeed
    /// and CheckGunPosY depend on Score, so AddScore has to run first.
    /// </summary>
    public void CreateGun()
    {
        CheckGunPosY();
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(WhiteGun);
        UIRootOverCtrl.Instance.m_showShopHideObj.Remove(BlackGun);
        WhiteGun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "GunWhite", "GK" + gkid);
        BlackGun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "GunBlack", "GK" + gkid);
        UIRootOverCtrl.Instance.m_showShopHideObj.Add(WhiteGun);
        UIRootOverCtrl.Instance.m_showShopHideObj.Add(BlackGun);
        WhiteGun.GetComponent<GKfourGunMgr>().GunState = 0;
        BlackGun.GetComponent<GKfourGunMgr>().GunState = 0;
        WhiteGun.GetComponent<GKfourGunMgr>().isMoveSelf = false;
        BlackGun.GetComponent<GKfourGunMgr>().isMoveSelf = false;
        float whiteGunX = 0f;
        float blackGunX = 0f;
        // The int overload of Random.Range gives 0 or 1. With 0 white goes left and black right,
        // both flipped. With 1 white goes right and black left at default scale.
        int whiteSide = Random.Range(0, 2);
        if (whiteSide == 0)
        {
            WhiteGun.GetComponent<GKfourGunMgr>().GunPostionType = PostionType.Left;
            BlackGun.GetComponent<GKfourGunMgr>().GunPostionType = PostionType.Right;
            whiteGunX = LeftGunX;
            blackGunX = RightGunX;
            WhiteGun.transform.localScale = new Vector3(-1f, 1f, 1f);
            BlackGun.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else if (whiteSide == 1)
        {
            WhiteGun.GetComponent<GKfourGunMgr>().GunPostionType = PostionType.Right;
            BlackGun.GetComponent<GKfourGunMgr>().GunPostionType = PostionType.Left;
            whiteGunX = RightGunX;
            blackGunX = LeftGunX;
        }
        WhiteGun.transform.localPosition = new Vector3(whiteGunX, Random.Range(SingleClass<GameInit>.Instance.GKfourWhiteGunHmin, SingleClass<GameInit>.Instance.GKfourWhiteGunHmax));
        BlackGun.transform.localPosition = new Vector3(blackGunX, 0f);
        // Sets ToNomal back to true after PlayAnimation cleared it.
        WhiteRen.transform.Find("RenWhite").GetComponent<Animator>().SetBool("ToNomal", true);
        BlackRen.transform.Find("RenBlack").GetComponent<Animator>().SetBool("ToNomal", true);
        Vector3 blackTarget = new Vector3();
        Vector3 whiteTarget = new Vector3();
        // White always targets the right-hand bar's Renpos and black the left-hand one's, whatever
        // colour that bar is.
        if (WhiteGun.GetComponent<GKfourGunMgr>().GunPostionType == PostionType.Right)
        {
            whiteTarget = WhiteGun.transform.Find("Renpos").position;
            blackTarget = BlackGun.transform.Find("Renpos").position;
        }
        else if (WhiteGun.GetComponent<GKfourGunMgr>().GunPostionType == PostionType.Left)
        {
            whiteTarget = BlackGun.transform.Find("Renpos").position;
            blackTarget = WhiteGun.transform.Find("Renpos").position;
        }
        WhiteRen.transform.Find("RenWhite").GetComponent<GKfourRenMgr>().GoMoveToGun(whiteTarget);
        BlackRen.transform.Find("RenBlack").GetComponent<GKfourRenMgr>().GoMoveToGun(blackTarget);
    }

    private void ChangeRenDirection()
    {
    }

    /// <summary>
    /// One point per pair.
    /// </summary>
    private void AddScore()
    {
        Score++;
        SclorLabel.text = Score.ToString();
        ChangeGunDownSpeed();
    }

    private void ChangeGunDownSpeed()
    {
        // E.g. the speed rises at scores 5, 10 and 15, as long as it is below DownSpeedMax.
        if (GunUpDownSpeed < theGkDate.TheGkDates[Datteid].DownSpeedMax && Score % 5 == 0)
        {
            GunUpDownSpeed += theGkDate.TheGkDates[Datteid].DownSpeedPerAdd;
        }
    }

    /// <summary>
    /// Starts 14 before AllMoveDownScore, e.g. a threshold of 100 lowers the parent by GunH on
    /// every new pair from score 87.
    /// </summary>
    public void CheckGunPosY()
    {
        if (Score > SingleClass<GameInit>.Instance.AllMoveDownScore - 14)
        {
            ParentTransform.localPosition = new Vector3(0f, ParentTransform.localPosition.y - GunH, 0f);
        }
    }

    /// <summary>
    /// An accepted tap sets PingPoType -1 on the white bar only, then calls Move(0) on both. A
    /// press with non-zero TouchTimes only resets it to 0.
    /// </summary>
    private void MoveRen()
    {
        if (!InputManager.GetMouseButtonDown(0))
        {
            return;
        }
        if (TouchTimes == 0)
        {
            // One tap a pair: the figures' arrival at the next pair allows the next.
            isTouch = false;
            SingleClass<MusicMgr>.Instance.PlayMusci(WhiteRen, "ha2");
            WhiteGun.GetComponent<GKfourGunMgr>().PingPoType = -1;
            WhiteGun.GetComponent<GKfourGunMgr>().Move(0);
            BlackGun.GetComponent<GKfourGunMgr>().Move(0);
        }
        else
        {
            TouchTimes = 0;
        }
    }

    private void FarFightCamare()
    {
        // Grows by 0.005 per call until it reaches the main camera's size times CameraFarMax.
        if (FightCamera.GetComponent<Camera>().orthographicSize < Camera.main.orthographicSize * SingleClass<GameInit>.Instance.CameraFarMax)
        {
            FightCamera.GetComponent<Camera>().orthographicSize = FightCamera.GetComponent<Camera>().orthographicSize + 0.005f;
        }
    }
}
