/*
 * Runs a falling-brick round: bricks drop into three columns, and two runners, white and black,
 * step between the columns on each click. OnStart calls Init, which lays out the starting stack
 * and the runners, and then Go, which starts a chain. Go schedules CreateKuai with Invoke, and
 * CreateKuai spawns a brick and calls Go again, so the chain keeps running until TheOver or the
 * GKType 1 spawn cap cancels it. Addscore raises the score, retunes the spawn interval and the
 * fall speed, and past AllMoveDownScore it shifts the stack down one row per GKtwoKuaiNumPerCen
 * points while FixedUpdate widens the camera. When GKType is 1, scores and the end of the round go
 * to the controller found on the FightCtrl object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockFightCtrl : FightBase
{
    /// <summary>
    /// Starts at the level's InitDownSpeed in Init and grows by DownSpeedPerAdd on each point until
    /// it reaches DownSpeedMax.
    /// </summary>
    public int KuaiDownSpeed { get; private set; }
    public GameObject WhiteRen; //白棋奔跑动画
    GameObject BlackRen; //黑棋奔跑动画

    GameObject Kuai;               //砖块

    public float KuaiH;               //砖高
    public float KuaiW;               //砖宽

    public float CenterPosX;          //中柜x

    /// <summary>
    /// Delay used by the next Invoke of CreateKuai; Init resets it to 0.1, and Go and
    /// ChangeKuaiDownTime overwrite it afterwards.
    /// </summary>
    float CreateKuaiTime = 0.05f;              //砖块生成时间

    /// <summary>
    /// Bag of column codes still unused in the current round of spawns: 0 is left, 1 is right, 2 is
    /// center. CreateKuai draws one code and removes it, then refills the bag when it is empty, so
    /// every three spawns cover each column once.
    /// </summary>
    List<int> CreatedPos = new List<int> { 0, 1, 2 };
    /// <summary>
    /// False after Init; until it turns true, OnUpdate ignores clicks.
    /// </summary>
    bool isGo;                         //是否已开始游戏

    /// <summary>
    /// When false, both OnUpdate and FixedUpdate do nothing.
    /// </summary>
    public bool isCurrModol = true;
    //特殊
    public int WillcreateTimes;//将要创建的次数
    /// <summary>
    /// Counts spawns in GKType 1; CreateKuai stops the chain when it equals WillcreateTimes, and
    /// OnClearGameScene lowers it by clearCount.
    /// </summary>
    public int willCreateTimes_jishu;//计数的将要创建次数

    /// <summary>
    /// Unlike Score, only this controller's own points; ChangeKuaiDownTime paces on it when GKType
    /// is 1.
    /// </summary>
    int SelfScore;

    /// <summary>
    /// Seconds the last full row took past the threshold; stays 0 until the first such row, which
    /// keeps FixedUpdate from zooming early.
    /// </summary>
    float stepTime = 0;
    float lastStepTime = 0;
    float cameraGrowth = 0;

    /// <summary>
    /// Toggles between 1 and 2 so that clicks alternate the "ha1" and "ha2" sounds.
    /// </summary>
    int ha = 1;
    protected override void OnStart()
    {
        Init();
        // InFightType 1 starts through DeleaGo, which waits 2 s; type 0 starts at once.
        if (GameInit.Instance.InFightType == 0)
        {
            Go();
        }
        else if (GameInit.Instance.InFightType == 1)
        {
            StartCoroutine(DeleaGo(0));
        }
    }

    /// <summary>
    /// 委托过来的
    /// </summary>
    public void GoDeleaGo(int type)
    {
        StartCoroutine(DeleaGo(type));
    }

    IEnumerator DeleaGo(int type)
    {
        // Set before the wait, so clicks move the runners during the 2 s delay.
        isGo = true;
        yield return new WaitForSeconds(2);
        Go(type);
    }
    protected override void OnUpdate()
    {
        if (isCurrModol && !isOver)
        {
            if (isGo)
            {
                MoveRen();
            }
        }
    }

    void FixedUpdate()
    {
        if (isCurrModol && !isOver)
        {
            // Zooming runs on the fixed step because FarFightCamare divides its growth by a 0.02 s
            // step count.
            if (Score > GameInit.Instance.AllMoveDownScore)
            {
                if (stepTime > 0 && cameraGrowth > 0)
                {
                    //镜头逐渐变远
                    FarFightCamare();
                }
            }
        }

    }

    /// <summary>
    /// After 0.5 s, flags the shared controller (FightCtrl_7 for 7, ModeChangeFight for 13) to
    /// change type and calls its GoChange; other values do nothing.
    /// </summary>
    IEnumerator changeModol(int wchichFight)
    {
        yield return new WaitForSeconds(0.5f);
        if (wchichFight == 7)
        {
            ((FightCtrl_7)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).isWillChangeNowType = true;
            ((FightCtrl_7)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).GoChange();
        }
        else if (wchichFight == 13)
        {
            ((ModeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).isWillChangeNowType = true;
            ((ModeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).GoChange();
        }


    }
    public override void Go(int type = 0)
    {
        if (!isOver)
        {
            // Schedules with the current delay before updating it, so a new CreateKuaiTime only
            // affects the spawn after this one.
            Invoke("CreateKuai", CreateKuaiTime);
            if (type == 0)
            {
                // Score 0 means no brick has been scored yet, so the interval is reset to the
                // level's starting value; after that ChangeKuaiDownTime owns it.
                if (Score == 0)
                {
                    //每次砖块出来时间
                    CreateKuaiTime = theGkDate.TheGkDates[Datteid].CreateGunTimeInit;
                }
            }
            else if (type == 1)
            {
                CreateKuaiTime = theGkDate.TheGkDates[Datteid].CreateGunTimeInit;
            }
        }
    }

    public override void Over()
    {
        // GKType 0 ends the round here; GKType 1 only marks this part over and lets the shared
        // controller end the whole fight.
        if (GameInit.Instance.GKType == 0)
        {
            base.Over();
            //停止砖块出现
            TheOver();
            ShakeCamare(GameOverType.SceneCtrolOver);

        }
        else if (GameInit.Instance.GKType == 1)
        {
            isOver = true;
            GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl.Over();
        }
    }
    public void TheOver()
    {
        // Falling bricks are frozen by putting their Rigidbody2D to sleep, and the pending spawn
        // is cancelled so the chain stops.
        GameObject[] ZhuanArr = GameObject.FindGameObjectsWithTag("Zhuan");
        for (int i = 0; i < ZhuanArr.Length; i++)
        {
            if (ZhuanArr[i].GetComponent<GKtwoKuaiMgr>().KuaiState == KuaiState.DownIng)
            {
                ZhuanArr[i].GetComponent<Rigidbody2D>().Sleep();
            }
        }
        CancelInvoke("CreateKuai");
    }

    public override void OnClearGameScene()
    {
        base.OnClearGameScene();
        // Keeps the GKType 1 spawn cap in step after the base class removes clearCount bricks.
        willCreateTimes_jishu -= clearCount;
        CreatedPos.Clear();
        // Copies the column bag from the static list in GKtwoKuaiMgr so spawning resumes from that
        // state.
        CreatedPos.AddRange(GKtwoKuaiMgr.CreatedPos);
    }
    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        // A full restart drops only falling bricks, re-runs Init and restarts the spawn chain;
        // otherwise TheAgain resumes the current round.
        if (a_initData)
        {
            GameObject[] ZhuanArr = GameObject.FindGameObjectsWithTag("Zhuan");
            for (int i = 0; i < ZhuanArr.Length; i++)
            {
                if (ZhuanArr[i].GetComponent<GKtwoKuaiMgr>().KuaiState == KuaiState.DownIng)
                {
                    GameObject.Destroy(ZhuanArr[i]); //t砸中的被砸中的不用删除
                }
            }
            // Init rebuilds the starting stack and runners, and Go starts spawning again.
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
        // Reached with true only by a direct call, since Again passes false here; it removes every
        // brick.
        if (a_initData)
        {
            GameObject[] temps = GameObject.FindGameObjectsWithTag("Zhuan");
            for (int i = 0; i < temps.Length; i++)
            {
                Destroy(temps[i]);
            }
        }
        else
        {
            GameObject[] ZhuanArr = GameObject.FindGameObjectsWithTag("Zhuan");
            for (int i = 0; i < ZhuanArr.Length; i++)
            {
                if (ZhuanArr[i].GetComponent<GKtwoKuaiMgr>().KuaiState == KuaiState.DownIng)
                {
                    // Falling bricks are flagged with IsContinue so that they resume.
                    ZhuanArr[i].GetComponent<GKtwoKuaiMgr>().IsContinue = true;
                }
                else if (ZhuanArr[i].GetComponent<GKtwoKuaiMgr>().KuaiState == KuaiState.Still)
                {
                    // A dead runner is revived and stood on top of this still brick, half a brick
                    // above its center.
                    if (WhiteRen.GetComponent<GKtwoRenMgr>().fsmMgr.mNorStateEnum.Equals(RenAnimationState.Dead))
                    {
                        WhiteRen.GetComponent<GKtwoRenMgr>().fsmMgr.ChangeState(RenAnimationState.Nomal);
                        WhiteRen.transform.position = new Vector3(ZhuanArr[i].transform.position.x, ZhuanArr[i].transform.position.y + (KuaiH / 2));
                        ZhuanArr[i].GetComponent<GKtwoKuaiMgr>().IsContinue = true;
                    }
                    if (BlackRen.GetComponent<GKtwoRenMgr>().fsmMgr.mNorStateEnum.Equals(RenAnimationState.Dead))
                    {
                        BlackRen.GetComponent<GKtwoRenMgr>().fsmMgr.ChangeState(RenAnimationState.Nomal);
                        BlackRen.transform.position = new Vector3(ZhuanArr[i].transform.position.x, ZhuanArr[i].transform.position.y + (KuaiH / 2));
                        ZhuanArr[i].GetComponent<GKtwoKuaiMgr>().IsContinue = true;
                    }
                    ChangeRenDirection();
                    // Still bricks are set falling again after the runners are placed.
                    ZhuanArr[i].GetComponent<GKtwoKuaiMgr>().KuaiState = KuaiState.DownIng;
                }
            }
            isOver = false;
            isGo = true;
            // Restarts the spawn chain that TheOver cancelled.
            Invoke("CreateKuai", CreateKuaiTime);
        }
    }

    protected override void InitRenPos()
    {
        // Left and right columns sit symmetrically at minus and plus RenX; CenterPosX is set
        // separately.
        LeftPosX = -theGkDate.TheGkDates[Datteid].RenX;
        RightPosX = theGkDate.TheGkDates[Datteid].RenX;
    }
    public override void Init(int TheGkId = 0, int Type = 0)
    {
        // Type other than 0 skips the starting stack and the runners, so WhiteRen and BlackRen
        // stay null until CreateRen is called.
        base.Init(TheGkId);
        WhiteRen = null;
        BlackRen = null;
        // Clearing the local bag makes the first CreateKuai refill it with 0, 1 and 2.
        CreatedPos.Clear();
        GKtwoKuaiMgr.CreatedPos.Clear();
        CreateKuaiTime = 0.1f;
        KuaiDownSpeed = (int)theGkDate.TheGkDates[Datteid].InitDownSpeed;
        //奔跑者相关
        InitRenPos();

        willCreateTimes_jishu = 0;

        if (Type == 0)
        {
            InitKuai();
            CreateRen();
        }
        isOver = false;
        isGo = false;
    }
    /// <summary>
    /// 初始化砖块
    /// </summary>
    void InitKuai()
    {
        for (int i = 0; i < GameInit.Instance.GKTwoKuaiNum; i++)
        {
            // Picks one of the five brick prefabs, Zhuan1 to Zhuan5.
            int Num = UnityEngine.Random.Range(1, 6);
            string KuaiName = "Zhuan" + Num.ToString();
            GameObject Kuai = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, KuaiName, "GK" + gkid.ToString()); //砖顶  
            // Starting bricks lose their Rigidbody2D so that they stay in place instead of
            // falling.
            Destroy(Kuai.GetComponent<Rigidbody2D>());
            Kuai.GetComponent<GKtwoKuaiMgr>().KuaiState = KuaiState.Normal;
            Kuai.transform.parent = ParentTransform;
            KuaiH = Kuai.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
            KuaiW = Kuai.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            //生成砖块
            float PosX = 0;
            float Posy = 0;
            // Column comes from the index mod the bricks per row: 0 left, 1 center, 2 right.
            switch (i % GameInit.Instance.GKtwoKuaiNumPerCen)
            {
                //左
                case 0:
                    PosX = LeftPosX;
                    break;
                //中
                case 1:
                    PosX = CenterPosX;
                    break;
                //右
                case 2:
                    PosX = RightPosX;
                    break;
            }
            // Row is the integer index divided by bricks per row. Example with 3 per row: i = 4
            // gives column 1 (center) and row 1, so y = 1.5 × KuaiH.
            Posy = (KuaiH / 2) + ((i / GameInit.Instance.GKtwoKuaiNumPerCen) * KuaiH);
            Kuai.transform.localPosition = new Vector3(PosX, Posy);
        }
    }
    /// <summary>
    /// 创建奔跑者
    /// </summary>
    /// <param name="RenY">目标位置Y轴</param>
    public void CreateRen(float RenY = 0)
    {
        WhiteRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenWhite", "GK" + gkid.ToString());//白棋 生成
        BlackRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenBlack", "GK" + gkid.ToString());//黑棋  生成
        RenH = WhiteRen.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
        // Stands the runners on top of the full rows, using integer division. Example: Score 0, 6
        // starting bricks, 3 per row gives 2 rows, so y = RenH / 2 + 2 × KuaiH.
        RenInitPosy = RenH / 2 + ((Score + GameInit.Instance.GKTwoKuaiNum) / GameInit.Instance.GKtwoKuaiNumPerCen * KuaiH);
        //特殊情况
        if (RenY != 0)
        {
            WhiteRenPos = GameInit.Instance.GKWhiteRenInitPos;
            BlackRenPos = GameInit.Instance.GKBlackRenInitPos;
            RenInitPosy = RenY;
        }
        // Needs both runners created first, since it sets the scale on each.
        ChangeRenDirection();
        WhiteRen.transform.parent = ParentTransform;
        BlackRen.transform.parent = ParentTransform;
        WhiteRen.transform.localPosition = new Vector3(WhiteRenPos == PostionType.Left ? LeftPosX : RightPosX, RenInitPosy, 0);
        BlackRen.transform.localPosition = new Vector3(BlackRenPos == PostionType.Left ? LeftPosX : RightPosX, RenInitPosy, 0);
    }
    /// <summary>
    /// 删除奔跑者
    /// </summary>
    public void DestroyRen()
    {
        Destroy(WhiteRen);
        Destroy(BlackRen);
    }
    /// <summary>
    /// 增加积分
    /// </summary>
    public void Addscore()
    {
        // Score drives the label, the camera and the stack shift; SelfScore counts only this
        // controller's points.
        Score = Score + 1;
        SelfScore++;
        SclorLabel.text = Score.ToString();
        // In GKType 1 the point is also passed to the level 7 or level 13 controller, which runs
        // GoChange if it is waiting to switch.
        if (GameInit.Instance.GKType == 1)
        {
            if (GameInit.Instance.NowGKid == 7)
            {
                ((FightCtrl_7)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(1);
                if (((FightCtrl_7)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).isWillChangeNowType)
                {
                    ((FightCtrl_7)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).GoChange();
                }
            }
            else if (GameInit.Instance.NowGKid == 13)
            {
                ((ModeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(1);
                if (((ModeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).isWillChangeNowType)
                {
                    ((ModeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).GoChange();
                }
            }
        }
        ChangeKuaiDownTime();
        ChangeKuaiDownSpeed();
        if (Score > GameInit.Instance.AllMoveDownScore)
        {
            // Once past the threshold, every GKtwoKuaiNumPerCen points counts as one full row. The
            // stack moves down and stepTime is the time the last row took.
            if (Score % GameInit.Instance.GKtwoKuaiNumPerCen == 0)
            {
                stepTime = Time.time - lastStepTime;
                lastStepTime = Time.time;
                CheckRenPosY();
            }
        }
        else
        {
            // Spreads the full extra zoom (CameraFarMax times the base size, minus the base size)
            // over the rows left before score 200, at three points per row. Example: size 5, max
            // 1.4, threshold 20 and 6 bricks give 2 / 58 ≈ 0.0345 per row.
            cameraGrowth = (mainCamareSize * GameInit.Instance.CameraFarMax - mainCamareSize) / ((200 - GameInit.Instance.AllMoveDownScore - GameInit.Instance.GKTwoKuaiNum) / 3);
            // Stamping lastStepTime on every score up to the threshold makes the first measured
            // interval start at the last pre-threshold point.
            lastStepTime = Time.time;
        }
    }
    //降低间隔时间
    void ChangeKuaiDownTime()
    {
        // Pacing uses the shared Score in GKType 0 and this controller's own SelfScore in GKType
        // 1.
        int paceScore = 0;
        if (GameInit.Instance.GKType == 0)
        {
            paceScore = Score;
        }
        else if (GameInit.Instance.GKType == 1)
        {
            paceScore = SelfScore;
        }

        //降低间隔时间
        if (CreateKuaiTime > theGkDate.TheGkDates[Datteid].CreateGunTimeMin)
        {
            CreateKuaiTime += theGkDate.TheGkDates[Datteid].CreateGunTimePreAdd;
        }
        else
        {
            CreateKuaiTime = theGkDate.TheGkDates[Datteid].CreateGunTimeMin;
        }
        ArrayList scorearrList = SingleClass<DrunkerFun>.Instance.StringToArrayList(theGkDate.TheGkDates[Datteid].CreateGunTimeChangScore, 0);
        // This scans thresholds from last to first. The first one strictly below paceScore picks the
        // time at the same index, so both lists must be index-aligned. Example: thresholds 10,30 and
        // times 1.0,0.6 give paceScore 31 → 0.6, paceScore 20 → 1.0, and paceScore 10 keeps the
        // stepped value.
        for (int i = scorearrList.Count - 1; i > -1; i--)
        {
            if (paceScore > (int)scorearrList[i])
            {
                ArrayList timearrList = SingleClass<DrunkerFun>.Instance.StringToArrayList(theGkDate.TheGkDates[Datteid].CreateGunTimeChang, 2);
                CreateKuaiTime = (float)timearrList[i];
                break;
            }
        }
    }
    //提高下降速度
    void ChangeKuaiDownSpeed()
    {
        // Steps until the speed is at least the maximum, so the last step can pass it. Example: 8,
        // max 10, step 3 ends at 11.
        if (KuaiDownSpeed < theGkDate.TheGkDates[Datteid].DownSpeedMax)
        {
            KuaiDownSpeed += (int)theGkDate.TheGkDates[Datteid].DownSpeedPerAdd;
        }
    }
    //奔跑者朝向
    void ChangeRenDirection()
    {
        // Runners face each other: each runner is mirrored on x according to its side, and Center
        // leaves the current scale as it is.
        switch (WhiteRenPos)
        {
            case PostionType.Left:
                WhiteRen.transform.localScale = new Vector3(-1, 1, 1);
                BlackRen.transform.localScale = new Vector3(1, 1, 1);
                break;
            case PostionType.Right:
                WhiteRen.transform.localScale = new Vector3(1, 1, 1);
                BlackRen.transform.localScale = new Vector3(-1, 1, 1);
                break;
        }
    }

    //创建砖块 
    void CreateKuai()
    {
        //第二关新添加
        if (GameInit.Instance.GKType == 1)
        {
            // Cancelling and returning before Go(0) ends the self-scheduling chain once the cap is
            // reached.
            if (willCreateTimes_jishu == WillcreateTimes)
            {
                CancelInvoke("CreateKuai");
                return;
            }
            willCreateTimes_jishu++;
        }
        if (!isGo)
        {
            isGo = true;
        }
        // Schedules the next spawn at once, so the chain continues whatever happens below.
        Go(0);
        string Zhuantemp = "Zhuan" + UnityEngine.Random.Range(1, 6).ToString();
        Kuai = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, Zhuantemp, "GK" + gkid.ToString());
        // When InitKuai did not run (Init with Type not 0), the brick size is measured from the
        // first spawned brick instead.
        if (KuaiH == 0)
        {
            KuaiH = Kuai.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
            KuaiW = Kuai.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        }

        //砖生成的位置
        if (CreatedPos.Count == 0)
        {
            CreatedPos.Add(0);
            CreatedPos.Add(1);
            CreatedPos.Add(2);
        }
        // Picks a random code from the bag, so the same column is not repeated until all three
        // have been used.
        int TempNum = UnityEngine.Random.Range(0, CreatedPos.Count);
        float NextKuaiX = 0;
        //生成的位置另外两个中随机
        int HereCreatedPoaint = CreatedPos[TempNum];
        CreatedPos.RemoveAt(TempNum);
        //砖生成位置赋值
        if (HereCreatedPoaint == 0)
        {
            NextKuaiX = LeftPosX;
        }
        else if (HereCreatedPoaint == 1)
        {
            NextKuaiX = RightPosX;
        }
        else
        {
            NextKuaiX = CenterPosX;
        }
        //更改砖顶状态                          
        Kuai.GetComponent<GKtwoKuaiMgr>().posType = (PostionType)HereCreatedPoaint;

        // Spawns the brick half its height above the FightCamera's orthographic size in y, under
        // RootTransform rather than the stack parent.
        Kuai.transform.localPosition = new Vector3(NextKuaiX, GameObject.Find("FightCamera").GetComponent<Camera>().orthographicSize + KuaiH / 2);
        Kuai.GetComponent<GKtwoKuaiMgr>().KuaiState = KuaiState.DownIng;
        Kuai.transform.parent = RootTransform;
    }

    //移动奔跑者
    void MoveRen()
    {
        if (!isOver)
        {
            if (InputManager.GetMouseButtonDown(0))
            {
                GoMoveRen();
            }
        }
    }
    void GoMoveRen()
    {
        // Alternates the two shout sounds, one on each runner, on each click.
        if (ha == 1)
        {
            SingleClass<MusicMgr>.Instance.PlayMusci(WhiteRen, "ha1");
            ha = 2;
        }
        else
        {
            SingleClass<MusicMgr>.Instance.PlayMusci(BlackRen, "ha2");
            ha = 1;
        }
        //层层判断移动
        if (BlackRenPos == PostionType.Left && WhiteRenPos == PostionType.Right)
        {
            // OldPos records the column being left before MoveRen starts the move.
            BlackRen.GetComponent<GKtwoRenMgr>().OldPos = new Vector3(LeftPosX, BlackRen.transform.localPosition.y);
            BlackRen.GetComponent<GKtwoRenMgr>().MoveRen(CenterPosX);
            BlackRenPos = PostionType.Center;
        }
        else if (BlackRenPos == PostionType.Center && WhiteRenPos == PostionType.Right)
        {
            BlackRen.GetComponent<GKtwoRenMgr>().OldPos = new Vector3(CenterPosX, BlackRen.transform.localPosition.y);
            WhiteRen.GetComponent<GKtwoRenMgr>().OldPos = new Vector3(RightPosX, WhiteRen.transform.localPosition.y);
            BlackRen.GetComponent<GKtwoRenMgr>().ChangeDirection(true);
            BlackRen.GetComponent<GKtwoRenMgr>().MoveRen(LeftPosX);
            WhiteRen.GetComponent<GKtwoRenMgr>().MoveRen(CenterPosX);
            BlackRenPos = PostionType.Left;
            WhiteRenPos = PostionType.Center;
        }
        else if (BlackRenPos == PostionType.Left && WhiteRenPos == PostionType.Center)
        {
            WhiteRen.GetComponent<GKtwoRenMgr>().OldPos = new Vector3(CenterPosX, WhiteRen.transform.localPosition.y);
            WhiteRen.GetComponent<GKtwoRenMgr>().ChangeDirection(true);
            WhiteRen.GetComponent<GKtwoRenMgr>().MoveRen(RightPosX);
            WhiteRenPos = PostionType.Right;
        }
        // Every handled click resets the inherited TouchTimes, whether or not a runner moved.
        TouchTimes = 0;
    }

    //检查位置（满3列后向下平移一格）
    void CheckRenPosY()
    {
        if (Score > GameInit.Instance.AllMoveDownScore)
        {
            // Lowers the whole stack parent, which holds the starting bricks and the runners, by
            // one brick height.
            ParentTransform.localPosition = new Vector3(0, ParentTransform.localPosition.y - KuaiH);
        }
    }
    //摄像机逐渐变远
    void FarFightCamare()
    {
        // Grows only until the size reaches CameraFarMax times the main camera's size.
        if (FightCamera.GetComponent<Camera>().orthographicSize < Camera.main.orthographicSize * GameInit.Instance.CameraFarMax)
        {
            // Adds cameraGrowth spread over the fixed steps in stepTime, where 0.02 is Unity's default
            // fixed step. Over stepTime seconds the size grows by about cameraGrowth. Example:
            // cameraGrowth = 0.044, stepTime = 1.5 s gives 75 steps of about 0.00059 each.
            FightCamera.GetComponent<Camera>().orthographicSize = FightCamera.GetComponent<Camera>().orthographicSize + cameraGrowth / (stepTime / 0.02f);
        }
    }
}
