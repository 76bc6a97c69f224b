/*
 * Handles the character selection buttons. It shows Play for an unlocked character and Unlock
 * otherwise. Unlocking costs 500 gems. It saves the unlock, deducts the gems through
 * HomeScreenUIManager, refreshes the carousel, plays a sound and flashes an effect for 0.8 s.
 * Without enough gems it opens the shop dialog instead.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

    public static PlayerManager Instance;

    public GameObject PlayButton;
    public GameObject UnlockButton;
    public GameObject Effect;

    public PlayerManager()
    {
    }

    public void Awake()
    {
        Instance = this;

        // The effect starts hidden, so it only appears after an unlock.
        Effect.SetActive(false);
    }

    public void SetPlayer_PlayORUnlockButton(int playerIndex)
    {
        if (PlayerPrefManager.Instance.IsPlayerUnLocked(playerIndex))
        {
            PlayButton.SetActive(true);
            UnlockButton.SetActive(false);
        }
        else
        {
            PlayButton.SetActive(false);
            UnlockButton.SetActive(true);
        }
    }

    public void OnClickUnLockPlayer()
    {
        int totalJems = PlayerPrefManager.Instance.GetTotalJems();
        int _playerIndex = ChoosePlayerSnap.Instance.GetPlayerIndex();
        // A balance of exactly 500 is enough.
        if (totalJems >= 500)
        {
            PlayerPrefManager.Instance.SetPlayerToUnLock(_playerIndex);
            HomeScreenUIManager.Instance.reduceJemsToUnlockPlayer();
            ChoosePlayerSnap.Instance.SetPlayerVisiblity();
            SoundManager.Instance.PlayPlayerUnlock();
            ShowPlayerEffect();

        }
        else
        {
            // Casts the enum to the dialog index 2.
            HomeScreenUIManager.Instance.ShowDialog((int)HomeScreenUIManager.e_Dialogs.NoJemsToUnlockPlayer); //shop dialog
        }
    }

    public void ShowPlayerEffect()
    {
        Effect.SetActive(true);
        Invoke("disableEffect", 0.8f);
    }

    public void disableEffect()
    {
        // Cancels every pending Invoke on this component before hiding the effect.
        CancelInvoke();
        Effect.SetActive(false);
    }
}
