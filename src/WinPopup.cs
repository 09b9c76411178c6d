/*
 * Shows a popup in one of two layouts chosen by Init: a tip that closes itself, or a prompt with
 * two buttons that route to PopupConfirmed and PopupCancelled. Init must run first, because it
 * picks the active Content panel, fills the labels and sets both callbacks. Both callbacks default
 * to Hide, so either button at least destroys the popup. The tip shrinks away after a delay, and
 * any earlier click deactivates it.
 */
using UnityEngine;
using System.Collections;

using System;

public class WinPopup : MonoBehaviour {




    public enum WinType
    {
        defaultWin,
        TwoOption
    }

    [SerializeField]
    public UILabel DefaultTip;
    [SerializeField]
    UILabel TitleTip;
    [SerializeField]
    UILabel SureBtnTxt;
    [SerializeField]
    GameObject[] Content;

    public Action ConfirmCallback;

    public Action CancelCallback;

    public void Init(string title, string sureBtnTxt=null, WinType type = WinType.defaultWin, System.Action _confirmCallBack = null, Action _cancelCallBack = null)
    {
        // Content[0] is the tip panel and Content[1] the two-option panel; both are switched off
        // so only the chosen one shows.
        for (int i = 0; i < Content.Length; i++)
        {
            Content[i].SetActive(false);
        }
        switch (type)
        {
            case WinType.defaultWin:
                Content[0].SetActive(true);
                DefaultTip.text = title;
                // The coroutine runs on GameManager rather than on this object, so the timer keeps
                // going even if a click deactivates this popup.
                GameManager.Instance.StartCoroutine(DelayHide());
                break;
            case WinType.TwoOption:
                Content[1].SetActive(true);
                TitleTip.text = title;
                SureBtnTxt.text = sureBtnTxt;
                // Width is the screen width plus 100 when the screen is at least 1080 wide,
                // otherwise a fixed 1180; e.g. 1440 gives 1540 and 720 gives 1180.
                Content[1].GetComponent<UIWidget>().width = Screen.width >= 1080 ? Screen.width + 100 : 1180;
                break;
            default:
                break;
        }

        ConfirmCallback = _confirmCallBack == null ? new System.Action(Hide) : _confirmCallBack;
        CancelCallback = _cancelCallBack == null ? new System.Action(Hide) : _cancelCallBack;

    }

    private void Update()
    {
        if (Content[0].activeSelf && Input.GetMouseButtonDown(0)) 
        {
            this.gameObject.SetActive(false);
        }
    }

    IEnumerator DelayHide()
    {
        yield return new WaitForSeconds(1.5f);
        if (this.gameObject != null)
        {
            TweenScale tscale = this.gameObject.AddComponent<TweenScale>();
            tscale.from = new Vector3(1, 1, 1);
            tscale.to = new Vector3(0, 0, 0);
            tscale.duration = 0.5f;
            tscale.enabled = true;
            yield return new WaitForSeconds(1);
            Hide();
        }
        
    }

    public void PopupConfirmed()
    {
        if (ConfirmCallback != null) {
        ConfirmCallback();
        // Both callbacks are cleared before Hide, so a second press before destruction cannot run
        // a handler again.
        ConfirmCallback = null;
        }
        CancelCallback = null;
        Hide();
    }


    public void PopupCancelled()
    {
        if (CancelCallback != null) {
        CancelCallback();
        CancelCallback = null;
        }
        ConfirmCallback = null;
        Hide();
    }


    public void Hide()
    {
        if (this != null && this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }
}
