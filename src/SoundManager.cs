/*
 * Holds the game's sound sources behind one static instance and gates every effect on a single
 * on/off flag read from PlayerPrefs; the same flag starts or stops background music, at startup
 * and whenever SetVolumeState stores a new value.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;

    public AudioSource JumpAudio;
    public AudioSource HighJumpAudio;
    public AudioSource DieAudio;
    public AudioSource PickUpStarAudio;
    public AudioSource PlayerUnlockAudio;
    public AudioSource ButtonClickAudio;
    public AudioSource BG_Sound;

    /// <summary>
    /// Mirrors the stored setting; each Play method returns without sound while it is false.
    /// </summary>
    bool IsAudioOn;
    const string Key_Audio_Off = "Key_Audio_Off";
	
    void Awake () {
        Instance = this;
	}
	
    void Start () {
        CheckVolumeState();

    }

    void CheckVolumeState() {

        // Despite the key's name, 1 means on, and a missing key defaults to on; any other stored
        // value, not just 0, turns sound off.
        int soundState = PlayerPrefs.GetInt(Key_Audio_Off, 1);
        if(soundState == 1) {
            IsAudioOn = true;
        }
        else {
            IsAudioOn = false;
        }

        BG_Sound_Toggle(IsAudioOn);
    }

    //turn off bg music
    void BG_Sound_Toggle(bool musicOn) {
        // Without a background source, the setting still mutes or unmutes the effects through
        // IsAudioOn.
        if(BG_Sound != null) {
            if(musicOn) {
                BG_Sound.Play();
            }
            else {
                BG_Sound.Stop();
            }
        }        
    }
     
    //toggel the playerprefs>audioVolumeoption when 0 = off , when 1 =on
    public void SetVolumeState(int value) {
        PlayerPrefs.SetInt(Key_Audio_Off, value);
        CheckVolumeState();
    }

    /// <summary>
    /// Reads the stored value rather than IsAudioOn, so it returns the raw number, which may be
    /// other than 0 or 1.
    /// </summary>
    public int getSoundState() {
        //0 = off , 1=on
        return PlayerPrefs.GetInt(Key_Audio_Off, 1);
    }

    // Player Animation  
    public void PlayJumpAudio()
    {
        if(!IsAudioOn) {
            return;
        }

        JumpAudio.Play();
    }

    public void PlayHighJumpAudio()
    {
        if (!IsAudioOn)
        {
            return;
        }

        HighJumpAudio.Play();
    }

    public void PlayDieAudio()
    {
        if (!IsAudioOn)
        {
            return;
        }

        DieAudio.Play();
    }

    public void PlayPickUpStarAudio()
    {
        if (!IsAudioOn)
        {
            return;
        }

        PickUpStarAudio.Play();
    }

    public void PlayPlayerUnlock()
    {
        if (!IsAudioOn)
        {
            return;
        }

        PlayerUnlockAudio.Play();
    }

    public void PlayButtonClickAudio()
    {
        if (!IsAudioOn)
        {
            return;
        }

        ButtonClickAudio.Play();
    }    
}
