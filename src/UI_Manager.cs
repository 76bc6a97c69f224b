/*
 * Drives the game's screens and pop-up dialogs: canvases in m_UICanvasList are shown one at a time
 * by index, and dialogs in m_UIDialogList likewise, except that while GameManager reports the
 * player as not authenticated every canvas or dialog is switched on at once. Start sizes text to
 * the screen, opens canvas 3 and, on the first launch, schedules the storyboard dialog. Button
 * handlers play the click sound, log an analytics event with the play count, and then show another
 * canvas or dialog, open a plugin feature, or reload the current scene after a half-second
 * coroutine that first resets PointsManager and sometimes ObjectManager state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class UI_Manager : MonoBehaviour {
	
	/// <summary>
	/// Set by every Awake, so the last instance to wake is the one other scripts reach.
	/// </summary>
	public static UI_Manager Instance = null;

	/// <summary>
	/// Named index into m_UIDialogList; the storyboard dialog must sit at position 5.
	/// </summary>
	public enum e_Dialogs { TypeWriter = 5 }
	/// <summary>
	/// Pairs a Text with its own size factor, which Start scales with the same formula as the three
	/// shared factors.
	/// </summary>
	[System.Serializable]
	public class MyText
	{
		public Text mText;
		public int mSize;
	}

	public List<MyText> m_MyText_Set = new List<MyText>();
	
	
	/// <summary>
	/// Size factors in thousandths of the screen; see Start for the conversion.
	/// </summary>
	public int _ButtonTextFontSize;
	public int _HeaderTextFontSize;
	public int _SubHeaderTextFontSize;
	

	public List<Text> m_HeaderText_Set = new List<Text>();
	public List<Text> m_SubHeaderText_Set = new List<Text>();
	public List<Text> m_ButtonText_Set = new List<Text>();

	
	/// <summary>
	/// Screen canvases addressed by index: 0 game over, 1 player controls, 2 pause, 3 the screen
	/// shown on Start.
	/// </summary>
	public List<GameObject> m_UICanvasList = new List<GameObject>();
	/// <summary>
	/// Dialogs addressed by index: 0 settings, 5 storyboard, so the list needs at least six entries
	/// for the storyboard to open.
	/// </summary>
	public List<GameObject> m_UIDialogList = new List<GameObject>();

	public bool Is_GamePaused;
	
	/// <summary>
	/// Static, so it survives scene reloads and the storyboard opens at most once per run of the
	/// app, even though Start runs again after each reload.
	/// </summary>
	private static bool IsIntroShown;
	
	
	
	public void Awake(){
		Instance = this;	
	}
	
	void OnEnable() {

        // Switching each canvas on and back off lets objects that were never active run Awake,
        // which Unity calls on first activation, while leaving the canvas hidden.
        for (int i = 0; i < m_UICanvasList.Count; i++)
        {
            m_UICanvasList[i].SetActive(true);
            m_UICanvasList[i].SetActive(false);
        }

        // Dialogs stay active here and are only hidden in Start, so their Awake, such as the one
        // setting UI_NoJems_WatchVideoOrWait.Instance, has run before any dialog is opened.
        for (int i = 0; i < m_UIDialogList.Count; i++)
            m_UIDialogList[i].SetActive(true);
	}

    void OnDisable() {
        // Drops any pending delayed scene reload if this object is disabled before its 0.5 second
        // wait ends.
        StopAllCoroutines();
    }
	
	void Start(){

        // Undoes a zero time scale left by pausing, since Time.timeScale is global and persists
        // across scene loads.
        Time.timeScale = 1;

        for (int i = 0; i < m_ButtonText_Set.Count; ++i)
        {
            if (m_ButtonText_Set[i] != null)
                m_ButtonText_Set[i].fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width * _ButtonTextFontSize / 1000),
							                            Mathf.FloorToInt(Screen.height * _ButtonTextFontSize / 1000));
        }

        for (int i = 0; i < m_HeaderText_Set.Count; ++i)
        {
            if (m_HeaderText_Set[i] != null)
                m_HeaderText_Set[i].fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width * _HeaderTextFontSize / 1000),
							                            Mathf.FloorToInt(Screen.height * _HeaderTextFontSize / 1000));
        }

        for (int i = 0; i < m_SubHeaderText_Set.Count; ++i)
        {
            if (m_SubHeaderText_Set[i] != null)
                m_SubHeaderText_Set[i].fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width * _SubHeaderTextFontSize / 1000),
							                            Mathf.FloorToInt(Screen.height * _SubHeaderTextFontSize / 1000));
        }
		
		
        for (int i = 0; i < m_MyText_Set.Count; ++i)
        {			
			MyText aText = m_MyText_Set[i];
			
			// Uses the entry's own mSize in the same min-of-both-sides formula.
			if (aText.mText != null)
                aText.mText.fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width * aText.mSize / 1000),
							            Mathf.FloorToInt(Screen.height * aText.mSize / 1000));
						
        }
		

		DisableAllDialog();

		// Canvas 3 is the screen shown whenever the scene starts or reloads.
		ShowUI(3);
		
		
		if(PlayerPrefManager.Instance.GetGameLaunches() == 1 && !IsIntroShown )
		{
			IsIntroShown = true;
			// The method is named by string, so renaming MakeaDelaytoShowStoryBoard silently stops
			// the storyboard; the 2 second delay counts scaled time.
			Invoke("MakeaDelaytoShowStoryBoard", 2);
		}

        
	}


    public void Update()
    {

        // Escape, which is also the Android back key, closes every dialog but leaves the current
        // canvas as it is.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DisableAllDialog();            
        }
    
    }
	
	
	void DisableAllUI() {
		
		for (int i = 0; i < m_UICanvasList.Count; ++i)
			m_UICanvasList[i].SetActive(false);
	}
	
	
	void ShowUI(int index) {
		
		// While the player is not authenticated, every canvas is switched on and index is ignored.
		if(!GameManager.Instance.isPlayerAuth())
		{
			for (int i = 0; i < m_UICanvasList.Count; ++i)
			{
				m_UICanvasList[i].SetActive(true);
			}
			return;
		}
		
		DisableAllUI();
		
		// index must lie within m_UICanvasList, or this throws after all canvases have already
		// been hidden.
		m_UICanvasList[index].SetActive(true);
	}

    void DisableAllDialog()
    {
		
        for (int i = 0; i < m_UIDialogList.Count; ++i)
            m_UIDialogList[i].SetActive(false);
    }
	
	public void ShowDialog(int index)
	{
		if(!GameManager.Instance.isPlayerAuth())
		{
			for (int i = 0; i < m_UIDialogList.Count; ++i)
			{
				m_UIDialogList[i].SetActive(true);
			}
			return;
		}
		
		DisableAllDialog();
		
        m_UIDialogList[index].SetActive(true);
		
		// A dialog without a MyDialog component is only activated; one with it also runs its own
		// ShowDialog, as UI_NoJems_WatchVideoOrWait does to reset its panels and start its timer.
		MyDialog dlg = m_UIDialogList[index].GetComponent<MyDialog>();
		
		if(dlg)
			dlg.ShowDialog();
		
		
		
	}
	
	public void DisableDialog(int index)
	{
		
		m_UIDialogList[index].SetActive(false);			
	}


	public void ShowPlayerControls()
	{
		ShowUI(1);
	}

	public void ShowGameOverScreen()
	{	
		// Canvas 0 is made active before its slide-in animation plays, and the interstitial ad is
		// requested after both.
		ShowUI(0);						
		UI_GameOverAnimationController.Instance.PlayGameOverSlideInAnimation();

        PluginManager.Instance.showInterstialAdGameOverScreen();
	}

	public void ShowGamePauseScreen()
	{
		ShowUI(2);
	}




	public void Playing_OnClickPause()
	{
		SoundManager.Instance.PlayButtonClickAudio();
		Is_GamePaused 		= true;
		// A zero time scale halts the scaled-time waits in this class, so every handler leaving
		// the pause screen sets it back to 1 before starting a delayed reload or Invoke.
		Time.timeScale = 0;

		
		ShowGamePauseScreen();
		UI_GamePauseAnimationController.Instance.PlayGamePauseAnimation();

    }

	public void GameOver_OnClickPlayAgain(){

		SoundManager.Instance.PlayButtonClickAudio();
		
		PlayAgain();
		
	}

	void PlayAgain()
	{
		
		DisableAllDialog();
		
		UI_GameOverAnimationController.Instance.PlayGameOverSlideOutAnimation();   

        // The timer may not exist in this scene, hence the null check.
        if (UI_WaitForAMinTimer.Instance != null)
            UI_WaitForAMinTimer.Instance.Reset_Dialog();

        // Passed true on every replay path and false on both Home paths.
        GameSceneManager.Instance.setRunScreenOnRestart(true);
		
		// The play count is logged as a string by prefixing string.Empty.
		FBWrapper.Instance.FBAnalyticLog("PLAY_AGAIN_CLICK", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 
		
		// Delays the reload 0.5 seconds, during which the slide-out animation can run; the
		// coroutine then calls the static PointsManager.Reset_SO before reloading the current
		// scene.
		StartCoroutine(MakeADelayToResetPrefabsAndReloadTheSceneForPlayAgain(Application.loadedLevelName,0.5f));
		
	}

    public void ContinueGame()
    {

        DisableAllDialog();

        UI_GameOverAnimationController.Instance.PlayGameOverSlideOutAnimation();

        if (UI_WaitForAMinTimer.Instance != null)
            UI_WaitForAMinTimer.Instance.Reset_Dialog();


        // Unlike PlayAgain, this path increments jems now and, after the delay, calls the instance
        // method Reset_For_Continue instead of the static Reset_SO.
        PointsManager.Instance.incrementJemsPlayingAgain();
        

        GameSceneManager.Instance.setRunScreenOnRestart(true);

        FBWrapper.Instance.FBAnalyticLog("CONTINUE_CLICK", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 
		
		StartCoroutine(MakeADelayToResetPrefabsAndReloadTheSceneForContinueGame(Application.loadedLevelName,0.5f));

    }



	public void GameOver_OnClickNewGame(){
		
		SoundManager.Instance.PlayButtonClickAudio();

        // Only shows a promo ad; nothing here reloads the scene.
        PluginManager.Instance.showPromoAd();

	}


	public void GameOver_OnClickHome(){

		SoundManager.Instance.PlayButtonClickAudio();

        GameSceneManager.Instance.setRunScreenOnRestart(false);

		FBWrapper.Instance.FBAnalyticLog("HOMESCREEN_BACK_CLICK", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 

        StartCoroutine(MakeADelayToResetPrefabsAndReloadTheScene(Application.loadedLevelName, 0.5f));	

	}
	
	public void GameOver_OnClickLeaderBoard(){
		
		FBWrapper.Instance.FBAnalyticLog("GAMEOVER_LEADERBOARD", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 
		
		SoundManager.Instance.PlayButtonClickAudio();
		
		//leaderboard
		PluginManager.Instance.OnClickLeaderBoard();
		
		
	}
	
	public void GameOver_OnClickReview(){

        FBWrapper.Instance.FBAnalyticLog("GAMEOVER_RATEAPP", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 

		SoundManager.Instance.PlayButtonClickAudio();
		
		PluginManager.Instance.RateApp();
	}
	
	
	
	public void GameOver_OnClickFacebookPage(){

        FBWrapper.Instance.FBAnalyticLog("GAMEOVER_FB_PAGE", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 

		SoundManager.Instance.PlayButtonClickAudio();
		
		PluginManager.Instance.openFacebookLikePage();

	}

	public void GameOver_OnClickShare(){

        FBWrapper.Instance.FBAnalyticLog("GAMEOVER_SHARE", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 

		SoundManager.Instance.PlayButtonClickAudio();
		
		
		PluginManager.Instance.shareGame();
	}

	
	public void GameOver_OnClickSetting(){

        FBWrapper.Instance.FBAnalyticLog("GAMEOVER_SETTINGS", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 

		SoundManager.Instance.PlayButtonClickAudio();
		
		//settings.
		ShowDialog(0);
	}	
	
	
	public void GameOver_OnClickFreeJems(){

        FBWrapper.Instance.FBAnalyticLog("GAMEOVER_FREE_JEMS", string.Empty + PlayerPrefManager.Instance.GetGamePlayCount()); 

		SoundManager.Instance.PlayButtonClickAudio();
		
		PluginManager.Instance.ShowVideoAD_withoutSkip_GameOver();
	}
	
	

	public void GamePause_OnClickReload(){
		
		SoundManager.Instance.PlayButtonClickAudio();
		
		UI_GamePauseAnimationController.Instance.PlayGameUnPauseAnimation();
		
		
		// Restored before the coroutine starts, since WaitForSeconds counts scaled time and would
		// never finish at zero.
		Time.timeScale = 1;

        GameSceneManager.Instance.setRunScreenOnRestart(true);

        StartCoroutine(MakeADelayToResetPrefabsAndReloadTheScene(Application.loadedLevelName, 0.5f));		
		
	}

	public void GamePause_OnClickHome(){

		SoundManager.Instance.PlayButtonClickAudio();
		UI_GamePauseAnimationController.Instance.PlayGameUnPauseAnimation();

		Time.timeScale = 1;

        GameSceneManager.Instance.setRunScreenOnRestart(false);

        StartCoroutine(MakeADelayToResetPrefabsAndReloadTheScene(Application.loadedLevelName, 0.5f));	

	}

	public void GamePause_OnClickResume(){
		
		SoundManager.Instance.PlayButtonClickAudio();
		UI_GamePauseAnimationController.Instance.PlayGameUnPauseAnimation();
		
		Is_GamePaused 		= false;
		Time.timeScale 		=  1;

		// Player controls reappear 0.5 seconds after resume; Invoke also uses scaled time, which
		// is why the scale is set first.
		Invoke("MakeADealyToShowUI", 0.5f);
	}

	public void GamePause_OnClickSettings(){
		
		SoundManager.Instance.PlayButtonClickAudio();
		
		//settings.
		ShowDialog(0);
		
	}
	
	void MakeADealyToShowUI()
	{
		// CancelInvoke with no arguments cancels every pending Invoke on this component, including
		// a storyboard call still waiting from Start.
		CancelInvoke();
		ShowPlayerControls();
		
	}
	
	IEnumerator MakeADelayToResetPrefabsAndReloadTheSceneForPlayAgain(string sceneName, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
        // The play-again path resets only PointsManager's static state.
        PointsManager.Reset_SO();
		Application.LoadLevel(sceneName);
	}
    IEnumerator MakeADelayToResetPrefabsAndReloadTheSceneForContinueGame(string sceneName, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        PointsManager.Instance.Reset_For_Continue();
        Application.LoadLevel(sceneName);
    }
	
	IEnumerator MakeADelayToResetPrefabsAndReloadTheScene(string sceneName, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
        PointsManager.Reset_SO();	
		// The Home and pause-reload path also resets ObjectManager before loading.
		ObjectManager.Instance.Reset_SO();		
		Application.LoadLevel(sceneName);
	}

	public void MakeaDelaytoShowStoryBoard()
	{
		// Goes through ShowDialog, so the authentication check and the MyDialog hook apply here
		// too.
		ShowDialog((int)e_Dialogs.TypeWriter);
	}
	

}
