/*
 * Checks game rules that can be observed without steering: scoring, continue costs, when game-over
 * ads appear, how segments are grouped and picked, and where a replay starts. Each test seeds
 * state through PlayerPrefs, the ad stubs or the singletons, then starts a run or launches the
 * game and reads the managers back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void Points_distance_counts_from_twelve_only_forward_the_score_adds_all_parts_and_continues_cost_ten_more_each()
    {
        StartRun();
        var points = PointsManager.Instance;
        Player.Instance._isPlayerRunning = true;
        Put(10);
        Host.Run(1);
        // Distance counts from x 12, so standing at 10 still reads 0.
        Assert.Equal(0, points.getDistanceTravelled_ForDisplay());
        Put(20);
        Host.Run(1);
        Put(15);
        Host.Run(1);
        // The player went to 20 and then back to 15, and the reading is 8, which is 20 − 12.
        // Moving backwards never lowers the distance.
        Assert.Equal(8, points.getDistanceTravelled_ForDisplay());

        // Five stars are worth 10 each and 8 distance is worth 80, so the sum is 50 + 80 − 10 =
        // 120.
        points.AddPoints(5);
        // No death yet: the bonus is the unset death group, -1, times 10.
        Assert.Equal(5 * 10 + 8 * 10 - 10, points.getTotalScore());
        points.Reset_For_Continue();
        // The stars move into the previous score and count from 0 again.
        Assert.Equal(0 * 10 + 0 - 10 + 120, points.getTotalScore());
        // The displayed distance stays 8 even though the distance term in the score sum above
        // restarted at 0.
        Assert.Equal(8, points.getDistanceTravelled_ForDisplay());

        // A continue costs 10 jems at first and 10 more after each paid continue: 10, 20, 30.
        Assert.Equal(10, points.getRequiredJemsToPlayAgain());
        points.incrementJemsPlayingAgain();
        Assert.Equal(20, points.getRequiredJemsToPlayAgain());
        points.incrementJemsPlayingAgain();
        Assert.Equal(30, points.getRequiredJemsToPlayAgain());
    }

    [Theory]
    [InlineData(1, 0, true, true, "AdMob: shown")]
    [InlineData(2, 0, true, true, null)]
    [InlineData(3, 0, true, true, "AdMob: shown")]
    [InlineData(6, 0, false, true, null)]
    [InlineData(9, 0, false, true, "UnityAds: shown default")]
    [InlineData(2, 21, true, true, "UnityAds: shown default")]
    [InlineData(2, 21, true, false, "AdMob: shown")]
    public void Ads_at_game_over_first_play_every_third_video_from_the_ninth_and_above_twenty_points(int plays, int points, bool interstitial, bool video, string shown)
    {
        // NoFill makes the interstitial request fail, so rows with interstitial false have no
        // AdMob ad to show.
        GoogleMobileAds.Api.AdRequest.NoFill = !interstitial;
        Launch(3);
        // The loop runs plays − 1 times, so a row with 1 adds no increments.
        for (int i = 1; i < plays; i++) PlayerPrefManager.Instance.IncreamentGamePlayCount();
        PointsManager.Instance.ResetPoints(points);
        Advertisement.Ready = video;
        PluginManager.Instance.showInterstialAdGameOverScreen();
        Host.Run(1.1f);
        // The first printed line containing ": shown" is cut to the expected length. When shown is
        // null the length is 0, so any such line yields "" and fails, and the row passes only if
        // nothing was shown.
        Assert.Equal(shown, Host.Printed.FirstOrDefault(p => p.Contains(": shown"))?.Substring(0, shown?.Length ?? 0));
    }

    [Fact]
    public void Segments_split_into_thirteen_groups_and_a_pick_skips_played_ones_until_a_whole_group_is_played()
    {
        // Group 0 has index 0 played and group 1 has both of its segments played before the run
        // starts.
        PlayerPrefs.SetInt("Key_Index_0_0", 1);
        PlayerPrefs.SetInt("Key_Index_1_0", 1);
        PlayerPrefs.SetInt("Key_Index_1_1", 1);
        StartRun();
        var groups = ObjectManager.Instance.m_Group_Set;
        Assert.Equal(13, groups.Count);
        // The 26 segments fill 13 groups of two each.
        Assert.All(groups, g => Assert.Equal(2, g.Object_Set.Count));
        var shown = Segments(true).Select(g => g.name);
        // The pick skips the played Segment0 in group 0. It then takes Segment2 from group 1,
        // whose flags are cleared because the whole group had been played.
        Assert.Equal(new[] { "Segment1(Clone)", "Segment2(Clone)" }, shown.Take(2));
        Assert.Equal(0, PlayerPrefs.GetInt("Key_Index_1_1"));
    }

    [Fact]
    public void Segments_left_over_by_the_thirteen_groups_join_the_last_one()
    {
        var extra = Host.MakePrefab(new GameObject("Segment26"));
        extra.AddComponent<MyObject>();
        Resources.Register("Prefabs/Objects", extra);
        StartRun();
        // A 27th segment does not start a new group. It joins group 12, which then holds indices
        // 0, 1 and 2.
        Assert.Equal(new[] { 0, 1, 2 }, ObjectManager.Instance.m_Group_Set[12].Object_Set.Select(o => o.MyIndex));
        NoErrors();
    }

    [Fact]
    public void Segments_after_a_death_play_again_starts_on_the_death_segment_and_going_home_starts_afresh()
    {
        StartRun();
        string death = Segments(true)[0].name;
        // A hazard at 33.5 kills the player on the first shown segment.
        Put(33.5f);
        Host.Run(1);
        Run("click UI_Manager.GameOver_OnClickPlayAgain", "wait 0.6");
        Assert.Equal(death, Segments()[0].name);

        Put(33.5f);
        Host.Run(1);
        Run("click UI_Manager.GameOver_OnClickHome", "wait 0.6", "click HomeScreenUIManager.OnClickPlayButton", "wait 1");
        // Going home and pressing play again starts from group 0, not from the death segment.
        Assert.Equal(0, Segments()[0].GetComponent<MyObject>().GroupIndex);
    }
}
