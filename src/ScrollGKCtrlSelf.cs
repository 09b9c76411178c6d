/*
 * Builds the level-select list one button at a time. Each button is created at a common drop
 * height and tweened down to its slot. It is then scaled from a squashed shape back to its size,
 * and only after that does the next button start. GKNumFlag is the shared index that the tween
 * callbacks read and advance. Slot positions and fall durations are computed in OnStart from atlas
 * sprite sizes and GameInit settings. After the last button, stars are added from the saved star
 * counts and a repeating timer starts flipping each button's sprite between its _1 and _2 frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ScrollGKCtrlSelf : UIWindowBase
{

    /// <summary>
    /// This is read when the component is constructed, so GameInit must already hold the level
    /// count by then.
    /// </summary>
    int GKNum = SingleClass<GameInit>.Instance.GKNum;
    /// <summary>
    /// Holds the frame (1 or 2) each button currently shows; ChangeButton flips it on every pass.
    /// </summary>
    private List<int> changeTimesList = new List<int> ();
    /// <summary>
    /// Holds the button transforms in creation order, so index i is level i + 1.
    /// </summary>
    ArrayList GKButtonTransform = new ArrayList ();
    /// <summary>
    /// Holds the local position each button drops to, one entry per slot.
    /// </summary>
    List<Vector3> ButtonJianGeList = new List<Vector3> ();
    List<float> ButtonDownTimeList = new List<float> ();
    List<float> ButtonChangeTimeList = new List<float> ();
    /// <summary>
    /// Holds the star count for each entry of GKDataManager's level list, in list order.
    /// </summary>
    List<int> GkStartNum = new List<int> ();
    /// <summary>
    /// Index of the button being animated; only ScaleOnFinished advances it.
    /// </summary>
    int GKNumFlag = 0;
    int GKImageW;
    int GKImageH;
    int startImageW;
    int startImageH;
    /// <summary>
    /// Horizontal gap in pixels between neighbouring stars.
    /// </summary>
    int startJianGe = 5;
    UIAtlas traceAtlas;

    protected override void OnStart ()
    {
        base.OnStart ();
        GetGkStartNum ();
        traceAtlas =Resources.Load ("UIPrefab/UIAtlas/HomeAtlas", typeof(UIAtlas)) as UIAtlas;
        // Button and star sizes come from one sample sprite each and are used for every level.
        GKImageW = traceAtlas.GetSprite ("level2_1").width;
        GKImageH = traceAtlas.GetSprite ("level2_1").height;
        startImageW= traceAtlas.GetSprite ("star_1").width;
        startImageH= traceAtlas.GetSprite ("star_1").height;

        // Must run after GKImageH is set, because slot offsets are built from it.
        CreateGkButtonLastPosAndDownTime ();
        StartCoroutine (Go ());
    }

    protected override void OnBtnClick (GameObject go)
    {
        string name = go.name;
        switch (name) {
        case "BtnHome":
            SingleClass<SceneMgr>.Instance.ToScene (SceneType.Login);
            break;
        case "BtnRank":
            GoRank ();
            break;
        case "BtnShare":
            GoShare ();
            break;
        case "BtnMusic":
            ChangeMusic ();
            break;
        case "Level1_1":
            break;
        }
    }

    void ChangeMusic ()
    {
    }

    void GoShare ()
    {
        Application.OpenURL ("https://itunes.apple.com/cn/app/mexingjianzhugong/id0000000000?mt=8");
    }

    void GoRank ()
    {
        Yodo1SDKManager.OpenRank ();
    }

    void GetGkStartNum ()
    {
        for (int i = 0; i < GKDataManager.Instance.GkDatasList.Count; i++) {
            GkStartNum.Add (GKDataManager.Instance.GkDatasList [i].m_startNum);
            Debug.Log ("i" + i + " startNum :  " + GKDataManager.Instance.GkDatasList [i].m_startNum);
        }
    }

    IEnumerator Go ()
    {
        yield return new WaitForSeconds (0.1f);
        GoCreateGKButton ();
    }

    void CreateGkButtonLastPosAndDownTime ()
    {
        float lastPosY = SingleClass<GameInit>.Instance.HomeScrollViewItemPosY;
        for (int i = 0; i < GKNum; i++) {
            // Each slot lies JanGe + GKImageH above the one before, shifted down by 189. For
            // example, with JanGe 20 and GKImageH 100, slot 0 is at y -189 and slot 2 at 240 - 189
            // = 51.
            int slotOffset = (i * SingleClass<GameInit>.Instance.HomeScrollViewItemJanGe + i * GKImageH);
            Vector3 tempPos = new Vector3 (0, slotOffset - 189, 0);
            ButtonJianGeList.Add (tempPos);
            if (i == 0) {
                ButtonDownTimeList.Add (SingleClass<GameInit>.Instance.HomeScrollViewItemDownTime);
            } else {
                // Fall time scales with the distance from the drop start to the slot, relative to
                // the first button, so higher slots fall faster; equal start and first-slot heights
                // would divide by zero.
                float downTime = ButtonDownTimeList [0] * (lastPosY-tempPos.y) / (lastPosY-ButtonJianGeList [0].y);

                // For example, a first time of 1 s, lastPosY 600, a first slot at -189 and this
                // slot at 51 give 1 × 549 / 789 ≈ 0.70 s.
                ButtonDownTimeList.Add (downTime);
            }
            // Every button starts on frame 1, so its first flip shows _2.
            changeTimesList.Add (1);
        }
    }

    void GoCreateGKButton ()
    {
        // CreateButton takes the 1-based level number for the sprite name, while MoveButton takes
        // the 0-based list index; both address the button just appended.
        CreateButton (GKNumFlag + 1);
        MoveButton (GKNumFlag);
    }

    void MoveButton (int whichButton)
    {
        Transform ButtonTransform = GKButtonTransform [whichButton] as Transform;
        // A new tween is added for each button, and its callback reads GKNumFlag, so the flag must
        // stay unchanged until the tween finishes.
        TweenPosition ButtonTweenPosition = ButtonTransform.gameObject.AddComponent<TweenPosition> ();
        EventDelegate.Add (ButtonTweenPosition.onFinished, PosintionOnFinished);
        // The tween starts from the drop height that CreateButton gave the button.
        ButtonTweenPosition.from = ButtonTransform.localPosition;
        ButtonTweenPosition.to = ButtonJianGeList [whichButton];
        ButtonTweenPosition.style = UITweener.Style.Once;
        ButtonTweenPosition.duration = ButtonDownTimeList [whichButton];
        ButtonTweenPosition.Play (true);
    }

    void PosintionOnFinished ()
    {
        ScaleButton (GKNumFlag);
    }

    void ScaleButton (int whichButton)
    {
        Transform ButtonTransform = GKButtonTransform [whichButton] as Transform;
        TweenScale ButtonTweenScale = ButtonTransform.gameObject.AddComponent<TweenScale> ();
        EventDelegate.Add (ButtonTweenScale.onFinished, ScaleOnFinished);
        ButtonTweenScale.from = new Vector3 (1, 0.5f, 15);

        // The button lands squashed and springs back to its size; a Once tween ends with
        // onFinished, which a PingPong one never reaches.
        ButtonTweenScale.to = ButtonTransform.localScale;
        ButtonTweenScale.duration = SingleClass<GameInit>.Instance.HomeScrollViewItemScaleTime;
        ButtonTweenScale.style = UITweener.Style.Once;
        ButtonTweenScale.Play (true);
    }

    void ScaleOnFinished ()
    {
        // Moves on to the next button. After the last one, it starts the idle sprite flipping,
        // adds stars and attaches listeners.
        GKNumFlag++;
        if (GKNumFlag < GKNum) {
            GoCreateGKButton ();
        } else {
            GoChange ();
            createGKStart ();
            addButtonListener ();
        }
    }

    void CreateButton (int whichGK)
    {
        GameObject bg = new GameObject ("Background");
        // Layer 5 is Unity's built-in UI layer.
        bg.layer = 5;
        bg.AddComponent<UISprite> ();

        string spriteName = "level" + whichGK.ToString () + "_1";
        GameObject g = new GameObject (spriteName);
        g.layer = 5;
        // The collider and button sit on the parent object, which takes clicks, and
        // UIDragScrollView lets a drag on it scroll the list.
        g.AddComponent<BoxCollider> ();
        g.AddComponent<UIButton> ();
        g.AddComponent<UIDragScrollView> ();

        bg.GetComponent<UISprite> ().atlas = traceAtlas;
        bg.GetComponent<UISprite> ().spriteName = spriteName;
        // With a bottom pivot the sprite grows upward from the button's origin. The collider is
        // therefore centred GKImageH / 2 up, using integer division.
        bg.GetComponent<UISprite> ().pivot = UIWidget.Pivot.Bottom;
        bg.GetComponent<UISprite> ().type = UIBasicSprite.Type.Sliced;
        bg.GetComponent<UISprite> ().flip = UIBasicSprite.Flip.Nothing;
        bg.GetComponent<UISprite> ().centerType = UIBasicSprite.AdvancedType.Sliced;
        bg.GetComponent<UISprite> ().width = GKImageW;
        bg.GetComponent<UISprite> ().height = GKImageH;

        g.GetComponent<BoxCollider> ().size = new Vector3 (GKImageW, GKImageH, 1);
        g.GetComponent<BoxCollider> ().center = new Vector3 (0, GKImageH / 2, 0);
        g.transform.parent = gameObject.transform;
        // Every button spawns at the same drop height; MoveButton tweens it from there.
        g.transform.localPosition = new Vector3 (0, SingleClass<GameInit>.Instance.HomeScrollViewItemPosY, 0);
        g.transform.localRotation = Quaternion.identity;
        g.transform.localScale = new Vector3 (1, 1, 1);

        bg.transform.parent = g.transform;
        bg.transform.localPosition = new Vector3 (0, 0, 0);
        bg.transform.localRotation = Quaternion.identity;
        bg.transform.localScale = new Vector3 (1, 1, 1);

        // UIButton's hover and press colour tweens act on the background sprite, not on the
        // collider object.
        g.GetComponent<UIButton> ().tweenTarget = bg;
        GKButtonTransform.Add (g.transform);
    }

    void createGKStart ()
    {
        // The last button is the thanks tile, which gets no stars.
        for (int i = 0; i < GKButtonTransform.Count - 1; i++) {
            string spriteName;
            Transform button = GKButtonTransform [i] as Transform;

            // Each button gets HomeScrollViewItemStartNum stars, and the first GkStartNum[i] of
            // them are filled.
            for (int j = 0; j < SingleClass<GameInit>.Instance.HomeScrollViewItemStartNum; j++) {
                // GkStartNum is indexed per level button, one entry a saved level.
                if (j < GkStartNum [i]) {
                    spriteName = "star_1";
                } else {
                    spriteName = "star_2";
                }

                UIWidget star = NGUITools.AddSprite (button.gameObject, traceAtlas, spriteName);
                // Stars step by full star width plus the gap, even though they are drawn at 0.6
                // scale. For example, with InitX -50 and width 40, x is -50, -5, 40.
                star.transform.localPosition = new Vector3 (SingleClass<GameInit>.Instance.HomeScrollViewItemStartPosInitX + j * (startImageW + startJianGe),
                    SingleClass<GameInit>.Instance.HomeScrollViewItemStartPosY,
                    0);
                star.transform.localScale = new Vector3 (0.6f, 0.6f, 1);

            }
        }
    }

    void RandomChangeTime ()
    {
        // New random delays are drawn for every pass.
        ButtonChangeTimeList.Clear ();
        for (int i = 0; i < GKNum; i++) {
            float changeTime = UnityEngine.Random.Range (SingleClass<GameInit>.Instance.HomeScrollViewItemChangeTimeMin, SingleClass<GameInit>.Instance.HomeScrollViewItemChangeTimeMax);
            ButtonChangeTimeList.Add (changeTime);
        }
    }

    void GoChange ()
    {
        // Fires every second with no initial delay. Each call starts a fresh ChangeButton
        // coroutine, so passes whose delays add up to more than a second run side by side.
        InvokeRepeating ("GoChangeButton", 0, 1);
    }

    void GoChangeButton ()
    {
        StartCoroutine (ChangeButton ());
    }

    IEnumerator ChangeButton ()
    {
        RandomChangeTime ();
        for (int i = 0; i < GKButtonTransform.Count; i++) {
            // The waits happen one after another, so one pass lasts the sum of all the delays.
            yield return new WaitForSeconds (ButtonChangeTimeList [i]);
            Transform button = GKButtonTransform [i] as Transform;
            int spriteNum = 1;
            if (changeTimesList [i] == 1) {
                spriteNum = 2;
            }
            // Finds the child named Background that CreateButton attached.
            GameObject bg = button.Find ("Background").gameObject; 
            bg.GetComponent<UISprite> ().spriteName = "level" + (i + 1).ToString () + "_" + spriteNum.ToString (); 
            changeTimesList [i] = changeTimesList [i] == 1 ? 2 : 1;
        }
    }
}
