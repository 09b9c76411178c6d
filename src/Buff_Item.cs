/*
 * Drives one buff icon from a gacha result. Init chooses between the gold panel and the buff panel
 * from the data's type. CalculateBuff reads the single stored active buff from GameDataManager,
 * shows its remaining time and runs a one-second countdown coroutine, and OnApplicationFocus
 * resyncs that count from the clock. MoveAnimation flies the icon toward the currency widget or
 * its x-mirror and then calls the gacha screen's ClickBackground. ScoreBuffUseAnimation flies a
 * "+N" clone. OnEnable counts the gold label up from 0 to tempGoldNum.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;

public class Buff_Item : MonoBehaviour {
    //读取UI
    public GameObject obj_Gold;                                         //金币对象
    public GameObject obj_Buff;                                         //背景板对象
    public UISprite life;                                                   //心对象
    public UILabel num;                                                     //加成数值
    public UILabel goldNum;                                                 //金币数量
    public UILabel time;                                                    //时间

    private float moveDuration = 1f;
    private float _duration = 1.5f;

    private BuffType type;                                                  //buff类型
    private Sequence mScoreSequence;
    private int m_currentTimeCountDown;                             //当前倒计时时间
    private TimeSpan m_SurplusTime;                                     //剩余时间

    public int tempGoldNum;

    //设置状态
    public void SetState(bool state)
    {
        num.gameObject.SetActive(state);
        life.gameObject.SetActive(!state);
    }

    //设置加成显示
    void BuffState(bool state)
    {
        obj_Gold.SetActive(state);
        obj_Buff.SetActive(!state);
    }

    //初始化buff
    public void Init(GachaData data)
    {
        // Enum.Parse throws ArgumentException when the upper-cased type, such as "score" becoming
        // "SCORE", names no BuffType member.
        type = (BuffType)Enum.Parse(typeof(BuffType), data.Type.ToUpperInvariant());
        // Types not listed here, such as NONE, leave both panels as they were.
        switch (type)
        {
            case BuffType.CURRENCY:
                BuffState(true);
            break;
            case BuffType.SCORE:
            case BuffType.RELIVE:
                BuffState(false);
                break;
        }
    }

    ///计算Buff
    public void CalculateBuff(BuffBase buff)
    {
        // The remainder is the stored expiry minus now. For example, 90.7 seconds is truncated to
        // 90 and shows as "01:30".
        m_SurplusTime = GameDataManager.BuffExpirationTime - DateTime.Now;
        if (m_SurplusTime.TotalSeconds > 0)
        {
            m_currentTimeCountDown = (int)m_SurplusTime.TotalSeconds;
            time.text = CountDownTimeToString();
            string templet = "+{0}";
            if (buff != null)
            {
                // A non-score buff leaves num with its old text, and SetState then shows the heart
                // sprite instead.
                if (buff is BuffScore)
                    num.text = string.Format(templet, buff.data.RewardAmount);
                SetState(buff is BuffScore);
            }
            else
            {
                // With no buff passed, the stored type decides. An expired buff returns NONE,
                // which shows the heart.
                BuffType tempType = BuffBase.GetValidityBuff();
                if (tempType == BuffType.SCORE)
                    num.text = string.Format(templet, GameDataManager.ActiveBuffValue);
                SetState(tempType == BuffType.SCORE);
            }
            obj_Buff.SetActive(true);

            //替换
            StopAllCoroutines();
            StartCoroutine(CountDown());
        }
        else
        {
            obj_Buff.SetActive(false);
        }
    }

    public void MoveAnimation()
    {
        // Any type not matched below keeps this default of the currency position.
        Vector3 target = Currency.instance.transform.position;
        switch (type)
        {
            case BuffType.CURRENCY:
                target = Currency.instance.transform.position;
                break;
            case BuffType.SCORE:
            case BuffType.RELIVE:
                // Mirrors the target across x = 0 and keeps y. The two-argument constructor sets z
                // to 0.
                target = new Vector3(-Currency.instance.transform.position.x, Currency.instance.transform.position.y);
                break;
        }

        Tweener t = transform.DOMove(target, moveDuration);
        transform.DOScale(Vector3.one, moveDuration);
        // Assigning onComplete replaces any earlier callback rather than adding one.
        t.onComplete = TweenCallback;
    }


    public void ScoreBuffUseAnimation(Vector3 a_targetPos, float a_duration, Transform a_parent,int a_scoreBuff)
    {
        // The clone runs its own OnEnable and counts its gold label if tempGoldNum is above zero.
        Buff_Item tempBuff = Instantiate(this, transform.position, Quaternion.identity);
        tempBuff.gameObject.SetActive(true);
        tempBuff.transform.parent = a_parent;
        tempBuff.transform.localScale = Vector3.one;
        tempBuff.num.text = "+"+a_scoreBuff.ToString();
        tempBuff.obj_Buff.SetActive(true);
        // Destroy is deferred to the end of the frame, so the widget and the time label still
        // exist for the rest of this call.
        Destroy(tempBuff.GetComponent<UIWidget>());
        Destroy(tempBuff.time);

        Vector3 scaleTemp = new Vector3(2, 2, 2);
        // scaleTemp.x is 2, so the clone scales toward twice its size while DOMove carries it to
        // a_targetPos over the same a_duration.
        TweenScale.Begin(tempBuff.gameObject, a_duration, Vector3.one* scaleTemp.x, 0f);
        Tweener t = tempBuff.transform.DOMove(a_targetPos, a_duration);
        t.onComplete = () =>
        {
            // Once the clone arrives it fades out and grows from 1 to 4 times over 0.15 seconds, then goes.
            TweenAlpha.Begin(tempBuff.gameObject, 1f, 0f, 0.15f);
            TweenScale.Begin(tempBuff.gameObject, 1f, Vector3.one * 4, 0.15f);
            // The destroy is delayed 0.15 seconds so that the fade and scale tweens started above
            // can run first.
            Destroy(tempBuff.gameObject, 0.15f);
        };
    }

    public void TweenCallback()
    {
        // Runs only when the MoveAnimation tween completes.
        UIRootHomeCtrlSelf.Instance.Gacha.ClickBackground();
    }

    void OnEnable()
    {
        // A new sequence each time: OnEnable runs before Start on first activation (and on a clone),
        // and a sequence that has started takes no more appends.
        mScoreSequence = DOTween.Sequence();
        // tempGoldNum is set by the BuffCurrency constructor. At zero or below no tween is added,
        // and the label keeps its text.
        if(tempGoldNum > 0)
            mScoreSequence.Append(DOTween.To(value => {
                // Floor turns the tweened float into whole coins. For example, 37.6 shows as
                // "X37".
                var coins = Math.Floor(value);
                goldNum.text = "X" + coins;
            }, 0, tempGoldNum, _duration));
    }

    void Start()
    {
        // Start runs once, after the first OnEnable, and replaces the field with an empty sequence
        // that is not auto-killed.
        mScoreSequence = DOTween.Sequence();
        mScoreSequence.SetAutoKill(false);
    }
    //倒计时
    IEnumerator CountDown()
    {
        // Shows each second, then counts it down; at 0 the display clears instead of showing 00:00.
        while (m_currentTimeCountDown > 0)
        {
            time.text = CountDownTimeToString();
            yield return new WaitForSeconds(1.0f);
            m_currentTimeCountDown -= 1;
        }

        m_currentTimeCountDown = 0;
        obj_Buff.SetActive(false);
        StopAllCoroutines();
    }

    /// <summary>
    /// 秒数转换成 分:秒，如 90 转换成 01:30
    /// </summary>
    /// <returns></returns>
    string CountDownTimeToString()
    {
        // Minutes do not wrap into hours. For example, 3725 seconds gives m = 62 and s = 5, which
        // shows "62:05".
        int m = m_currentTimeCountDown / 60;
        int s = m_currentTimeCountDown % 60;

        return String.Format("{0:00}:{1:00}", m, s);
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // The coroutine only subtracts one per tick, so on regaining focus the count is reset
            // from the stored expiry. If the expiry has passed, the count is left as it was.
            m_SurplusTime = GameDataManager.BuffExpirationTime - DateTime.Now;
            if (m_SurplusTime.TotalSeconds > 0)
            {
                m_currentTimeCountDown = (int)m_SurplusTime.TotalSeconds;
                time.text = CountDownTimeToString();
            }
        }
    }
}
