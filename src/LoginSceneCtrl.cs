/*
 * Sets up login state once per process, guarded by a static flag; on later Starts it re-shows the
 * stored login root and replays the panel animation.
 */
using UnityEngine;

public class LoginSceneCtrl : MonoBehaviour
{
    private static bool isHave=false;
    // Use this for initialization
    void Start()
    {
        if(!isHave)
        {
            SingleClass<GameInit>.Instance.setBgRandomNum();
            // Half the screen height over 100, e.g. 1080 pixels gives 5.4.
            SingleClass<GameInit>.Instance.CurrCamareSize = Screen.height / 2f / 100f;
            GameObject UIRoot_Login = SingleClass<UIWindowMgr>.Instance.LoadWindow(WindowType.LoginBg, 0);
            SingleClass<UISceneMgr>.Instance.LoadScene(UISceneType.Login);
            isHave = true;
        }else
        {
            SingleClass<GameInit>.Instance.UIRoot_Login.SetActive(true);
            GameObject.Find("Panel_Login").GetComponent<Animator>().Play("But_GoAnimation");
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
