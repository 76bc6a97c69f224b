/*
 * Checks how a started run streams the level. Put moves the player, Host.Run advances time, and
 * the assertions then read segment and block positions, saved PlayerPrefs flags, the camera and
 * the shared background material. The first test covers level segments and the second covers
 * ground blocks and the colour changes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void Level_shows_three_segments_ahead_saves_passed_ones_moves_the_follow_bound_and_drops_them_ten_behind()
    {
        StartRun();
        var shown = Segments(true);
        // Segments are 50 apart and start at 12, so the three shown ones sit at 12, 62 and 112 and
        // come from groups 0, 1 and 2.
        Assert.Equal(new[] { 12f, 62f, 112f }, shown.Select(s => s.transform.position.x));
        Assert.Equal(new[] { 0, 1, 2 }, shown.Select(s => s.GetComponent<MyObject>().GroupIndex));
        var first = shown[0].GetComponent<MyObject>();

        Put(62);
        // Reaching 62, where the next segment starts, stores 1 under a key built from the first
        // segment's group and index.
        Assert.Equal(1, PlayerPrefs.GetInt($"Key_Index_{first.GroupIndex}_{first.MyIndex}"));
        Put(58);
        // Moving back to 58 leaves the camera at 62, so its follow bound only moves forward.
        Assert.Equal(62, Named("Main Camera").transform.position.x);

        Put(73);
        Host.Run(1);
        // At 73 the player is more than ten past 62, so the first segment is destroyed. A
        // destroyed Unity object converts to false.
        Assert.False(shown[0]);
        Assert.Equal(new[] { 62f, 112f, 162f }, Segments(true).Select(s => s.transform.position.x));
        NoErrors();
    }

    [Fact]
    public void Level_lays_ground_blocks_end_to_end_drops_them_behind_shows_one_start_set_and_changes_colour_every_third_segment()
    {
        StartRun();
        // Cloned blocks are matched by name and their x values are sorted, so index 0 is the
        // rearmost block.
        float[] Blocks() => Host.SceneObjects.Where(g => g.name.StartsWith("Block") && g.name.EndsWith("(Clone)")).Select(g => g.transform.position.x).OrderBy(x => x).ToArray();
        Assert.Equal(Enumerable.Range(0, 10).Select(i => 20f * i), Blocks());
        // Exactly one of the two start sets is shown.
        Assert.Single(new[] { "StartSet0", "StartSet1" }, Shown);

        var material = ColorManager.Instance.Background_Material;
        var colour = material.color;
        Put(62);
        Host.Run(1);
        Assert.Equal(20, Blocks()[0]);
        Put(112);
        Host.Run(4);
        // After passing only the second and third segments, the material still has its original
        // colour.
        Assert.Equal(colour, material.color);
        Put(162);
        Host.Run(4);
        Assert.NotEqual(colour, material.color);

        colour = material.color;
        Run("click UI_Manager.GamePause_OnClickReload", "wait 0.6");
        // Reloading from the pause menu picks a new background colour.
        Assert.NotEqual(colour, ColorManager.Instance.Background_Material.color);
    }
}
