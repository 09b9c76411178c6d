/*
 * Plays a per-level tutorial timeline loaded from Resources and uses saved flags to decide whether
 * a tutorial should show. ShowTutorial records the level, shows the UI and starts the
 * PlayableDirector. It then polls CloseTutorial until isEnd sees the playhead stop moving, and
 * what follows depends on tutorialType. SkipClick is both the skip button handler and the delayed
 * end of a LevelClick tutorial. Menu tutorial state lives in GameDataManager.MenuTutorial as
 * entries each followed by '0'; LevelClickShowTutoral parses it and setLevelTutorial writes it
 * back.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

public class TutorialTimeLineManager : MonoBehaviour
{
	public enum TutorialType
	{
		LevelClick,
		TutorialClick,
		RestartClick,
		SkipClick
	}

	public TutorialType tutorialType;

	[SerializeField]
	private Camera m_tutorialCamera;

	public GameObject content;

	public GameObject timelineObj;

	public GameObject SkipButton;

	/// <summary>
	/// Assigned in Start, so it stays null until this component's first Start has run.
	/// </summary>
	public static TutorialTimeLineManager instance;

	private PlayableDirector director;

	private GameObject t_LevelPrefab;

	/// <summary>
	/// Holds levelid + 1. It picks the "TimelineLevel" prefab, and SkipClick subtracts 1 again for
	/// setLevelTutorial.
	/// </summary>
	private int GKid;

	/// <summary>
	/// Director time seen at the previous poll, rounded to two decimals; initTimeLine resets it to
	/// 0.
	/// </summary>
	private float AnimationTime;

	private ArrayList LevelclickTutorialList = new ArrayList();

	private void Start()
	{
		instance = this;
	}

	/// <summary>
	/// Every activation starts with the timeline, content and skip button hidden.
	/// </summary>
	private void OnEnable()
	{
		initTimeLine();
	}

	public void TimeLinePlay(int levelid)
	{
		if (tutorialType == TutorialType.LevelClick)
		{
			SkipButton.SetActive(false);
		}
		else
		{
			SkipButton.SetActive(true);
		}
		loadTutorialPrefab();
		content.SetActive(true);
		timelineObj.SetActive(true);
		director.Play();
	}

	public void initTimeLine()
	{
		timelineObj.SetActive(false);
		content.SetActive(false);
		SkipButton.SetActive(false);
		AnimationTime = 0f;
	}

	public void ShowTutorial(int levelid, TutorialType tutorialType)
	{
		GKid = levelid + 1;
		this.tutorialType = tutorialType;
		TimeLinePlay(levelid);
		// The first check comes 2 seconds after play, then every 0.5 seconds until CloseTutorial
		// or SkipClick cancels it.
		InvokeRepeating("CloseTutorial", 2f, 0.5f);
		SetCamera();
	}

	public void CloseTutorial()
	{
		if (!isEnd())
		{
			return;
		}
		switch (tutorialType)
		{
		case TutorialType.LevelClick:
			SkipButton.SetActive(true);
			// Shows the skip button and calls SkipClick automatically after 5 seconds; SkipClick
			// cancels this pending call if the player presses it first.
			Invoke("SkipClick", 5f);
			break;
		case TutorialType.TutorialClick:
			initTimeLine();
			break;
		case TutorialType.RestartClick:
			initTimeLine();
			OverContainerCenterCtrlSelf.Instance.Restart();
			break;
		}
		// Reached for every type once the timeline has stopped, including SkipClick, which has no
		// case above.
		CancelInvoke("CloseTutorial");
	}

	public void SkipClick()
	{
		Debug.Log("tutorial  Type " + tutorialType);
		if (tutorialType == TutorialType.LevelClick)
		{
			initTimeLine();
			UIRootHomeCtrlSelf.Instance.AlahLoding();
			UIRootHomeCtrlSelf.Instance.GoFight();
			CancelInvoke("SkipClick");
			// GKid - 1 turns the prefab number back into the level id that was passed to
			// ShowTutorial.
			setLevelTutorial(GKid - 1);
		}
		else
		{
			tutorialType = TutorialType.SkipClick;
			initTimeLine();
			if (SceneManager.GetActiveScene().name.Equals("Scene_Fight"))
			{
				OverContainerCenterCtrlSelf.Instance.Restart();
			}
		}
		CancelInvoke("CloseTutorial");
	}

	public bool isShowTutorial(int levelid)
	{
		Debug.Log("levelid isShow " + levelid);
		bool result = true;
		// Only levels 1 to 4 have saved flags; any other id means no tutorial.
		switch (levelid)
		{
		case 1:
			result = GameDataManager.isShowTutorialLevel1;
			break;
		case 2:
			result = GameDataManager.isShowTutorialLevel2;
			break;
		case 3:
			result = GameDataManager.isShowTutorialLevel3;
			break;
		case 4:
			result = GameDataManager.isShowTutorialLevel4;
			break;
		default:
			result = false;
			break;
		}
		Debug.Log("isshow " + GameDataManager.isShowTutorialLevel1);
		return result;
	}

	public void setIsShowTutorial(int successTime)
	{
		// Does nothing until successTime reaches the online threshold. Past it, the level's flag
		// is always cleared, but analytics are sent only if the flag was still set and the played
		// count is within the threshold.
		if (successTime < Yodo1OnlineManager.GameSuccesTime)
		{
			return;
		}
		switch (SingleClass<GameInit>.Instance.LevelID)
		{
		default:
			return;
		case 1:
			if (GameDataManager.isShowTutorialLevel1 && GameDataManager.PlayedCountLevel1 <= Yodo1OnlineManager.GameSuccesTime)
			{
				AnalyticsTutorialTimeLine(GameDataManager.PlayedCountLevel1, GameDataManager.WacthedTutorialLevel1);
			}
			GameDataManager.isShowTutorialLevel1 = false;
			break;
		case 2:
			if (GameDataManager.isShowTutorialLevel2 && GameDataManager.PlayedCountLevel2 <= Yodo1OnlineManager.GameSuccesTime)
			{
				AnalyticsTutorialTimeLine(GameDataManager.PlayedCountLevel2, GameDataManager.WacthedTutorialLevel2);
			}
			GameDataManager.isShowTutorialLevel2 = false;
			break;
		case 3:
			if (GameDataManager.isShowTutorialLevel3 && GameDataManager.PlayedCountLevel3 <= Yodo1OnlineManager.GameSuccesTime)
			{
				AnalyticsTutorialTimeLine(GameDataManager.PlayedCountLevel3, GameDataManager.WacthedTutorialLevel3);
			}
			GameDataManager.isShowTutorialLevel3 = false;
			break;
		case 4:
			if (GameDataManager.isShowTutorialLevel4 && GameDataManager.PlayedCountLevel4 <= Yodo1OnlineManager.GameSuccesTime)
			{
				AnalyticsTutorialTimeLine(GameDataManager.PlayedCountLevel4, GameDataManager.WacthedTutorialLevel4);
			}
			GameDataManager.isShowTutorialLevel4 = false;
			break;
		}
	}

	private void AnalyticsTutorialTimeLine(int playedCount, int watchCount)
	{
		Yodo1SDKManager.Instance.AnalyticsData(EventAnalyticsManager.FormatKey2Param("Tutorial_SuccessCount_Level_{0}_Count_{1}", SingleClass<GameInit>.Instance.LevelID, playedCount), "1");
		Yodo1SDKManager.Instance.AnalyticsData(EventAnalyticsManager.FormatKey2Param("Watch_Tutorial_Level_{0}_Count_{1}", SingleClass<GameInit>.Instance.LevelID, watchCount), "1");
	}

	public bool isEnd()
	{
		if (director == null)
		{
			return true;
		}
		// Any change in the rounded time between two polls counts as still playing. For example,
		// 1.234 becomes 1.23, and a second poll reading 1.23 again returns true. A missing
		// director counts as ended.
		float time = float.Parse(director.time.ToString("0.00"));
		if (Math.Abs(AnimationTime - time) > 0f)
		{
			AnimationTime = time;
			return false;
		}
		return true;
	}

	private void loadTutorialPrefab()
	{
		string prefabName = "TimelineLevel" + GKid;
		Debug.Log(prefabName);
		// The prefab is kept if it matches the level, otherwise it is replaced.
		if (t_LevelPrefab != null && t_LevelPrefab.name != prefabName)
		{
			Destroy(t_LevelPrefab);
			t_LevelPrefab = null;
		}
		if (t_LevelPrefab == null)
		{
			t_LevelPrefab = Instantiate(Resources.Load(prefabName)) as GameObject;
			t_LevelPrefab.name = prefabName;
			t_LevelPrefab.transform.parent = content.transform;
			t_LevelPrefab.transform.localScale = new Vector3(60f, 60f, 60f);
			t_LevelPrefab.transform.localPosition = new Vector3(2000f, 0f, 0f);
			director = t_LevelPrefab.GetComponent<PlayableDirector>();
		}
	}

	private void SetCamera()
	{
		// For 1080x2400 the aspect is 0.45, giving 0.82; for 1080x1920 it is 0.5625, giving 1.
		float aspect = (float)Screen.width / Screen.height;
		Debug.Log("scale " + aspect);
		if (aspect <= 0.5f)
		{
			m_tutorialCamera.orthographicSize = 0.82f;
		}
		else
		{
			m_tutorialCamera.orthographicSize = 1f;
		}
	}

	public bool LevelClickShowTutoral(int levelid)
	{
		LevelclickTutorialList = new ArrayList();
		// "1010" splits into "1","1","" and the loop drops the final piece, leaving ["1","1"]. An
		// empty string leaves an empty list, which returns false.
		string[] flags = GameDataManager.MenuTutorial.Split('0');
		for (int i = 0; i < flags.Length - 1; i++)
		{
			LevelclickTutorialList.Add(flags[i]);
		}
		if (LevelclickTutorialList.Count <= levelid || string.IsNullOrEmpty(GameDataManager.MenuTutorial))
		{
			return false;
		}
		if ((string)LevelclickTutorialList[levelid] != "1")
		{
			return false;
		}
		return true;
	}

	public void setLevelTutorial(int levelid)
	{
		if (levelid < 4 && LevelClickShowTutoral(levelid))
		{
			// "9" marks the level as watched. The string is rebuilt with a '0' after each entry,
			// so "1010" with level 0 becomes "9010".
			LevelclickTutorialList[levelid] = "9";
			string menuTutorial = "";
			for (int i = 0; i < LevelclickTutorialList.Count; i++)
			{
				menuTutorial = menuTutorial + LevelclickTutorialList[i] + "0";
			}
			GameDataManager.MenuTutorial = menuTutorial;
		}
	}
}
