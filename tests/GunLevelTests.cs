using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Levels 4 and 15: a pair of guns (blocks) slides to meet on a tap, the figures fight, the pair drops onto the stack.</summary>
public class GunLevelTests : FightTest
{
    void Prefabs(string set, Type gunType, Type renType)
    {
        string p = "UIPrefab/NoUI/" + set + "/";
        foreach (string colour in new[] { "White", "Black" })
        {
            GameObject gun = Sprite(Engine.Prefab(p + "Gun" + colour), 1f, 1f);
            gun.tag = colour + "Gun";
            gun.AddComponent<BoxCollider2D>().isTrigger = true;
            gun.AddComponent<Rigidbody2D>();
            ((GunPairMgr)gun.AddComponent(gunType)).isMoveSelf = colour == "White";
            Child(gun, "Renpos").transform.localPosition = new Vector3(0, 1f, 0);
            if (set == "GK15")
            {
                Child(gun, "Body").AddComponent<GKtenfiveWhiteGunBody>();
                Child(gun, "GunBlack").AddComponent<GKtenfiveGunMgr>();
            }
            GameObject ren = Engine.Prefab(p + "Ren" + colour);
            GameObject figure = Child(ren, "Ren" + colour);
            figure.tag = colour + "Ren";
            figure.AddComponent<Animator>();
            figure.AddComponent(renType);
        }
    }

    FightBase fight;
    GameObject WhiteGun { get { return (GameObject)fight.GetType().GetField("WhiteGun").GetValue(fight); } }
    GameObject BlackGun { get { return (GameObject)fight.GetType().GetField("BlackGun").GetValue(fight); } }
    float Speed { get { return (float)fight.GetType().GetProperty("GunUpDownSpeed").GetValue(fight); } }

    /// <summary>Taps with the white gun at height dy above the black one and lets the guns meet.</summary>
    void TapAt(float dy)
    {
        WhiteGun.transform.localPosition = new Vector3(WhiteGun.transform.localPosition.x, BlackGun.transform.localPosition.y + dy, 0);
        Engine.PressMouse();
        Engine.Run(0.5f);
    }

    /// <summary>The fight animation ends (its event), then the black gun and the white gun land on the stack.</summary>
    void FightAndLand(Func<GameObject, GameObject> landingCollider)
    {
        GameObject white = WhiteGun, black = BlackGun;
        Assert.True(white.GetComponent<GunPairMgr>().isMoveDown == false);
        Animator anim = GameObject.Find("RenWhite/RenWhite").GetComponent<Animator>();
        anim.gameObject.SendMessage("StopedAnim");
        Assert.True(white.GetComponent<GunPairMgr>().isMoveDown);
        // The fight clip is over; a tap during the fall starts no second fight.
        anim.Play("Nomal");
        Engine.PressMouse();
        Engine.Step();
        Assert.False(anim.GetCurrentAnimatorStateInfo(0).IsName("GK4RenFight"));

        GameObject landed = fight.ParentTransform.GetComponentsInChildren<GunPairMgr>().First(g => g.GunState == 1 && g.tag == "WhiteGun").gameObject;
        // The black gun meets a landed white gun where that gun collides (level 15: its Body).
        black.SendMessage("OnCollisionEnter2D", new Collision2D(landingCollider(landed)));
        Assert.Equal(1, black.GetComponent<GunPairMgr>().GunState);
        Assert.False(black.GetComponent<GunPairMgr>().isMoveDown);
        Assert.Same(fight.ParentTransform, black.transform.parent);
        float whiteY = white.transform.position.y, blackY = black.transform.position.y;
        landingCollider(white).SendMessage("OnCollisionEnter2D", new Collision2D(landingCollider(landed)));
        Assert.Equal(1, white.GetComponent<GunPairMgr>().GunState);
        Assert.NotSame(white, WhiteGun);
        Engine.Run(0.5f);
        // Both stay on the stack, which the next pair lowers one gun height.
        Assert.Equal(whiteY - 1f, white.transform.position.y, 3);
        Assert.Equal(blackY - 1f, black.transform.position.y, 3);
    }

    void Round(int id, Func<GameObject, GameObject> landingCollider, float speed0, float speed5)
    {
        // Each new pair lowers the stack from the first point on.
        GameInit.Instance.AllMoveDownScore = 14;
        fight = StartLevel(id);
        Assert.Equal(2 * GameInit.Instance.GKfourGunNum, fight.ParentTransform.GetComponentsInChildren<GunPairMgr>().Count(g => g.GunState == 1));
        GameObject white = WhiteGun;
        // The figures go to their guns, then the white gun moves up and down on its own.
        GameObject.Find("RenWhite/RenWhite").SendMessage("GoMoveToGun", white.transform.Find("Renpos").position);
        GameObject.Find("RenBlack/RenBlack").SendMessage("GoMoveToGun", BlackGun.transform.Find("Renpos").position);
        Engine.Run(0.5f);
        float y = white.transform.localPosition.y;
        Engine.Run(0.1f); // three frames: a bounce cannot bring it back where it was
        Assert.NotEqual(y, white.transform.localPosition.y);

        Assert.Equal(speed0, Speed);
        for (int i = 1; i <= 5; i++)
        {
            TapAt(0.5f);
            Assert.True(GameObject.Find("RenWhite/RenWhite").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GK4RenFight"));
            FightAndLand(landingCollider);
            white = WhiteGun;
            Assert.Equal(i, fight.Score);
            Assert.Equal(i.ToString(), scoreLabel.text);
        }
        Assert.Equal(speed5, Speed);

        // Too far apart when they meet: the round is lost and the results follow the shake.
        TapAt(3f);
        Assert.True(fight.isOver);
        Engine.Run(0.4f);
        Assert.True(Results.gameObject.activeSelf);
        GameObject lostGun = WhiteGun;
        fight.Again(false);
        Engine.Step();
        Assert.False(fight.isOver);
        Assert.Equal(5, fight.Score);
        Assert.False(lostGun);
        fight.Again(true);
        Engine.Step();
        Assert.Equal(0, fight.Score);
        Assert.Equal(speed0, Speed);
        // A replay builds on an empty scene.
        Assert.Equal(2 * GameInit.Instance.GKfourGunNum, fight.ParentTransform.GetComponentsInChildren<GunPairMgr>().Count(g => g.GunState == 1));
        Assert.Equal(0f, fight.ParentTransform.localPosition.y);
        Assert.Single(GameObject.FindGameObjectsWithTag("WhiteRen"));
    }

    [Fact]
    public void Level4SwapsTheBlocksScoresAndLosesWhenTheyMiss()
    {
        Prefabs("GK4", typeof(GKfourGunMgr), typeof(GKfourRenMgr));
        Round(4, gun => gun, 5f, 6f);
    }

    [Fact]
    public void Level15DropsTheGunsScoresAndLosesWhenTheyMiss()
    {
        Prefabs("GK15", typeof(GKtenfiveGunMgr), typeof(GKtenfiveRenMgr));
        Round(15, gun => gun.transform.Find("Body").gameObject, 2f, 2.5f);
    }
}
