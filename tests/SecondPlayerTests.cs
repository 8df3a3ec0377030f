/*
 * Tests the second playable character by building its scene, body and parts by hand, then driving
 * input and advancing the player loop a counted number of steps before checking velocity, facing
 * and state. Each step count is a frame offset from the key press, so the asserted numbers pin the
 * exact frames at which moves start and end.
 */
using UnityEngine;
using Xunit;

/// <summary>The second playable character (新血姬player).</summary>
public class SecondPlayerTests
{
    static 新血姬player Spawn()
    {
        PlayerLoop.Open("room");
        var body = new GameObject("player") { tag = "Player" };
        body.AddComponent<Rigidbody2D>();
        var player = body.AddComponent<新血姬player>();
        player.animator = body.AddComponent<Animator>();
        player.cloth1 = new GameObject("cloth1");
        player.cloth2 = new GameObject("cloth2");
        // One step before returning lets the component set itself up before any test input.
        PlayerLoop.Step();
        return player;
    }

    static Vector2 Velocity(新血姬player player) => player.GetComponent<Rigidbody2D>().velocity;

    /// <summary>The frame of the press; the move's own steps count from the next one.</summary>
    static void Press(KeyCode key)
    {
        Input.PressKey(key);
        PlayerLoop.Step();
    }

    [Fact]
    public void Runs_jumps_and_blocks()
    {
        var player = Spawn();
        Assert.True(player.cloth1.activeSelf && player.cloth2.activeSelf);
        Input.SetAxis("Horizontal", -1);
        // After two steps of full left input, the horizontal speed is 6.4 and the negative x scale
        // shows the body facing left.
        PlayerLoop.Step(2);
        Assert.Equal(-6.4, Velocity(player).x, 3);
        Assert.True(player.transform.localScale.x < 0);
        Assert.Equal("player run", player.current_state);
        Input.SetAxis("Horizontal", 0);
        PlayerLoop.Step(2);
        Assert.Equal("player idle", player.current_state);

        Press(KeyCode.K);
        PlayerLoop.Step(10);
        Assert.Equal("player jump", player.current_state);
        Assert.Equal(20, Velocity(player).y);
        PlayerLoop.Step(60);
        Assert.Equal(0, player.transform.position.y);
        Press(KeyCode.K);
        PlayerLoop.Step(10);
        Assert.Equal(20, Velocity(player).y);
        PlayerLoop.Step(60);

        Press(KeyCode.U);
        // The block still holds 24 steps after the press and returns to idle on the next step.
        PlayerLoop.Step(24);
        Assert.Equal("player block", player.current_state);
        PlayerLoop.Step();
        Assert.Equal("player idle", player.current_state);
    }

    [Fact]
    public void Attack_slows_on_the_ground_halves_gravity_from_step_20_and_starts_clean_each_time()
    {
        var player = Spawn();
        Input.SetAxis("Horizontal", 1);
        for (int attack = 0; attack < 2; attack++)
        {
            Press(KeyCode.J);
            PlayerLoop.Step();
            // Ground attacks cut the run speed to 0.3 of 6.4, which is 1.92.
            Assert.Equal(6.4 * 0.3, Velocity(player).x, 3);
            PlayerLoop.Step(36);
            Assert.Equal("player atk", player.current_state);
            PlayerLoop.Step();
            Assert.Equal("player run", player.current_state);
        }

        Press(KeyCode.K);
        PlayerLoop.Step(12);
        Press(KeyCode.J);
        PlayerLoop.Step(20);
        float before = Velocity(player).y;
        PlayerLoop.Step();
        // During an airborne attack, the vertical velocity falls by exactly 0.5 in one step once
        // 20 steps have passed.
        Assert.Equal(before - 0.5f, Velocity(player).y, 3);
    }

    [Fact]
    public void Dash_pushes_on_steps_8_to_17_each_time_and_waits_past_30_steps()
    {
        var player = Spawn();
        Press(KeyCode.L);
        PlayerLoop.Step(25);
        Press(KeyCode.L);
        // A second press 26 frames after the first leaves the state at idle.
        Assert.Equal("player idle", player.current_state);
        PlayerLoop.Step(5);

        Press(KeyCode.L);
        PlayerLoop.Step(7);
        Assert.Equal("player flash", player.current_state);
        Assert.Equal(0, Velocity(player).x);
        PlayerLoop.Step();
        Assert.Equal(15, Velocity(player).x, 3);
        PlayerLoop.Step(9);
        // The speed went from 15 at step 8 to 150 at step 17, which is ten steps of 15.
        Assert.Equal(150, Velocity(player).x, 3);
        PlayerLoop.Step(2);
        Assert.Equal(0, Velocity(player).x);
    }
}
