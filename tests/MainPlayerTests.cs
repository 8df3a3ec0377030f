/*
 * Checks 玩家控制 on the object Level.MainPlayer builds. Spawn opens an empty scene and runs one Step
 * so that Start has run; each test then sets input, sends contacts with SendMessage and counts
 * Steps of 0.02 s game time. Hit makes a fresh object with the given tag and sends it as a
 * Collider2D for trigger messages or as a Collision2D for collision messages.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one running scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The main player (玩家控制) as the example's level lays it out.</summary>
public class MainPlayerTests
{
    static 玩家控制 Spawn(string scene)
    {
        PlayerLoop.Open(scene);
        var player = Level.MainPlayer();
        PlayerLoop.Step();
        return player;
    }

    static void Hit(玩家控制 player, string tag, string method = "OnTriggerEnter2D")
    {
        var monster = new GameObject(tag) { tag = tag };
        object contact = method == "OnTriggerEnter2D" ? monster.AddComponent<Collider2D>() : new Collision2D(monster);
        player.gameObject.SendMessage(method, contact);
    }

    /// <summary>
    /// The most recent clip; this throws if no clip was played.
    /// </summary>
    static string LastPlayed(玩家控制 player) => player.GetComponent<AudioSource>().played[^1].name;

    [Fact]
    public void Spawn_depends_on_the_scene()
    {
        // In room the player starts at (-45, 0.8) with hp 5 and unlock false.
        var player = Spawn("room");
        Assert.Equal(5, player.hp);
        Assert.Equal(-45, player.transform.position.x);
        Assert.Equal(0.8, player.transform.position.y, 1);
        Assert.False(player.unlock);

        // In lab5, the hp and unlock set before Start come out as 5 and true, at x -5.
        PlayerLoop.Open("lab5");
        player = Level.MainPlayer();
        player.hp = 2;
        player.unlock = true;
        PlayerLoop.Step();
        Assert.Equal(5, player.hp);
        Assert.Equal(-5, player.transform.position.x);
        Assert.True(player.unlock);

        // Open leaves persistentDataPath as set, so this folder stays in place for later tests in
        // the run; the test expects lab3 to take HP, position and unlock from this player.json.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.json"), "{ \"HP\": 3, \"position\": [12.5, 2], \"unlock\": true }");
        player = Spawn("lab3");
        Assert.Equal(3, player.hp);
        Assert.Equal(12.5, player.transform.position.x);
        Assert.Equal(2, player.transform.position.y, 1);
        Assert.True(player.unlock);
    }

    [Fact]
    public void Moves_faces_the_mouse_and_jumps_from_the_ground()
    {
        var player = Spawn("room");
        // Walking right with the mouse to the left makes localScale.x negative and picks
        // walk_back_anim.
        Input.mousePosition = new Vector3(-100, 0);
        Input.SetAxis("Horizontal", 1);
        PlayerLoop.Step(20);
        Assert.Equal(4.8, player.rb.velocity.x, 3);
        Assert.True(player.transform.localScale.x < 0);
        Assert.Equal(0, player.transform.position.y);
        Assert.Equal("walk_back_anim", player.current_state);

        // W from the ground sets vy to 16; Space one Step later, in the air, adds no second jump.
        Input.PressKey(KeyCode.W);
        PlayerLoop.Step();
        Assert.Equal(16, player.rb.velocity.y, 3);
        Assert.Equal("jump_anim", player.current_state);

        Input.PressKey(KeyCode.Space);
        PlayerLoop.Step();
        Assert.True(player.rb.velocity.y < 16);
        // The ground at y = 0 ends the fall within 100 Steps.
        PlayerLoop.Step(100);
        Assert.Equal(0, player.transform.position.y);

        Input.SetAxis("Horizontal", 0);
        PlayerLoop.Step(2);
        Assert.Equal("idle_anim", player.current_state);
        // timeScale stays 0.5 until the next Open resets it to 1; the test expects Space to give
        // no jump in that state.
        Time.timeScale = 0.5f;
        Input.PressKey(KeyCode.Space);
        PlayerLoop.Step();
        Assert.Equal(0, player.rb.velocity.y);
    }

    [Fact]
    public void Knife_dash_lasts_five_steps_and_waits_for_step_130()
    {
        var player = Spawn("room");
        PlayerLoop.Step(20);
        Input.mousePosition = new Vector3(100, 0);
        Input.SetAxis("Horizontal", 1);
        Input.HoldMouseButton(1, true);
        // Holding the right button stops walking and swaps upperbody1 for upperbody2.
        PlayerLoop.Step();
        Assert.Equal(0, player.rb.velocity.x);
        Assert.False(player.upperbody1.activeSelf);
        Assert.True(player.upperbody2.activeSelf);

        Input.PressMouseButton(0);
        // The click lands on the 23rd Step since Open (1 in Spawn, then 20, then 1 holding). It
        // dashes at 100 for the five Steps after it as well, and the next Step stops it.
        PlayerLoop.Step();
        Assert.Equal("cut", LastPlayed(player));
        Assert.Equal(100, player.rb.velocity.x, 3);
        PlayerLoop.Step();
        Assert.True(player.knife_light.activeSelf);
        PlayerLoop.Step(4);
        Assert.Equal(100, player.rb.velocity.x, 3);
        PlayerLoop.Step();
        Assert.Equal(0, player.rb.velocity.x);
        Assert.False(player.knife_light.activeSelf);

        // Step 152 comes 129 Steps after the first click and is refused; Step 153, 130 after,
        // dashes.
        PlayerLoop.Step(122);
        Input.PressMouseButton(0);
        PlayerLoop.Step();
        Assert.Equal(0, player.rb.velocity.x);
        Input.PressMouseButton(0);
        PlayerLoop.Step();
        Assert.Equal(100, player.rb.velocity.x, 3);

        Input.HoldMouseButton(1, false);
        // Releasing the button brings back upperbody1 and the walk speed of 4.8.
        PlayerLoop.Step(10);
        Assert.True(player.upperbody1.activeSelf);
        Assert.Equal(4.8, player.rb.velocity.x, 3);
    }

    [Fact]
    public void Pickups_fill_the_gun_arm_and_heal_up_to_5()
    {
        var player = Spawn("room");
        var ammo = player.gun_arm.GetComponent<shooting>();
        // Level leaves both counts at 0, so the test expects one 弹夹 to make them 14 and 2.
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject { tag = "弹夹" }));
        Assert.Equal(14, ammo.total_ammo);
        Assert.Equal(2, ammo.total_ammo2);
        Assert.Equal("pick_up", LastPlayed(player));

        player.hp = 4;
        var pack = new Collision2D(new GameObject { tag = "血包" });
        // Two 血包 at hp 4 stop at 5, yet three clips are played in all, including one for the
        // second pack.
        player.gameObject.SendMessage("OnCollisionEnter2D", pack);
        player.gameObject.SendMessage("OnCollisionEnter2D", pack);
        Assert.Equal(5, player.hp);
        Assert.Equal(3, player.GetComponent<AudioSource>().played.Count);
    }

    [Theory]
    [InlineData("monster1", 1, "爆炸CG")]
    [InlineData("monster2", 2, "巨人CG")]
    [InlineData("monster1weapon", 1, "枪CG")]
    [InlineData("蘑菇怪物", 1, "死亡CG")]
    [InlineData("蘑菇boss", 1, "蘑菇cg")]
    [InlineData("蜘蛛怪物", 1.5, "蜘蛛cg")]
    [InlineData("大嘴怪", 1, "斩首cg")]
    [InlineData("boss2", 1, "boss2cg")]
    [InlineData("dog monster", 1, "dog monster cg")]
    [InlineData("zombie", 1, "zombie cg")]
    [InlineData("boss3", 1, "boss3CG")]
    [InlineData("red ball", 1, "redballCG")]
    [InlineData("dog monster2", 1, "headless cg")]
    [InlineData("final boss", 1, "final boss cg")]
    public void Each_monster_hits_and_its_kill_loads_its_cutscene(string tag, float damage, string cutscene)
    {
        var player = Spawn("room");
        Hit(player, tag);
        Assert.Equal(5 - damage, player.hp);
        Assert.Equal("moan", LastPlayed(player));
        Assert.Single(GameObject.FindGameObjectsWithTag("blood"));

        // 161 is the Step that deactivates the player plus 160 for the death prefab, as the death
        // test traces.
        player.hp = 0;
        PlayerLoop.Step(161);
        Assert.Equal(cutscene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Hits_are_ignored_for_80_steps_and_the_eye_trap_hits_each_time_that_ends()
    {
        var player = Spawn("room");
        Hit(player, "monster1");
        // A hit 79 Steps after the last one is ignored; a hit at 80 counts.
        PlayerLoop.Step(79);
        Hit(player, "monster1");
        Assert.Equal(4, player.hp);
        PlayerLoop.Step();
        Hit(player, "monster1");
        Assert.Equal(3, player.hp);

        PlayerLoop.Step(80);
        // After 80 clear Steps, 161 rounds of OnCollisionStay2D cover rounds 0, 80 and 160, which
        // is three hits against the 3 hp left.
        for (int i = 0; i < 161; i++)
        {
            Hit(player, "眼球陷阱", "OnCollisionStay2D");
            PlayerLoop.Step();
        }
        Assert.Equal(0, player.hp);
        Assert.Equal("眼球陷阱", player.死法);
    }

    [Fact]
    public void Death_hands_the_killer_to_its_prefab_which_loads_the_cutscene_160_steps_later()
    {
        var player = Spawn("room");
        player.hp = 1.5f;
        // 1.5 damage from 蜘蛛怪物 takes hp from 1.5 to 0: the player is deactivated, and death2 is
        // placed rather than death.
        Hit(player, "蜘蛛怪物");
        PlayerLoop.Step();
        Assert.False(player.gameObject.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("death2"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("death"));
        PlayerLoop.Step(159);
        Assert.Equal("room", SceneManager.GetActiveScene().name);
        PlayerLoop.Step();
        Assert.Equal("蜘蛛cg", SceneManager.GetActiveScene().name);

        player = Spawn("room");
        // hp 0 with no killer places death, and no cutscene loads even after 300 Steps.
        player.hp = 0;
        PlayerLoop.Step(300);
        Assert.Single(GameObject.FindGameObjectsWithTag("death"));
        Assert.Equal("room", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void P_reloads_the_active_scene()
    {
        var player = Spawn("lab7");
        // P reloads lab7; entering a scene ends every object in it, so the old player compares
        // equal to null.
        Input.PressKey(KeyCode.P);
        PlayerLoop.Step();
        Assert.Equal("lab7", SceneManager.GetActiveScene().name);
        Assert.True(player == null);
    }
}
