/*
 * Runs level 1 as a self-repeating spawn loop. Go schedules CreateGun with Invoke, and each
 * CreateGun schedules the next one through Go(0) before placing a gun of random colour in a random
 * lane. AddScore, on each catch, paces that interval and raises GunDownSpeed from the level's
 * GkDate row. With GKType 1 the mode runs inside a host: spawns stop after WillcreateTimes guns,
 * points go on to the host, and Over hands the end of the round to it.
 */
using System.Collections;
using UnityEngine;

/*关卡1*/
/// <summary>
/// Level 1: guns of both colours fall in the two lanes of the figures; a tap swaps the figures, and a
/// figure catching a gun of its colour climbs onto it. A figure meeting the other colour dies and
/// the round is over. It also runs as one mode of levels 7 and 9.
/// </summary>
public class FightCtrl_1 : FightBase
{
    public GameObject WhiteRen;
    public GameObject BlackRen;
    public float GunH;
    public int GunDownSpeed { get; private set; }
    /// <summary>
    /// A host sets this false while its other mode plays, so taps no longer swap these figures.
    /// </summary>
    public bool isCurrModol = true;
    /// <summary>
    /// Spawn budget when hosted: CreateGun stops once willCreateTimes_jishu, the guns made since
    /// the host last reset it, reaches this.
    /// </summary>
    public int WillcreateTimes;
    public int willCreateTimes_jishu;
    /// <summary>
    /// The first gun comes 0.1 s after the first Go; that Go then replaces the value with
    /// CreateGunTimeInit for the guns after it.
    /// </summary>
    private float CreateGunTime = 0.1f;
    private bool isGo;
    /// <summary>
    /// Points of this mode alone; when hosted, Score may carry the host's total, so the pacing
    /// reads this instead.
    /// </summary>
    private int SelfScore;

    protected override void OnStart()
    {
        Init();
        // InFightType 0 starts at once and 1 after a two-second wait; any other value leaves
        // spawning unstarted.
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
        isGo = true;
        yield return new WaitForSeconds(2);
        Go(type);
    }

    protected override void OnUpdate()
    {
        if (!isCurrModol || isOver)
        {
            return;
        }
        if (isGo && InputManager.GetMouseButtonDown(0))
        {
            SwapRen();
        }
    }

    protected override void InitRenPos()
    {
        // Datteid is gkid's place in levelIDs, so level 1 reads row 0; the two lanes sit at minus
        // and plus RenX about ParentTransform.
        LeftPosX = -theGkDate.TheGkDates[Datteid].RenX;
        RightPosX = theGkDate.TheGkDates[Datteid].RenX;
    }

    /// <summary>
    /// Type 1 leaves the figures to the level that hosts this mode (CreateRen).
    /// </summary>
    public override void Init(int TheGkId = 0, int Type = 0)
    {
        base.Init(TheGkId);
        CreateGunTime = 0.1f;
        SelfScore = 0;
        willCreateTimes_jishu = 0;
        GunDownSpeed = (int)theGkDate.TheGkDates[Datteid].InitDownSpeed;
        InitRenPos();
        if (Type == 0)
        {
            CreateRen();
        }
        isOver = false;
        isGo = false;
    }

    public override void Go(int type = 0)
    {
        if (isOver) return;
        Invoke("CreateGun", CreateGunTime);
        // Type 1 (a host starting this mode) and a round with no point yet both reset the
        // interval; type 2 keeps the paced one.
        if (type == 1 || Score == 0)
        {
            CreateGunTime = theGkDate.TheGkDates[Datteid].CreateGunTimeInit;
        }
    }

    public void CreateRen(float RenY = 0)
    {
        WhiteRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenWhite", "GK" + gkid);
        BlackRen = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "RenBlack", "GK" + gkid);
        RenH = WhiteRen.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
        // RenY 0 puts the figures' centres half a figure height above ParentTransform; a host
        // passes the height of the figure it carries over.
        RenInitPosy = RenY != 0 ? RenY : RenH / 2f;
        WhiteRen.transform.parent = ParentTransform;
        BlackRen.transform.parent = ParentTransform;
        WhiteRen.transform.localPosition = new Vector3(WhiteRenPos == PostionType.Left ? LeftPosX : RightPosX, RenInitPosy, 0);
        BlackRen.transform.localPosition = new Vector3(BlackRenPos == PostionType.Left ? LeftPosX : RightPosX, RenInitPosy, 0);
    }

    public void DestroyRen()
    {
        Destroy(WhiteRen);
        Destroy(BlackRen);
    }

    void SwapRen()
    {
        SingleClass<MusicMgr>.Instance.PlayMusci(WhiteRen, "move");
        PostionType white = WhiteRenPos;
        WhiteRenPos = BlackRenPos;
        BlackRenPos = white;
        float x = WhiteRen.transform.localPosition.x;
        WhiteRen.transform.localPosition = new Vector3(BlackRen.transform.localPosition.x, WhiteRen.transform.localPosition.y);
        BlackRen.transform.localPosition = new Vector3(x, BlackRen.transform.localPosition.y);
        TouchTimes = 0;
    }

    void CreateGun()
    {
        // Hosted, a spent budget returns before Go(0), so no further gun is scheduled until the
        // host starts this mode again: with WillcreateTimes 3, the fourth call makes nothing.
        if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            if (willCreateTimes_jishu == WillcreateTimes)
            {
                return;
            }
            willCreateTimes_jishu++;
        }
        isGo = true;
        Go(0);
        string name = Random.Range(0, 2) == 0 ? "GunWhite" : "GunBlack";
        GameObject gun = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, name, "GK" + gkid);
        GunH = gun.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
        gun.GetComponent<GKoneGunMgr>().GunState = 0;
        gun.transform.parent = RootTransform;
        float x = Random.Range(0, 2) == 0 ? LeftPosX : RightPosX;
        // Guns start at the white figure's world height plus twice orthographicSize: a figure at 1
        // with size 5 gives 11.
        gun.transform.localPosition = new Vector3(x, WhiteRen.transform.position.y + FightCamera.GetComponent<Camera>().orthographicSize * 2f);
    }

    public void AddScore()
    {
        Score++;
        SelfScore++;
        SuccessTime++;
        SclorLabel.text = Score.ToString();
        if (SingleClass<GameInit>.Instance.GKType == 1)
        {
            if (SingleClass<GameInit>.Instance.NowGKid == 7)
            {
                FightCtrl_7 outer = (FightCtrl_7)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl;
                outer.AddScore(1);
                if (outer.isWillChangeNowType)
                {
                    outer.GoChange();
                }
            }
            else if (SingleClass<GameInit>.Instance.NowGKid == 9)
            {
                TypeChangeFight outer = (TypeChangeFight)GameObject.Find("FightCtrl").GetComponent<FightCtrol>().fightCtrl;
                outer.AddScore(1);
                if (outer.isWillChangeNowType)
                {
                    outer.GoChange();
                }
            }
        }
        ChangeGunTime();
        if (GunDownSpeed < theGkDate.TheGkDates[Datteid].DownSpeedMax)
        {
            GunDownSpeed += (int)theGkDate.TheGkDates[Datteid].DownSpeedPerAdd;
        }
    }

    /// <summary>
    /// As in level 2: the spawn interval shortens each point down to its minimum, and past each
    /// score of CreateGunTimeChangScore takes the matching CreateGunTimeChang.
    /// </summary>
    void ChangeGunTime()
    {
        int paceScore = SingleClass<GameInit>.Instance.GKType == 1 ? SelfScore : Score;
        // Above the minimum, the interval takes CreateGunTimePreAdd each point; at or below it,
        // the interval is pinned to the minimum.
        if (CreateGunTime > theGkDate.TheGkDates[Datteid].CreateGunTimeMin)
        {
            CreateGunTime += theGkDate.TheGkDates[Datteid].CreateGunTimePreAdd;
        }
        else
        {
            CreateGunTime = theGkDate.TheGkDates[Datteid].CreateGunTimeMin;
        }
        ArrayList scores = SingleClass<DrunkerFun>.Instance.StringToArrayList(theGkDate.TheGkDates[Datteid].CreateGunTimeChangScore, 0);
        // Searching from the end, the last listed threshold that the pace score exceeds wins and
        // overrides the stepped value. With thresholds 10, 20, 30 and a pace of 25, the second
        // CreateGunTimeChang entry is used.
        for (int i = scores.Count - 1; i > -1; i--)
        {
            if (paceScore > (int)scores[i])
            {
                CreateGunTime = (float)SingleClass<DrunkerFun>.Instance.StringToArrayList(theGkDate.TheGkDates[Datteid].CreateGunTimeChang, 2)[i];
                break;
            }
        }
    }

    public override void Over()
    {
        // Standalone, the round ends here, spawning stops and the shake shows the results; hosted,
        // the host's Over ends it.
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
        // Cancelling the one pending spawn ends the chain, since each spawn schedules the next.
        CancelInvoke("CreateGun");
    }

    public override void OnClearGameScene()
    {
        base.OnClearGameScene();
        // The guns still falling and the one that killed (not in the stack) go, and give back
        // their spawn slots.
        foreach (GameObject gun in GameObject.FindGameObjectsWithTag("WhiteGun"))
        {
            if (gun.transform.parent == RootTransform) { clearCount++; Destroy(gun); }
        }
        foreach (GameObject gun in GameObject.FindGameObjectsWithTag("BlackGun"))
        {
            if (gun.transform.parent == RootTransform) { clearCount++; Destroy(gun); }
        }
        // clearCount starts from 0 in the base call, so only these guns are refunded to the hosted
        // budget and spawned again.
        willCreateTimes_jishu -= clearCount;
    }

    public override void Again(bool a_initData, bool a_clearGameScene = true)
    {
        base.Again(a_initData, a_clearGameScene);
        // The order matters: the base clears and, on a replay, zeroes Score and empties the scene
        // before Init rebuilds the figures and Go restarts the spawns.
        TheAgain(a_initData);
        if (a_initData)
        {
            Init();
            Go();
        }
    }

    /// <summary>
    /// A replay has nothing left to do here (FightBase.Again has emptied the scene); a revive brings
    /// the dead figure back and goes on with the score.
    /// </summary>
    public void TheAgain(bool a_initData)
    {
        if (a_initData)
        {
            return;
        }
        WhiteRen.GetComponent<GKoneRenMgr>().ToNomal();
        BlackRen.GetComponent<GKoneRenMgr>().ToNomal();
        isOver = false;
        isGo = true;
        Invoke("CreateGun", CreateGunTime);
    }
}
