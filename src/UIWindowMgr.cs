using UnityEngine;

/// <summary>
/// Turns a WindowType into a prefab name and loads it through ResourceMgr. Backgrounds use
/// ResourseType.NoUI and panels use UIWindows. For BgOrnamental and LoginBottom, the which argument
/// is appended to the name. For example, which = 2 loads "BgOrnamental2" or
/// "Login/LoginBottom/Bottom2". Every other type ignores which.
/// </summary>
public class UIWindowMgr : SingleClass<UIWindowMgr>
{
    public GameObject LoadWindow(WindowType type,int which=0)
    {
        // A WindowType with no case below returns this null.
        GameObject go = null;
        switch (type)
        {
            case WindowType.LoginBg:
                go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, "SpriteBg",
                                                                             string.Empty);
                break;
            case WindowType.BgOrnamental:
                // The enum member's name is used directly as the prefab name, so renaming the
                // member changes which resource is loaded.
                go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.NoUI, WindowType.BgOrnamental.ToString()+which.ToString(),
                                                                             string.Empty);
                break;
            case WindowType.LoginPanel:
                go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.UIWindows, "Login/Panel_Login",
                                                                            string.Empty);
                break;
            case WindowType.LoginBottom:
                go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.UIWindows, "Login/LoginBottom/Bottom"+which.ToString(),
                                                                            string.Empty);
                break;
            case WindowType.Over:
                go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.UIWindows, "Over/OverContainerCenter",
                                                                            string.Empty);
                break;
            case WindowType.OverStar:
                go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.UIWindows, "Over/SprStar",
                                                                            string.Empty);
                break;
            case WindowType.OverFailTimes:
                go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.UIWindows, "Over/LabelFaill",
                                                                            string.Empty);
                break;
            case WindowType.Countdown:
                go = SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.UIWindows, "Over/SprDaoJiShiBg",
                                                                            string.Empty);
                break;

        }
        return go;
    }
}
