/*
 * Runs the light sequence and the turret on objects from Level in an empty scene. Contacts are
 * delivered with SendMessage and the player's CircleCollider2D, and state is checked at chosen
 * step counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The light sequence and the turret, as the example's level lays them out.</summary>
public class LevelPieceTests
{
    [Fact]
    public void Lights_switch_in_order_once_the_player_enters_the_red_trigger()
    {
        PlayerLoop.Open("room");
        var player = Level.MainPlayer();
        var lights = Level.Lights(new Vector3(-45, 0));
        // Six characters in array order, with 1 for each active light.
        string On() => string.Concat(lights.lights.Select(light => light.activeSelf ? "1" : "0"));
        PlayerLoop.Step(50);
        Assert.Equal("000000", On());

        lights.trigger.SendMessage("OnTriggerEnter2D", player.GetComponent<CircleCollider2D>());
        PlayerLoop.Step();
        // Counts are cumulative from the Step after the contact; Step(step - done) runs only the
        // gap, e.g. 10 - 9 = 1 Step between the first two checks.
        var expected = new (int step, string on)[]
        {
            (9, "000000"), (10, "100000"), (15, "110000"), (20, "111000"), (25, "110000"),
            (28, "100000"), (33, "111000"), (35, "111100"), (40, "111110"), (43, "111111"), (100, "111111"),
        };
        int done = 0;
        foreach (var (step, on) in expected)
        {
            PlayerLoop.Step(step - done);
            done = step;
            Assert.Equal(on, On());
        }
    }

    [Fact]
    public void Turret_aims_and_fires_every_50th_step_while_the_player_is_in_range()
    {
        PlayerLoop.Open("room");
        var player = Level.MainPlayer();
        var turret = Level.Turret(player.gameObject, new Vector3(-41, 3));
        var gun = turret.GetComponent<AudioSource>();
        var contact = player.GetComponent<CircleCollider2D>();
        PlayerLoop.Step(20);
        Assert.Empty(gun.played);

        turret.turret.SendMessage("OnTriggerEnter2D", contact);
        // 20 + 30 puts the first shot on the scene's 50th Step.
        PlayerLoop.Step(30);
        var bullet = Assert.Single(GameObject.FindGameObjectsWithTag("turret bullet"));
        Assert.Equal("gun", gun.played[0].name);
        // The player, settled at (-45, 0), is offset (-4, -3) from the turret at (-41, 3), a
        // length of 5, so up is (-0.8, -0.6); -6.4 = -0.8 × 8 gives a bullet speed of 8.
        Assert.Equal(-0.8, turret.transform.up.x, 2);
        Assert.Equal(-0.6, turret.transform.up.y, 2);
        Assert.Equal(-6.4, bullet.GetComponent<Rigidbody2D>().velocity.x, 2);

        PlayerLoop.Step(50);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("turret bullet").Length);
        // No shot follows the exit. Bullet one, fired on Step 50, is gone by Step 160; bullet two,
        // fired on Step 100, is still there at 160 and gone by 210. So a bullet lives more than 60
        // and at most 110 Steps.
        turret.turret.SendMessage("OnTriggerExit2D", contact);
        PlayerLoop.Step(60);
        Assert.True(bullet == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("turret bullet"));
        PlayerLoop.Step(50);
        Assert.Empty(GameObject.FindGameObjectsWithTag("turret bullet"));
        Assert.Equal(2, gun.played.Count);
    }

    [Fact]
    public void Turret_explodes_on_the_tenth_bullet()
    {
        PlayerLoop.Open("room");
        var turret = Level.Turret(Level.MainPlayer().gameObject, new Vector3(0, 3));
        var bullet = new Collision2D(new GameObject("bullet") { tag = "bullet" });
        // A "turret bullet" hit does not count. Only the tenth "bullet" hit destroys the turret,
        // by the end of that Step, leaving one "explosion" copy.
        turret.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject { tag = "turret bullet" }));
        for (int i = 0; i < 9; i++) turret.gameObject.SendMessage("OnCollisionEnter2D", bullet);
        PlayerLoop.Step();
        Assert.False(turret == null);

        turret.gameObject.SendMessage("OnCollisionEnter2D", bullet);
        PlayerLoop.Step();
        Assert.True(turret == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("explosion"));
    }
}
