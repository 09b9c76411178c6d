using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level 5, a figure turning to meet the balls falling on its two sides, and level 11 that hosts it.</summary>
public class BallFightTests : FightTest
{
    public BallFightTests()
    {
        string p = "UIPrefab/NoUI/GK5/";
        Sprite(Engine.Prefab(p + "GunBlack"), 1f, 2f);
        Sprite(Engine.Prefab(p + "GunWhite"), 1f, 2f);
        foreach (string suffix in new[] { "", "1" })
        {
            Engine.Prefab(p + "BigBall" + suffix);
            GameObject ball = Engine.Prefab(p + "SmallBall" + suffix);
            ball.tag = "SmallBall";
            ball.AddComponent<Rigidbody2D>();
            ball.AddComponent<GKfiveBallMgr>();
            GameObject ren = Engine.Prefab(p + "Ren" + suffix);
            ren.AddComponent<Animator>();
            Child(ren, "RenWhite");
            Child(ren, "RenBlack");
        }
    }

    static GameObject[] Balls() { return GameObject.FindGameObjectsWithTag("SmallBall"); }
    /// <summary>A ball in one of the figure's two lanes, at RenX (1.5) either side.</summary>
    static GameObject SideBall() { return Balls().First(b => Mathf.Abs(Mathf.Abs(b.transform.localPosition.x) - 1.5f) < 0.01f); }

    /// <summary>Turns the figure to the side of the ball with taps, then lets them meet.</summary>
    static void Meet(FightCtrl_5 fight, GameObject ball, bool facing)
    {
        int side = ball.transform.localPosition.x < 0 ? 0 : 1;
        while ((fight.RenSide == side) != facing)
        {
            Engine.PressMouse();
            Engine.Step();
        }
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(fight.WhiteRen));
    }

    [Fact]
    public void Level5ScoresFacingBallsGrowsTheGunsAndLosesOnTheOtherSide()
    {
        var fight = (FightCtrl_5)StartLevel(5);
        Engine.Run(0.3f);
        Assert.Equal(2, Balls().Length);
        Assert.Equal(5, fight.BallDownSpeed);
        Engine.PressMouse();
        Engine.Step();
        Assert.Equal(1, fight.RenSide);
        Assert.True(fight.Ren.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GK5WhiteRenFight"));

        GameObject decoy = Balls().First(b => Mathf.Abs(b.transform.localPosition.x) < 0.01f);
        decoy.SendMessage("OnCollisionEnter2D", new Collision2D(fight.WhiteRen));
        Assert.Equal(0, fight.Score);
        Meet(fight, SideBall(), true);
        Assert.Equal(1, fight.Score);
        Assert.Equal("1", scoreLabel.text);
        Assert.Equal(6, fight.BallDownSpeed);
        Assert.Equal(1.0367f, fight.WhiteGun.transform.localScale.y, 3);

        // A new pair comes with the next spawn, 1.5 s at the start and 0.1 s shorter after a point.
        Engine.Run(1.45f);
        Assert.Single(Balls(), b => Mathf.Abs(b.transform.localPosition.x) > 0.01f);
        Engine.Run(0.1f);
        GameObject wrong = SideBall();
        Meet(fight, wrong, false);
        Assert.True(fight.isOver);
        Engine.Run(0.4f);
        Assert.True(Results.gameObject.activeSelf);

        GameObject oldRen = fight.Ren;
        fight.Again(false);
        Engine.Step();
        Assert.False(oldRen);
        Assert.Equal(1, fight.Score);
        Assert.False(fight.isOver);
        fight.Again(true);
        Engine.Step();
        Assert.Equal(0, fight.Score);
        Assert.Equal(5, fight.BallDownSpeed);
    }

    [Fact]
    public void Level11HostsLevel5WithItsOwnSetAndFiveDecoys()
    {
        var host = (FightCtrl_11)StartLevel(11);
        var inner = (FightCtrl_5)fightObj.GetComponent<FightCtrol>().The_fightCtrl;
        Assert.Equal("Ren1", inner.Ren.name);
        Engine.Run(0.3f);
        Assert.Equal(6, Balls().Length);
        // A ball in a decoy lane (half and one and a half RenX) passes.
        Meet(inner, Balls().First(b => Mathf.Abs(b.transform.localPosition.x) > 2f), true);
        Assert.Equal(0, inner.Score);
        Meet(inner, SideBall(), true);
        Assert.Equal(1, inner.Score);
        Assert.Equal(1, host.Score);
        Engine.Run(1.5f);
        Meet(inner, SideBall(), false);
        Assert.True(host.isOver);
        Engine.Run(0.4f);
        Assert.Same(host, Results.fightCtrl);
        host.Again(true);
        Engine.Run(0.2f);
        Assert.Equal(0, host.Score);
        var replayed = (FightCtrl_5)fightObj.GetComponent<FightCtrol>().The_fightCtrl;
        Assert.NotSame(inner, replayed);
        // A second Init of the hosted level keeps its own set.
        replayed.Init(5, 0);
        Assert.Equal("Ren1", replayed.Ren.name);
    }
}
