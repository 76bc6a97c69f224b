/*
 * Checks the splash, home and carousel screens by opening them as a chosen launch and driving them
 * through the example program's commands. Launch stores the launch count before the start screen
 * loads, so each test sees first-launch, rate-prompt or later behaviour. Results are read back
 * from shown objects, texts, PlayerPrefs values and the sound manager's audio sources.
 */
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void Launch_splash_counts_the_launch_and_opens_the_start_screen_after_two_seconds()
    {
        Host.LoadScene("SplashScreen");
        // The splash moves on between 1.9 and 2.1 seconds.
        Host.Run(1.9f);
        Assert.Equal("SplashScreen", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("StartScreen", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("Key_Game_Launch"));
        Assert.Equal(1, PlayerPrefManager.Instance.GetGameLaunches());

        // Loading the start screen directly does not count a launch, so the count stays 1.
        Application.LoadLevel("StartScreen");
        Host.Run(0.1f);
        Assert.Equal(1, PlayerPrefManager.Instance.GetGameLaunches());
        NoErrors();
    }

    [Fact]
    public void Home_first_launch_shows_gems_then_the_bonus_dialog_whose_collect_gives_fifty_in_ten_steps()
    {
        PlayerPrefs.SetInt("Key_Total_Jems", 7);
        Launch(1);
        Assert.Equal("7", TextOf("TotalJems"));
        // The bonus dialog appears between 1.3 and 1.5 seconds after the start screen opens.
        Host.Run(1.3f);
        Assert.False(Shown("CollectFreeJems"));
        Host.Run(0.2f);
        Assert.True(Shown("CollectFreeJems"));

        Run("click HomeScreeUI_CollectFreeJems.OnClickCollectJems", "wait 0.12");
        // After 0.12 seconds one step of 5 has landed, 7 + 5 = 12; after all ten steps the total
        // is 7 + 50 = 57.
        Assert.Equal(12, PlayerPrefManager.Instance.GetTotalJems());
        Host.Run(2.5f);
        Assert.Equal(57, PlayerPrefManager.Instance.GetTotalJems());
        Assert.Equal("57", TextOf("TotalJems"));
        Assert.False(Shown("CollectFreeJems"));
    }

    [Fact]
    public void Home_escape_closes_a_dialog_else_opens_the_exit_dialog_whose_exit_ends_the_program()
    {
        Launch(2);
        // Launch two shows the rate dialog, which lets the first Escape close a dialog and the
        // second open the exit dialog.
        Assert.True(Shown("RateDialog"));
        Run("key Escape down", "wait 0.1");
        Assert.False(Shown("RateDialog"));
        Run("key Escape down", "wait 0.1");
        Assert.True(Shown("GameExit"));
        Run("click HomeScreenUI_GameExit.OnClickExitGame");
        // Exiting only asks the host to quit.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Promo_without_a_click_url_closes_at_once_on_the_home_and_run_screens()
    {
        Launch(3);
        Run("click HomeScreenUIManager.ShowDialog 1");
        Assert.False(Shown("Promo"));
        // ShowDialog 1 on home and 4 on the run screen are both the promo, which never stays
        // shown.
        Run("click HomeScreenUIManager.OnClickPlayButton", "wait 2", "click UI_Manager.ShowDialog 4");
        Assert.False(Shown("Promo"));
        NoErrors();
    }

    [Theory]
    [InlineData(2, 0, true)]
    [InlineData(7, 0, true)]
    [InlineData(14, 0, true)]
    [InlineData(7, 1, false)]
    [InlineData(8, 0, false)]
    public void Rate_prompt_shows_on_launch_two_and_every_seventh_while_unrated(int launch, int rated, bool shown)
    {
        PlayerPrefs.SetInt("Key_User_Rated_Game", rated);
        Launch(launch);
        Assert.Equal(shown, Shown("RateDialog"));
    }

    [Fact]
    public void Carousel_snaps_the_nearest_character_to_the_centre_and_shows_play_or_unlock()
    {
        Launch(3);
        // The character stops are 400 apart, so from -300 the panel snaps to -400, the second
        // character, which is still locked.
        Run("click ChoosePlayerSnap.StartDrag", "move Panel -300 0", "click ChoosePlayerSnap.EndDrag", "wait 1");
        Assert.InRange(Named("Panel").GetComponent<RectTransform>().anchoredPosition.x, -401, -399);
        Assert.Equal("Runner 1", TextOf("PlayerName"));
        Assert.True(Shown("Unlock"));
        Assert.False(Shown("Play"));

        // -150 lies nearer 0 than -400, so the first character is picked.
        Run("click ChoosePlayerSnap.StartDrag", "move Panel -150 0", "click ChoosePlayerSnap.EndDrag", "wait 1");
        Assert.Equal("Runner 0", TextOf("PlayerName"));
        Assert.True(Shown("Play"));
    }

    [Fact]
    public void Unlock_takes_five_hundred_gems_plays_the_sound_and_shows_the_effect_for_a_moment()
    {
        PlayerPrefs.SetInt("Key_Total_Jems", 520);
        Launch(3);
        // Unlocking costs 500: 520 - 500 = 20.
        Run("move Panel -400 0", "click ChoosePlayerSnap.EndDrag", "wait 0.5", "click PlayerManager.OnClickUnLockPlayer");
        Assert.Equal("20", TextOf("TotalJems"));
        Assert.True(PlayerPrefManager.Instance.IsPlayerUnLocked(1));
        Assert.True(Shown("Character1"));
        Assert.False(Shown("Locked1"));
        Assert.True(SoundManager.Instance.PlayerUnlockAudio.isPlaying);
        Assert.True(Shown("UnlockEffect"));
        // The effect is gone within 0.85 seconds.
        Host.Run(0.85f);
        Assert.False(Shown("UnlockEffect"));
        Assert.True(Shown("Play"));

        Run("move Panel -800 0", "wait 0.5", "click PlayerManager.OnClickUnLockPlayer");
        // At x -800 the third character costs 500, more than the 20 gems left, so it stays locked.
        Assert.True(Shown("NoJemsToUnlock"));
        Assert.False(PlayerPrefManager.Instance.IsPlayerUnLocked(2));
        Run("click UI_NoJemsToUnlockPlayer.OnClickHome", "wait 0.6");
        Assert.False(Shown("NoJemsToUnlock"));
    }

    [Fact]
    public void Play_on_the_first_launch_opens_settings_and_starts_once_okay_has_closed_them()
    {
        Launch(1);
        // On the first launch, Play opens settings instead of the run.
        Run("click HomeScreenUIManager.OnClickPlayButton", "wait 1");
        Assert.True(Shown("Settings"));
        Assert.False(Shown("runScreen"));
        Run("click PlayerControl_Settings.OnClick_OkayButton", "wait 0.9");
        // The run screen appears between 0.9 and 1.1 seconds after okay.
        Assert.False(Shown("runScreen"));
        Host.Run(0.2f);
        Assert.True(Shown("runScreen"));
        Assert.False(Shown("homeScreen"));
    }

    [Fact]
    public void Play_later_starts_the_run_with_the_chosen_character_then_fades_the_start_canvas_into_the_controls()
    {
        // Setting this key unlocks the third character without spending gems.
        PlayerPrefs.SetInt("Key_Player_LockedORUnLockedState_2", 1);
        Launch(3);
        Run("move Panel -800 0", "click ChoosePlayerSnap.EndDrag", "wait 0.5", "click HomeScreenUIManager.OnClickPlayButton", "wait 0.45");
        // The run screen replaces home between 0.45 and 0.55 seconds after Play.
        Assert.False(Shown("runScreen"));
        Host.Run(0.1f);
        Assert.True(Shown("StartCanvas"));
        Assert.True(Shown("Character2"));
        Assert.False(Shown("Character0"));
        Host.Run(1.3f);
        Assert.False(Shown("StartCanvas"));
        Assert.True(Shown("ControlsCanvas"));
        NoErrors();
    }

    [Fact]
    public void Controls_choice_is_saved_only_on_okay_and_the_run_shows_its_panel()
    {
        Launch(3);
        // Escape discards the toggled choice, so the saved mode stays 0 and the button reopens as
        // "off".
        Run("click HomeScreenUIManager.OnClickSettingButton", "click PlayerControl_Settings.OnClick_SwipeMode", "key Escape down", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("Key_SwipeMode"));
        Run("click HomeScreenUIManager.OnClickSettingButton");
        Assert.Equal("off", Named("SwipeMode").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click PlayerControl_Settings.OnClick_SwipeMode");
        Assert.Equal("pressed", Named("SwipeMode").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click PlayerControl_Settings.OnClick_OkayButton", "wait 0.6");
        Assert.Equal(1, PlayerPrefs.GetInt("Key_SwipeMode"));
        Assert.False(Shown("Settings"));

        Run("click HomeScreenUIManager.OnClickPlayButton", "wait 2");
        Assert.True(Shown("SwipePanel"));
        Assert.False(Shown("ButtonPanel"));
    }

    [Fact]
    public void Music_buttons_save_the_state_stop_or_start_the_music_and_mute_the_effects()
    {
        Launch(3);
        var sound = SoundManager.Instance;
        Assert.True(sound.BG_Sound.isPlaying);
        Run("click MusicToggleButton.OnClick_MusicOn");
        // A default of 1 makes a stored 0 distinguishable from a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("Key_Audio_Off", 1));
        Assert.False(sound.BG_Sound.isPlaying);
        Assert.True(Shown("MusicOff"));
        sound.ButtonClickAudio.Stop();
        // While the music is off the click effect is muted, so it does not play.
        sound.PlayButtonClickAudio();
        Assert.False(sound.ButtonClickAudio.isPlaying);

        Run("click MusicToggleButton.OnClick_MusicOff");
        Assert.True(sound.BG_Sound.isPlaying);
        Assert.True(Shown("MusicOn"));
        sound.PlayButtonClickAudio();
        Assert.True(sound.ButtonClickAudio.isPlaying);
    }
}
