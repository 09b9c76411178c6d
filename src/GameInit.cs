using UnityEngine;

/// <summary>
/// The tuning values of the levels and the home screen, and the play in progress. Reached both as
/// SingleClass&lt;GameInit&gt;.Instance and GameInit.Instance: one object.
/// </summary>
public class GameInit : SingleClass<GameInit>
{
    public enum APKtypeEnum
    {
        Normal,
        PrireTec,
    }

    //当前游戏
    public int LevelID = 1;             // 1-based place of the level in FightBase.levelIDs
    public int NowGKid = 1;             // id of the level
    public int GKType;                  // 1 when a level is hosted by another one
    public int InFightType;             // 1 when the fight was started from a purchase or unlock
    public int GKNum = 16;              // 15 levels + the closing thanks tile

    //相机
    public float CamareSize = 10f;
    public float CurrCamareSize = 6.4f;
    public float CameraFarMax = 1.5f;
    public float ScreenScaleXiSu = 100f;
    public int AllMoveDownScore = 40;

    //关卡
    public int GKoneGunNum = 10;
    public int GKTwoKuaiNum = 2;
    public int GKtwoKuaiNumPerCen = 3;
    public PostionType GKWhiteRenInitPos = PostionType.Right;
    public PostionType GKBlackRenInitPos = PostionType.Left;
    public int GKthreeGunNum = 20;
    public float GKthreeGunChaZhi = 2f;
    public float GKthreeGunScaleXmin = 0.6f;
    public float GKthreeGunScaleXmax = 1.2f;
    public float GKthreeGunScaleXiShuMax = 0.4f;
    public float GKthreeGunScaleXiShuPreAdd = 0.05f;
    public float GKfourRenX = 1.5f;
    public int GKfourGunNum = 10;
    public float GKfourGunChaZhi = 3f;
    public float GKfourWhiteGunHmin = -2f;
    public float GKfourWhiteGunHmax = 2f;
    public float GKfourGunUpDownSpeedInit = 2f;
    public float GKfourGunUpDownSpeedMax = 6f;
    public float GKfourGunDownUpSpeedPerAdd = 0.5f;
    public float GKsixRenX = 1.5f;
    public int GKsevenChangeGameTypeScorMin = 5;
    public int GKsevenChangeGameTypeScorMax = 10;

    //主界面
    public int HomeScrollViewItemStartNum = 5;
    public float HomeScrollViewItemStartPosInitX = -120f;
    public float HomeScrollViewItemStartPosY = -150f;
    public float HomeScrollViewItemPosY = 0f;
    public int HomeScrollViewItemJanGe = 40;
    public float HomeScrollViewItemDownTime = 0.5f;
    public float HomeScrollViewItemScaleTime = 0.3f;
    public float HomeScrollViewItemChangeTimeMin = 2f;
    public float HomeScrollViewItemChangeTimeMax = 5f;

    //渠道
    public GameObject UIRoot_Login;
    public APKtypeEnum APKtype = APKtypeEnum.Normal;
    public QuDaoType QuDaoId = QuDaoType.NormalChannel;
    public bool IsLoadIceLion;

    int BgRandomNum = 1;

    /// <summary>
    /// Picks the background of this run, 1 to 15.
    /// </summary>
    public void setBgRandomNum()
    {
        BgRandomNum = Random.Range(1, 16);
    }

    public int getBgRandomNum()
    {
        return BgRandomNum;
    }
}
