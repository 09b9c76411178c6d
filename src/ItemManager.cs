using UnityEngine;

/// <summary>
/// Grants what a bought item gives (a product's coins), when the store says it was paid.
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
                GameDataManager.AddGolds(int.Parse(item.RewardValue));
            }
        }
        Currency.instance.UpdateUI(Currency.CurrencyType.Gold, GameDataManager.Golds);
    }
}
