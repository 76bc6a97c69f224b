/*
 * Stores player progress in PlayerPrefs through one instance that lasts across scene loads:
 * launches, best score, gems, unlocked players and rating status. Awake counts a launch once per
 * process and destroys any later copy. The play count is static and held only in memory, so it
 * restarts with each launch.
 */
using UnityEngine;

public partial class PlayerPrefManager : MonoBehaviour
{
    public static PlayerPrefManager Instance = null;

    private const string Key_Game_Launches = "Key_Game_Launches";
    /// <summary>
    /// Static, so reloading the scene does not count another launch.
    /// </summary>
    private static bool IsGameLaunched = false;

    private const string Key_Best_Score = "Key_Best_Score";
    private const string Key_Total_Jems = "Key_Total_Jems";

    private const string Key_Player_LockedORUnLockedState = "Key_Player_LockedORUnLockedState";

    private const string Key_User_Rated_Game = "Key_User_Rated_Game";

    /// <summary>
    /// Counts runs in this process. GameSceneManager raises it on each Start, and it is never
    /// saved.
    /// </summary>
    private static int gamePlayCount = 0;

    // Use this for initialization
    private void Awake()
    {
        // Only the first instance counts a launch and becomes Instance.
        if (Instance == null)
        {
            if (!IsGameLaunched)
            {
                SetGameLaunches(GetGameLaunches() + 1);
                IsGameLaunched = true;
            }
        }
        else
        {
            // A copy from a reloaded scene goes, so only the first one persists.
            Destroy(gameObject);
            return;
        }
       

        Instance = this;
        // Keeps the singleton's object when scenes change, so a reloaded scene finds it already
        // set.
        DontDestroyOnLoad(this);
    }

    public int GetGamePlayCount() {
        return gamePlayCount;
    }

    public void IncreamentGamePlayCount() {
        gamePlayCount++;
    }

    private void SetGameLaunches(int gameLauches)
    {
        PlayerPrefs.SetInt(Key_Game_Launches, gameLauches);
    }

    public int GetGameLaunches()
    {
        // Returns 0 before the first launch has been recorded.
        return PlayerPrefs.GetInt(Key_Game_Launches, 0);
    }


    public int GetBestScore()
    {
        return PlayerPrefs.GetInt(Key_Best_Score, 0);
    }

    public void SetBestScore(int score)
    {
        PlayerPrefs.SetInt(Key_Best_Score, score);
    }

    public int GetTotalJems()
    {
        return PlayerPrefs.GetInt(Key_Total_Jems, 0);
    }

    public void SetTotalJems(int jems)
    {
        PlayerPrefs.SetInt(Key_Total_Jems, jems);
    }

    /// <summary>
    /// Player 0 is always unlocked. Any other player is unlocked when its key
    /// Key_Player_LockedORUnLockedState_&lt;index&gt; holds a value above 0.
    /// </summary>
    public bool IsPlayerUnLocked(int playerIndex)
    {
        if (playerIndex == 0)
        {
            return true;
        }

        if (PlayerPrefs.GetInt((Key_Player_LockedORUnLockedState + "_" + playerIndex), 0) > 0)
        {
            return true;
        }
        return false;
    }

    public void SetPlayerToUnLock(int playerIndex)
    {
        PlayerPrefs.SetInt((Key_Player_LockedORUnLockedState + "_" + playerIndex), 1);
    }


    public int GetUserRatedStatus()
    {
        // 0 means not rated, and SetUserRatedStatusToClicked stores 1.
        return PlayerPrefs.GetInt(Key_User_Rated_Game, 0);
    }

    public void SetUserRatedStatusToClicked()
    {
        PlayerPrefs.SetInt(Key_User_Rated_Game, 1);
    }
}
