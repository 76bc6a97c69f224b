/*
 * Dialog that offers a reward video: showing it plays the fade-in, and the watch button fades it
 * out, then after one second closes dialog 5 and starts the home-screen rewarded video.
 */
using UnityEngine;

public class HomeScreenUI_FreeJemsWatchVideo : MyDialog
{
	public static HomeScreenUI_FreeJemsWatchVideo Instance;
	public Animator FreeJemsWatchVideoAnimation;

	void Awake ()
	{
		Instance = this;
	}

	public override void ShowDialog ()
	{
		FreeJemsWatchVideoAnimation.enabled = false;
		FreeJemsWatchVideoPanelnFadeInAnimation ();
	}

	public void FreeJemsWatchVideoPanelnFadeInAnimation ()
	{
		FreeJemsWatchVideoAnimation.enabled = true;
		FreeJemsWatchVideoAnimation.Play ("NoJemsWatchAVideoDialogFadeIn");
	}

	public void FreeJemsWatchVideoPanelnFadeOutAnimation ()
	{
		FreeJemsWatchVideoAnimation.enabled = true;
		FreeJemsWatchVideoAnimation.Play ("NoJemsWatchAVideoDialogFadeOut");
	}

	public void OnClick_WatchVideo ()
	{
		FreeJemsWatchVideoPanelnFadeOutAnimation ();
		Invoke ("MakeADelay_OnClick_FreeJemsWatchVideo", 1f);
    
	}

	public void OnClick_HomeButton ()
	{
		HomeScreenUIManager.Instance.DisableDialog (5);
	}

	void MakeADelay_OnClick_FreeJemsWatchVideo ()
	{
		CancelInvoke ();
		HomeScreenUIManager.Instance.DisableDialog (5);
		// Calls the ad wrapper directly, so PluginManager's analytics log for this video is not
		// written; the wrapper's result callback then shows dialog 6.
		PlayVideoAdd ();
	}

	void PlayVideoAdd ()
	{
		UnityAdWrapper.Instance.ShowVideoAD_withoutSkip_HomeScreen();
	}
}
