/*
 * Manages shop shortcut widgets through a static list shared by every instance. Awake destroys a
 * widget when widgets are turned off or its item was already bought; otherwise it registers the
 * widget and hooks its click. A click opens the shop for IapItem in the fight or home UI, then
 * hides all registered widgets.
 */
using System.Collections.Generic;
using UnityEngine;

public class WidgetAnimation : MonoBehaviour
{
	/// <summary>
	/// Entries for destroyed objects can remain here; the loops below skip them through Unity's
	/// null check.
	/// </summary>
	public static List<GameObject> widgetTransform = new List<GameObject>();
	public Item IapItem;
	void Awake()
	{
		//释放设备小组件
		if (!Yodo1OnlineManager.ShowWidget)
		{
			Destroy(gameObject);
			return;
		}
		//如果免费复活已经领取，那么销毁小组件，否则小组件保留
		if (gameObject.name.Equals("WidgetReviveButton") && GameDataManager.BoughtWidgetRevive)
		{
			Destroy(gameObject);
			return;
		}
		if (gameObject.name.Equals("WidgetBoxButton") && GameDataManager.BoughtWidgetBox)
		{
			Destroy(gameObject);
			return;
		}
		widgetTransform.Add(gameObject);
        UIEventListener.Get(gameObject).onClick = WidgetClick;
    }

	public void WidgetClick(GameObject obj)
	{//小组件点击
		if (gameObject == null)
		{
			return;
		}
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Scene_Fight"))
		{//战斗界面
			UIRootOverCtrl.Instance.ShowShop(IapItem);
		}
		else
		{
			UIRootHomeCtrlSelf.Instance.ShowShop(IapItem);
		}
		SetWidgetsActive(false);
	}

	public static void SetWidgetsActive(bool act)
	{
		foreach (var item in widgetTransform)
		{
			if (item != null)
			{
				item.SetActive(act);
			}

		}
	}
	public static void Refresh()
	{
		foreach (var item in widgetTransform)
		{
			if (item == null) continue;
			//如果免费复活已经领取，那么销毁小组件，否则小组件保留
			if (item.name.Equals("WidgetReviveButton") && GameDataManager.BoughtWidgetRevive
				|| item.name.Equals("WidgetBoxButton") && GameDataManager.BoughtWidgetBox)
			{
				NGUITools.Destroy(item);
				widgetTransform.Remove(item);
				// Returning right after Remove stops the foreach from continuing over a changed
				// list, so at most one widget is removed per call.
				return;
			}
		}
	}
}
