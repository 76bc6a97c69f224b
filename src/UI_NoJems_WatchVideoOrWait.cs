/*
 * Two-panel dialog offering either a video ad or a timed wait. ShowDialog resets it to the
 * still-waiting panel, starts the shared UI_WaitForAMinTimer and plays the fade-in;
 * EnableNoJems_PlayAgainPanel swaps to the wait-over panel, whose button continues the game
 * through UI_Manager.ContinueGame. Choosing the video fades the panel out, then one second later
 * hides UI_Manager dialog 2 and shows the video ad.
 */
using UnityEngine;

public class UI_NoJems_WatchVideoOrWait : MyDialog {



    public GameObject NoJems_StillWaitForAMinPanel;

    public GameObject NoJems_WaitOverPlayAgainPanel;

    public Animator NoJems_WatchVideoOrWaitPanelAnimation;

    /// <summary>
    /// Set in Awake, which UI_Manager's OnEnable triggers by activating every dialog.
    /// </summary>
    public static UI_NoJems_WatchVideoOrWait Instance;


    void Awake()
    {
        Instance = this;
    }

    public override void ShowDialog()
    {
        NoJems_StillWaitForAMinPanel.SetActive(true);
        NoJems_WaitOverPlayAgainPanel.SetActive(false);

        UI_WaitForAMinTimer.Instance.ShowDialog();

        NoJems_WatchVideoOrWaitPanelAnimation.enabled = false;  
        PlayNoJems_WatchVideoOrWaitPanelnFadeInAnimation();

    }

    public void PlayNoJems_WatchVideoOrWaitPanelnFadeInAnimation()
    {
        NoJems_WatchVideoOrWaitPanelAnimation.enabled = true;
        // State names must match states in the assigned Animator controller.
        NoJems_WatchVideoOrWaitPanelAnimation.Play("NoJemsWatchAVideoDialogFadeIn");
    }

    public void PlayNoJems_WatchVideoOrWaitPanelnFadeOutAnimation()
    {
        NoJems_WatchVideoOrWaitPanelAnimation.enabled = true;
        NoJems_WatchVideoOrWaitPanelAnimation.Play("NoJemsWatchAVideoDialogFadeOut");
    }


    //button functions
    public void OnClick_WatchVideo()
    {
        PlayNoJems_WatchVideoOrWaitPanelnFadeOutAnimation();
        // The one second delay lets the fade-out play before the dialog is hidden; the method is
        // named by string.
        Invoke("MakeADelay_OnClick_WatchVideo", 1f);
    }

    void MakeADelay_OnClick_WatchVideo()
    {
        // Clears every pending Invoke on this component before acting.
        CancelInvoke();
        UI_Manager.Instance.DisableDialog(2);

        PlayVideoAdd();
   }

    void PlayVideoAdd()
    {
        UnityAdWrapper.Instance.ShowVideoAD_withoutSkip_GameOver();
    }


    public void EnableNoJems_PlayAgainPanel()
    {
        NoJems_WaitOverPlayAgainPanel.SetActive(true);
        NoJems_StillWaitForAMinPanel.SetActive(false);

    }

    public void OnClick_PlayAgainButton()
    {
		 UI_Manager.Instance.ContinueGame();

    }

}
