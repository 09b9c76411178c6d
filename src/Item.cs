using UnityEngine;


/// <summary>
/// Item.
/// 
/// object to Item component
/// 
/// </summary>
public class Item : MonoBehaviour
{
    [SerializeField]
    string iconName;
    [SerializeField]
    string productName;
   
    [SerializeField]
    string productID;

    [SerializeField]
    string desTerm;
    [SerializeField]
    string cost;

    public enum TargetBuild
    {
        Paid,
        Free
    }
    /// <summary>
    /// Zero here is Paid, the first enum member.
    /// </summary>
    public TargetBuild targetBuild = 0;

    /// <summary>
    /// Gets the product I.
    /// </summary>
    public string ProductID
    {
        get
        {
            return productID;
        }
    }

    /// <summary>
    /// Gets the name of the product.
    /// </summary>
    public string ProductName
    {
        get
        {
            return GUIUtils.GetTermTranslation(productName);
        }

    }

    /// <summary>
    /// Gets the name of the icon.
    /// </summary>
    public string IconName
    {
        get
        {
            return iconName;
        }
    }

    /// <summary>
    /// Gets the cost.
    /// </summary>
    /// <value>The cost.</value>
    public string Cost
    {
        get
        {
            Yodo1U3dProductData pd=null;
            // Store data wins when the SDK has this product; the serialized cost is only the
            // fallback.
            if (Yodo1SDKManager.Instance.GetYodo1U3dProductData.ContainsKey(ProductID))
            {
              pd  = Yodo1SDKManager.Instance.GetYodo1U3dProductData[ProductID];
            }
            if (pd != null)
            {
                // With no localized display string, the raw price gets a dollar prefix, e.g. 0.99
                // gives "$ 0.99".
                if (string.IsNullOrEmpty(pd.PriceDisplay))
                {
                    return "$ " + pd.Price;
                }
                else
                {
                    return pd.PriceDisplay;
                }
            }
            else
            {
                // Used when the store has not supplied data for this ID, such as before products
                // load.
                return cost;
            }
        }
    }

    /// <summary>
    /// Gets the description Term.
    /// </summary>
    protected string DesTerm
    {
        get
        {
           
            return desTerm;
        }
    }
    /// <summary>
    /// Gets the description term content.
    /// </summary>
    public virtual string Description
    {
        get
        {
            return GUIUtils.GetTermTranslation(desTerm);
        }
    }

    /// <summary>
    /// on the puchase callback.
    /// </summary>
    public virtual void OnPurchase()
    {
        // The loading panel is shown before the purchase starts; the purchase callback is passed
        // to Purchase.
        LoadingPanel.Instance.Show();
        Yodo1SDKManager.Instance.Purchase (ProductID, ItemManager.Instance.PurchaseCallback);
    }
}
