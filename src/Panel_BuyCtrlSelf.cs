/*
 * Runs a purchase panel whose buttons start a payment, a purchase restore or a video ad. A clicked
 * button is disabled first, and if there is no network a notice sprite is shown; a ResetLabel
 * coroutine, started by name with a 1-second delay, then hides the notice and re-enables buttons.
 * Successful payment or restore callbacks update the GK table through SqliteMgr, set InFightType
 * to 1 and start GoFight, which drives the UIRootHome controller. OnStart chooses which store
 * buttons appear from the channel id held in GameInit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_BuyCtrlSelf : UIWindowBase
{
    [SerializeField]
    GameObject Sprite;
    [SerializeField]
    GameObject Sprite2;
    [SerializeField]
    GameObject Sprite3;
    [SerializeField]
    GameObject SpriteHuiFalse;
    [SerializeField]
    GameObject Button_ad;
    [SerializeField]
    GameObject Button_buy_6;
    [SerializeField]
    GameObject Button_taptap;
    [SerializeField]
    GameObject Button_iap;
    [SerializeField]
    GameObject Button_huifu;
    [SerializeField]
    GameObject SpriteTaptapBg;
    [SerializeField]
    GameObject ButtontaptapBuy3;
    [SerializeField]
    GameObject ButtontaptapBuy6;
    [SerializeField]
    GameObject SprBuyBg;
    
    GameObject GolbGameObject;

    private int GKid;
    public void setGKid(int gkid)
    {
        GKid = gkid;
    }
    private int whichPayRmb;
    // Use this for initialization
    protected override void OnStart()
    {
        GolbGameObject = GameObject.Find("Golb");
        // The tween is started before the channel check, so it is already running if the TapTap
        // button is hidden below.
        Button_taptap.GetComponent<TweenPosition>().PlayForward();
        // NormalChannel keeps the default layout; AppStore swaps the TapTap button for the IAP
        // button; any other channel hides TapTap and centres Button_buy_6.
        if (SingleClass<GameInit>.Instance.QuDaoId != QuDaoType.NormalChannel && SingleClass<GameInit>.Instance.QuDaoId != QuDaoType.AppStore)
        {

            Button_taptap.SetActive(false);
            // Only x changes, to 0; y is kept and the two-argument Vector3 sets z to 0.
            Button_buy_6.transform.localPosition = new Vector3(0f, Button_buy_6.transform.localPosition.y);
        }else if(SingleClass<GameInit>.Instance.QuDaoId == QuDaoType.AppStore)
        {
            Button_iap.SetActive(true);
            Button_taptap.SetActive(false);
        }
    }

    private static Action<string> hr;
    public void OpenTapTap()
    {
        // Swaps the buy background for the TapTap background; no button state changes here.
        SprBuyBg.SetActive(false);
        SpriteTaptapBg.SetActive(true);
    }
    public void Huifu()
    {
        // IceLionBackPay is passed as the callback, so a restore goes down the same unlock path as
        // a TapTap purchase.
        Yodo1SDKManager.Instance.RestorePurchase(IceLionBackPay);

    }

    public void Iap()
    {
    }

    public void GoBuyTaptap_3()
    {
        // Disabled to block repeat taps; ResetLabel2 re-enables it when offline, IceLionBackPay
        // when online.
        ButtontaptapBuy3.GetComponent<UIButton>().enabled = false;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Sprite2.SetActive(true);
            // The string must match the coroutine's method name, so renaming ResetLabel2 means
            // changing every call like this one.
            StartCoroutine("ResetLabel2", 1f);
            return;
        }
        // When online, the unlock routine is called directly, with no purchase call in between.
        IceLionBackPay();
    }

    public void Close()
    {
        // Destroys the whole panel object, not just this component.
        Destroy(this.gameObject);
    }

    public void GoBuy()
    {
        Button_buy_6.GetComponent<UIButton>().enabled = true;
        Button_iap.GetComponent<UIButton>().enabled = true;
        Button_ad.GetComponent<UIButton>().enabled = true;
        Sprite3.SetActive(false);
        // The arguments name table GK, set column unLock to "1", and filter on unLock != "1".
        SingleClass<SqliteMgr>.Instance.Update("GK", new string[] { "unLock" }, new string[] { 1.ToString() }, "unLock", "!=", 1.ToString());
        SingleClass<GameInit>.Instance.InFightType = 1;

        // PayState is written here and in the AppStore "0" and "2" cases, but not by
        // IceLionBackPay.
        PlayerPrefs.SetInt("PayState", 1);
        StartCoroutine(GoFight());
    }

    /// <summary>
    /// Finds UIRootHome by name on each call; if it is not in the scene, GetComponent is called on
    /// null and throws.
    /// </summary>
    IEnumerator GoFight()
    {
        GameObject.Find("UIRootHome").GetComponent<UIRootHomeCtrlSelf>().AlahLoding();
        // Puts 0.1 seconds between the loading call and the fight call.
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("UIRootHome").GetComponent<UIRootHomeCtrlSelf>().GoFight();
    }

    public void IceLionBackPay()
    {
         SingleClass<SqliteMgr>.Instance.Update("GK", new string[] { "unLock" }, new string[] { 1.ToString() }, "unLock", "!=", 1.ToString());
        // Raw SQL sets IsAdd to 1 on every HelpTimes row; GoBuy and the AppStore "2" case skip
        // this step.
        SingleClass<SqliteMgr>.Instance.UpdeatWhithSql("update HelpTimes set IsAdd =1");
        SingleClass<GameInit>.Instance.InFightType = 1;
        // The coroutine runs up to its first yield at once, so AlahLoding is called before the
        // buttons below are re-enabled.
        StartCoroutine(GoFight());
        Button_buy_6.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy3.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy6.GetComponent<UIButton>().enabled = true;
        Button_huifu.GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// Every type string first re-enables buttons and hides Sprite3; "0" unlocks and updates
    /// HelpTimes, "2" unlocks without HelpTimes, and "1" or any other value does nothing more.
    /// </summary>
    private void AppstoreBackPay(string type)
    {

        Button_buy_6.GetComponent<UIButton>().enabled = true;
        Button_iap.GetComponent<UIButton>().enabled = true;
        Button_ad.GetComponent<UIButton>().enabled = true;
        Sprite3.SetActive(false);

        if (type=="0")
        {
            SingleClass<SqliteMgr>.Instance.Update("GK", new string[] { "unLock" }, new string[] { 1.ToString() }, "unLock", "!=", 1.ToString());
            SingleClass<SqliteMgr>.Instance.UpdeatWhithSql("update HelpTimes set IsAdd =1");
            SingleClass<GameInit>.Instance.InFightType = 1;
            PlayerPrefs.SetInt("PayState", 1);
            StartCoroutine(GoFight());

        }else if(type=="1")
        {
        }else if(type=="2")
        {
            SingleClass<SqliteMgr>.Instance.Update("GK", new string[] { "unLock" }, new string[] { 1.ToString() }, "unLock", "!=", 1.ToString());
            SingleClass<GameInit>.Instance.InFightType = 1;

            PlayerPrefs.SetInt("PayState", 1);
            StartCoroutine(GoFight());
        }
    }

    private void GoogleBackPay(string type)
    {


    }

    /// <summary>
    /// Only the exact, case-sensitive string "succeed" sets IsLoadIceLion; any other value shows
    /// Sprite2 for 1 second, whether or not the network is reachable.
    /// </summary>
    private void IceLionBackLogin(string type)
    {
        if (type == "succeed")
        {
            SingleClass<GameInit>.Instance.IsLoadIceLion = true;
        }
        else if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Sprite2.SetActive(true);
            StartCoroutine("ResetLabel2", 1f);
        }
        else

        {
            Sprite2.SetActive(true);
            StartCoroutine("ResetLabel2", 1f);
        }
    }
    public void IceLionBackClound(string s)
    {

    }

    public void GoAD()
    {
        // Re-enabled when offline (through ResetLabel), when no video is ready, or when the
        // callback reports "fail"; after a successful video it stays disabled because the scene
        // changes.
        Button_ad.GetComponent<UIButton>().enabled = false;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Sprite.SetActive(true);
            StartCoroutine("ResetLabel", 1f);
            return;
        }
        if (Yodo1SDKManager.Instance.CheckVideoIsReady())
        {
            Yodo1SDKManager.Instance.ShowAD(info =>
            {
                //回调，传入的字符串中"fail"表示播放失败
                if (!info.Equals("fail"))
                {
                    Debug.Log("show video successful!");
                    // A watched video loads the Fight scene directly, without the GK unlock or
                    // GoFight.
                    SingleClass<SceneMgr>.Instance.ToScene(SceneType.Fight);
                }
                else Button_ad.GetComponent<UIButton>().enabled = true;
            });
            }
        else Button_ad.GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// Each ResetLabel variant waits sec seconds, hides its own notice and re-enables a set of
    /// buttons; this one and ResetLabel2 differ only in which sprite they hide.
    /// </summary>
    IEnumerator ResetLabel(float sec)
    {
        yield return new WaitForSeconds(sec);
        Sprite.SetActive(false);
        Button_ad.GetComponent<UIButton>().enabled = true;
        Button_buy_6.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy3.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy6.GetComponent<UIButton>().enabled = true;

    }
    IEnumerator ResetLabel2(float sec)
    {
        yield return new WaitForSeconds(sec);
        Sprite2.SetActive(false);
        Button_ad.GetComponent<UIButton>().enabled = true;
        Button_buy_6.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy3.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy6.GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// Unlike ResetLabel and ResetLabel2, this one leaves Button_ad untouched.
    /// </summary>
    IEnumerator ResetLabel3(float sec)
    {
        yield return new WaitForSeconds(sec);
        Sprite3.SetActive(false);
        Button_buy_6.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy3.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy6.GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// The only variant that re-enables Button_huifu; it leaves Button_ad and ButtontaptapBuy3
    /// untouched.
    /// </summary>
    IEnumerator ResetLabel4(float sec)
    {
        yield return new WaitForSeconds(sec);
        SpriteHuiFalse.SetActive(false);
        Button_buy_6.GetComponent<UIButton>().enabled = true;
        ButtontaptapBuy6.GetComponent<UIButton>().enabled = true;
        Button_huifu.GetComponent<UIButton>().enabled = true;


    }
}
