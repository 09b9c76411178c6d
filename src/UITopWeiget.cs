/*
 * Lays out and drives the top bar. Awake publishes the static Instance and hides the shop button;
 * each OnEnable re-applies the static m_BuffBase to the buff item, sets anchors with deeper
 * offsets for the listed device models, and shows the redeem button only when the online redeem
 * switch is on. UpdateBuffUI stores the incoming buff statically for later enables and either
 * shows it or, for currency buffs, refreshes the gold display.
 */
using UnityEngine;
using DG.Tweening;

public class UITopWeiget : MonoBehaviour
{
    public Currency currency;
    public Buff_Item buffItem;
    public GameObject shopBtn;
    public GameObject redeemBtn;

    public static UITopWeiget Instance;
    public static BuffBase m_BuffBase;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
        shopBtn.SetActive(false);
    }

    private void OnEnable()
    {
        buffItem.CalculateBuff(m_BuffBase);
        // For these model identifiers the redeem button sits 32 units lower and the buff item 42
        // lower than otherwise; the currency widget's vertical anchors are only set in this
        // branch.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") ||
         SystemInfo.deviceModel.Contains("iPhone11,8") || SystemInfo.deviceModel.Contains("iPhone11,2") ||
          SystemInfo.deviceModel.Contains("iPhone11,6") || SystemInfo.deviceModel.Contains("iPhone11,4"))
        {
            redeemBtn.GetComponent<UIWidget>().bottomAnchor.Set(1, -156);
            redeemBtn.GetComponent<UIWidget>().topAnchor.Set(1, -136);

            currency.GetComponent<UIWidget>().bottomAnchor.Set(1, -52);
            currency.GetComponent<UIWidget>().topAnchor.Set(1, -32);

            buffItem.GetComponent<UIWidget>().bottomAnchor.Set(1, -143);
            buffItem.GetComponent<UIWidget>().topAnchor.Set(1, -141);
        }
        else
        {
            redeemBtn.GetComponent<UIWidget>().bottomAnchor.Set(1, -124);
            redeemBtn.GetComponent<UIWidget>().topAnchor.Set(1, -104);

            buffItem.GetComponent<UIWidget>().bottomAnchor.Set(1, -101);
            buffItem.GetComponent<UIWidget>().topAnchor.Set(1, -99);
        }

        // With redeem off, the currency widget's right edge is set 36 units right of its anchor
        // target's right edge.
        if (!Yodo1OnlineManager.RedeemAwitch)
        {
            currency.GetComponent<UIWidget>().rightAnchor.Set(1, 36);
        }

        redeemBtn.SetActive(Yodo1OnlineManager.RedeemAwitch);
    }
    GameObject redeemObj;
    public void OnShowredeemBtnDelegate()
    {
        // Only one redeem window is created; a destroyed one compares equal to null in Unity, so a
        // later call builds a new one.
        if (redeemObj == null)
        {
            redeemObj = Instantiate(Resources.Load("UIPrefab/UIWindows/Home/Redeem")) as GameObject;
            redeemObj.transform.parent = this.gameObject.transform;
            redeemObj.transform.localScale = new Vector3(1, 1, 1);
            redeemObj.GetComponent<UIPanel>().useSortingOrder = true;
        }
    }

    void OnShowBtnDelegate(GameObject obj)
    {
        UIRootOverCtrl.Instance.ShowShop();
        Yodo1SDKManager.Instance.AnalyticsData("GameOver_Click_Shop", "1");
    }

    public void UpdateBuffUI(BuffBase buffBase)
    {
        // The original buff is kept, not the rebuilt one below, so later OnEnable calls
        // recalculate from the caller's object.
        m_BuffBase = buffBase;
        // Rebuilding from the same data binds a fresh buff to this widget's buffItem; an unmatched
        // type keeps the passed buff.
        switch (buffBase.type)
        {
            case BuffType.CURRENCY:
                buffBase = new BuffCurrency(buffBase.data, buffItem);
                break;
            case BuffType.RELIVE:
                buffBase = new BuffLife(buffBase.data, buffItem);
                break;
            case BuffType.SCORE:
                buffBase = new BuffScore(buffBase.data, buffItem);
                break;
        }

        // Currency buffs hide the buff item and only refresh the gold amount.
        bool isActive = !(buffBase.type == BuffType.CURRENCY);
        buffItem.gameObject.SetActive(isActive);
        if (isActive)
            buffItem.CalculateBuff(buffBase);
        else
            Currency.instance.UpdateUI(Currency.CurrencyType.Gold, GameDataManager.Golds);
    }

}
