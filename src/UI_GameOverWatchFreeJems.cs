/*
 * Dialog for gaining gems by video: it fades in on show, and on watch it fades out, then after 1 s
 * closes dialog 6 and asks UnityAdWrapper for a non-skippable game-over ad.
 */
using UnityEngine;

public class UI_GameOverWatchFreeJems : MyDialog
{
    public static UI_GameOverWatchFreeJems Instance;

    public Animator FreeJemsWatchVideoAnimation;

    void Awake()
    {
        Instance = this;
    }


    override public void ShowDialog()
    {
        FreeJemsWatchVideoAnimation.enabled = false;
        FreeJemsWatchVideoPanelnFadeInAnimation();
    }

    public void FreeJemsWatchVideoPanelnFadeInAnimation()
    {
        FreeJemsWatchVideoAnimation.enabled = true;
        FreeJemsWatchVideoAnimation.Play("NoJemsWatchAVideoDialogFadeIn");
    }

    public void FreeJemsWatchVideoPanelnFadeOutAnimation()
    {
        FreeJemsWatchVideoAnimation.enabled = true;
        FreeJemsWatchVideoAnimation.Play("NoJemsWatchAVideoDialogFadeOut");
    }

    public void OnClick_WatchVideo()
    {
        FreeJemsWatchVideoPanelnFadeOutAnimation();
        // The 1 s delay lets the fade-out play before the dialog closes and the ad starts.
        Invoke("MakeADelay_OnClick_FreeJemsWatchVideo",1);
    }

    public void OnClick_CancelButton()
    {
        // Cancel closes dialog 6 at once, with no fade-out.
        UI_Manager.Instance.DisableDialog(6);
    }

    void MakeADelay_OnClick_FreeJemsWatchVideo()
    {
        CancelInvoke();
        UI_Manager.Instance.DisableDialog(6);
        PlayVideoAdd();
    }

    void PlayVideoAdd()
    {
        UnityAdWrapper.Instance.ShowVideoAD_withoutSkip_GameOver();
    }
}
