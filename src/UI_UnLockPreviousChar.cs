/*
 * Slides its panel in when shown. On the home button it slides the panel out and, half a second
 * later, disables the UnLockPreviousChar dialog.
 */
using UnityEngine;

public class UI_UnLockPreviousChar : MyDialog
{

	public Animator UnlockPreviousPlayerPanelAnimation;

    public static UI_UnLockPreviousChar Instance;

    void Awake()
    {
        Instance = this;
    }

    public override void ShowDialog()
    {
        UnlockPreviousPlayerPanelAnimation.Play("ChoosePlayerControlPanel_SlideIn");
    }

    public void OnClickHome()
    {
        UnlockPreviousPlayerPanelAnimation.Play("ChoosePlayerControlPanel_SlideOut");

        // Invoke finds the method by this name string, so renaming the method stops the dialog
        // from being disabled.
        Invoke("DisableUnLockPreviousCharDialog", .5f);
    }
    private void DisableUnLockPreviousCharDialog()
    {
        HomeScreenUIManager.Instance.DisableDialog((int)HomeScreenUIManager.e_Dialogs.UnLockPreviousChar);
    }
}
