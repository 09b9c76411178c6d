/*
 * Runs a colour-matching level. Two figures stand on two guns at mirrored x positions, large balls
 * of a random colour drop from above the centre, and a small coloured ball appears at the white
 * figure's BallPos on its own timer. Two Invoke loops run side by side: Go and GoCreateBigBall
 * reschedule each other, as do GoChange, GoChangeSmallBall and ChangeSmallBall. A tap in Update
 * launches the waiting small ball upward with a physics force. AddScore adjusts both timers from
 * level data and raises the drop speed. Over cancels both loops and freezes the big balls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*关卡6*/
public class PlainFight : FightBase
{
    private float GunH;
    public GameObject WhiteRen;
    public GameObject BlackRen;
    public GameObject WhiteGun; public GameObject BlackGun;//左右枪
    private GameObject SmallBall;
    private float LeftGunX; private float RightGunX;//左右枪坐标

    /// <summary>
    /// Delays used on the first call only. While Score is 0, Go and GoChange switch these to the
    /// level's initial intervals.
    /// </summary>
    private float CreateBallTime = 0.1f;//生成大球时间
    private float ChangeBallTime = 0.1f;//变色时间
    /// <summary>
    /// Order of the small ball's colour cycle. BallColorType_i walks through the first three
    /// entries, or through all four in single mode levels 10, 12 and 14.
    /// </summary>
    private BallColorType[] ballColorType = new BallColorType[] { BallColorType.Red, BallColorType.Blue, BallColorType.Green, BallColorType.Other };
    /// <summary>
    /// Bag of colour indices drawn without replacement in GoCreateBigBall and refilled when empty.
    /// </summary>
    private List<int> CreatedColor = new List<int>() { 0, 1, 2 };
    private int BallColorType_i = 0;
    public int BallDownSpeed { private set; get; }//球下落速度

    private bool isTouch;
    /// <summary>
    /// True only while a small ball is waiting to be launched. It guards MoveRen so each ball is
    /// launched only once.
    /// </summary>
    private bool isHaveSmallBall = false;
    /// <summary>
    /// Colour of the last big ball. It starts as the enum's default value.
    /// </summary>
    private BallColorType oldColor;
    /// <summary>
    /// Alternates between 1 and 2 to switch the launch sound between the two figures.
    /// </summary>
    private int ha = 1;
    protected override void OnStart()
    {
        Init();
        // InFightType 0 starts both loops at once; 1 waits two seconds in DeleaGo first.
        if (SingleClass<GameInit>.Instance.InFightType == 0)
        {
            Go();
            GoChange();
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
        GoChange();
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
        // Gun x positions come from a global setting mirrored around 0, not from the level data.
        LeftPosX = -SingleClass<GameInit>.Instance.GKsixRenX;
        RightPosX = SingleClass<GameInit>.Instance.GKsixRenX;
    }


    public override void Init(int TheGkId = 0, int Type = 0)
    {
        base.Init(TheGkId);
        CreateBallTime = 0.1f;
        ChangeBallTime = 0.1f;


        if (SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 10 ||
            (SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 12) ||
            SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 14)
        {
            CreatedColor.Add(4);
        }
        // Resets the colour cycle to its first entry and empties the bag, so the first big ball
        // refills it.
        BallColorType_i = 0;
        CreatedColor.Clear();

        BallDownSpeed = (int)theGkDate.TheGkDates[Datteid].InitDownSpeed;
        // Positions must be set before the guns and figures, which are placed from LeftPosX and
        // RightPosX.
        InitRenPos();
        InitGun();
        CreateRen();
        isHaveSmallBall = false;
        isOver = false;
    }

    public override void Go(int type = 0)
    {
        if (isOver) return;
        // GoCreateBigBall calls Go again, so this Invoke keeps big balls coming until Over cancels
        // it.
        Invoke("GoCreateBigBall", CreateBallTime);
        if (Score == 0)
        {
            CreateBallTime = theGkDate.TheGkDates[Datteid].CreateGunTimeInit;
        }
    }


    public override void OnClearGameScene()//清条事件
    {
        UITopWeiget.Instance.gameObject.SetActive(false);
        clearCount = 0;
        childCount = ParentTransform.childCount;
        clearTr = null;
        for (int i = 0; i < childCount; i++)
        {
            clearTr = ParentTransform.GetChild(i);
            // Only big balls are removed here; the small ball and the figures stay.
            if (clearTr != null && clearTr.tag.Equals("BigBall"))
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
        // Stops input and both loops and removes the waiting small ball. Every big ball is then
        // stopped: its body sleeps, its Y position is frozen and its scaling is turned off.
        isTouch = false;
        CancelInvoke("GoCreateBigBall");
        CancelInvoke("GoChangeSmallBall");
        Destroy(SmallBall);
        GameObject[] balls = GameObject.FindGameObjectsWithTag("BigBall");
        for (int i = 0; i < balls.Length; i++)
        {
            Rigidbody2D rig = balls[i].GetComponent<Rigidbody2D>();
            if (rig != null)
            {
                rig.Sleep();
                rig.constraints = RigidbodyConstraints2D.FreezePositionY;
            }
            balls[i].GetComponent<GksixBallMgr>().IsScale = false;
        }
    }

    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        if (a_initData)
        {
            Init();
            Go();
            GoChange();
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
            GameObject obj = null;
            try
            {
                // FindGameObjectWithTag throws when the tag is not defined in the project, so a
                // failure is treated as no dead ball.
                obj = GameObject.FindGameObjectWithTag("GK6DeadBigBall");
            }
            catch
            {
                obj = null;
            }
            if (obj != null)
            {
                Destroy(obj);
            }
            // The unlaunched small ball is dropped and the flag is cleared so a tap cannot reach a
            // destroyed object. The next small ball comes from GoChange.
            Destroy(SmallBall);
            isHaveSmallBall = false;
            GameObject[] balls = GameObject.FindGameObjectsWithTag("BigBall");
            foreach (var item in balls)
            {
                // Lets the remaining big balls continue after the loss.
                item.GetComponent<GksixBallMgr>().Iscontinue = true;
            }
            // Both figures are rebuilt before the two loops restart.
            Destroy(WhiteRen);
            Destroy(BlackRen);
            CreateRen();
            isOver = false;
            isTouch = true;
            Go();
            GoChange();
        }
    }

    public void AddScore()
    {
        SuccessTime++;
        Debug.Log("level4 成功次数" + SuccessTime);
        Score += 1;
        SclorLabel.text = Score.ToString();

        // In single mode levels 8, 10, 12 and 14, each point is also passed to that mode's
        // controller.
        if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            if (SingleClass<GameInit>.Instance.NowGKid == 8)
            {
                ((SingleModeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(1);
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 10)
            {
                ((SingleModeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(1);
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 12)
            {
                ((SingleModeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(1);
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 14)
            {
                ((SingleModeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(1);
            }
        }
        // Adjusts the big-ball interval by the level's step and raises the drop speed toward its
        // cap.
        ChangeBallCreateTime();
        ChangeBallDownSpeed();
        // The colour timer changes only on every third point: scores 3, 6, 9 and so on.
        if (Score % 3 == 0)
        {
            ChangeBallChangeTime();
        }
    }

    /// <summary>
    /// 初始化枪
    /// </summary>
    private void InitGun()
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
            obj.transform.parent = ParentTransform;
            obj.transform.localPosition = new Vector3(posx, 0);
            if (i == 0)
            {
                // GunH is the black gun's sprite height. CreateRen stands both figures on top of
                // it.
                GunH = obj.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
                BlackGun = obj;
            }
            else if (i == 1)
            {
                WhiteGun = obj;
            }

        }
    }
    /// <summary>
    /// 创建人
    /// </summary>
    private void CreateRen()
    {
        WhiteRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenWhite", "GK" + gkid);
        BlackRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenBlack", "GK" + gkid);
        WhiteRen.transform.parent = ParentTransform;
        BlackRen.transform.parent = ParentTransform;
        // Both figures use the white sprite's height. With height 2 and GunH 1.5 they sit at y = 1
        // + 1.5 = 2.5.
        float y = WhiteRen.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
        // The white figure stands over the right gun and the black one over the left.
        WhiteRen.transform.localPosition = new Vector3(RightPosX, y / 2f + GunH, 0);
        BlackRen.transform.localPosition = new Vector3(LeftPosX, y / 2f + GunH, 0);
    }

    public void GoChange()
    {
        if (isOver) return;
        // ChangeSmallBall calls GoChange first, so this Invoke keeps new small balls coming on
        // their own timer.
        Invoke("GoChangeSmallBall", ChangeBallTime);
        if (Score == 0)
        {
            ChangeBallTime = theGkDate.TheGkDates[Datteid].ChangeBallTimeInit;
        }
    }

    private void GoChangeSmallBall()
    {
        // Uses the current index, then advances it. Normally it wraps after 2, giving Red, Blue,
        // Green, Red and so on. In single mode levels 10, 12 and 14 it wraps after 3, which adds
        // Other.
        ChangeSmallBall(ballColorType[BallColorType_i]);
        BallColorType_i++;
        if (SingleClass<GameInit>.Instance.GKType == 0)
        {
            if (BallColorType_i > 2)
            {
                BallColorType_i = 0;
            }
        }
        else if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            if (SingleClass<GameInit>.Instance.NowGKid == 10 ||
            (SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 12) ||
            SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 14)
            {
                if (BallColorType_i > 3)
                {
                    BallColorType_i = 0;
                }
            }
            else if (BallColorType_i > 2)
            {
                BallColorType_i = 0;
            }
        }
    }

    /// <summary>
    /// 变色
    /// </summary>
    private void ChangeSmallBall(BallColorType type)
    {
        // Schedules the next change before doing this one.
        GoChange();
        WhiteRen.GetComponent<Animator>().Play("GK6WhiteRenFight", 0, 0f);
        // Small balls still in state 0 were never launched and are replaced. Launched ones in
        // state 1 are left to fly.
        GameObject[] balls = GameObject.FindGameObjectsWithTag("SmallBall");
        for (int i = 0; i < balls.Length; i++)
        {
            if (balls[i].GetComponent<GKsixSmallBallMgr>().SmallBallState == 0)
            {
                Destroy(balls[i]);
            }
        }
        // The prefab name is SmallBall plus the colour's enum name and, in single mode, a level
        // suffix: Blue on level 12 gives SmallBallBlue3.
        string a = "SmallBall" + type.ToString();
        if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            if (SingleClass<GameInit>.Instance.NowGKid == 8)
            {
                a += 1;
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 10)
            {
                a += 2;
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 12)
            {
                a += 3;
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 14)
            {
                a += 4;
            }
        }
        SmallBall = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, a, "GK" + gkid);
        SmallBall.GetComponent<GKsixSmallBallMgr>().SmallBallColor = type;
        SmallBall.GetComponent<GKsixSmallBallMgr>().SmallBallState = 0;
        // Placed at the white figure's BallPos in world space before parenting. Unity keeps the
        // world position when the parent is set this way.
        SmallBall.transform.position = WhiteRen.transform.Find("BallPos").position;
        SmallBall.transform.parent = ParentTransform;
        // Arms MoveRen so the next tap launches this ball.
        isHaveSmallBall = true;
    }

    /// <summary>
    /// 出现大球
    /// </summary>
    private void GoCreateBigBall()
    {
        isTouch = true;
        Go();

        // Refills the bag with three colours, or four in single mode levels 10, 12 and 14.
        if (CreatedColor.Count == 0)
        {
            CreatedColor.Add(0);
            CreatedColor.Add(1);
            CreatedColor.Add(2);
            if (SingleClass<GameInit>.Instance.GKType == 1)
            {
                if (SingleClass<GameInit>.Instance.NowGKid == 10 ||
                (SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 12) ||
                SingleClass<GameInit>.Instance.GKType == 1 && SingleClass<GameInit>.Instance.NowGKid == 14)
                {
                    CreatedColor.Add(3);
                }
            }
        }
        // Draws a colour. If it matches the last big ball's colour, that entry is removed and
        // another is drawn from the rest. Trace: bag {0,1,2} with last colour 1; drawing 1 removes
        // it, leaving {0,2}; drawing 2 then removes 2 as well, leaving {0} for the next ball.
        int typeI = Random.Range(0, CreatedColor.Count);
        int a = CreatedColor[typeI];
        if ((int)oldColor == a)
        {
            CreatedColor.RemoveAt(typeI);
            typeI = Random.Range(0, CreatedColor.Count);
            a = CreatedColor[typeI];
        }
        oldColor = (BallColorType)a;
        // The drawn entry is always taken out, so each colour appears at most once per refill.
        CreatedColor.RemoveAt(typeI);
        CreateBigBall((BallColorType)a);
    }

    /// <summary>
    /// 创建大球
    /// </summary>
    private void CreateBigBall(BallColorType type)
    {
        // The name is built like the small ball's: BigBall plus the colour name, with the level
        // suffix in single mode.
        string a = "BigBall" + type.ToString();
        if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            if (SingleClass<GameInit>.Instance.NowGKid == 8)
            {
                a += 1;
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 10)
            {
                a += 2;
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 12)
            {
                a += 3;
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 14)
            {
                a += 4;
            }
        }
        GameObject ball = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, a, "GK" + gkid);
        ball.GetComponent<GksixBallMgr>().BallColor = type;
        ball.transform.parent = ParentTransform;
        // Appears at the centre, at twice the orthographic size and at half scale.
        ball.transform.localPosition = new Vector3(0, Camera.main.orthographicSize * 2f);
        ball.transform.localScale = new Vector3(0.5f, 0.5f, 1);
    }




    /// <summary>
    /// 改变球倒的时间
    /// </summary>
    private void ChangeBallCreateTime()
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
        // The speed is capped before it can overshoot: speed 8, step 3 and max 10 give 10, not 11.
        // The step is truncated to an int.
        if (BallDownSpeed < theGkDate.TheGkDates[Datteid].DownSpeedMax)
        {
            if (BallDownSpeed + (int)theGkDate.TheGkDates[Datteid].DownSpeedPerAdd > theGkDate.TheGkDates[Datteid].DownSpeedMax)
            {
                BallDownSpeed = (int)theGkDate.TheGkDates[Datteid].DownSpeedMax;
            }
            else
            {
                BallDownSpeed += (int)theGkDate.TheGkDates[Datteid].DownSpeedPerAdd;
            }
        }
        else
        {
            BallDownSpeed = (int)theGkDate.TheGkDates[Datteid].DownSpeedMax;
        }
    }


    /// <summary>
    /// 改变颜色球的时间
    /// </summary>
    private void ChangeBallChangeTime()
    {
        // Same rule as the spawn interval, applied to the colour-change delay.
        if (ChangeBallTime > theGkDate.TheGkDates[Datteid].ChangeBallTimeMin)
        {
            ChangeBallTime += theGkDate.TheGkDates[Datteid].ChangeBallTimePreAdd;
        }
        else
        {
            ChangeBallTime = theGkDate.TheGkDates[Datteid].ChangeBallTimeMin;
        }
    }

    /// <summary>
    /// 移动人
    /// </summary>
    private void MoveRen()
    {
        if (InputManager.GetMouseButtonDown(0))
        {
            // Only a waiting small ball can be launched; taps between balls do nothing.
            if (isHaveSmallBall)
            {
                isHaveSmallBall = false;
                // The launch sound alternates between the white figure's ha1 and the black
                // figure's ha2.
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

                BlackRen.GetComponent<Animator>().Play("GK6BlackRenFight", 0, 0f);
                // State 1 marks the ball as launched so ChangeSmallBall will not destroy it. The
                // ball is lifted 0.9 and given a gravity-free Rigidbody2D, which a single force of
                // 1300 pushes upward.
                SmallBall.GetComponent<GKsixSmallBallMgr>().SmallBallState = 1;
                SmallBall.transform.localPosition = new Vector3(SmallBall.transform.localPosition.x, SmallBall.transform.localPosition.y + 0.9f);
                Rigidbody2D rig2d = SmallBall.AddComponent<Rigidbody2D>();
                rig2d.gravityScale = 0;
                rig2d.AddForce(Vector3.up * 1300f);
                // The white figure returns to its idle animation once the ball has left it.
                WhiteRen.GetComponent<Animator>().Play("Nomal");
            }
        }
    }
}
