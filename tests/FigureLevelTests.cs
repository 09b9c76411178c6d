/*
 * Plays levels 1, 2 and 3 frame by frame, then the mixed levels 7, 9 and 13 that hand play between
 * two of them. The constructor registers every prefab these levels load, so any test can start any
 * level. Tests fake contacts with SendMessage and check score, speed, state and the results
 * window. Wait polls a finder once a frame, and Catch, Land and Meet build on it to score a point
 * or lose. The mixed-level tests reuse those helpers inside PlayUntilSwitch, which scores until
 * the running mode changes. Tests for levels 1 to 3 also check Again: false revives and keeps the
 * score, true replays from zero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Levels 1, 2 and 3, and the levels 7, 9 and 13 that alternate them.</summary>
public class FigureLevelTests : FightTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these prefabs are registered again before
    /// every test.
    /// </summary>
    public FigureLevelTests()
    {
        // Both colours get their own prefabs. Tags built from the colour, such as WhiteGun or
        // BlackRen, are what FallingGun, Catch and the figure lookups search for.
        foreach (string colour in new[] { "White", "Black" })
        {
            // Level 1: guns falling to the figures.
            GameObject gun1 = Sprite(Engine.Prefab("UIPrefab/NoUI/GK1/Gun" + colour), 1f, 0.5f);
            gun1.tag = colour + "Gun";
            gun1.AddComponent<Rigidbody2D>();
            gun1.AddComponent<GKoneGunMgr>();
            GameObject ren1 = Sprite(Engine.Prefab("UIPrefab/NoUI/GK1/Ren" + colour), 1f, 1f);
            ren1.tag = colour + "Ren";
            ren1.AddComponent<Animator>();
            ren1.AddComponent<GKoneRenMgr>();
            // Level 2: figures with a head and a body that falling blocks find.
            GameObject ren2 = Sprite(Engine.Prefab("UIPrefab/NoUI/GK2/Ren" + colour), 1f, 1.5f);
            ren2.tag = colour + "Ren";
            ren2.AddComponent<Animator>();
            ren2.AddComponent<GKtwoRenMgr>();
            foreach (string part in new[] { "Head", "Body" })
            {
                // Head sits 0.5 above the figure's centre and Body 0.5 below, each with a 0.5 by
                // 0.5 box on the RenChild layer. The level 2 test moves a falling block onto one
                // or the other: on Body the figure is lifted, on Head the round is lost.
                GameObject p = Child(ren2, part);
                p.layer = LayerMask.NameToLayer("RenChild");
                p.transform.localPosition = new Vector3(0, part == "Head" ? 0.5f : -0.5f, 0);
                p.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            }
            // Level 3: guns coming in along two rows, figures of two sizes.
            GameObject gun3 = Sprite(Engine.Prefab("UIPrefab/NoUI/GK3/Gun" + colour), 1f, 0.5f);
            gun3.AddComponent<Rigidbody2D>();
            gun3.AddComponent<GKthreeGunMgr>();
            GameObject ren3 = Sprite(Engine.Prefab("UIPrefab/NoUI/GK3/Ren" + colour), 1f, 1f);
            ren3.AddComponent<Animator>();
            ren3.AddComponent<GkthreeRenMgr>();
            Child(ren3, "Head").transform.localPosition = new Vector3(0, 0.5f, 0);
        }
        // The five block prefabs are all tagged Zhuan, so FallingBlock finds whichever of them is
        // falling.
        for (int i = 1; i <= 5; i++)
        {
            GameObject block = Sprite(Engine.Prefab("UIPrefab/NoUI/GK2/Zhuan" + i), 1f, 1f);
            block.tag = "Zhuan";
            block.AddComponent<Rigidbody2D>();
            block.AddComponent<GKtwoKuaiMgr>();
        }
    }

    /// <summary>Runs frames until find gives something, and one more so that what was just made has started.</summary>
    static T Wait<T>(System.Func<T> find) where T : class
    {
        // Gives up after 300 frames and returns null, so a caller that uses the result fails there
        // instead of looping on.
        for (int i = 0; i < 300; i++)
        {
            T found = find();
            if (found != null)
            {
                Engine.Step();
                return found;
            }
            Engine.Step();
        }
        return null;
    }

    // ---- level 1 ----
    static GKoneGunMgr FallingGun() { return Wait(() => GameObject.FindGameObjectsWithTag("WhiteGun").Concat(GameObject.FindGameObjectsWithTag("BlackGun")).Select(g => g.GetComponent<GKoneGunMgr>()).FirstOrDefault(g => g.GunState == 0)); }

    static void Catch(FightCtrl_1 fight, GKoneGunMgr gun, bool sameColour)
    {
        // The figure is chosen by comparing the gun's colour with sameColour. A WhiteGun with true
        // goes to WhiteRen and with false to BlackRen; a BlackGun with true goes to BlackRen and
        // with false to WhiteRen.
        GameObject ren = (gun.tag == "WhiteGun") == sameColour ? fight.WhiteRen : fight.BlackRen;
        // The contact is delivered by SendMessage, so the figure's handler runs without the
        // physics engine touching the two objects.
        ren.SendMessage("OnCollisionEnter2D", new Collision2D(gun.gameObject));
    }

    [Fact]
    public void Level1CatchesItsColourClimbsAndDiesOnTheOther()
    {
        var fight = (FightCtrl_1)StartLevel(1);
        // The white figure starts on the right (x > 0); one tap must carry it to the left side.
        Assert.True(fight.WhiteRen.transform.localPosition.x > 0);
        GKoneGunMgr gun = FallingGun();
        Engine.PressMouse();
        Engine.Step();
        Assert.True(fight.WhiteRen.transform.localPosition.x < 0);
        Assert.Equal(PostionType.Left, fight.WhiteRenPos);

        // Over 0.1 s the gun falls 0.5 units, i.e. 5 units a second, the same as the GunDownSpeed
        // of 5 checked after the replay.
        float y = gun.transform.position.y;
        Engine.Run(0.1f);
        Assert.Equal(y - 0.5f, gun.transform.position.y, 2);
        float renY = fight.WhiteRen.transform.localPosition.y;
        // The catcher is the figure of the gun's colour, which need not be the white figure the
        // tap moved.
        GameObject catcher = gun.tag == "WhiteGun" ? fight.WhiteRen : fight.BlackRen;
        float catcherY = catcher.transform.localPosition.y;
        Catch(fight, gun, true);
        // A catch lifts the catcher by one unit, puts it in Fight, scores 1, raises the speed from
        // 5 to 6 and moves the gun under ParentTransform.
        Assert.Equal(catcherY + 1f, catcher.transform.localPosition.y, 3);
        Assert.Equal(RenAnimationState.Fight, catcher.GetComponent<GKoneRenMgr>().fsmMgr.mNorStateEnum);
        Assert.Equal(1, fight.Score);
        Assert.Equal(6, fight.GunDownSpeed);
        Assert.Same(fight.ParentTransform, gun.transform.parent);

        // The white figure meets a black gun: the round is over at once.
        GKoneGunMgr black = null;
        // Polls up to 3000 frames for a black gun whose GunState is 0, i.e. one still to be
        // caught.
        for (int i = 0; i < 3000 && black == null; i++)
        {
            Engine.Step();
            black = GameObject.FindGameObjectsWithTag("BlackGun").Select(g => g.GetComponent<GKoneGunMgr>()).FirstOrDefault(g => g.GunState == 0);
        }
        // A black gun sent to the white figure is the same losing contact Catch(fight, black,
        // false) would send.
        fight.WhiteRen.SendMessage("OnCollisionEnter2D", new Collision2D(black.gameObject));
        Assert.True(fight.isOver);
        // The results window opens after a delay, so 0.4 s are run before it is checked.
        Engine.Run(0.4f);
        Assert.True(Results.gameObject.activeSelf);
        // Again(false) revives: isOver clears, both figures return to Nomal and the score of 1 is
        // kept.
        fight.Again(false);
        Engine.Step();
        Assert.False(fight.isOver);
        Assert.Equal(1, fight.Score);
        Assert.All(new[] { fight.WhiteRen, fight.BlackRen }, r => Assert.Equal(RenAnimationState.Nomal, r.GetComponent<GKoneRenMgr>().fsmMgr.mNorStateEnum));
        // Again(true) replays: the score returns to 0 and the speed to its start value of 5.
        fight.Again(true);
        Engine.Step();
        Assert.Equal(0, fight.Score);
        Assert.Equal(5, fight.GunDownSpeed);
        // Fails if any exception logged during the run mentions FightCtrl_1.
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception: ") && l.Contains("FightCtrl_1"));
    }

    // ---- level 2 ----
    static GKtwoKuaiMgr FallingBlock() { return Wait(() => GameObject.FindGameObjectsWithTag("Zhuan").Select(b => b.GetComponent<GKtwoKuaiMgr>()).FirstOrDefault(b => b.KuaiState == KuaiState.DownIng)); }

    /// <summary>
    /// Takes the block now falling and reports a contact with the first block under ParentTransform
    /// in state Normal. The test expects that contact to count as a landing and score one point.
    /// </summary>
    static void Land(BlockFightCtrl fight)
    {
        GKtwoKuaiMgr block = FallingBlock();
        GameObject landed = fight.ParentTransform.GetComponentsInChildren<GKtwoKuaiMgr>().First(b => b.KuaiState == KuaiState.Normal).gameObject;
        block.SendMessage("OnCollisionEnter2D", new Collision2D(landed));
    }

    [Fact]
    public void Level2StacksBlocksMovesTheFiguresAndLosesOnAHead()
    {
        var fight = (BlockFightCtrl)StartLevel(2);
        // Level 2 starts with two blocks under ParentTransform.
        Assert.Equal(2, fight.ParentTransform.GetComponentsInChildren<GKtwoKuaiMgr>().Length);
        GameObject black = fight.ParentTransform.GetComponentsInChildren<GKtwoRenMgr>().First(r => r.tag == "BlackRen").gameObject;
        FallingBlock();
        // One tap moves the black figure to the centre column within 0.2 s.
        Engine.PressMouse();
        Engine.Run(0.2f);
        Assert.Equal(PostionType.Center, fight.BlackRenPos);
        Assert.Equal(fight.CenterPosX, black.transform.localPosition.x, 2);

        Assert.Equal(5, fight.KuaiDownSpeed);
        // Landing one block scores 1, shows "1" on the label and raises KuaiDownSpeed from 5 to 6.
        Land(fight);
        Assert.Equal(1, fight.Score);
        Assert.Equal("1", scoreLabel.text);
        Assert.Equal(6, fight.KuaiDownSpeed);

        // A falling block on a body lifts the figure; on a head it ends the round.
        GKtwoKuaiMgr next = FallingBlock();
        float y = black.transform.localPosition.y;
        // Moving the falling block onto Body and stepping one frame lets the physics contact run;
        // the figure rises by one block height, KuaiH.
        next.transform.position = black.transform.Find("Body").position;
        Engine.Step();
        Assert.Equal(y + fight.KuaiH, black.transform.localPosition.y, 3);
        // On Head the round ends at once: the block stops in Still and the black figure is Dead.
        next.transform.position = black.transform.Find("Head").position;
        Engine.Step();
        Assert.True(fight.isOver);
        Assert.Equal(KuaiState.Still, next.KuaiState);
        Assert.Equal(RenAnimationState.Dead, black.GetComponent<GKtwoRenMgr>().fsmMgr.mNorStateEnum);
        Engine.Run(0.4f);
        Assert.True(Results.gameObject.activeSelf);

        // A revive told to keep the scene does not clear it (the top widget stays).
        UITopWeiget.Instance.gameObject.SetActive(true);
        fight.Again(false, false);
        Assert.True(UITopWeiget.Instance.gameObject.activeSelf);
        Assert.Equal(RenAnimationState.Nomal, black.GetComponent<GKtwoRenMgr>().fsmMgr.mNorStateEnum);
        // After the revive the same block falls again, the figure is back to Nomal and the score
        // of 1 is kept.
        Assert.Equal(KuaiState.DownIng, next.KuaiState);
        Assert.False(fight.isOver);
        Assert.Equal(1, fight.Score);
        fight.Again(true);
        Engine.Step();
        Assert.Equal(0, fight.Score);
        // Assert.False on a Unity object passes once it is destroyed, so the replay has removed
        // the block that ended the round.
        Assert.False(next);
        Assert.Equal(2, fight.ParentTransform.GetComponentsInChildren<GKtwoRenMgr>().Length);
    }

    // ---- level 3 ----
    static GKthreeGunMgr[] ComingPair(TwinRenDropFight fight)
    {
        // Returns only when exactly two guns under RootTransform are in GunState 0; with one, or
        // more than two, it keeps waiting.
        return Wait(() => { var p = fight.RootTransform.GetComponentsInChildren<GKthreeGunMgr>().Where(g => g.GunState == 0).ToArray(); return p.Length == 2 ? p : null; });
    }

    /// <summary>Taps, if needed, so that each figure's size is in the row of its gun colour (or not), and lets the pair come in.</summary>
    static void Meet(TwinRenDropFight fight, bool matching)
    {
        GKthreeGunMgr white = ComingPair(fight).First(g => g.name == "GunWhite");
        // whiteTop is true when the white gun comes in on the top row, within 0.01 of TopPosY.
        bool whiteTop = Mathf.Abs(white.transform.localPosition.y - fight.TopPosY) < 0.01f;
        // A tap is needed when the white figure's size disagrees with the wanted outcome. For
        // example, with matching true and the white gun on the top row, the right side is true; a
        // white figure that is not Top makes the left side false, so the test taps.
        if ((fight.WhiteRenType == GK3RenType.Top) != (whiteTop == matching))
        {
            Engine.PressMouse();
            Engine.Step();
        }
        int score = fight.Score;
        // Steps up to 300 frames until the score changes or the round ends, so both a catch and a
        // loss finish the wait.
        for (int i = 0; i < 300 && fight.Score == score && !fight.isOver; i++) Engine.Step();
    }

    [Fact]
    public void Level3CatchesBothRowsAndLosesOnTheOtherColour()
    {
        var fight = (TwinRenDropFight)StartLevel(3);
        Assert.Equal(GameInit.Instance.GKthreeGunNum, fight.ParentTransform.GetComponentsInChildren<GKthreeGunMgr>().Length);
        // The white figure starts on top of the starting stack, so its height is the gun count
        // times GunH.
        Assert.Equal(GameInit.Instance.GKthreeGunNum * fight.GunH, fight.WhiteRen.transform.localPosition.y, 3);
        Assert.Equal(5, fight.GunSpeed);
        float top = fight.TopPosY;
        Meet(fight, true);
        // One matched pair scores 2 (one per gun) and raises GunSpeed from 5 to 6. TopPosY rises
        // by two gun heights, and the stack grows by two guns.
        Assert.Equal(2, fight.Score);
        Assert.Equal(6, fight.GunSpeed);
        Assert.Equal(top + 2 * fight.GunH, fight.TopPosY, 3);
        Assert.Equal(GameInit.Instance.GKthreeGunNum + 2, fight.ParentTransform.GetComponentsInChildren<GKthreeGunMgr>().Length);

        Meet(fight, false);
        Assert.True(fight.isOver);
        // A mismatched pair kills at least one of the two figures.
        Assert.True(fight.WhiteRen.GetComponent<GkthreeRenMgr>().IsDead || fight.BlackRen.GetComponent<GkthreeRenMgr>().IsDead);
        Engine.Run(0.4f);
        Assert.True(Results.gameObject.activeSelf);
        fight.Again(false);
        Engine.Step();
        Assert.False(fight.isOver);
        Assert.False(fight.WhiteRen.GetComponent<GkthreeRenMgr>().IsDead || fight.BlackRen.GetComponent<GkthreeRenMgr>().IsDead);
        Assert.Equal(2, fight.Score);
        fight.Again(true);
        Engine.Step();
        Assert.Equal(0, fight.Score);
    }

    // ---- levels alternating two modes ----
    FightBase Playing { get { return fightObj.GetComponent<FightCtrol>().The_fightCtrl; } }

    /// <summary>The results window follows the loss; its revive goes on once the countdown is over.</summary>
    static void Revive()
    {
        Engine.Run(0.4f);
        Assert.True(Results.gameObject.activeSelf);
        // HelpAgain is the results window's revive. The shared game state is then set back to
        // Fight, so the play that follows counts.
        Results.HelpAgain();
        FightBase.SetGameState = FightBase.GameState.Fight;
    }

    /// <summary>Scores in the mode playing until the level hands over to its other mode.</summary>
    FightBase PlayUntilSwitch(FightBase outer, System.Action<FightBase> scoreOnce)
    {
        FightBase first = Playing;
        // Scores at most 12 times, one frame each, and stops as soon as Playing changes. The
        // NotSame assert fails if 12 rounds brought no switch; the mode that played first is
        // returned.
        for (int i = 0; i < 12 && Playing == first; i++)
        {
            scoreOnce(first);
            Engine.Step();
        }
        Assert.NotSame(first, Playing);
        return first;
    }

    [Fact]
    public void Level13SwitchesFromBlocksToRowsAtTheChangeScoreCarryingTheFigure()
    {
        var outer = (ModeChangeFight)StartLevel(13);
        var blocks = Assert.IsType<BlockFightCtrl>(Playing);
        // The switch score is read before any scoring, and the test expects it to be a multiple of
        // 3.
        int change = outer.NextChangeScore;
        Assert.Equal(0, change % 3);
        float y = blocks.WhiteRen.transform.localPosition.y;
        GameObject oldFigure = blocks.WhiteRen;
        // Each landed block scores 1 until the outer score reaches the switch score.
        PlayUntilSwitch(outer, m => Land((BlockFightCtrl)m));
        Assert.Equal(change, outer.Score);
        var rows = Assert.IsType<TwinRenDropFight>(Playing);
        // After the switch the block mode is no longer current and its white figure is destroyed.
        // The row mode's white figure starts half a figure height (RenH * 0.5) below where the
        // block figure stood.
        Assert.False(blocks.isCurrModol);
        Assert.False(oldFigure);
        Assert.Equal(y - blocks.RenH * 0.5f, rows.WhiteRen.transform.localPosition.y, 3);
        Meet(rows, true);
        // In the row mode one met pair adds 2 to the outer score.
        Assert.Equal(change + 2, outer.Score);

        // Back in the blocks, a block on a head ends the round and the results open.
        PlayUntilSwitch(outer, m => Meet((TwinRenDropFight)m, true));
        // The same block-mode instance comes back, not a new one.
        Assert.Same(blocks, Playing);
        // A falling block moved onto the white figure's Head ends the round, as in level 2.
        FallingBlock().transform.position = blocks.WhiteRen.transform.Find("Head").position;
        Engine.Step();
        Assert.True(outer.isOver);
        Engine.Run(0.4f);
        Assert.True(Results.gameObject.activeSelf);
        // The replay resets the score to 0 and starts again in the block mode.
        outer.Again(true);
        Engine.Run(0.2f);
        Assert.Equal(0, outer.Score);
        Assert.IsType<BlockFightCtrl>(Playing);
    }

    [Fact]
    public void Level7SwitchesBetweenBlocksAndFallingGunsKeepingTheFigureHeight()
    {
        var outer = (FightCtrl_7)StartLevel(7);
        var blocks = Assert.IsType<BlockFightCtrl>(Playing);
        int change = outer.NextChangeScore;
        float y = blocks.WhiteRen.transform.localPosition.y;
        PlayUntilSwitch(outer, m => Land((BlockFightCtrl)m));
        Assert.Equal(change, outer.Score);
        var guns = Assert.IsType<FightCtrl_1>(Playing);
        // The gun mode's white figure starts at the height the block figure had when the level
        // switched.
        Assert.Equal(y, guns.WhiteRen.transform.localPosition.y, 3);
        // One same-colour catch adds 1 to the outer score.
        Catch(guns, FallingGun(), true);
        Assert.Equal(change + 1, outer.Score);
        // y is read again after each catch, so it holds the figure's height at the moment of the
        // switch. The block mode then places its figure at that height.
        PlayUntilSwitch(outer, m => { Catch(guns, FallingGun(), true); y = guns.WhiteRen.transform.localPosition.y; });
        Assert.Same(blocks, Playing);
        Assert.Equal(y, blocks.WhiteRen.transform.localPosition.y, 3);
    }

    [Fact]
    public void Level9SwitchesBetweenFallingGunsAndRowsAfterLossesAndRevives()
    {
        var outer = (TypeChangeFight)StartLevel(9);
        var guns = Assert.IsType<FightCtrl_1>(Playing);
        // A loss and a revive in the gun mode: the guns cleared give back their spawn slots.
        Catch(guns, FallingGun(), true);
        // The second catch is of the other colour, which ends the round on the next frame.
        Catch(guns, FallingGun(), false);
        Engine.Step();
        Assert.True(outer.isOver);
        Revive();
        // The switch score is read after the revive, then reached by catches alone.
        int change = outer.NextChangeScore;
        PlayUntilSwitch(outer, m => Catch(guns, FallingGun(), true));
        Assert.Equal(change, outer.Score);
        var rows = Assert.IsType<TwinRenDropFight>(Playing);
        Meet(rows, true);
        Assert.Equal(change + 2, outer.Score);
        // The row mode's own score follows the outer score.
        Assert.Equal(outer.Score, rows.Score);

        // A loss and a revive in the rows, then the gun mode drops guns again.
        Meet(rows, false);
        Assert.True(outer.isOver);
        Revive();
        PlayUntilSwitch(outer, m => Meet(rows, true));
        Assert.Same(guns, Playing);
        // Back in the gun mode, a falling gun appears again after the earlier clear and revive.
        Assert.NotNull(FallingGun());
    }
}
