using UnityEngine;

/// <summary>
/// The shop, over the level tiles. Closing it brings the tiles back through UIRootOverCtrl.HideShop.
/// </summary>
public class ShopPanel : MonoBehaviour
{
    // The item the shop was opened for, or null for the whole shop
    public Item SelectedItem { get; private set; }

    public void Show(Item item)
    {
        SelectedItem = item;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        UIRootOverCtrl.Instance.HideShop();
    }
}
