/// <summary>
/// The scenes; SceneMgr loads "Scene_" + the name.
/// </summary>
public enum SceneType
{
    Login,
    Home,
    Fight,
}

/// <summary>
/// The windows UIWindowMgr can load.
/// </summary>
public enum WindowType
{
    LoginBg,
    BgOrnamental,
    LoginPanel,
    LoginBottom,
    Over,
    OverStar,
    OverFailTimes,
    Countdown,
}

/// <summary>
/// The group folder of a prefab under UIPrefab/.
/// </summary>
public enum ResourseType
{
    NoUI,
    UIWindows,
}

/// <summary>
/// The store channel the build is made for.
/// </summary>
public enum QuDaoType
{
    NormalChannel,
    AppStore,
}

/// <summary>
/// Gacha types parse into it by name.
/// </summary>
public enum BuffType
{
    NONE,
    CURRENCY,
    SCORE,
    RELIVE,
}

public enum BallColorType
{
    Red,
    Blue,
    Green,
    Other,
}
