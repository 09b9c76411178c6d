/*
 * Drives a clickable free-reward icon that plays a reward video, grants gold, then hides itself
 * for a cooldown. Start hides the whole object when ads were removed. Otherwise it collects atlas
 * sprite names, adds a click collider and sets visibility through CalculationTime. While
 * GameDataManager.FreeAwardExpirationTime is above zero, the sprite is hidden and a coroutine
 * counts it down once per second. FixedUpdate steps the sprite through its frames in a random
 * walk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RenAnimation : MonoBehaviour
{
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected int mFPS = 3;
	[SerializeField] protected bool mLoop = true;
	[SerializeField] protected bool mSnap = true;
	[SerializeField] UISprite mSprite;
	protected float mDelta = 0f;
	public int frameIndex;
	private List<string> mSpriteNames = new List<string>();
	/// <summary>
	/// Set by SetActive; when false, the sprite stays hidden even after the cooldown ends.
	/// </summary>
	private bool act = true;
	protected bool mActive = true;

	private void Start()
	{
		if (Yodo1OnlineManager.RemoveAds)
		{//已购买无广告礼包
			gameObject.SetActive(false);
			return;
		}
		RebuildSpriteList();
		// NGUI click events need a collider, so one is added with the sprite's width and height.
		gameObject.AddComponent<BoxCollider>().size = new Vector3(mSprite.width, mSprite.height);
		UIEventListener.Get(gameObject).onClick = FreeAwardClick;
		CalculationTime();
	}
	public void SetActive(bool act)
	{
		this.act = act;
		if (act)
		{
			CalculationTime();
		}
		else
		{
			mSprite.enabled = false;
		}
	}
	private void FreeAwardClick(GameObject go)
	{
		// The video is only offered when it is ready and ads were not removed; otherwise a no-ad
		// popup is shown and the miss is reported to analytics.
		if (Yodo1SDKManager.Instance.CheckVideoIsReady() && !Yodo1OnlineManager.RemoveAds)
		{
			Yodo1SDKManager.Instance.ShowVideoAD((isSuccessful) =>
			{
				if (isSuccessful)
				{
					Yodo1SDKManager.Instance.AnalyticsData("FreeAward_Ad_Play", "1");
					// Setting the cooldown before CalculationTime below makes that call hide the
					// icon and start the countdown.
					GameDataManager.FreeAwardExpirationTime = Yodo1OnlineManager.AwardTimeInterval;
					GameDataManager.AddGolds(Yodo1OnlineManager.AwardNumInterval);
					Currency.instance.UpdateUI(Currency.CurrencyType.Gold, GameDataManager.Golds);
                        GameObject popup = Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup")) as GameObject;
                        popup.transform.parent = transform.parent;
                        popup.transform.localScale = new Vector3(1f, 1f, 1f);
                        string str = GUIUtils.GetTermTranslation("Gold_Num");
                        popup.GetComponent<WinPopup>().Init(string.Format(str,Yodo1OnlineManager.AwardNumInterval), null, WinPopup.WinType.defaultWin);

						CalculationTime();
						//刷新主界面图标物品
                        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Scene_Home"))
                        {
                            for (int i = 0; i < GameInit.Instance.GKNum; i++)
                            {
                                (UIRootHomeCtrlSelf.Instance.GKButtonList[i] as Transform).GetComponent<LevelBlockItem>().InitData(i);
                            }
                        }
                        Debug.Log("Free Award");
				}
				else
				{
					Debug.Log("showAd fail");
					GameObject popup = Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup")) as GameObject;
                    popup.transform.parent = transform.parent;
                    popup.transform.localScale = new Vector3(1f, 1f, 1f);
					string str = GUIUtils.GetTermTranslation("TIP_NOAD");
                    popup.GetComponent<WinPopup>().Init(str, null, WinPopup.WinType.defaultWin);
				}
			});
		}
		else
		{
			GameObject popup = Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup")) as GameObject;
			popup.transform.parent = transform.parent;
			popup.transform.localScale = new Vector3(1f, 1f, 1f);
			string str = GUIUtils.GetTermTranslation("TIP_NOAD");
			popup.GetComponent<WinPopup>().Init(str, null, WinPopup.WinType.defaultWin);
			Yodo1SDKManager.Instance.AnalyticsData("VideoNotReady", "1");
		}
	}
	private void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();

		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;

			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];

				// An empty prefix takes every sprite in the atlas. The names are then sorted, so
				// frame order follows name order, such as a_1, a_2, a_3.
				if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sprite.name);
				}
			}
			mSpriteNames.Sort();
		}
	}
	void FixedUpdate()
	{
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0)
		{
			// Each fixed step adds its own length (at most 1 s), so a long stall advances at most
			// mFPS steps. With mFPS 3, a step lasts about 0.333 s.
			mDelta += Mathf.Min(1f, Time.fixedDeltaTime);
			float rate = 1f / mFPS;

			while (rate < mDelta)
			{
				mDelta = (rate > 0f) ? mDelta - rate : 0f;

				// Each step moves one frame forward or back with equal chance, not in sequence.
				if (Random.value > 0.5)
				{
					frameIndex++;
				}
				else
				{
					frameIndex--;
				}
				// Wrapping past either end clears mActive when mLoop is false, and that frame is
				// not applied, so later FixedUpdate calls do nothing. With 4 names at index 3, a
				// forward step goes to 0.
				if (frameIndex >= mSpriteNames.Count)
				{
					frameIndex = 0;
					mActive = mLoop;
				}
				if (frameIndex < 0)
				{
					frameIndex = mSpriteNames.Count - 1;
					mActive = mLoop;
				}
				if (mActive)
				{
					mSprite.spriteName = mSpriteNames[frameIndex];
					if (mSnap) mSprite.MakePixelPerfect();
				}
			}
		}
	}

	public void CalculationTime()
	{
		if (GameDataManager.FreeAwardExpirationTime > 0)
		{
			mSprite.enabled = false;
			// Stopping first keeps only one countdown running when this is called again, such as
			// on focus or after another reward.
			StopAllCoroutines();
			StartCoroutine(CountDown());
		}
		else
		{
			mSprite.enabled = act && FightBase.GetGameState != FightBase.GameState.Fight;
		}
	}

	private IEnumerator CountDown()
	{
		// With the counter at 3, it becomes 2, 1 and 0 about one second apart; then the loop ends
		// and the sprite shows again unless hidden by act or a fight.
		while (GameDataManager.FreeAwardExpirationTime >= 1)
		{
			GameDataManager.FreeAwardExpirationTime--;
			yield return new WaitForSeconds(1);
		}
		GameDataManager.FreeAwardExpirationTime = 0;
		StopAllCoroutines();
		mSprite.enabled = act && FightBase.GetGameState != FightBase.GameState.Fight;
	}

	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			CalculationTime();
		}
	}
}
