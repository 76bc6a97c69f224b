/*
 * Slides its panel in when shown. On the home button it slides the panel out and, half a second
 * later, disables the NoJemsToUnlockPlayer dialog.
 */
using UnityEngine;

public class UI_NoJemsToUnlockPlayer : MyDialog
{
    public Animator NoJemsToUnlockPlayerPanelAnimation;

    public static UI_NoJemsToUnlockPlayer Instance;

    void Awake()
    {
        Instance = this;
    }

    public override void ShowDialog()
    {
        NoJemsToUnlockPlayerPanelAnimation.Play("ChoosePlayerControlPanel_SlideIn");
    }

    public void OnClickHome()
    {
        NoJemsToUnlockPlayerPanelAnimation.Play("ChoosePlayerControlPanel_SlideOut");

        // Invoke finds the method by this name string, so renaming the method stops the dialog
        // from being disabled.
        Invoke("DisableNoJemsToUnlockPlayerDialog", .5f);
    }
    private void DisableNoJemsToUnlockPlayerDialog()
    {
        HomeScreenUIManager.Instance.DisableDialog((int)HomeScreenUIManager.e_Dialogs.NoJemsToUnlockPlayer);
    }
}
