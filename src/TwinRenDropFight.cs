/*
 * Runs a level in which WhiteRen and BlackRen stand at one height while a white and a black bar
 * are spawned on opposite sides, one on a top row and one on a bottom row, and each tap swaps
 * which of the two is large. Once isWhiteGunChangedPos and isBlackGunChangedPos are both true
 * (they are set to true only from outside this class), AddScore adds 2, raises the fall speed and
 * spawns the next pair through Go and CreateGun. Up to AllMoveDownScore the two spawn rows rise by
 * two bar heights per score. Past it, ParentTransform is lowered by the same amount instead, and
 * FixedUpdate widens the fight camera in steps paced by the time between scores. Under GKType 1
 * the class serves the fight held by the FightCtrl object: it caps spawns at WillcreateTimes and
 * passes scores and the end of play to that fight.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class TwinRenDropFight : FightBase
{
    /// <summary>
    /// Bar height, read from sprite bounds in InitGun or in the first CreateGun. The stack, the
    /// spawn rows and the parent shift all move in multiples of it.
    /// </summary>
    public float GunH;

    /// <summary>
    /// Bar width. CreateGun uses it to place each new bar just beyond half the fight camera's
    /// orthographic size from the centre.
    /// </summary>
    public float GunW;

    public GameObject WhiteRen;

    public GameObject BlackRen;

    /// <summary>
    /// The pair from the latest CreateGun. Each call overwrites both fields, so TheOver and
    /// TheAgain act only on the newest pair.
    /// </summary>
    private GameObject WhiteGun;

    private GameObject BlackGun;

    /// <summary>
    /// Y of the top spawn row, first read from the world position of WhiteRen's Head child in
    /// CreateOneRen. BottomPosY sits GKthreeGunChaZhi below it.
    /// </summary>
    public float TopPosY;

    public float BottomPosY;

    /// <summary>
    /// Amount subtracted from both ends of the random bar-scale range in CreateGun. Init resets it
    /// to 0.
    /// </summary>
    public float GunScaleXiShu;

    /// <summary>
    /// Top makes that figure large (GK3RenScaleToda) and Bottom makes it small (GK3RenScaleToxiao).
    /// Every assignment in this class gives the two types opposite values.
    /// </summary>
    public GK3RenType WhiteRenType;

    public GK3RenType BlackRenType = GK3RenType.Bottom;

    private bool isGo;

    /// <summary>
    /// When false, OnUpdate skips tap handling but still polls for a score.
    /// </summary>
    public bool isMove = true;

    /// <summary>
    /// When false, OnUpdate and FixedUpdate do nothing, so this instance stays idle.
    /// </summary>
    public bool isCurrModol = true;

    /// <summary>
    /// Under GKType 1, the number of pairs CreateGun may spawn. willCreateTimes_jishu counts them,
    /// and OnClearGameScene takes one back.
    /// </summary>
    public int WillcreateTimes;

    public int willCreateTimes_jishu;

    private float stepTime;

    /// <summary>
    /// Time.time of the previous score, used to measure stepTime.
    /// </summary>
    private float lastStepTime;

    /// <summary>
    /// cameraGrowth and the time stepTime between scores feed FarFightCamare. Both must be above
    /// zero before it runs.
    /// </summary>
    private float cameraGrowth;

    /// <summary>
    /// Fall speed, starting at InitDownSpeed truncated to an int, e.g. 3.7 gives 3.
    /// ChangeGunDownSpeed raises it on each score.
    /// </summary>
    public int GunSpeed { get; private set; }

    public bool isWhiteGunChangedPos { get; set; }

    public bool isBlackGunChangedPos { get; set; }

    /// <summary>
    /// InFightType 0 spawns the first pair at once and 1 waits two seconds through DeleaGo. Any
    /// other value spawns nothing until Go or GoDeleaGo is called.
    /// </summary>
    protected override void OnStart()
    {
        Init();
        if (SingleClass<GameInit>.Instance.InFightType == 0)
        {
            Go();
        }
        else if (SingleClass<GameInit>.Instance.InFightType == 1)
        {
            StartCoroutine(DeleaGo());
        }
    }

    public void GoDeleaGo(int type)
    {
        StartCoroutine(DeleaGo(type));
    }

    /// <summary>
    /// Sets isGo before the wait. Go still skips the spawn if the level has ended during the two
    /// seconds.
    /// </summary>
    private IEnumerator DeleaGo(int type = 0)
    {
        isGo = true;
        yield return new WaitForSeconds(2f);
        Go(type);
    }

    /// <summary>
    /// AddScore is polled every frame and returns at once until both change flags are set.
    /// </summary>
    protected override void OnUpdate()
    {
        if (isCurrModol && !isOver)
        {
            if (isMove)
            {
                MoveRen();
            }
            AddScore();
        }
    }

    private void FixedUpdate()
    {
        // Does nothing before AllMoveDownScore is passed, and waits until AddScore has given
        // cameraGrowth and stepTime values.
        if (isCurrModol && Score > SingleClass<GameInit>.Instance.AllMoveDownScore && cameraGrowth>0.0 && stepTime > 0.0)
        {
            FarFightCamare();
        }
    }

    public override void Go(int type = 0)
    {
        if (!isOver)
        {
            CreateGun();
        }
    }

    /// <summary>
    /// Frees one spawn slot, so a later CreateGun under GKType 1 can run again.
    /// </summary>
    public override void OnClearGameScene()
    {
        --willCreateTimes_jishu;
    }

    /// <summary>
    /// GKType 0 ends the level here. GKType 1 only marks this part over and hands the end to the
    /// FightCtrl object's fight.
    /// </summary>
    public override void Over()
    {
        if (SingleClass<GameInit>.Instance.GKType == 0)
        {
            base.Over();
            TheOver();
            ShakeCamare(GameOverType.Normal);
        }
        else if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            isOver = true;
            GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl.Over();
        }
    }

    /// <summary>
    /// Strips GKthreeGunMgr from the current pair, puts each active bar's Rigidbody2D to sleep and
    /// freezes the matching figure's animation. It also cancels any CreateGun scheduled by name
    /// with Invoke.
    /// </summary>
    public void TheOver()
    {
        Object.Destroy(WhiteGun.GetComponent<GKthreeGunMgr>());
        Object.Destroy(BlackGun.GetComponent<GKthreeGunMgr>());
        if (WhiteGun.activeSelf && WhiteGun.GetComponent<Rigidbody2D>() != null)
        {
            WhiteGun.GetComponent<Rigidbody2D>().Sleep();
            WhiteRen.GetComponent<Animator>().speed = 0f;
        }
        if (BlackGun.activeSelf && BlackGun.GetComponent<Rigidbody2D>() != null)
        {
            BlackGun.GetComponent<Rigidbody2D>().Sleep();
            BlackRen.GetComponent<Animator>().speed = 0f;
        }
        CancelInvoke("CreateGun");
    }

    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        if (a_initData)
        {
            // FightBase.Again has emptied the scene; TheAgain(true) only clears RootTransform and
            // returns. Init and Go then rebuild it.
            TheAgain(a_initData);
            Init();
            Go();
        }
        else
        {
            TheAgain(a_initData);
        }
    }

    /// <summary>
    /// With true it only clears RootTransform. With false it destroys the current pair, resumes the
    /// figures and spawns a new pair.
    /// </summary>
    public void TheAgain(bool a_initData)
    {
        if (a_initData)
        {
            NGUITools.DestroyChildren(RootTransform);
            return;
        }
        else
        {
            for (int i = 0; i < RootTransform.childCount; i++)
            {
                Object.Destroy(WhiteGun);
                Object.Destroy(BlackGun);
            }
        }
        // Resumes the animations that TheOver froze.
        WhiteRen.GetComponent<Animator>().speed = 1f;
        BlackRen.GetComponent<Animator>().speed = 1f;
        // A dead figure has its flag cleared and replays from frame 0 the size animations for the
        // types already held, so both figures again show the sizes that WhiteRenType and
        // BlackRenType say.
        if (WhiteRen.GetComponent<GkthreeRenMgr>().IsDead)
        {
            WhiteRen.GetComponent<GkthreeRenMgr>().IsDead = false;
            if (WhiteRenType == GK3RenType.Top)
            {
                WhiteRenType = GK3RenType.Top;
                BlackRenType = GK3RenType.Bottom;
                WhiteRen.GetComponent<Animator>().Play("GK3RenScaleToda", 0, 0f);
                BlackRen.GetComponent<Animator>().Play("GK3RenScaleToxiao", 0, 0f);
            }
            else if (WhiteRenType == GK3RenType.Bottom)
            {
                WhiteRenType = GK3RenType.Bottom;
                BlackRenType = GK3RenType.Top;
                WhiteRen.GetComponent<Animator>().Play("GK3RenScaleToxiao", 0, 0f);
                BlackRen.GetComponent<Animator>().Play("GK3RenScaleToda", 0, 0f);
            }
        }
        if (BlackRen.GetComponent<GkthreeRenMgr>().IsDead)
        {
            BlackRen.GetComponent<GkthreeRenMgr>().IsDead = false;
            if (BlackRenType == GK3RenType.Top)
            {
                WhiteRenType = GK3RenType.Bottom;
                BlackRenType = GK3RenType.Top;
                WhiteRen.GetComponent<Animator>().Play("GK3RenScaleToxiao", 0, 0f);
                BlackRen.GetComponent<Animator>().Play("GK3RenScaleToda", 0, 0f);
            }
            else if (BlackRenType == GK3RenType.Bottom)
            {
                WhiteRenType = GK3RenType.Top;
                BlackRenType = GK3RenType.Bottom;
                WhiteRen.GetComponent<Animator>().Play("GK3RenScaleToda", 0, 0f);
                BlackRen.GetComponent<Animator>().Play("GK3RenScaleToxiao", 0, 0f);
            }
        }
        isOver = false;
        isGo = true;
        // The new pair spawns at the current TopPosY and BottomPosY, so the rise earned before the
        // loss is kept.
        Go();
    }

    /// <summary>
    /// Mirrors the figures about x = 0 using RenX from the current level data.
    /// </summary>
    protected override void InitRenPos()
    {
        LeftPosX = -theGkDate.TheGkDates[Datteid].RenX;
        RightPosX = theGkDate.TheGkDates[Datteid].RenX;
    }

    /// <summary>
    /// Resets per-run state. Type 0 also builds the starting stack and both figures, and
    /// CreateOneRen is what sets TopPosY and BottomPosY for CreateGun.
    /// </summary>
    public override void Init(int TheGkId = 0, int Type = 0)
    {
        base.Init(TheGkId);
        GunScaleXiShu = 0f;
        WhiteRenType = GK3RenType.Top;
        BlackRenType = GK3RenType.Bottom;
        isWhiteGunChangedPos = false;
        isBlackGunChangedPos = false;
        GunSpeed = (int)theGkDate.TheGkDates[Datteid].InitDownSpeed;
        willCreateTimes_jishu = 0;
        InitRenPos();
        if (Type == 0)
        {
            InitGun();
            CreateOneRen();
        }
        isOver = false;
        isGo = false;
    }

    /// <summary>
    /// Stacks GKthreeGunNum static bars (GunState 1, Rigidbody2D removed) under ParentTransform,
    /// black at even i and white at odd i. The centre of bar i is at GunH / 2 + i * GunH, so with
    /// GunH 0.5 bar 0 sits at 0.25 and bar 3 at 1.75.
    /// </summary>
    private void InitGun()
    {
        string a_resourcesName = "";
        for (int i = 0; i < SingleClass<GameInit>.Instance.GKthreeGunNum; i++)
        {
            if (i % 2 == 0)
            {
                a_resourcesName = "GunBlack";
            }
            else
            {
                a_resourcesName = "GunWhite";
            }
            GameObject gun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, a_resourcesName, "GK" + gkid);
            gun.GetComponent<GKthreeGunMgr>().GunState = 1;
            Object.Destroy(gun.GetComponent<Rigidbody2D>());
            gun.transform.parent = ParentTransform;
            // Every bar overwrites GunH and GunW, so the last one loaded sets them.
            GunH = gun.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
            GunW = gun.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            gun.transform.localPosition = new Vector3(0f, GunH / 2f + i * GunH, 0f);
            gun.transform.localScale = new Vector3(Random.Range(SingleClass<GameInit>.Instance.GKthreeGunScaleXmin, SingleClass<GameInit>.Instance.GKthreeGunScaleXmax), 1f, 1f);
        }
    }

    /// <summary>
    /// Loads both figures at one height on top of the stack. A non-zero RenY replaces that height
    /// and resets the types to white Top and black Bottom. The spawn rows are read only when
    /// BlackRenPos is Left.
    /// </summary>
    public void CreateOneRen(float RenY = 0f)
    {
        WhiteRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenWhite", "GK" + gkid);
        BlackRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenBlack", "GK" + gkid);
        RenH = WhiteRen.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
        // On top of this level's stack, e.g. Score 0, GKthreeGunNum 20 and GunH 0.5 give 10.
        RenInitPosy = (Score + SingleClass<GameInit>.Instance.GKthreeGunNum) * GunH;
        if (RenY != 0f)
        {
            RenInitPosy = RenY;
            WhiteRenType = GK3RenType.Top;
            BlackRenType = GK3RenType.Bottom;
        }
        WhiteRen.transform.parent = ParentTransform;
        BlackRen.transform.parent = ParentTransform;
        WhiteRen.transform.localPosition = new Vector3((WhiteRenPos == PostionType.Left) ? LeftPosX : RightPosX, RenInitPosy, 0f);
        BlackRen.transform.localPosition = new Vector3((BlackRenPos == PostionType.Left) ? LeftPosX : RightPosX, RenInitPosy, 0f);
        if (BlackRenPos == PostionType.Left)
        {
            TopPosY = WhiteRen.transform.Find("Head").transform.position.y;
            BottomPosY = TopPosY - SingleClass<GameInit>.Instance.GKthreeGunChaZhi;
            // Black starts small, to match BlackRenType Bottom.
            BlackRen.GetComponent<Animator>().Play("GK3RenScaleToxiao");
        }
    }

    public void DestroyRen()
    {
        Object.Destroy(WhiteRen);
        Object.Destroy(BlackRen);
    }

    /// <summary>
    /// Spawns one white and one black bar under RootTransform at the two spawn rows with a shared
    /// random x scale, and sets GunState 0 on both. Under GKType 1 it stops once the count reaches
    /// WillcreateTimes.
    /// </summary>
    private void CreateGun()
    {
        if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            if (willCreateTimes_jishu == WillcreateTimes)
            {
                return;
            }
            ++willCreateTimes_jishu;
        }
        if (!isGo)
        {
            isGo = true;
        }
        WhiteGun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "GunWhite", "GK" + gkid);
        BlackGun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "GunBlack", "GK" + gkid);
        WhiteGun.transform.parent = RootTransform;
        BlackGun.transform.parent = RootTransform;

        // Sizes come from the new white bar only when InitGun has not set them, as after Init with
        // Type 1.
        if (GunW == 0f)
        {
            GunW = WhiteGun.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        }

        if (GunH == 0f)
        {
            GunH = WhiteGun.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
        }
        // The int overload of Random.Range excludes the max, so whiteRow is 0 or 1. With 0 white
        // takes the top row, with 1 the bottom; black takes the other row on the other side.
        var whiteRow = Random.Range(0, 2);
        // For PrireTec, white always comes in at the top row.
        if (SingleClass<GameInit>.Instance.APKtype == GameInit.APKtypeEnum.PrireTec)
        {
            whiteRow=0;
        }
        
        if (whiteRow == 0)
        {
            // E.g. GunW 2 and orthographicSize 5 put white at x = 1 + 2.5 = 3.5 and black at -3.5.
            WhiteGun.transform.localPosition = new Vector3(GunW / 2f + GameObject.Find("FightCamera").GetComponent<Camera>().orthographicSize / 2f, TopPosY);
            BlackGun.transform.localPosition = new Vector3(-(GunW / 2f + GameObject.Find("FightCamera").GetComponent<Camera>().orthographicSize / 2f), BottomPosY);
        }
        else
        {
            WhiteGun.transform.localPosition = new Vector3(GunW / 2f + GameObject.Find("FightCamera").GetComponent<Camera>().orthographicSize / 2f, BottomPosY);
            BlackGun.transform.localPosition = new Vector3(-(GunW / 2f + GameObject.Find("FightCamera").GetComponent<Camera>().orthographicSize / 2f), TopPosY);
        }
        // Both bars share one scale. With min 0.8, max 1.2 and GunScaleXiShu 0.1, the float range
        // is 0.7 to 1.1.
        float scaleX = Random.Range(SingleClass<GameInit>.Instance.GKthreeGunScaleXmin - GunScaleXiShu, SingleClass<GameInit>.Instance.GKthreeGunScaleXmax - GunScaleXiShu);
        WhiteGun.transform.localScale = new Vector3(scaleX, WhiteGun.transform.localScale.y);
        // Black's y scale is copied from white's.
        BlackGun.transform.localScale = new Vector3(scaleX, WhiteGun.transform.localScale.y);
        WhiteGun.GetComponent<GKthreeGunMgr>().GunState = 0;
        BlackGun.GetComponent<GKthreeGunMgr>().GunState = 0;
    }

    /// <summary>
    /// Adds DownSpeedPerAdd (truncated) while below DownSpeedMax, so the last step can pass it,
    /// e.g. 8 with add 3 and max 10 gives 11.
    /// </summary>
    private void ChangeGunDownSpeed()
    {
        if (GunSpeed < theGkDate.TheGkDates[Datteid].DownSpeedMax)
        {
            GunSpeed += (int)theGkDate.TheGkDates[Datteid].DownSpeedPerAdd;
        }
    }

    /// <summary>
    /// On even scores it grows by GKthreeGunScaleXiShuPreAdd while below the max, and it is clamped
    /// to the max if above.
    /// </summary>
    private void ChangeGunScaleXiShu()
    {
        if (GunScaleXiShu < SingleClass<GameInit>.Instance.GKthreeGunScaleXiShuMax)
        {
            if (Score % 2 == 0)
            {
                GunScaleXiShu += SingleClass<GameInit>.Instance.GKthreeGunScaleXiShuPreAdd;
            }
        }
        else if (GunScaleXiShu > SingleClass<GameInit>.Instance.GKthreeGunScaleXiShuMax)
        {
            GunScaleXiShu = SingleClass<GameInit>.Instance.GKthreeGunScaleXiShuMax;
        }
    }

    /// <summary>
    /// Past AllMoveDownScore each score lowers ParentTransform by two bar heights, so the stack and
    /// figures sink while the spawn rows stay put.
    /// </summary>
    private void CheckRenPosY()
    {
        if (Score > SingleClass<GameInit>.Instance.AllMoveDownScore)
        {
            ParentTransform.localPosition = new Vector3(0f, ParentTransform.localPosition.y - 2f * GunH, 0f);
        }
    }
    
    /// <summary>
    /// Runs only after both bars of the pair have changed position, and clears both flags so one
    /// pair scores once.
    /// </summary>
    public void AddScore()
    {
        if (!isWhiteGunChangedPos || !isBlackGunChangedPos)
        {
            return;
        }

        if (Score > SingleClass<GameInit>.Instance.AllMoveDownScore)
        {
            // stepTime is the time between the last two scores past the threshold. FarFightCamare
            // spreads cameraGrowth over it.
            stepTime = Time.time - lastStepTime;
            lastStepTime = Time.time;
        }
        else
        {
            // Growth from mainCamareSize to CameraFarMax times it, split over the scores still to
            // come. E.g. size 5, CameraFarMax 1.2, AllMoveDownScore 100 and GKthreeGunNum 20 give
            // 1 / ((200 - 100 - 10) / 2) = 1 / 45, about 0.022. It is frozen at its last value
            // once the threshold is passed.
            cameraGrowth = (mainCamareSize * SingleClass<GameInit>.Instance.CameraFarMax - mainCamareSize) / (((200-SingleClass<GameInit>.Instance.AllMoveDownScore-SingleClass<GameInit>.Instance.GKthreeGunNum/2))/2);
            lastStepTime = Time.time;
        }
        Score += 2;
        // Under GKType 1, levels 9 and 13 forward the 2 points to the host fight and trigger its
        // change when it asks for one.
        if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            if (SingleClass<GameInit>.Instance.NowGKid == 9)
            {
                ((TypeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(2);
                if (((TypeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).isWillChangeNowType)
                {
                    ((TypeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).GoChange();
                }
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 13)
            {
                ((ModeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).AddScore(2);
                if (((ModeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).isWillChangeNowType)
                {
                    ((ModeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl).GoChange();
                }
            }
        }
        SuccessTime++;
        Debug.Log("level2 成功次数 " + SuccessTime);
        SclorLabel.text = Score.ToString();
        isWhiteGunChangedPos = false;
        isBlackGunChangedPos = false;
        ChangeGunDownSpeed();
        CheckRenPosY();
        // Score has already been raised here, so the score that first passes the threshold gets
        // the parent shift and no row rise.
        if (Score <= SingleClass<GameInit>.Instance.AllMoveDownScore)
        {
            TopPosY += 2f * GunH;
            BottomPosY += 2f * GunH;
        }
        // Spawns the next pair at the updated rows.
        Go();
    }

    /// <summary>
    /// A press with TouchTimes 0 plays "move" and swaps both types and size animations from frame
    /// 0. A press with any other TouchTimes only resets it to 0, without a swap.
    /// </summary>
    private void MoveRen()
    {
        if (!InputManager.GetMouseButtonDown(0))
        {
            return;
        }
        if (TouchTimes == 0)
        {
            SingleClass<MusicMgr>.Instance.PlayMusci(WhiteRen, "move");
            if (WhiteRenType == GK3RenType.Top)
            {
                WhiteRenType = GK3RenType.Bottom;
                BlackRenType = GK3RenType.Top;
                WhiteRen.GetComponent<Animator>().Play("GK3RenScaleToxiao", 0, 0f);
                BlackRen.GetComponent<Animator>().Play("GK3RenScaleToda", 0, 0f);
            }
            else if (WhiteRenType == GK3RenType.Bottom)
            {
                WhiteRenType = GK3RenType.Top;
                BlackRenType = GK3RenType.Bottom;
                WhiteRen.GetComponent<Animator>().Play("GK3RenScaleToda", 0, 0f);
                BlackRen.GetComponent<Animator>().Play("GK3RenScaleToxiao", 0, 0f);
            }
        }
        else
        {
            TouchTimes = 0;
        }
    }
    private void FarFightCamare()
    {
        // Capped at the main camera's size times CameraFarMax.
        if (FightCamera.GetComponent<Camera>().orthographicSize < Camera.main.orthographicSize * SingleClass<GameInit>.Instance.CameraFarMax)
        {
            // Each fixed step adds cameraGrowth * 0.02 / stepTime, e.g. cameraGrowth 0.033 and stepTime
            // 1 give about 0.00066. It can overshoot the cap by one step.
            FightCamera.GetComponent<Camera>().orthographicSize = FightCamera.GetComponent<Camera>().orthographicSize + cameraGrowth / (stepTime / 0.02f);
        } 
    }
}
