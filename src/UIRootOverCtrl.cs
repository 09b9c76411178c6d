/*
 * Controls the root UI of the game-over screen and is reachable through a static Instance. Awake
 * shows the loading panel when no LoadingPanel instance exists. Opening the shop moves each listed
 * object 10000 units right, clears the label and hides the button, saving the earlier positions
 * and text. Closing the shop restores them. HideShop therefore needs a previous ShowShop.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIRootOverCtrl : MonoBehaviour
{
    public static UIRootOverCtrl Instance;
    public List<GameObject> m_showShopHideObj;
    public UILabel m_showShopHideLabel;
    public GameObject m_showShopHideBtn;

    private List<Vector3> m_beforeHideState;
    private string beforeHideLabel;
    public ShopPanel m_shopPanel;
    public LoadingPanel m_loadingPanel;

    public RenAnimation renAnimation;
    public WidgetAnimation reviveAnimation;
    public WidgetAnimation boxAnimation;

    private void Awake()
    {
        Instance = this;
        if (LoadingPanel.Instance == null)
        {
            m_loadingPanel.ShowWhileLoading();
        }
    }
    void Start()
    {
        renAnimation.SetActive(false);
        WidgetAnimation.SetWidgetsActive(false);
    }


    public void HideLevelsUIForShop()
    {
        // Each call starts a new list. Hiding twice in a row records positions that are already
        // shifted, and the restore then returns to +10000.
        m_beforeHideState = new List<Vector3>();
        for (int i = 0; i < m_showShopHideObj.Count; i++)
        {
            m_beforeHideState.Add(m_showShopHideObj[i].transform.localPosition);
            Vector3 position = m_showShopHideObj[i].transform.localPosition;
            // The objects stay active but are moved out of view.
            position.x += 10000;
            m_showShopHideObj[i].transform.localPosition = position;
        }
        beforeHideLabel = m_showShopHideLabel.text;
        m_showShopHideLabel.text = "";
        m_showShopHideBtn.SetActive(false);
    }

    /// <summary>
    /// Depends on HideLevelsUIForShop having run first, with the same number of objects in the
    /// list. The label and the button hidden in HideLevelsUIForShop come back here.
    /// </summary>
    public void ShowLevelsUIAfterShop()
    {
        for (int i = 0; i < m_showShopHideObj.Count; i++)
        {
            m_showShopHideObj[i].transform.localPosition = m_beforeHideState[i];
        }
        m_showShopHideLabel.text = beforeHideLabel;
        m_showShopHideBtn.SetActive(true);
    }
    public void ShowShop(Item item = null)
    {
        HideLevelsUIForShop();
        m_shopPanel.Show(item);
        renAnimation.SetActive(false);
    }

    public void HideShop()
    {
        ShowLevelsUIAfterShop();
        renAnimation.SetActive(true);
    }
}
