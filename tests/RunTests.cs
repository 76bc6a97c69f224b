/*
 * Plays a started run through scripted button clicks, touches, mouse drags and waits, then
 * inspects the player's CharacterController2D, transform, sounds and scene objects. The tests
 * cover steering, falling, jumping, walls, pickups, hazards, checkpoints, the rotating scenery and
 * the first-launch storyboard. Controller and X read Player.Instance afresh on each access, so
 * they stay valid across a scene reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    static CharacterController2D Controller => Player.Instance.GetComponent<CharacterController2D>();
    static float X => Player.Instance.transform.position.x;

    [Fact]
    public void Steering_buttons_run_each_way_and_releasing_one_keeps_the_other_held_while_the_camera_follows()
    {
        StartRun();
        // The player starts at x 3.
        Assert.Equal(3, X, 2);
        Run("click Player.PlayerFlip_Right_Press", "wait 1");
        Assert.True(X > 7);
        // The camera's x tracks the player's x to three decimals while running right.
        Assert.Equal(X, Named("Main Camera").transform.position.x, 3);
        Run("click Player.PlayerFlip_Left_Press", "wait 0.5");
        Assert.True(Controller.Velocity.x < 0);
        // Pressing left while right is still held reverses the velocity and mirrors the sprite
        // through a negative x scale.
        Assert.True(Player.Instance.transform.localScale.x < 0);
        Run("click Player.PlayerFlip_Left_Release", "wait 0.5");
        // Releasing left makes the still-held right button take over again.
        Assert.True(Controller.Velocity.x > 0);
        Run("click Player.PlayerFlip_Right_Release", "wait 1");
        // With both buttons released the speed decays to about 0, checked to one decimal place.
        Assert.Equal(0, Controller.Velocity.x, 1);
    }

    [Fact]
    public void Steering_swipes_past_thirty_pixels_on_the_left_taps_on_the_right_jump_and_the_tutorials_fade()
    {
        StartRun(swipe: true);
        Run("touch 100 300 Began", "wait 0.02", "touch 120 300 Moved", "wait 0.5");
        // A 20 px swipe, from 100 to 120, stays under the 30 px threshold and does not steer.
        Assert.Equal(0, Controller.Velocity.x);
        Run("touch 140 300 Moved", "wait 0.5");
        // At 140 the swipe is 40 px from where it began, so the player runs right and the swipe
        // tutorial flag clears.
        Assert.True(Controller.Velocity.x > 0);
        Assert.False(Swipe_Tutorials.Instance.showSwipeTutorials);
        Run("touch 140 300 Ended", "wait 1");
        Assert.Equal(0, Controller.Velocity.x, 1);

        Run("touch 600 300 Began", "wait 0.02");
        // A touch at x 600 on the right side jumps, plays the jump sound and clears the tap
        // tutorial flag.
        Assert.True(Controller.Velocity.y > 0);
        Assert.True(SoundManager.Instance.JumpAudio.isPlaying);
        Assert.False(Tap_Tutorials.Instance.showTapTutorials);
        Host.Run(2.1f);
        // About two seconds later both tutorials are no longer shown.
        Assert.False(Shown("SwipeTutorial"));
        Assert.False(Shown("TapTutorial"));
    }

    [Fact]
    public void Steering_knob_runs_the_way_it_is_dragged_within_sixty_pixels_and_stops_on_release()
    {
        StartRun(swipe: true);
        Run("click PlayerMoveController.Drag_Start", "mouse 250 200", "click PlayerMoveController.Drag_On", "wait 0.5");
        Assert.True(Controller.Velocity.x > 0);
        // Dragging to 250 moves the knob there and runs the player right.
        Assert.Equal(250, Named("Knob").transform.position.x);
        Run("mouse 300 200", "click PlayerMoveController.Drag_On");
        // The point 300 is 100 from the knob's rest at 200, beyond 60 px, so the knob stays at 250
        // instead of following.
        Assert.Equal(250, Named("Knob").transform.position.x);
        Run("mouse 280 200", "click PlayerMoveController.Drag_On", "wait 0.5");
        Assert.True(Controller.Velocity.x < 0);
        Run("click PlayerMoveController.Drag_End", "wait 1");
        // Ending the drag returns the knob to its rest at 200 and the player slows to a stop.
        Assert.Equal(200, Named("Knob").transform.position.x);
        Assert.Equal(0, Controller.Velocity.x, 1);
    }

    [Fact]
    public void Controller_falls_lands_jumps_with_its_sound_boosts_on_the_pad_and_stops_at_walls()
    {
        StartRun();
        Put(8, 5);
        Host.Run(0.3f);
        Assert.False(Controller.State.IsGrounded);
        // Dropped from y 5, the player is still falling after 0.3 s.
        Assert.True(Player.Instance.transform.position.y < 5);
        Host.Run(1);
        Assert.True(Controller.State.IsGrounded);
        // After another second the player has landed at y 0 to two decimals.
        Assert.Equal(0, Player.Instance.transform.position.y, 2);

        Run("click CharacterController2D.Jump", "wait 0.1");
        Assert.True(SoundManager.Instance.JumpAudio.isPlaying);
        Assert.InRange(Player.Instance.transform.position.y, 0.5f, 3);
        // The jump lifts the player between 0.5 and 3, and CanJump stays false while in the air.
        Assert.False(Controller.CanJump);
        // This wait lets the player land before the pad check.
        Host.Run(1.5f);

        Put(16);
        Run("click Player.PlayerFlip_Right_Press", "wait 0.6");
        Assert.True(SoundManager.Instance.HighJumpAudio.isPlaying);
        // Running right from 16 reaches the pad, which plays the high-jump sound and throws the
        // player above y 3.
        Assert.True(Player.Instance.transform.position.y > 3);

        Put(4);
        Run("click Player.PlayerFlip_Left_Press", "wait 2");
        Assert.Equal(0.4f, X, 2);
        // Running left from 4, the wall stops the player at x 0.4 with zero horizontal velocity.
        Assert.Equal(0, Controller.Velocity.x);
    }

    [Fact]
    public void Shield_pickup_shows_its_effect_blocks_kills_for_a_while_then_ends()
    {
        StartRun();
        Put(12, 2);
        Host.Run(0.05f);
        Assert.False(Shown("ShieldPower"));
        // Touching the pickup at (12, 2) hides it, spawns a shield effect and turns the shield on.
        Assert.True(Shown("ShieldEffect(Clone)"));
        Assert.True(Controller.IsShieldActivited);
        Host.Run(0.5f);
        // The visual effect is gone after 0.5 s, but the shield itself stays on.
        Assert.False(Shown("ShieldEffect(Clone)"));

        Put(34);
        Host.Run(1);
        // At 34, inside the hazard, the active shield prevents the death.
        Assert.False(Player.Instance.IsDead);
        Put(30);
        Host.Run(4);
        // After four more seconds the shield has run out.
        Assert.False(Controller.IsShieldActivited);
        Put(34);
        Host.Run(0.1f);
        // The same hazard now kills the player.
        Assert.True(Player.Instance.IsDead);
    }

    [Fact]
    public void Stars_a_touch_hides_the_star_scores_plays_and_a_respawn_at_the_checkpoint_shows_it_again()
    {
        StartRun();
        Assert.Equal(new Vector3(3, 0), Player.Instance.transform.position);
        var effect = Player.Instance.StarCollectEffect;
        // The effect is turned off first, so seeing it active later proves the pickup turned it
        // on.
        effect.SetActive(false);
        Put(6);
        Host.Run(0.05f);
        // The star at 6 gives 1 point and plays the pickup sound.
        Assert.Equal(1, PointsManager.Instance.GetTotalPoints());
        Assert.True(SoundManager.Instance.PickUpStarAudio.isPlaying);
        Assert.True(effect.activeSelf);
        var star = Host.SceneObjects.Single(g => g.name == "Star" && g.transform.parent.name == "runScreen");
        // The star is looked up by name under runScreen, so the scene holds exactly one such star.
        Assert.False(star.activeSelf);

        Put(20);
        Find<CheckPoint>().SpawnPlayer(Player.Instance);
        Assert.Equal(3, X);
        // Respawning at the checkpoint puts the player back at x 3 and shows the collected star
        // again.
        Assert.True(star.activeSelf);
    }

    [Fact]
    public void Hazards_a_kill_plays_the_sound_throws_the_player_up_holds_the_camera_then_opens_game_over()
    {
        StartRun();
        var camera = Find<PlayerFollower>();
        Put(33.5f);
        Host.Run(0.05f);
        Assert.True(Player.Instance.IsDead);
        Assert.True(SoundManager.Instance.DieAudio.isPlaying);
        Assert.True(Controller.Velocity.y > 10);
        Assert.False(camera.IsFollowing);
        // Right after the kill the camera stops following, the player is thrown up faster than 10,
        // and game over is not yet shown.
        Assert.False(Shown("GameOverCanvas"));
        Host.Run(0.5f);
        Assert.True(camera.IsFollowing);
        Assert.True(Shown("GameOverCanvas"));
        // After half a second the camera follows again, the game-over canvas opens and the
        // controls are hidden.
        Assert.False(Shown("ControlsCanvas"));
    }

    [Fact]
    public void Hazards_spawner_fires_toward_its_destination_and_blades_pendulums_and_loading_image_turn()
    {
        PlayerPrefs.SetInt("Key_Total_Jems", 0);
        Launch(3);
        Run("click HomeScreenUIManager.OnClickPlayButton", "wait 0.6");
        float loading = Named("LoadingImage").transform.rotation.eulerAngles.z;
        Host.Run(0.2f);
        // The loading image turns while the run screen loads.
        Assert.NotEqual(loading, Named("LoadingImage").transform.rotation.eulerAngles.z);
        float blade = Named("Blade").transform.rotation.eulerAngles.z, pendulum = Named("Pendulum").transform.rotation.eulerAngles.z;
        Host.Run(0.2f);
        Assert.NotEqual(blade, Named("Blade").transform.rotation.eulerAngles.z);
        // The blade and the pendulum both change angle within 0.2 s.
        Assert.NotEqual(pendulum, Named("Pendulum").transform.rotation.eulerAngles.z);

        Host.Run(2.6f);
        var shot = Named("Projectile(Clone)");
        Host.Run(1);
        // One second after it appears, the projectile is between x 44 and 46 on its way to the
        // spawner's destination.
        Assert.InRange(shot.transform.position.x, 44, 46);
        Host.Run(1.1f);
        // After another 1.1 s the projectile has been destroyed.
        Assert.False(shot);
    }

    [Fact]
    public void Storyboard_on_the_first_launch_types_both_texts_closes_and_signs_in()
    {
        Launch(1);
        Run("click HomeScreenUIManager.OnClickPlayButton", "click PlayerControl_Settings.OnClick_OkayButton", "wait 3.2");
        Assert.True(Shown("StoryBoard"));
        Host.Run(1);
        Assert.InRange(TextOf("Story1").Length, 1, 7);
        // Assert.StartsWith takes the expected prefix first, so the 1 to 7 typed characters must
        // be a prefix of "Run far.".
        Assert.StartsWith(TextOf("Story1"), "Run far.");
        Host.Run(3);
        Assert.Equal("Jump!", TextOf("Story2"));
        // The player is not signed in while the storyboard is still open.
        Assert.False(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
        Host.Run(1.5f);
        Assert.False(Shown("StoryBoard"));
        // The sign-in happens only after the storyboard closes.
        Assert.True(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
    }
}
