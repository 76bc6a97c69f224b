/*
 * Each time it is enabled, shows the swipe panel or the button panel to match the current control
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIController : MonoBehaviour {

    public GameObject mButton_Panel;
    public GameObject mSwipe_Panel;

    private void OnEnable()
    {
        // The mode is read only on enable, so a change takes effect the next time this object is
        // enabled.
        if (PlayerControl_Settings.isSwipeMode)
        {
            mSwipe_Panel.SetActive(true);
            mButton_Panel.SetActive(false);
        }
        else {
            mSwipe_Panel.SetActive(false);
            mButton_Panel.SetActive(true);
        }
    }
}
