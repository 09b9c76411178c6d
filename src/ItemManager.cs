/*
 * Turns a store purchase result into rewards: the loading panel is hidden whatever the result, and
 * only a success goes on to grant coins from matching products and flags from matching widgets.
 */
using UnityEngine;

/// <summary>
/// Grants what a bought item gives (a product's coins, a widget's flag), when the store says it was
/// paid.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void PurchaseCallback(bool isSuccessful, string productId)
    {
        if (LoadingPanel.Instance != null)
        {
            LoadingPanel.Instance.Hide();
        }
        if (!isSuccessful)
        {
            return;
        }
        foreach (Item_Product item in GetComponentsInChildren<Item_Product>(true))
        {
            if (item.ProductID == productId)
            {
                // Every matching Item_Product under this object, inactive ones included, adds its
                // RewardValue parsed as an int, so two children with the same id pay out twice.
                GameDataManager.AddGolds(int.Parse(item.RewardValue));
            }
        }
        Currency.instance.UpdateUI(Currency.CurrencyType.Gold, GameDataManager.Golds);
        foreach (GameObject widget in WidgetAnimation.widgetTransform)
        {
            Item item = widget == null ? null : widget.GetComponent<WidgetAnimation>().IapItem;
            if (item == null || item.ProductID != productId) continue;
            if (widget.name.Equals("WidgetReviveButton")) GameDataManager.BoughtWidgetRevive = true;
            if (widget.name.Equals("WidgetBoxButton")) GameDataManager.BoughtWidgetBox = true;
        }
        WidgetAnimation.Refresh();
    }
}
