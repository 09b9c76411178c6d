using UnityEngine;

/// <summary>
/// The shop, over the level tiles. Closing it brings the tiles back through UIRootOverCtrl.HideShop.
/// </summary>
public class ShopPanel : MonoBehaviour
{
    public void Show(Item item)
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        UIRootOverCtrl.Instance.HideShop();
    }
}
