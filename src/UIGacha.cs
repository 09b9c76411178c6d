/*
 * Runs a staged gacha reward reveal on one Spine animation state. PlayAnimation rolls random gacha
 * data, builds the matching buff and plays the opening track, whose completion shows the looping
 * egg and the ad button. A successful ad replays the state with a second track; its completion
 * shows the buff item and tip, then the continue label 0.7 seconds later. Complete handlers are
 * swapped so each stage fires once.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class UIGacha : MonoBehaviour
{
    public Buff_Item buff_Item;
    private Spine.AnimationState state;
    [SerializeField] SkeletonAnimation gachaAnim;
    [SerializeField] SkeletonAnimation bigBangAnim;
    [SerializeField] SkeletonAnimation eggAnim;
    private BuffBase buffBase;
    GachaData gachadata;
    /// <summary>
    /// Click stage for ClickBackground: -1 until the continue label appears, 0 before the first
    /// click, 1 before the second.
    /// </summary>
    private int index;
    [SerializeField] UILabel continueLabel;
    [SerializeField] UILabel tipLabel;
    [SerializeField] GameObject ADObj;


    private void OnEnable()
    {
        continueLabel.gameObject.SetActive(false);
        tipLabel.gameObject.SetActive(false);
        eggAnim.gameObject.SetActive(false);
        bigBangAnim.gameObject.SetActive(false);
        buff_Item.gameObject.SetActive(false);
        // state is only assigned here, so PlayAnimation must enable the object before it touches
        // state.
        state = gachaAnim.AnimationState;
        state.Complete += TrackEntryDelegate;
    }

    private void OnDisable()
    {
        // Both handlers are removed because the object can be disabled at either stage, and
        // ClearTracks stops any running track.
        state.Complete -= TrackEntryDelegate;
        state.Complete -= BigBangTrackEntry;
        state.ClearTracks();
    }

    public void PlayAnimation()
    {
        // Activating first runs OnEnable when the object was inactive, assigning state and
        // subscribing TrackEntryDelegate before the track starts.
        gameObject.SetActive(true);
        gachaAnim.gameObject.SetActive(true);
        state.SetAnimation(0, "animation", false);
        gachadata = GameConfigManager.Instance.RandomGachaData(GameConfigManager.GType.MenuAdRward);
        // Any other Type string leaves buffBase as it was.
        switch (gachadata.Type)
        {
            case "score":
                buffBase = new BuffScore(gachadata, buff_Item);
                break;
            case "currency":
                buffBase = new BuffCurrency(gachadata, buff_Item);
                break;
            case "relive":
                buffBase = new BuffLife(gachadata, buff_Item);
                break;
        }

        index = -1;
    }

    public void TrackEntryDelegate(Spine.TrackEntry trackEntry)
    {
        gachaAnim.gameObject.SetActive(false);
        eggAnim.gameObject.SetActive(true);
        eggAnim.state.SetAnimation(0, "animation2", true);
        // After this swap the next completion of this state, from the ad's replay, goes to
        // BigBangTrackEntry.
        state.Complete -= TrackEntryDelegate;
        state.Complete += BigBangTrackEntry;

        ADObj.SetActive(true);

    }

    public void BigBangTrackEntry(Spine.TrackEntry trackEntry)
    {
        bigBangAnim.gameObject.SetActive(true);
        bigBangAnim.state.SetAnimation(0, "animation", true);

        buff_Item.transform.localScale = new Vector3(2.5f, 2.5f, 0);
        buff_Item.transform.localPosition = new Vector3(0, 360, 0);

        buff_Item.gameObject.SetActive(true);
        ShowTipLabel();
        state.Complete -= BigBangTrackEntry;

        // Background clicks stay ignored until ShowContinueLabel sets index to 0.
        Invoke("ShowContinueLabel", 0.7f);
    }


    public void PlayAD()
    {

        Yodo1SDKManager.Instance.AnalyticsData("Gacha_Ad_Play", "1");
        Yodo1SDKManager.Instance.ShowVideoAD((isSuccessful) =>
        {
            if (isSuccessful)
            {
                Yodo1SDKManager.Instance.AnalyticsData("Gacha_Ad_Finish", "1");
                Debug.Log("show video successful!");
                eggAnim.gameObject.SetActive(false);
                gachaAnim.gameObject.SetActive(true);
                state.SetAnimation(0, "animation2", false);
            }
            else
            {

                // Disabling here runs OnDisable, which unhooks BigBangTrackEntry and clears tracks
                // before the no-ad popup is shown under the same parent.
                gameObject.SetActive(false);
                GameObject popup = Instantiate(Resources.Load("UIPrefab/UIWindows/Home/WinPopup")) as GameObject;
                popup.transform.parent = transform.parent;
                popup.transform.localScale = new Vector3(1, 1, 1);
                string s = GUIUtils.GetTermTranslation("TIP_NOAD");
                popup.GetComponent<WinPopup>().Init(s, null, WinPopup.WinType.defaultWin);
            }
        });
        // The ad button is hidden as soon as the request is made, without waiting for the
        // callback.
        ADObj.SetActive(false);
    }


    private void ShowTipLabel()
    {
        tipLabel.gameObject.SetActive(true);
        string s = "";
        switch (buffBase.type)
        {
            case BuffType.RELIVE:
                s = "GACHA_BUFF_TIP_RELIVE";
                break;
            case BuffType.SCORE:
                s = "GACHA_BUFF_TIP_SCORE";
                break;
            case BuffType.CURRENCY:
                s = "GACHA_BUFF_TIP_CURRENCY";
                break;
        }
        // The translated term is a format string whose {0} receives the reward amount.
        tipLabel.text = string.Format(GUIUtils.GetTermTranslation(s), gachadata.RewardAmount);
    }

    private void ShowContinueLabel()
    {
        continueLabel.gameObject.SetActive(true);
        index = 0;
    }

    public void ClickBackground()
    {
        if (index == 0)
        {
            index++;
            buff_Item.MoveAnimation();
        }
        else if (index == 1)
        {
            index = 0;
            gameObject.SetActive(false);
            // Hiding comes first, then the current time is stored as a tick string, the gacha
            // button recomputes its timer, and the buff is applied.
            GameDataManager.LastVideoAdvertTime = System.DateTime.Now.Ticks.ToString();
            GachaButton.Instance.CalculationTime();
            buffBase.ActiveBuff();
        }
    }


}
