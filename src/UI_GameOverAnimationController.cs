/*
 * Runs the three game-over panels and the free-gem panel. On enable it takes each panel's Animator
 * and switches it off, so the panels stay still until PlayGameOverSlideInAnimation. While active,
 * it shows the free-gem panel only when PluginManager reports a free-coin video ready.
 */
using UnityEngine;

public class UI_GameOverAnimationController : MonoBehaviour
{
    public static UI_GameOverAnimationController Instance;
    public GameObject UI_GameOverTopPanel;
    public GameObject UI_GameOverCenterPanel;
    public GameObject UI_GameOverBottomPanel;
    public GameObject UI_FreeJem_Panel;


    Animator TopPanelAnimation;
    Animator BottomPanelAnimation;
    Animator CenterPanelAnimation;


    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        TopPanelAnimation = UI_GameOverTopPanel.GetComponent<Animator>();
        BottomPanelAnimation = UI_GameOverBottomPanel.GetComponent<Animator>();
        CenterPanelAnimation = UI_GameOverCenterPanel.GetComponent<Animator>();

        TopPanelAnimation.enabled = false;
        CenterPanelAnimation.enabled = false;
        BottomPanelAnimation.enabled = false;

        updateStatus();
        // The first check runs after 2 s and then repeats every 5 s.
        Invoke("checkPromoVideoReady",2);
    }

    void updateStatus()
    {
        if(PluginManager.Instance.isVideoReady_ForFreeCoins())
        {
            UI_FreeJem_Panel.SetActive(true);
        }else
        {
            UI_FreeJem_Panel.SetActive(false);
        }
    }

    void checkPromoVideoReady()
    {
        CancelInvoke();


        // The check stops repeating once this object is inactive.
        if (this.gameObject.activeSelf)
        {
            updateStatus();
            Invoke("checkPromoVideoReady", 5);
        }
    }


    public void PlayGameOverSlideInAnimation()
    {
        TopPanelAnimation.enabled = true;
        CenterPanelAnimation.enabled = true;
        BottomPanelAnimation.enabled = true;

        TopPanelAnimation.Play("GameOverTopPanelSlideIn");
        CenterPanelAnimation.Play("GameOverCenterPanelFadeIn");
        BottomPanelAnimation.Play("GameOverBottomPanelSlideIn");
    }

    public void PlayGameOverSlideOutAnimation()
    {
        TopPanelAnimation.Play("GameOverTopPanelSlideOut");
        CenterPanelAnimation.speed = 0.8f;
        CenterPanelAnimation.Play("GameOverCenterPanelFadeOut");
        BottomPanelAnimation.Play("GameOverBottomPanelSlideOut");

        // After 0.5 s the centre panel is turned off. Its CancelInvoke also stops any pending
        // video check.
        Invoke("DisableCentrePanel",0.5f);
    }

    void DisableCentrePanel()
    {
        CancelInvoke();
        CenterPanelAnimation.gameObject.SetActive(false);
    }
}
