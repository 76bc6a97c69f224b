/*
 * Checks the external services through their stubs: Google Play Games sign-in, scores and
 * achievements, the URL and Android activity calls, screenshots, Facebook events and posts, the
 * package-name check, the Android fallbacks and the path enumerator. Stubbed answers are set
 * before launch through AndroidJavaObject.Answers and Application.platform. Results are read back
 * from printed lines, stub collections and PlayerPrefs.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    static string Board => GooglePlayWrapper.Instance.Key_Leaderboard_ID;

    [Fact]
    public void Leaderboard_signs_in_first_sends_the_best_score_the_first_time_shows_all_and_reports_the_achievement()
    {
        PlayerPrefs.SetInt("Key_Best_Score", 700);
        Launch(3);
        Assert.False(PlayGamesPlatform.Instance.IsAuthenticated());
        Run("click HomeScreenUIManager.OnClickLeaderBoardButton");
        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        // Opening the leaderboard signs the player in first and then submits the stored best score
        // of 700.
        Assert.Equal(700, PlayGamesPlatform.Instance.Scores[Board]);
        Assert.True(Printed($"Leaderboard {Board}: 700"));
        // The first-open flag is saved as 1, so the best score is sent only on the first opening.
        Assert.Equal(1, PlayerPrefs.GetInt("Key_Opening_Leaderboard_For_First_Time"));

        Run("click PluginManager.SubmitScoreToLeaderBoard 900", "click PluginManager.OpenCompleteLeaderBoard");
        Assert.True(Printed($"Leaderboard {Board}: 900"));
        Run("click PluginManager.ReportAchievementComplete");
        // Reporting the achievement records it at 100.
        Assert.Equal(100, PlayGamesPlatform.Instance.Achievements[GooglePlayWrapper.Instance.Key_Achievement_ID]);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(2, true)]
    [InlineData(99999998, true)]
    [InlineData(99999999, false)]
    public void Leaderboard_takes_only_scores_from_two_to_99999998(int score, bool sent)
    {
        Launch(3);
        Run("click HomeScreenUIManager.OnClickLeaderBoardButton");
        // Clearing after sign-in removes the best score sent on first open, so only this
        // submission is counted.
        PlayGamesPlatform.Instance.Scores.Clear();
        PluginManager.Instance.SubmitScoreToLeaderBoard(score);
        Assert.Equal(sent, PlayGamesPlatform.Instance.Scores.ContainsKey(Board));
    }

    [Fact]
    public void Social_rate_facebook_page_share_and_a_screenshot_saved_as_png_then_shared()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        AndroidJavaObject.Answers["getScreenShotDirectory"] = folder;
        // The platform reads Android only while the game launches, then reads Linux again.
        Application.platform = RuntimePlatform.Android;
        Launch(3);
        Application.platform = RuntimePlatform.LinuxPlayer;

        Run("click HomeScreenUIManager.OnClickRatingButton", "click HomeScreenUIManager.OnClickFaceBookPageButton", "click HomeScreenUIManager.OnClickShareButton");
        Assert.True(Printed("OpenURL: market://details?id="));
        Assert.True(Printed("OpenURL: https://www.facebook.com/"));
        // Rate opens a market URL, the page button opens a Facebook URL, and share starts an
        // Android activity.
        Assert.True(Printed("Android: currentActivity.startActivity("));

        Run("click TakeScreenShot.TakeHiResShot_ShareOnFB 120", "wait 0.02");
        // Exactly one file is written into the directory that the bridge returned.
        string file = Directory.GetFiles(folder).Single();
        byte[] png = File.ReadAllBytes(file);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        // The file's first four bytes and the eight bytes from offset 16 are compared with fixed
        // values.
        Assert.Equal(new byte[] { 0, 0, 2, 208, 0, 0, 5, 0 }, png.Skip(16).Take(8));
        Assert.True(Printed($"Android: currentActivity.shareMyScreenShot({file})"));
        // The temporary folder is removed so later runs start empty.
        Directory.Delete(folder, true);
    }

    [Fact]
    public void Facebook_starts_the_sdk_logs_each_button_and_posts_the_feed_story_and_the_score()
    {
        Launch(3);
        Assert.True(FB.IsInitialized);
        Assert.True(FB.AppActivated);
        Run("click HomeScreenUIManager.OnClickRatingButton");
        // Each button click is logged as a Facebook event named after the button.
        Assert.True(Printed("Facebook event: RATE_CLICK actionType=1"));

        Run("click PluginManager.CallFBShare");
        var fb = FBWrapper.Instance;
        // The feed story joins the five feed fields with " | ".
        Assert.Contains($"{fb.FeedTitle} | {fb.FeedCaption} | {fb.FeedDescription} | {fb.FeedLink} | {fb.FeedPicture}", FB.Posts.Single());
        Run("click PluginManager.Share_GameScore_OnFB 120");
        Assert.Contains("120", FB.Posts.Last());
        // The score share is a separate, later post that carries 120, and the feed story does not.
        Assert.DoesNotContain("120", FB.Posts.First());
    }

    [Fact]
    public void AntiTamper_on_android_an_unmatched_package_is_reported_hacked_and_every_canvas_shows()
    {
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.Answers["getPackageName"] = "com.other.app";
        StartRun();
        // On Android, a package name that does not match marks the game as not authentic and
        // prints "Game Hacked".
        Assert.True(Printed("Game Hacked"));
        Assert.False(GameManager.Instance.isPlayerAuth());
        // In that case all three canvases are shown at once.
        Assert.True(new[] { "GameOverCanvas", "ControlsCanvas", "PauseCanvas" }.All(Shown));
    }

    [Fact]
    public void AntiTamper_elsewhere_the_game_is_authentic_and_shows_one_canvas()
    {
        StartRun();
        Assert.True(GameManager.Instance.isPlayerAuth());
        Assert.False(Printed("Game Hacked"));
        Assert.True(Shown("ControlsCanvas"));
        // Off Android the check passes and only the controls canvas shows.
        Assert.False(Shown("GameOverCanvas") || Shown("PauseCanvas"));
    }

    [Fact]
    public void AntiTamper_key_shorter_than_the_text_repeats_to_its_length()
    {
        string text = "com.other.app", key = "Test123";
        string coded = GameManager.En(text, key);
        Assert.Equal(text.Length, coded.Length);
        // The key has 7 characters and the text has 13, so index 7 uses key[0] and index 12 uses
        // key[5]. The output keeps the text's length.
        for (int i = 0; i < text.Length; i++) Assert.Equal(text[i] ^ key[i % key.Length], coded[i]);
    }

    [Fact]
    public void Android_bridge_gives_fallbacks_off_android_and_reaches_the_activity_on_it()
    {
        Launch(3);
        var plugins = PluginManager.Instance;
        Assert.False(plugins.isLowRam());
        Assert.False(plugins.isDateEquals("x") || plugins.isDateAfter("x") || plugins.isTabletScreen());
        Assert.Equal("", plugins.getTodaysDateStr());
        Assert.Equal("", plugins.getPromoClickUrl());
        Assert.Equal("00:00", plugins.remainingTimeForNextMission());
        Run("click PluginManager.PerformVibrate");
        // Off Android the bridge returns false, "" or "00:00" and never starts a vibration.
        Assert.False(Printed("startVibrate"));

        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.Answers["remainingTimeForNextMission"] = "12:34";
        // Reloading StartScreen under Android makes the bridge ask the stubbed activity for its
        // answers.
        Application.LoadLevel("StartScreen");
        Host.Run(0.1f);
        Assert.Equal("12:34", PluginManager.Instance.remainingTimeForNextMission());
        Run("click PluginManager.PerformVibrate");
        // On Android, vibrate calls the activity with 100.
        Assert.True(Printed("Android: currentActivity.startVibrate(100)"));
    }

    [Fact]
    public void PathDefinition_yields_its_points_forward_and_back_forever()
    {
        StartRun();
        var path = Find<PathDefinition>().GetPathEnumerator();
        var names = Enumerable.Range(0, 7).Select(_ => { path.MoveNext(); return path.Current.name; });
        // The enumerator never ends. With three points it ping-pongs 0, 1, 2, 1, 0, 1, 2 and
        // repeats the end points only when turning back.
        Assert.Equal(new[] { "Point0", "Point1", "Point2", "Point1", "Point0", "Point1", "Point2" }, names);
    }
}
