/*
 * Kept across scene loads, this background tints its SpriteRenderer from three parallel RGB tables
 * and drifts a set of decoration sprites loaded as a child window. BgRandomNum picks both the
 * colour and the decoration set. Sets 5 and 6 slide right along the screen bottom, while the other
 * sets fall through a random spread. Each sprite wraps to the opposite edge once it is fully off
 * screen. Movement runs in Update only after StartMoveOml and while the game is not paused. Again
 * swaps the decoration set when the level id differs from the current number.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SpriteBgCtrlSelf : UnityEngine.MonoBehaviour
{
    private int BgRandomNum;//背景随机数
    /// <summary>
    /// R, G and B are read together at colour number minus one, eight entries each.
    /// </summary>
    float[] R = new float[] { 81, 204, 199, 226, 226, 77, 136, 84 };
    float[] G = new float[] { 193, 204, 178, 168, 162, 77, 121, 185 };
    float[] B = new float[] { 211, 204, 153, 185, 109, 77, 201, 136 };

    /// <summary>
    /// Half-width and half-height, in world units, of the area over which decorations are
    /// scattered.
    /// </summary>
    float pao_scope_x = 3;
    float pao_scope_y =7;
    /// <summary>
    /// Width and height of each decoration's column band; getOml sets them.
    /// </summary>
    float per_x ;
    float per_y;
    bool isMove = false;

    /// <summary>
    /// Distances moved per frame. At the 60 fps target set in Awake, 0.01 gives about 0.6 units per
    /// second.
    /// </summary>
    float downSpeedMin = 0.003f;
    float downSpeedMax = 0.01f;
    float rightSpeedMin = 0.003f;
    float rightSpeedMax = 0.01f;
    /// <summary>
    /// Each decoration gets one speed per axis, at the same index as in OmlList.
    /// </summary>
    List<float> downSpeedList = new List<float>();
    List<float> rightSpeedList = new List<float>();
    private ArrayList OmlList=new ArrayList();

    SpriteRenderer spriteRenderer;

    private void Awake()
    {
        UnityEngine.Application.targetFrameRate = 60;
    }

    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        // The object survives scene loads, so Again reuses it for later levels instead of creating
        // a new one.
        DontDestroyOnLoad(gameObject);
        BgRandomNum = SingleClass<GameInit>.Instance.getBgRandomNum();
        ChangeBgColor();
        loadOrnamental();
    }
	

	void Update ()
	{
	    if (isMove&&!PausePanel.IsPause)
	    {
	        MoveOml();
	        CheckOml();
	    }
	}

    public void Again()
    {
        // For the same id it only recolours, and the current decorations keep moving.
        if (BgRandomNum == SingleClass<GameInit>.Instance.NowGKid)
        {
            ChangeBgColor();
            return;
        }
        // Movement stops and the lists are emptied before refilling, so speeds and transforms stay
        // index-aligned with the new set.
        isMove = false;
        downSpeedList.Clear();
        rightSpeedList.Clear();
        OmlList.Clear();
        BgRandomNum = SingleClass<GameInit>.Instance.NowGKid;
        ChangeBgColor();
        // Child index 2 is taken as the decoration set loaded last; it is removed only when three
        // children exist, and at once, so that loadOrnamental no longer finds it.
        if (gameObject.transform.childCount == 3)
        {
            UnityEngine.Object.DestroyImmediate(gameObject.transform.GetChild(2).gameObject);
        }
        loadOrnamental();
        StartMoveOml();
    }

    public void goOml()
    {
        getOml();
        changePosOml();
    }

    private void getOml()
    {
        // The set is looked up by its child name, so loadOrnamental must already have created it.
        Transform bgTransform = gameObject.transform.Find("BgOrnamental" + BgRandomNum.ToString());
        int count = bgTransform.childCount;
        // For example, 6 children give per_x = 6 / 6 = 1 and per_y = 14 / 6 ≈ 2.33.
        per_x = 2 * pao_scope_x / count;
        per_y = 2*pao_scope_y/ count;
        for (int i = 0; i < count; i++)
        {
            Transform t = bgTransform.GetChild(i);
            // getOml appends to the lists, so they keep growing unless cleared as Again does.
            OmlList.Add(t);

            downSpeedList.Add(RandomSpeed(downSpeedMin, downSpeedMax));
            rightSpeedList.Add(RandomSpeed(rightSpeedMin, rightSpeedMax));
        }
    }

    public void loadOrnamental()
    {
        // Numbers above 6 are replaced by a random set from 1 to 6, because the integer Range
        // excludes its maximum. The colour was set before this, so it still comes from the
        // original number.
        if (BgRandomNum > 6)
        {
            BgRandomNum = UnityEngine.Random.Range(1, 7);
        }

        // The set is only loaded when no child of that name exists yet.
        if (gameObject.transform.Find(WindowType.BgOrnamental.ToString() + BgRandomNum.ToString()) == null)
        {
            GameObject go = SingleClass<UIWindowMgr>.Instance.LoadWindow(WindowType.BgOrnamental, BgRandomNum);
            // The offset is set before parenting, and Unity keeps the world position when the
            // parent is assigned.
            go.transform.localPosition = new Vector3(0, -(SingleClass<GameInit>.Instance.CamareSize - SingleClass<GameInit>.Instance.CurrCamareSize), 0);
            go.transform.parent = gameObject.transform;
        }

        goOml();
    }


    private void changePosOml()
    {
        // Starts as 0..n-1. Moving entries to random indices keeps it a permutation, so each
        // decoration gets its own column.
        List<int> randomNum=new List<int>();
        for (int i = 0; i < OmlList.Count; i++)
        {
            randomNum.Add(i);
        }

        for (int i = 0; i < randomNum.Count; i++)
        {

            //两个随机数交换（第一个随机数任意，第二个随机数与第一个不能相同）
            int tempRandomNum = UnityEngine.Random.Range(0, OmlList.Count);
            int lastNum = randomNum[i];
            randomNum.RemoveAt(i);
            randomNum.Insert(tempRandomNum, lastNum);
        }

        if (BgRandomNum == 5 || BgRandomNum == 6)
        {
            // The screen bottom in world units is screen height divided by ScreenScaleXiSu, then
            // halved and negated.
            var screenBottom = -UnityEngine.Screen.height/SingleClass<GameInit>.Instance.ScreenScaleXiSu/2f;
            for (int i = 0; i < OmlList.Count; i++)
            {
                Transform tempTransform =(Transform)OmlList[i];

                var height=tempTransform.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y;

                // The y range collapses to one value, so the sprite's bottom edge rests on the
                // screen bottom while x is random in its column. For example, per_x 1 and column 2
                // give x in [-1, 0].
                tempTransform.localPosition = GetRandomPoint(randomNum[i] * per_x - pao_scope_x, (randomNum[i] + 1) * per_x - pao_scope_x, screenBottom+height/2, screenBottom + height / 2);
            }

            return;
        }

        // The other sets get a random x in their column and a random y anywhere within
        // ±pao_scope_y.
        for (int i = 0; i <OmlList.Count; i++)
        {
            ((Transform)OmlList[i]).localPosition = GetRandomPoint(randomNum[i] * per_x - pao_scope_x, (randomNum[i] + 1) * per_x - pao_scope_x, -pao_scope_y, pao_scope_y);
        }
    }

    private void MoveOml()
    {
        for (var i = 0; i < OmlList.Count; i++)
        {
            var ornamental = (Transform) OmlList[i];
            // A destroyed decoration compares equal to null in Unity, and it stops this frame's
            // loop for every later entry.
            if (ornamental == null)
            {
                break;
            }
            if (BgRandomNum == 5 || BgRandomNum == 6)
            {
                ornamental.Translate((rightSpeedList[i]) * Vector2.right, Space.Self);
            }
            else
            {
                ornamental.Translate((downSpeedList[i]) * Vector2.down, Space.Self);
            }
        }
    }

    public void StartMoveOml()
    {
        isMove = true;
    }

    void CheckOml()
    {
        for (var i = 0; i < OmlList.Count; i++)
        {
            var ornamental = (Transform)OmlList[i];
            if (ornamental == null)
            {
                break;
            }
            if (BgRandomNum == 5 || BgRandomNum == 6)
            {
                var size = ornamental.GetComponent<SpriteRenderer>().sprite.bounds.size.x;

                // Once the sprite's left edge passes the right screen edge, it moves to just
                // beyond the left edge with its y kept.
                if (ornamental.localPosition.x > (UnityEngine.Screen.width / SingleClass<GameInit>.Instance.ScreenScaleXiSu /2f +size/2))
                {
                    ornamental.localPosition =new Vector2(UnityEngine.Screen.width / -SingleClass<GameInit>.Instance.ScreenScaleXiSu / 2f-size/2, ornamental.localPosition.y);
                }
            }
            else
            {
                var size = ornamental.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
                // Once the sprite's top edge drops below the screen bottom, it moves to just above
                // the top edge with its x kept.
                if (ornamental.localPosition.y < -(UnityEngine.Screen.height / SingleClass<GameInit>.Instance.ScreenScaleXiSu /2f+size/2))
                {
                    ornamental.localPosition =new Vector2(ornamental.localPosition.x, UnityEngine.Screen.height / SingleClass<GameInit>.Instance.ScreenScaleXiSu / 2f + size / 2);
                }
            }
        }
    }

    private Vector2 GetRandomPoint(float x_min, float x_max, float y_min, float y_max)
    {
        return new Vector2(UnityEngine.Random.Range(x_min, x_max), UnityEngine.Random.Range(y_min, y_max));

    }

    private float RandomSpeed(float speedMin, float speedMax)
    {
        return UnityEngine.Random.Range(speedMin, speedMax);
    }

    void ChangeBgColor()
    {
        var colorNum = BgRandomNum;
        // Numbers 7 to 15 are mapped onto the eight colours, and 15 reuses colour 1; 1 to 6 use
        // their own entry.
        if (BgRandomNum > 6)
        {
            switch (BgRandomNum)
            {
                case 7:
                    colorNum = 1;
                    break;

                case 8:
                    colorNum = 3;
                    break;

                case 9:
                    colorNum = 5;
                    break;

                case 10:
                    colorNum = 7;
                    break;

                case 11:
                    colorNum = 6;
                    break;

                case 12:
                    colorNum = 8;
                    break;

                case 13:
                    colorNum = 2;
                    break;

                case 14:
                    colorNum = 4;
                    break;

                case 15:
                    colorNum = 1;
                    break;
            }
        }

        // For example, BgRandomNum 9 maps to colour 5 and is read from index 4 of each table.
        int index = colorNum - 1;
        spriteRenderer.color=hexColor(R[index],G[index],B[index]);
    }

    public Color hexColor(float r,float g,float b)
    {
        // Converts 0–255 channel values to Unity's 0–1 range, with alpha left at 1.
        return new Color(r/255f, g/255f, b/255f);
    }
}
