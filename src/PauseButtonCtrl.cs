using UnityEngine;

/// <summary>
/// The pause button of the fight. Pausing stops time; resuming goes through the PAUSE countdown of
/// the results window, its panel hidden.
/// </summary>
public class PauseButtonCtrl : MonoBehaviour
{
    public static PauseButtonCtrl Instance;
    public UIWidget ButtonWideget;

    private void Awake()
    {
        Instance = this;
    }

    void OnClick()
    {
        if (FightBase.GetGameState != FightBase.GameState.Fight)
        {
            return;
        }
        Time.timeScale = 0f;
        FightBase.SetGameState = FightBase.GameState.Waiting;
        ButtonWideget.gameObject.SetActive(false);
        OverContainerCenterCtrlSelf window = FightBase.ResultsWindow();
        window.gameObject.SetActive(true);
        window.ShowCountDown(LabDaoJiShiCtrlSelf.Source.PAUSE);
    }
}
