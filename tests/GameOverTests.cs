/*
 * Checks game over, continuing and pausing by typing commands into the example program and reading
 * screens, texts, saved gems and scores. Each test starts from GameTest's fresh engine and
 * PlayerPrefs file, and most reach the run screen through StartRun. The player is then either
 * moved with Put and left to run for a while with Host.Run, or driven by click, key and wait
 * commands through Run. CollectAStarAndDie is the shared way to reach the game-over canvas with
 * two stars. Tests that only need a death put the player at x 33.5 instead.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameOverTests : GameTest
{
    /// <summary>Collects the first star, then runs from x 25 over the first segment's star into the spikes at 34.</summary>
    static void CollectAStarAndDie()
    {
        Put(6);
        Run("click Player.PlayerFlip_Right_Press");
        Put(25);
        // From x 25 the player must reach the spikes within these two seconds, or the canvas check
        // fails.
        Host.Run(2);
        Assert.True(Shown("GameOverCanvas"));
    }

    [Fact]
    public void GameOver_scores_stars_distance_and_bonus_adds_stars_to_gems_shows_the_best_and_sends_the_score()
    {
        // The run's score can be at most 2 * 10 + 22 * 10 = 240, so this preset best of 800 stays
        // the shown best; the login status of 1 lets the score reach the Play Games platform.
        PlayerPrefs.SetInt("Key_Best_Score", 800);
        PlayerPrefs.SetInt("Key_Leaderboard_Login_Status", 1);
        StartRun(gems: 100);
        CollectAStarAndDie();

        // The part after ':' minus the "mtr" suffix is parsed, so a text of "Distance:17mtr" gives
        // 17; int.Parse accepts surrounding spaces.
        int distance = int.Parse(TextOf("Distance").Split(':')[1].Replace("mtr", ""));
        Assert.InRange(distance, 13, 22);
        // The death is on the first segment shown, group 0, so there is no bonus.
        int score = 2 * 10 + distance * 10 + 0 * 10;
        // With a distance of 17 this is 20 + 170 + 0 = 190, shown as "190".
        Assert.Equal("" + score, TextOf("Score"));
        Assert.Equal("Jems : 2", TextOf("Stars"));
        // The 100 starting gems plus the 2 stars collected in this run.
        Assert.Equal("102", TextOf("TotalJems"));
        Assert.Equal("800", TextOf("BestScore"));
        Assert.True(Shown("BestScoreStamp"));
        // The score is recorded under the wrapper's leaderboard ID on the platform instance.
        Assert.Equal(score, GooglePlayGames.PlayGamesPlatform.Instance.Scores[GooglePlayWrapper.Instance.Key_Leaderboard_ID]);
        // The interstitial is logged only after another second of game over.
        Host.Run(1);
        Assert.True(Printed("AdMob: shown InterstitialAd"));

        Assert.True(Shown("FreeJemsPanel"));
        // With no ad ready, the free-gems panel is gone within five seconds.
        Advertisement.Ready = false;
        Host.Run(5);
        Assert.False(Shown("FreeJemsPanel"));
    }

    [Fact]
    public void GameOver_a_new_best_above_five_hundred_is_saved_and_shown()
    {
        PointsManager.Reset_SO();
        StartRun();
        // 60 points give 60 * 10 = 600 by the score formula checked above, which is enough for a
        // new best above 500.
        PointsManager.Instance.ResetPoints(60);
        Put(33.5f);
        Host.Run(1);
        Assert.True(PlayerPrefManager.Instance.GetBestScore() > 500);
        Assert.Equal(TextOf("Score"), TextOf("BestScore"));
    }

    [Fact]
    public void Continue_spends_ten_gems_in_five_steps_and_resumes_on_the_death_segment_with_its_score_kept()
    {
        StartRun(gems: 100);
        // The first shown segment before the death is the one the continued run must start on.
        string deathSegment = Segments(true)[0].name;
        CollectAStarAndDie();
        int score = int.Parse(TextOf("Score"));
        // The first continue costs 10 gems.
        Run("click UI_Manager.ShowDialog 1");
        Assert.Equal("10", TextOf("RequiredJems"));
        // A second tap while the gems fly spends nothing more.
        Run("click UI_UseJemsToPlayAgainController.OnClickYes_UseGems", "click UI_UseJemsToPlayAgainController.OnClickYes_UseGems", "wait 0.25");
        // Within 0.25 seconds of the taps nothing has been spent yet.
        Assert.Equal(100, PlayerPrefManager.Instance.GetTotalJems());
        Run("wait 1.2");
        // By 1.45 seconds 8 gems have gone.
        Assert.Equal(92, PlayerPrefManager.Instance.GetTotalJems());
        Run("wait 1.6");
        Assert.True(Shown("runScreen"));
        Assert.False(Shown("homeScreen"));
        Assert.Equal(92, PlayerPrefManager.Instance.GetTotalJems());
        // The stars are in the carried score once and count afresh; the unset death group adds -10.
        Assert.Equal(0, PointsManager.Instance.GetTotalPoints());
        // If the game-over score read 190, the carried score is 180.
        Assert.Equal(score - 10, PointsManager.Instance.getTotalScore());
        // Each continue doubles the price, so the next one costs 20.
        Assert.Equal(20, PointsManager.Instance.getRequiredJemsToPlayAgain());
        Assert.Equal(deathSegment, Segments()[0].name);
        NoErrors();
    }

    [Fact]
    public void Continue_with_too_few_gems_counts_down_a_minute_and_a_half_or_a_video_gives_fifty()
    {
        // Five gems are below the 10 a continue costs, so the wait-or-watch dialog opens instead.
        StartRun(gems: 5);
        Put(33.5f);
        Host.Run(1);
        Run("click UI_Manager.ShowDialog 1", "click UI_UseJemsToPlayAgainController.OnClickYes_UseGems", "wait 0.05");
        Assert.True(Shown("NoJems_WatchVideoOrWait"));
        // The countdown starts at 90 seconds: 60 are left after 30 seconds and 1 after 89, and it
        // ends after 91.
        Assert.Equal("1:30", TextOf("WaitTimer"));
        Host.Run(30);
        Assert.Equal("00:60", TextOf("WaitTimer"));
        Host.Run(59);
        Assert.Equal("00:1", TextOf("WaitTimer"));
        Assert.False(Shown("PlayAgainPanel"));
        Host.Run(2);
        Assert.True(Shown("PlayAgainPanel"));
        Assert.False(Shown("StillWaitPanel"));

        Run("click UI_NoJems_WatchVideoOrWait.OnClick_WatchVideo", "wait 1.1");
        Assert.True(Printed("UnityAds: shown rewardedVideo"));
        Assert.True(Shown("WatchOverCollectJems"));
        Run("click UI_WatchOverCollectJems.OnClickCollectJems", "wait 3");
        // The rewarded video adds 50 to the 5 gems already held.
        Assert.Equal(55, PlayerPrefManager.Instance.GetTotalJems());
        Assert.False(Shown("WatchOverCollectJems"));

        // The play-again button reloads the run, ending on the start canvas.
        Run("click UI_Manager.ShowDialog 2", "click UI_NoJems_WatchVideoOrWait.OnClick_PlayAgainButton", "wait 0.6");
        Assert.True(Shown("StartCanvas"));
    }

    [Fact]
    public void Continue_by_rewarded_video_respawns_the_player_where_it_died_shielded()
    {
        StartRun();
        Run("click Player.PlayerFlip_Right_Press");
        Put(33.4f);
        Host.Run(1);
        Assert.True(Player.Instance.IsDead);
        Run("click UnityAdWrapper.ShowVideoReward_ToContinueGame");
        // The third argument compares to one decimal place, so the respawn must be at the death x.
        Assert.Equal(33.4f, Player.Instance.transform.position.x, 1);
        var controller = Player.Instance.GetComponent<CharacterController2D>();
        Assert.True(controller.IsShieldActivited);
        // The shield ends after 0.6 seconds, when the player is alive with its collider back on.
        Host.Run(0.6f);
        Assert.False(Player.Instance.IsDead);
        Assert.True(Player.Instance.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Pause_stops_time_resume_brings_the_controls_back_and_reload_home_and_play_again_reload_the_scene()
    {
        StartRun();
        Run("click Player.PlayerFlip_Right_Press", "wait 0.5", "click UI_Manager.Playing_OnClickPause");
        // Pausing sets the time scale to zero, so a second of waiting leaves the player's x
        // unchanged.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseCanvas"));
        float x = Player.Instance.transform.position.x;
        Run("wait 1");
        Assert.Equal(x, Player.Instance.transform.position.x);

        Run("click UI_Manager.GamePause_OnClickSettings");
        Assert.True(Shown("Settings"));
        // Escape closes settings without leaving the pause.
        Run("key Escape down", "wait 0.05");
        Assert.False(Shown("Settings"));

        Run("click UI_Manager.GamePause_OnClickResume", "wait 0.4");
        Assert.Equal(1, Time.timeScale);
        // Time runs again by 0.4 seconds, but the controls come back only between 0.4 and 0.6
        // seconds.
        Assert.False(Shown("ControlsCanvas"));
        Run("wait 0.2");
        Assert.True(Shown("ControlsCanvas"));

        // Points added before the reload must be cleared by it.
        PointsManager.Instance.AddPoints(3);
        Run("click UI_Manager.Playing_OnClickPause", "click UI_Manager.GamePause_OnClickReload", "wait 0.6");
        Assert.True(Shown("StartCanvas"));
        Assert.Equal(0, PointsManager.Instance.GetTotalPoints());

        Run("click UI_Manager.Playing_OnClickPause", "click UI_Manager.GamePause_OnClickHome", "wait 0.6");
        Assert.True(Shown("homeScreen"));
        Assert.False(Shown("runScreen"));

        Run("click HomeScreenUIManager.OnClickPlayButton", "wait 2");
        Put(33.5f);
        Host.Run(1);
        // Play again after a death goes straight to the run screen's start canvas, not home.
        Run("click UI_Manager.GameOver_OnClickPlayAgain", "wait 0.6");
        Assert.True(Shown("runScreen"));
        Assert.True(Shown("StartCanvas"));
        NoErrors();
    }

    [Fact]
    public void FreeGems_video_from_home_opens_the_collect_dialog_and_from_game_over_the_watch_over_dialog()
    {
        // With no ad ready at launch, the free-gems button is masked, its animator is off, and a
        // click opens nothing.
        Advertisement.Ready = false;
        Launch(3);
        Assert.True(Shown("FreeJemsMask"));
        Assert.False(Named("FreeJemsButton").GetComponent<Animator>().enabled);
        Run("click HomeScreenUIManager.OnClickWatchVideo_ForFreeJemsButton");
        Assert.False(Shown("CollectFreeJems"));
        Advertisement.Ready = true;
        Host.Run(3);
        Assert.False(Shown("FreeJemsMask"));
        Assert.True(Named("FreeJemsButton").GetComponent<Animator>().enabled);

        Run("click HomeScreenUIManager.OnClickWatchVideo_ForFreeJemsButton", "click HomeScreeUI_CollectFreeJems.OnClickCollectJems", "wait 2.5");
        Assert.Equal(50, PlayerPrefManager.Instance.GetTotalJems());

        Run("click HomeScreenUIManager.OnClickPlayButton", "wait 2");
        Put(33.5f);
        Host.Run(1);
        Run("click UI_Manager.GameOver_OnClickFreeJems");
        Assert.True(Shown("WatchOverCollectJems"));
        // A double tap still collects only 50, making 100 in all.
        Run("click UI_WatchOverCollectJems.OnClickCollectJems", "click UI_WatchOverCollectJems.OnClickCollectJems", "wait 2.5");
        Assert.Equal(100, PlayerPrefManager.Instance.GetTotalJems());
        Assert.Equal("100", TextOf("TotalJems"));
    }
}
