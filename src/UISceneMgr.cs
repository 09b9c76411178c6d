using UnityEngine;

/// <summary>
/// The UI roots of the scenes.
/// </summary>
public enum UISceneType
{
    Login,
}

/// <summary>
/// Loads the UI root of a scene, the prefab "UIRoot_" + its name.
/// </summary>
public class UISceneMgr : SingleClass<UISceneMgr>
{
    public GameObject LoadScene(UISceneType type)
    {
        return SingleClass<ResourceMgr>.Instance.LoadResource(ResourseType.UIWindows, "UIRoot_" + type.ToString(), string.Empty);
    }
}
