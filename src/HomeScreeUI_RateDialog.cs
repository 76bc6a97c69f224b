/*
 * Drives the rate-the-game prompt. Showing it slides the panel in, and either button slides it out
 * and hides dialog 4 after half a second. Only the rate button records that the user rated and
 * opens the store rating page through the plugin.
 */
using UnityEngine;

public class HomeScreeUI_RateDialog : MyDialog {
    public Animator UnlockPreviousPlayerPanelAnimation;
    public static HomeScreeUI_RateDialog Instance;
    void Awake()
    {
        Instance = this;
    }

    public override void ShowDialog()
    {
        UnlockPreviousPlayerPanelAnimation.Play("ChoosePlayerControlPanel_SlideIn");
    }

    public void OnClickRateGame()
    {
        UnlockPreviousPlayerPanelAnimation.Play("ChoosePlayerControlPanel_SlideOut");
        Invoke("DisableRateDialog", 0.5f);
        // HomeScreenUIManager only repeats the every-seventh-launch prompt while
        // GetUserRatedStatus returns 0.
        PlayerPrefManager.Instance.SetUserRatedStatusToClicked();
        PluginManager.Instance.RateApp();
    }

    public void OnClickHome()
    {
        UnlockPreviousPlayerPanelAnimation.Play("ChoosePlayerControlPanel_SlideOut");
        Invoke("DisableRateDialog", 0.5f);
    }

    void DisableRateDialog()
    {
        HomeScreenUIManager.Instance.DisableDialog(4); //4 is rate game dialog
    }
}
