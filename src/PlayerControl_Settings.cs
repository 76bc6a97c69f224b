/*
 * A settings dialog for choosing swipe or button controls. The choice is held in the static
 * isSwipeMode, which PlayerUIController reads, and it is written to PlayerPrefs only when Okay is
 * pressed. The mode buttons change the static at once, while ShowDialog reloads it from
 * PlayerPrefs each time the dialog opens. Closing slides the panel out, then tells whichever UI
 * manager exists to disable dialog 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl_Settings : MyDialog
{

    public static PlayerControl_Settings Instance;

    public static bool isSwipeMode = false;
    private const string Key_SwipeMode = "Key_SwipeMode";
    private static int DEFAULT_SWIPE_MODE = 0;

    public GameObject mSwipeMode;
    public GameObject mButtonMode;
    public Animator mPanel_Animator;

    private void Awake()
    {
        Instance = this;
        // Loaded in Awake, so other components can read the stored mode before the dialog is ever
        // shown.
        isSwipeMode = PlayerPrefs.GetInt(Key_SwipeMode, DEFAULT_SWIPE_MODE) > 0 ? true : false;
    }

    public override void ShowDialog()
    {
        // Reloading here drops a selection left unsaved from an earlier opening that closed
        // without Okay.
        isSwipeMode = PlayerPrefs.GetInt(Key_SwipeMode, DEFAULT_SWIPE_MODE) > 0 ? true : false;
        Reset_ToogleButtons();
        mPanel_Animator.Play("ChoosePlayerControlPanel_SlideIn");
    }

    /// <summary>
    /// The selected option shows its Toggle's pressed sprite and the other option shows its
    /// disabled sprite. Both are set directly on the Image.
    /// </summary>
    private void Reset_ToogleButtons()
    {
        if (isSwipeMode)
        {
            mSwipeMode.GetComponent<Image>().sprite = mSwipeMode.GetComponent<Toggle>().spriteState.pressedSprite;
            mButtonMode.GetComponent<Image>().sprite = mButtonMode.GetComponent<Toggle>().spriteState.disabledSprite;
        }
        else {
            mSwipeMode.GetComponent<Image>().sprite = mSwipeMode.GetComponent<Toggle>().spriteState.disabledSprite;
            mButtonMode.GetComponent<Image>().sprite = mButtonMode.GetComponent<Toggle>().spriteState.pressedSprite;
        }
    }

    public void OnClick_OkayButton()
    {
        SoundManager.Instance.PlayButtonClickAudio();
        if (isSwipeMode)
        {
            PlayerPrefs.SetInt(Key_SwipeMode, 1);
        }else {
            PlayerPrefs.SetInt(Key_SwipeMode, 0);
        }
        mPanel_Animator.Play("ChoosePlayerControlPanel_SlideOut");
        

        // Invoke runs on scaled time and would not fire while the game is paused at timeScale 0,
        // so a paused game closes the dialog at once. Otherwise the close waits 0.5 s for the
        // slide-out animation.
        if (Time.timeScale == 0)
        {
            DisableSettingsDialog();
        }
        else {
            Invoke("DisableSettingsDialog", 0.5f);
        }
    }

    private void DisableSettingsDialog()
    {
        // Cancels a pending delayed close so it cannot run a second time.
        CancelInvoke();
        if (HomeScreenUIManager.Instance != null)
        {
            HomeScreenUIManager.Instance.DisableDialog(0);
        }

        if (UI_Manager.Instance != null)
        {
            UI_Manager.Instance.DisableDialog(0);
        }
    }

    public void OnClick_SwipeMode()
    {
        SoundManager.Instance.PlayButtonClickAudio();
        isSwipeMode = true;
        Reset_ToogleButtons();
    }

    public void OnClick_ButtonMode()
    {
        SoundManager.Instance.PlayButtonClickAudio();
        isSwipeMode = false;
        Reset_ToogleButtons();
    }

}
