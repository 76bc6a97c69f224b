using UnityEngine;

public class UI_GamePauseAnimationController : MonoBehaviour {

    public static UI_GamePauseAnimationController Instance;

    public GameObject UI_GamePauseTextPanel; //panel to be enabled during gamepause animation
    public GameObject UI_GamePauseButtonPanel; //panel to be enabled during gamepause animation

    //all animator is attach to the pause menu panel (not the ui_gamepausebutton/text children) for easier naming
    Animator TextPanelAnimation;
    Animator ButtonPanelAnimation; 

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        //unable to use singleton for panel animation due to disable behaviour script.(this script require to be enabled to identify this gamobject by its reference - ei uiAnimationController.Instance)
        //hence set the animator to a script var and disable it at Onenable 
        TextPanelAnimation = UI_GamePauseTextPanel.GetComponent<Animator>();
        ButtonPanelAnimation = UI_GamePauseButtonPanel.GetComponent<Animator>();
        // Disabled so the panels do not animate until PlayGamePauseAnimation switches them on.
        TextPanelAnimation.enabled = false;
        ButtonPanelAnimation.enabled = false;
    }

    public void PlayGamePauseAnimation()
    {
        TextPanelAnimation.enabled = true;
        ButtonPanelAnimation.enabled = true;
        // State names must match the Animator states exactly.
        TextPanelAnimation.Play("PauseMenuTextSlideIn");
        ButtonPanelAnimation.Play("PauseMenuButtonSlideIn");
    }

    public void PlayGameUnPauseAnimation()
    {
        // The animators stay enabled from pausing, so the slide-out clips can run.
        TextPanelAnimation.Play("PauseMenuTextSlideOut");
        ButtonPanelAnimation.Play("PauseMenuButtonSlideOut");
    }
}
