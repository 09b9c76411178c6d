using UnityEngine;

/// <summary>
/// Base of the windows and scene screens: Start calls OnStart, and a click on a button that is under
/// the window at its Start comes to OnBtnClick with the button's GameObject.
/// </summary>
public class UIBase : MonoBehaviour
{
    void Start()
    {
        addButtonListener();
        OnStart();
    }

    /// <summary>
    /// Sends the clicks of every button under the window at its Start, inactive ones too, to
    /// OnBtnClick; a button made later is not included.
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
