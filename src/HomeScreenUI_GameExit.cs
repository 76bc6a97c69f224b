/*
 * Exit confirmation dialog that slides in when shown, quits the app on confirm, and on Home slides
 * out before closing dialog 7.
 */
using UnityEngine;

public class HomeScreenUI_GameExit : MyDialog
{
	public Animator UnlockPreviousPlayerPanelAnimation;

	public static HomeScreenUI_GameExit Instance;

	void Awake ()
	{
		Instance = this;
	}

	public override void ShowDialog ()
	{
		UnlockPreviousPlayerPanelAnimation.Play ("ChoosePlayerControlPanel_SlideIn");
	}

	public void OnClickExitGame ()
	{
		Application.Quit ();
	}

	public void OnClickHome ()
	{
		UnlockPreviousPlayerPanelAnimation.Play ("ChoosePlayerControlPanel_SlideOut");
		// The half-second delay lets the slide-out play before the dialog is disabled.
		Invoke ("DisableExitDialog", 0.5f);
	}

	void DisableExitDialog ()
	{
		HomeScreenUIManager.Instance.DisableDialog (7);
	}
}
