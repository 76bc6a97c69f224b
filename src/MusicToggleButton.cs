/*
 * Shows either the ON or the OFF music button to match the SoundManager state. Each click writes a
 * new state and redraws the pair.
 */
using UnityEngine;

public class MusicToggleButton : MonoBehaviour {

    public GameObject musicButton_ON;
    public GameObject musicButton_OFF;

    // Use this for initialization
    void Start () {
        SetMusicState();
    }

    void SetMusicState()
    {
        // Any state above 0 counts as sound on.
        if (SoundManager.Instance.getSoundState() > 0)
        {
            musicButton_OFF.SetActive(false);
            musicButton_ON.SetActive(true);
        }
        else {
            musicButton_OFF.SetActive(true);
            musicButton_ON.SetActive(false);
        }
    }

    public void OnClick_MusicOn()
    {
        SoundManager.Instance.PlayButtonClickAudio();
        // Pressing the visible ON button stores 0, which SetMusicState reads as off, so the OFF
        // button replaces it.
        SoundManager.Instance.SetVolumeState(0);
        SetMusicState();
    }

    public void OnClick_MusicOff()
    {
        SoundManager.Instance.PlayButtonClickAudio();
        // The OFF button stores 1, turning sound back on.
        SoundManager.Instance.SetVolumeState(1);
        SetMusicState();
    }
}
