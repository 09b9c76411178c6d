using UnityEngine;

/// <summary>
/// Base of the windows and scene screens: Start calls OnStart, and a click on any button under the
/// window comes to OnBtnClick with the button's GameObject.
/// </summary>
public class UIBase : MonoBehaviour
{
    void Start()
    {
        addButtonListener();
        OnStart();
    }

    /// <summary>
    /// Sends the clicks of every button under the window, the ones made since too, to OnBtnClick.
    /// </summary>
    protected void addButtonListener()
    {
        foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
        {
            UIEventListener.Get(button.gameObject).onClick = OnBtnClick;
        }
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnBtnClick(GameObject go)
    {
        SingleClass<MusicMgr>.Instance.AddClickMusic(go);
    }
}
