/*
 * Handles sign-in to Google Play Games, the leaderboard and one achievement. It keeps three
 * counters in PlayerPrefs: whether sign-in ever succeeded, whether the leaderboard was first
 * opened after signing in, and the last score reported. Start loads them into static fields, and
 * the sign-in callbacks and submitScore update each field together with its saved value.
 * LoginToGooglePlayService activates the platform before authenticating, while the two leaderboard
 * methods authenticate through the platform instance when needed and then show the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GooglePlayWrapper : MonoBehaviour
{
    /// <summary>
    /// Last score handed to ReportScore; 0 means none has been recorded on this device.
    /// </summary>
    private static int mHighScoreLastSubmitted = 0;

    /// <summary>
    /// Instance state, not static like the counters; set just before Authenticate and cleared in
    /// its callback, and exposed read-only through Authenticating.
    /// </summary>
    private bool mAuthenticating = false;

    /// <summary>
    /// Used as a flag: 1 once any sign-in has succeeded, 0 before that.
    /// </summary>
    private static int mLoginStatus = 0;
    /// <summary>
    /// Stays 0 until the first sign-in made from openLeaderboard succeeds, and that first time also
    /// reports the saved best score.
    /// </summary>
    private static int mLeaderboard_1st_Time = 0;

    public static GooglePlayWrapper Instance;

    /// <summary>
    /// Renaming any of these keys loses the value already saved under the old key.
    /// </summary>
    static string Key_Leaderboard_Login_Status = "Key_Leaderboard_Login_Status";
    static string Key_Opening_Leaderboard_For_First_Time = "Key_Opening_Leaderboard_For_First_Time";
    static string Key_HighScore_Last_Submitted = "Key_HighScore_Last_Submitted";

    /// <summary>
    /// Used by openLeaderboard and submitScore; ShowCompleteLeaderBoard does not pass it.
    /// </summary>
    public string Key_Leaderboard_ID = "[LEADERBOARD_ID]";
    public string Key_Achievement_ID = "xxx";

    void Awake()
    {
        // A copy from a reloaded scene goes, so only the first one persists.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {
        // Defaults of 0 make a first launch read as never signed in, leaderboard never opened and
        // no score submitted.
        mLoginStatus = PlayerPrefs.GetInt(Key_Leaderboard_Login_Status, 0);
        mLeaderboard_1st_Time = PlayerPrefs.GetInt(Key_Opening_Leaderboard_For_First_Time, 0);
        mHighScoreLastSubmitted = PlayerPrefs.GetInt(Key_HighScore_Last_Submitted, 0);
        Debug.Log("LoginStatus : " + mLoginStatus);
    }

    /// <summary>
    /// Reports whether sign-in has ever succeeded on this device, not whether the player is signed
    /// in now; Authenticated answers that.
    /// </summary>
    public bool getLoginStatus()
    {
        // Re-reads the saved value only while the cached one is 0; once it is 1, it is returned
        // without reading PlayerPrefs.
        if (mLoginStatus <= 0)
            mLoginStatus = PlayerPrefs.GetInt(Key_Leaderboard_Login_Status, 0);

        if (mLoginStatus >= 1)
            return true;
        else return false;
    }

    #region "GooglePlayLoginAndSync"
    public void LoginToGooglePlayService()
    {
        Debug.Log("LoginStatus : LoginToGooglePlayService --> ");
        // Without a network the call returns before setting mAuthenticating, so a later call can
        // still try.
        if (!PluginManager.Instance.isNetwrokAvailable())
        {
            return;
        }

        // if we're already authenticated, don't do anything.
        if (Authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        // Enable / disable logs on the PlayGamesPlatform
        PlayGamesPlatform.DebugLogEnabled = false;

        // Activate the Google Play Games platform
        Debug.Log("LoginStatus : LoginToGooglePlayService : LoginRequest --> ");
        // Activate makes Play Games the active Social platform, so the Social.localUser call below
        // goes to it.
        PlayGamesPlatform.Activate();


        // mAuthenticating = true to prevent logging in again
        mAuthenticating = true;

        // Sign in to Google Play Games
        Social.localUser.Authenticate((bool success) =>
        {
            // Cleared first, on both success and failure, so a failed attempt does not block later
            // calls.
            mAuthenticating = false;
            if (success)
            {
                Debug.Log("LoginStatus : LoginToGooglePlayService : Login Success --> ");
                // Only the first successful sign-in stores the flag and considers resubmitting;
                // later sign-ins skip this whole block.
                if (mLoginStatus <= 0)
                {
                    mLoginStatus = 1;
                    PlayerPrefs.SetInt(Key_Leaderboard_Login_Status, mLoginStatus);
                    int bestScore = PlayerPrefManager.Instance.GetBestScore();
                    // Resubmits only if some score was reported before and the best is higher. For
                    // example, last 80 and best 120 reports 120, while last 0 reports nothing
                    // here.
                    if (mHighScoreLastSubmitted > 0)
                    {
                        if (mHighScoreLastSubmitted < bestScore)
                        {
                            submitScore(bestScore);
                        }
                    }
                }
            }
            else
            {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }

    // display whether authentication (sign in) is in progress
    // (do not use the IsAuthenticating() method as it takes the
    // constantly changing 'Authenticating' value into consideration).
    public bool Authenticating
    {
        get { return mAuthenticating; }
    }

    public bool Authenticated
    {
        get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
    }
    #endregion

    #region 'GooglePlayLeaderboard'
    /////////////////////// GooglePlayLeaderboard /////////////////////

    public void openLeaderboard()
    {
        if (!Authenticated)
        {
            // Goes straight to the platform instance, so neither the network check nor the
            // mAuthenticating guard in LoginToGooglePlayService applies here.
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(GooglePlayGames.PlayGamesPlatform.Instance.localUser, (bool authSuccess) =>
            {
                if (authSuccess)
                {
                    if (mLoginStatus <= 0)
                    {
                        mLoginStatus = 1;
                        PlayerPrefs.SetInt(Key_Leaderboard_Login_Status, mLoginStatus);
                    }
                    // The first time this path signs in, the best score is reported whatever
                    // mHighScoreLastSubmitted holds, and then the leaderboard UI opens.
                    if (mLeaderboard_1st_Time == 0)
                    {
                        mLeaderboard_1st_Time = 1;
                        PlayerPrefs.SetInt(Key_Opening_Leaderboard_For_First_Time, mLeaderboard_1st_Time);
                        int bestScore = PlayerPrefManager.Instance.GetBestScore();
                        submitScore(bestScore);
                    }
                    GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(Key_Leaderboard_ID);
                }
            });
        }
        else
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(Key_Leaderboard_ID);
        }
    }

    public void ShowCompleteLeaderBoard()
    {
        if (!Authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(GooglePlayGames.PlayGamesPlatform.Instance.localUser, (bool authSuccess) =>
            {
                if (authSuccess)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
                }
            });
        }
        else
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }

    ////Submit Highscore
    public void submitScore(int score)
    {
        Debug.Log("submitScore : -->");

        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            Debug.Log("submitScore : Requested -->");

            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score, Key_Leaderboard_ID, (bool success) =>
            {
                Debug.Log("submitScore : " + score + " success : " + success);
            });

            // Stored as soon as the request is made, without waiting for the callback, so the
            // saved value does not depend on the reported success flag.
            mHighScoreLastSubmitted = score;
            PlayerPrefs.SetInt(Key_HighScore_Last_Submitted, mHighScoreLastSubmitted);
        }
        else
        {
            Debug.Log("submitScore : Not SignedIn -->");
        }
    }
    #endregion

    #region 'GooglePlayAchievement'
    //Report Achivements
    //Give 100% score for complete achievement and 0% for incomplete achievements
    public void ReportAchievementComplete()
    {
        // When not authenticated, the call returns without keeping the report for a later attempt.
        if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            return;
        }

        GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(Key_Achievement_ID, 100.0d, (bool success) =>
        {
            if (success)
            {

            }
        });
    }
    #endregion
}
