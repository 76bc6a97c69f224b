/*
 * Controls the home screen as a singleton. Start prepares the UI, scales fonts and shows screen 0.
 * It then schedules one-time prompts: a bonus on first launch, a rate request, a promo screen and
 * a Google Play login. Dialogs and screens are addressed by index into two inspector lists, and
 * only one of each is visible at a time because showing one first hides them all. The play button
 * can route a first-launch player through the settings dialog. Closing that dialog with
 * DisableDialog then starts the run after half a second. Gem totals are read from and written to
 * PlayerPrefManager, and the label is kept in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeScreenUIManager : MonoBehaviour {

    #region Settings  
    /// <summary>
    /// Each entry sizes its Text in thousandths of the smaller screen side.
    /// </summary>
    public List<MyText> m_MyText_Set = new List<MyText>(); 
    private Fading m_Fading;
    public Text TotalJemsText;
    public GameObject gamePromoScreen;
    
    [System.Serializable]
    public class MyText
    {
        public Text mText;
        public int mSize;
    }
    #endregion

    #region UIManager

    private float fadeTym = 0.5f;

    public List<GameObject> m_UIDialogList = new List<GameObject>();
    public List<GameObject> m_UIScreenList = new List<GameObject>(); 
    #endregion

    #region Instance
    public static HomeScreenUIManager Instance;

    /// <summary>
    /// The values are indices into m_UIDialogList.
    /// </summary>
    public enum e_Dialogs { NoJemsToUnlockPlayer = 2, UnLockPreviousChar = 3 }
    /// <summary>
    /// This flag and the static flags below outlive scene reloads, so each prompt appears at most
    /// once per app run.
    /// </summary>
    static bool isGamePromoShown = false;
    #endregion
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        TotalJemsText.text = "" + PlayerPrefManager.Instance.GetTotalJems();

        // Turning every dialog and screen on lets scripts on inactive objects run Awake, where
        // dialogs set their static Instance, before they are hidden again below.
        for (int i = 0; i < m_UIDialogList.Count; i++)
        {
            m_UIDialogList[i].SetActive(true);
        }

        for(int i = 0; i < m_UIScreenList.Count; i++)
        {
            m_UIScreenList[i].SetActive(true);
        }

        m_Fading = GetComponent<Fading>();

        for (int i = 0; i < m_MyText_Set.Count; i++)
        {
            MyText mType = m_MyText_Set[i];

            // For example, mSize 50 on a 1920x1080 screen gives 1920*50/1000 = 96 and 1080*50/1000
            // = 54, so the font size becomes 54.
            mType.mText.fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width * mType.mSize / 1000), Mathf.FloorToInt(Screen.height * mType.mSize / 1000));
        }

        DisableAllDialog();
        ShowUI(0);

        // On the first launch the bonus dialog, index 6, opens after 1.5 s.
        if (!IsBonus_Shown && PlayerPrefManager.Instance.GetGameLaunches() == 1)
            Invoke("ShowBonusCoinsDialog", 1.5f);

        // No rate prompt when the scene is asked to open straight into the run screen.
        if (!GameSceneManager.activteRunScreenOnStart)
        {
            if (!Is_Rate_Dialog_Shown)
            {
                // Asks on launch 2, and afterwards on launches 7, 14, 21 and so on while the user
                // has not rated.
                if (PlayerPrefManager.Instance.GetGameLaunches() == 2)
                {
                    Is_Rate_Dialog_Shown = true;
                    ShowDialog(4);
                }
                else
                {
                    if (PlayerPrefManager.Instance.GetUserRatedStatus() == 0 && PlayerPrefManager.Instance.GetGameLaunches() > 0 && PlayerPrefManager.Instance.GetGameLaunches() % 7 == 0)
                    {
                        Is_Rate_Dialog_Shown = true;
                        ShowDialog(4);
                    }
                }
            }
        }

        if (!isGamePromoShown && gamePromoScreen!=null)
        {
            isGamePromoShown = true;
            gamePromoScreen.SetActive(true);
        }

        // Calls the login only when the wrapper reports a true login status.
        if (GooglePlayWrapper.Instance.getLoginStatus())
        {
            GooglePlayWrapper.Instance.LoginToGooglePlayService();
        }
    }

    void ShowPromoAd()
    {
        PluginManager.Instance.showPromoAd();
    }

    #region BonusCoinsDailog
    void ShowBonusCoinsDialog()
    {
        // Also cancels any other pending Invoke on this manager.
        CancelInvoke();
        IsBonus_Shown = true;
        ShowDialog(6);
    }
    #endregion


    #region Back button Call
    public void Update()
    {
        // Escape closes whatever dialog is open; with none open it opens dialog 7.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (IsShowingDialog)
            {
                // Closing the first-launch settings this way cancels the deferred game start.
                FirstTimeControlSet = false;
                DisableAllDialog();
            }
            else
            {
                ShowDialog(7);
            }
        }
    }

    #endregion

    #region PromoGame
    public void ShowGamePromoUI()
    {
        if (gamePromoScreen != null)
        {
            gamePromoScreen.SetActive(true);
        }
    }
    #endregion
    #region UIManager

    public void ShowUI(int index)
    {
        DisableAllUI();
        // Throws if index is outside the screen list.
        m_UIScreenList[index].SetActive(true);
    }

    void DisableAllUI()
    {
        for (int i = 0; i < m_UIScreenList.Count; i++)
        {
            m_UIScreenList[i].SetActive(false);
        }
    }


    void DisableAllDialog()
    {
        for (int i = 0; i < m_UIDialogList.Count; i++)
        {
            m_UIDialogList[i].SetActive(false);
        }
        IsShowingDialog = false;
    }

    private bool IsShowingDialog = false;
    static bool Is_Rate_Dialog_Shown = false;
    static bool IsBonus_Shown = false;
    static bool IsSettings_Shown = false;
    /// <summary>
    /// Hides all dialogs first, so only one dialog is ever active. If the object has a MyDialog
    /// component, its ShowDialog runs its own setup; a dialog without one is just activated.
    /// </summary>
    public void ShowDialog(int index)
    {
        DisableAllDialog();
        m_UIDialogList[index].SetActive(true);

        MyDialog dl = m_UIDialogList[index].GetComponent<MyDialog>();
        if (dl)
            dl.ShowDialog();
        IsShowingDialog = true;
    }

    public void DisableDialog(int index)
    {
        // Unlike DisableAllDialog, this hides only the given dialog.
        m_UIDialogList[index].SetActive(false);

        // A pending first-launch play is resumed here, which is how closing the settings window
        // leads into the game.
        if (FirstTimeControlSet)
        {
            FirstTimeControlSet = false;
            Invoke("StartGameCo", 0.5f);
        }
        IsShowingDialog = false;
    }
    #endregion


    #region DialogCall

    /// <summary>
    /// Takes off a flat 500 with no lower bound; PlayerManager.OnClickUnLockPlayer checks the
    /// balance before calling.
    /// </summary>
    public void reduceJemsToUnlockPlayer()
    {
        int totalJems = PlayerPrefManager.Instance.GetTotalJems();
        totalJems = totalJems - 500;
        PlayerPrefManager.Instance.SetTotalJems(totalJems);
        TotalJemsText.text = "" + PlayerPrefManager.Instance.GetTotalJems();
    }

    public bool FirstTimeControlSet;
    public void OnClickPlayButton()
    {
        SoundManager.Instance.PlayButtonClickAudio();        

        // The first press on the first launch opens settings, index 0, instead of playing, and
        // marks it so later presses play directly.
        if (!IsSettings_Shown && PlayerPrefManager.Instance.GetGameLaunches() == 1)
        {
            FirstTimeControlSet = true;
            IsSettings_Shown = true;
            ShowDialog(0); // setting window
        }
        else
        {
            Invoke("StartGameCo", 0.5f);
        }
       
        // Logged on every press, whichever branch ran.
        FBWrapper.Instance.FBAnalyticLog("PLAY_CLICK", "" + PlayerPrefManager.Instance.GetGamePlayCount());
    }

    public void OnClickSettingButton()
    {
        SoundManager.Instance.PlayButtonClickAudio();        
        ShowDialog(0);
    }    

    public void OnClickShareButton()
    {
        SoundManager.Instance.PlayButtonClickAudio();
        PluginManager.Instance.shareGame();
        FBWrapper.Instance.FBAnalyticLog("SHARE_CLICK", "" + PlayerPrefManager.Instance.GetGamePlayCount());
    }

    public void OnClickRatingButton()
    {
        SoundManager.Instance.PlayButtonClickAudio();
        PluginManager.Instance.RateApp();
        FBWrapper.Instance.FBAnalyticLog("RATE_CLICK", "" + PlayerPrefManager.Instance.GetGamePlayCount());
    }

    public void OnClickFaceBookPageButton()
    {
        SoundManager.Instance.PlayButtonClickAudio();
        PluginManager.Instance.openFacebookLikePage();
        FBWrapper.Instance.FBAnalyticLog("FB_PAGE_CLICK", "" + PlayerPrefManager.Instance.GetGamePlayCount());
    }

    public void OnClickLeaderBoardButton()
    {
        SoundManager.Instance.PlayButtonClickAudio();
          PluginManager.Instance.OnClickLeaderBoard();
        FBWrapper.Instance.FBAnalyticLog("LEADERBOARD_CLICK", "" + PlayerPrefManager.Instance.GetGamePlayCount());
    }

    public void OnClickWatchVideo_ForFreeJemsButton()
    {
        // When no rewarded video is ready the tap does nothing, not even the click sound.
        if (!UnityAdWrapper.Instance.isRewardVideoReady())
            return;

        SoundManager.Instance.PlayButtonClickAudio();
        PluginManager.Instance.ShowVideoAD_withoutSkip_HomeScreen();
    }
 
    public void OnClickSetting_OkayButton()
    {
        SoundManager.Instance.PlayButtonClickAudio();
    }
    #endregion

    #region Common - Animation

    void StartGameCo()
    {
        // Clears every pending Invoke, including a scheduled bonus dialog, before leaving for the
        // run screen.
        CancelInvoke();
        PointsManager.Reset_SO();
        // The run uses whichever character the selection carousel currently shows.
        Player.Player_Index = ChoosePlayerSnap.Instance.GetPlayerIndex();
        GameSceneManager.Instance.ActivateRunScreen();
    }
    #endregion

    #region Shop Jems Popup
    /// <summary>
    /// Persists the new total, then sets the label from the local sum rather than re-reading it; a
    /// negative argument lowers the total.
    /// </summary>
    public void IncreaseJemsCount(int incrementJem)
    {
        int totalJems = PlayerPrefManager.Instance.GetTotalJems();
        totalJems = totalJems + incrementJem;
        PlayerPrefManager.Instance.SetTotalJems(totalJems);
        
        TotalJemsText.text = "" + totalJems;
    }    
    #endregion
}
