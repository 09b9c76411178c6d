using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;

public class Currency : MonoBehaviour {
    public static Currency instance;
    public delegate void ChangeEvent(CurrencyType type, int newAmount);
    public event ChangeEvent amountChangedEvent;
    public enum CurrencyType
    {
        Coin = 0, //金币
        Gold = 1  //宝石
    }

    [SerializeField]
    private UILabel CurrencyNum;

    [SerializeField]
    private float _duration = 1.5f;

    private Sequence mScoreSequence;
    private int mOldScore = 0;

    void Start() {
        instance = this;
        // Removing before adding keeps the callback subscribed once even if Start runs again.
        amountChangedEvent -= InventoryChangeCallback;
        amountChangedEvent += InventoryChangeCallback;
        mScoreSequence = DOTween.Sequence();
        // The sequence is kept alive so the first change can end it and take a new one.
        mScoreSequence.SetAutoKill(false);
    }



    void OnEnable() {
        // The label always shows Golds, whatever CurrencyType later updates pass in.
        CurrencyNum.text = "X " + GameDataManager.Golds.ToString();
        mOldScore = GameDataManager.Golds;
    }

    public void UpdateUI(CurrencyType type ,int num) {

        if(amountChangedEvent != null)
        {
            amountChangedEvent.Invoke(type, num);
        }
        // mOldScore is set after the callback, so the tween built there starts from the previous
        // amount.
        mOldScore = num;
    }


    protected virtual void InventoryChangeCallback(CurrencyType type, int newAmount)
    {
        // Counts from mOldScore to the new amount, flooring each frame, e.g. 10 to 25 shows 10, 11
        // ... 25 over _duration. A started sequence takes no more appends, so the running count
        // ends and a new sequence takes this one.
        mScoreSequence.Kill();
        mScoreSequence = DOTween.Sequence();
        mScoreSequence.Append(DOTween.To(delegate (float value)
        {
            double vFloorValue = Math.Floor(value);
            CurrencyNum.text = "X " + vFloorValue;
        } , mOldScore , newAmount, _duration));

        if (type == CurrencyType.Gold)
        {
            // Both branches set the final text at once; the appended tween then rewrites it as it
            // plays.
            CurrencyNum.text = "X " + newAmount.ToString();

        }
        else
        {
            CurrencyNum.text = "X " + newAmount.ToString();
        }
    }
}
