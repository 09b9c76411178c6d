/*
 * Runs a tap-to-switch level. Two guns sit at mirrored x positions and a large ball is placed
 * above them. Small balls drop at the left or right gun position on a repeating timer, with extra
 * balls at fixed offsets. Go schedules CreateBall through Invoke, and CreateBall calls Go again,
 * so spawning continues until Over cancels it. Each tap in Update flips RenSide and the figure's
 * fight animation. AddScore adjusts the spawn interval from level data, raises the drop speed and
 * stretches both guns. Init must run before Go, because spawning reads the positions and timings
 * it sets.
 */
using UnityEngine;
using System.Collections;

/*关卡5*/
public class FightCtrl_5 : FightBase
{
    public GameObject Ren;
    public GameObject WhiteRen;
    public GameObject BlackRen;
    public GameObject WhiteGun; public GameObject BlackGun;//左右枪
    private float GunH;
    private float LeftGunX; private float RightGunX;//左右枪坐标

    /// <summary>
    /// Delay for the first spawn only. While Score is still 0, Go replaces it with the level's
    /// initial interval, and AddScore adjusts it after that.
    /// </summary>
    private float CreateBallTime = 0.1f;//生成大球时间
    private string BigBallName = "BigBall";
    private string SmallBallName = "SmallBall";
    private string RenName = "Ren";
    /// <summary>
    /// Five x positions for the extra balls. GanRaoBallNum indexes into this array, so it must stay
    /// at 5 or below.
    /// </summary>
    private float[] OtherBalls = new float[5];//其他气球的位置数组
    private int GanRaoBallNum = 1;//干扰球数量
    /// <summary>
    /// Holds 0 or 1. Each tap in MoveRen flips it, and 1 selects the white fight pose.
    /// </summary>
    public int RenSide { get; set; }//猫在谁那边
    /// <summary>
    /// Read-only outside this class. It starts at the level's initial speed and changes only
    /// through ChangeBallDownSpeed.
    /// </summary>
    public int BallDownSpeed { private set; get; }//球下落速度
    /// <summary>
    /// Starts at -1 so the first side roll in CreateBall never counts as a repeat.
    /// </summary>
    private int oldPosTypeX = -1;//记录上一次球的方位
    /// <summary>
    /// Turned on by the first CreateBall, so taps before the first ball appears are ignored.
    /// </summary>
    private bool isTouch;

    protected override void OnStart()
    {
        Init();
        // InFightType 0 starts spawning at once; 1 waits two seconds in DeleaGo first.
        if (SingleClass<GameInit>.Instance.InFightType == 0)
        {
            Go();
        }
        else if (SingleClass<GameInit>.Instance.InFightType == 1)
        {
            StartCoroutine(DeleaGo(0));
        }
    }

    public void GoDeleaGo(int type)
    {

        StartCoroutine(DeleaGo(type));
    }

    IEnumerator DeleaGo(int type)
    {
        yield return new WaitForSeconds(2);
        Go(type);
    }

    protected override void OnUpdate()
    {
        if (isOver) return;
        if (isTouch)
        {
            MoveRen();
        }
    }

    protected override void InitRenPos()
    {
        // Mirrored around x = 0: a RenX of 2 gives gun positions -2 and 2.
        LeftPosX = -theGkDate.TheGkDates[Datteid].RenX;
        RightPosX = theGkDate.TheGkDates[Datteid].RenX;
    }

    public override void Init(int TheGkId = 0, int Type = 0)
    {
        base.Init(TheGkId);
        // Single mode level 11 uses the numbered prefab variants and spawns all five extra balls
        // per cycle instead of one.
        if (SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 11)
        {
            BigBallName = "BigBall" + 1;
            SmallBallName = "SmallBall" + 1;
            RenName = "Ren" + 1;
            GanRaoBallNum = 5;
        }
        CreateBallTime = 0.1f;
        RenSide = 0;
        // The cast to int drops any fraction in the level value, so 2.7 becomes 2.
        BallDownSpeed = (int)theGkDate.TheGkDates[Datteid].InitDownSpeed;
        // Positions must be set before the extra-ball offsets and the guns, which are both derived
        // from LeftPosX and RightPosX.
        InitRenPos();
        InitOtherBallX();
        InitGunAndBigBall();
        CreateRen();
        isOver = false;
    }


    /// <summary>
    /// 初始化其他球坐标
    /// </summary>
    private void InitOtherBallX()
    {
        // With RenX 2 this gives 0, -1, 1, -3 and 3: the centre, halfway to each gun, and half a
        // gun distance beyond each gun.
        OtherBalls[0] = 0;
        OtherBalls[1] = LeftPosX / 2;
        OtherBalls[2] = RightPosX / 2;
        OtherBalls[3] = LeftPosX * 3 / 2;
        OtherBalls[4] = RightPosX * 3 / 2;
    }


    public override void Go(int type = 0)
    {
        if (isOver) return;
        // CreateBall calls Go again, so this Invoke forms the spawn loop. Each pass also starts
        // the extra-ball coroutines.
        Invoke("CreateBall", CreateBallTime);
        for (int i = 0; i < GanRaoBallNum; i++)
        {
            StartCoroutine(GoCreateOtherBall(i));
        }
        // While no point is scored, the first ball comes after 0.1 s and every later one after the
        // level's initial interval.
        if (Score == 0)
        {
            CreateBallTime = theGkDate.TheGkDates[Datteid].CreateGunTimeInit;
        }
    }

    public override void OnClearGameScene()
    {
        UITopWeiget.Instance.gameObject.SetActive(false);
        clearCount = 0;
        // Only children tagged SmallBall are destroyed; the guns, the big ball and the figure
        // stay.
        childCount = ParentTransform.childCount;
        clearTr = null;
        for (int i = 0; i < childCount; i++)
        {
            clearTr = ParentTransform.GetChild(i);
            if (clearTr != null && clearTr.tag.Equals("SmallBall"))
            {
                clearCount++;
                Destroy(clearTr.gameObject);
            }
        }

    }

    public override void Over()
    {
        // Normal mode ends the level here. Single mode marks it over and hands the ending to the
        // controller on the FightCtrl object.
        if (SingleClass<GameInit>.Instance.GKType == 0)
        {
            base.Over();
            isTouch = false;
            TheOver();
            ShakeCamare();
        }
        else if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            isOver = true;
            GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl.Over();
        }
    }

    public void TheOver()
    {
        // Stops the main spawn loop and any pending extra-ball or delayed-start coroutines. Then
        // it puts the falling balls' bodies to sleep so they stop moving.
        CancelInvoke("CreateBall");
        StopAllCoroutines();
        GameObject[] balls = GameObject.FindGameObjectsWithTag("SmallBall");
        foreach (var item in balls)
        {
            Rigidbody2D rig = item.GetComponent<Rigidbody2D>();
            if (rig != null)
            {
                rig.Sleep();
            }
        }
    }

    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        // true rebuilds the level from scratch. false resumes the current run through TheAgain and
        // keeps the balls already on screen.
        if (a_initData)
        {
            Init();
            Go();
        }
        else
        {
            TheAgain(a_initData);
        }
    }

    public void TheAgain(bool a_initData)
    {
        if (!a_initData)
        {
            // The figure is recreated. If it was on side 1, it is put back into the white pose so
            // its look matches RenSide.
            Destroy(Ren);
            CreateRen();
            if (RenSide == 1)
            {
                Ren.GetComponent<Animator>().Play("GK5WhiteRenFight", 0, 0f);
            }

            // Raises the figure by the gun growth. With GunH 1 and a Y scale grown from 1 to 2.1
            // after 30 points, y becomes 1.1.
            Ren.transform.localPosition = new Vector3(Ren.transform.localPosition.x, GunH * (WhiteGun.transform.localScale.y - 1f));
            GameObject[] balls = GameObject.FindGameObjectsWithTag("SmallBall");
            foreach (var item in balls)
            {
                // Lets the balls that were halted by the loss continue falling.
                item.GetComponent<GKfiveBallMgr>().IsContinue = true;
            }
            isOver = false;
            isTouch = true;
            Go();
        }
    }

    public void AddScore(int type = 0)
    {
        SuccessTime++;
        Debug.Log("level3 成功次数 " + SuccessTime);
        Score += 1;
        SclorLabel.text = Score.ToString();

        // In single mode level 11 the point is also passed to that mode's controller.
        if (SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 11)
        {
            ((FightCtrl_11)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(1);
        }
        ChangeBallDownTime();
        ChangeBallDownSpeed();
        // Guns grow only for scores 1 to 59, so they stretch by at most 59 steps of 0.0366666666
        // in Y scale.
        if (Score < 60)
        {
            ChangeGunL();
        }
    }

    /// <summary>
    /// 初始化枪和巨大球
    /// </summary>
    private void InitGunAndBigBall()
    {
        string name = "";
        float posx = 0;
        for (int i = 0; i < 2; i++)
        {
            if (i == 0)
            {
                name = "GunBlack";
                posx = LeftPosX;
            }
            else if (i == 1)
            {
                name = "GunWhite";
                posx = RightPosX;
            }
            GameObject obj = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, name, "GK" + gkid);
            // GunH ends up as the height of the last gun loaded, which is the white one.
            GunH = obj.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
            obj.transform.parent = ParentTransform;
            obj.transform.localPosition = new Vector3(posx, 0);
            if (i == 0)
            {
                BlackGun = obj;
            }
            else if (i == 1)
            {
                WhiteGun = obj;
            }
        }

        GameObject BigBall = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, BigBallName, "GK" + gkid);
        BigBall.transform.parent = ParentTransform;
        // Placed at twice the orthographic size: with a size of 5 that is y = 10.
        BigBall.transform.localPosition = new Vector3(0, Camera.main.orthographicSize * 2f);
    }

    /// <summary>
    /// 创建人
    /// </summary>
    private void CreateRen()
    {
        // Loaded as one object. Its RenWhite and RenBlack children are looked up for sound
        // playback in MoveRen.
        Ren = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, this.RenName, "GK" + gkid);
        WhiteRen = Ren.transform.Find("RenWhite").gameObject;
        BlackRen = Ren.transform.Find("RenBlack").gameObject;
        Ren.transform.parent = ParentTransform;
        Ren.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 创建球
    /// </summary>
    private void CreateBall()
    {
        isTouch = true;
        // Schedules the next spawn before placing this one.
        Go();
        GameObject ball = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, SmallBallName, "GK5");
        ball.transform.parent = ParentTransform;
        // Random.Range with int arguments excludes the upper bound, so this yields 0 or 1. A
        // repeat of the previous side gets one re-roll: previous 0 and roll 0 gives a fresh 0 or
        // 1. Repeats become less likely but remain possible.
        int posTypeX = Random.Range(0, 2);//0 ，在左边 ；1，在右边
        if (posTypeX == oldPosTypeX)
        {
            posTypeX = Random.Range(0, 2);
        }
        oldPosTypeX = posTypeX;
        float x = 0;

        if (posTypeX == 0)//左边
        {
            x = LeftPosX;
        }
        else if (posTypeX == 1)//右边
        {
            x = RightPosX;
        }
        // Small balls start 2.25 below the big ball's height, so with size 5, y = 7.75. The prefab
        // always comes from the GK5 resource group.
        ball.transform.localPosition = new Vector3(x, Camera.main.orthographicSize * 2f - 2.25f);
    }

    IEnumerator GoCreateOtherBall(int i)
    {
        // The delay is drawn between half and one and a half times the current interval. With an
        // interval of 1 s, each extra ball appears 0.5 to 1.5 s after Go.
        yield return new WaitForSeconds(Random.Range(CreateBallTime * 0.5f, CreateBallTime * 1.5f));
        GameObject ball = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, SmallBallName, "GK5");
        ball.transform.parent = ParentTransform;
        ball.transform.localPosition = new Vector3(OtherBalls[i], Camera.main.orthographicSize * 2f - 2.25f);
    }

    /// <summary>
    /// 创建其他球
    /// </summary>
    private void CreateOtherBall()
    {
    }

    /// <summary>
    /// 改变球倒的时间
    /// </summary>
    private void ChangeBallDownTime()
    {

        // The bound is checked before the step is added, so the minimum is only assigned on a
        // later call, once the value is at or below it.
        if (CreateBallTime > theGkDate.TheGkDates[Datteid].CreateGunTimeMin)
        {
            CreateBallTime += theGkDate.TheGkDates[Datteid].CreateGunTimePreAdd;
        }
        else
        {
            CreateBallTime = theGkDate.TheGkDates[Datteid].CreateGunTimeMin;
        }
    }

    /// <summary>
    /// 改变球的下落速度
    /// </summary>
    private void ChangeBallDownSpeed()
    {
        // Adds DownSpeedPerAdd while the speed is below DownSpeedMax and otherwise sets it to the
        // max. The step is truncated to an int.
        if (BallDownSpeed < theGkDate.TheGkDates[Datteid].DownSpeedMax)
        {
            BallDownSpeed += (int)theGkDate.TheGkDates[Datteid].DownSpeedPerAdd;
        }
        else
        {
            BallDownSpeed = (int)theGkDate.TheGkDates[Datteid].DownSpeedMax;
        }
    }

    /// <summary>
    /// 扩大枪管
    /// </summary>
    private void ChangeGunL()
    {
        // Each point adds about 0.0367 to both guns' Y scale. TheAgain reads this scale to lift
        // the recreated figure.
        WhiteGun.transform.localScale = new Vector3(WhiteGun.transform.localScale.x, WhiteGun.transform.localScale.y + 0.0366666666f);
        BlackGun.transform.localScale = new Vector3(BlackGun.transform.localScale.x, BlackGun.transform.localScale.y + 0.0366666666f);
    }

    /// <summary>
    /// 移动人
    /// </summary>
    private void MoveRen()
    {
        // A tap flips RenSide between 0 and 1 and plays the matching sound and fight animation
        // from the start.
        if (InputManager.GetMouseButtonDown(0))
        {
            if (RenSide == 0)
            {
                SingleClass<MusicMgr>.Instance.PlayMusci(WhiteRen, "ha2");
                RenSide = 1;
                Ren.GetComponent<Animator>().Play("GK5WhiteRenFight", 0, 0f);
            }
            else
            if (RenSide == 1)
            {
                SingleClass<MusicMgr>.Instance.PlayMusci(BlackRen, "ha1");
                RenSide = 0;
                Ren.GetComponent<Animator>().Play("GK5BlackRenFight", 0, 0f);
            }
        }
    }
}
