/*
 * Builds in code the objects a level scene would hold, and fills the Inspector fields of 玩家控制,
 * 炮台控制 and 灯光控制 with them. Objects made with new GameObject join the running scene at once.
 * GameObject.Prefab objects stay out of the scene and serve only as templates that Instantiate
 * copies, tag and components included. Call PlayerLoop.Open first, since Open ends every object
 * already in the scene.
 */
using UnityEngine;

/// <summary>
/// The host's part: lays out the objects a level's scene holds and wires their Inspector fields.
/// </summary>
public static class Level
{
    public static 玩家控制 MainPlayer()
    {
        // The "Player" tag is what trigger_collider_ctrl and trigger_collider_red check, so
        // contacts made with this body's collider count.
        var body = new GameObject("player") { tag = "Player" };
        var player = body.AddComponent<玩家控制>();
        player.rb = body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>();
        body.AddComponent<AudioSource>();
        player.animator = body.AddComponent<Animator>();
        // A new camera sits at the origin, where ScreenToWorldPoint returns the mouse position
        // unchanged.
        player.cam = new GameObject("camera").AddComponent<Camera>();
        player.upperbody1 = new GameObject("upperbody1");
        player.upperbody2 = new GameObject("upperbody2");
        player.knife_light = new GameObject("knife_light");
        player.charge_from = body;
        player.blood_pos = body;
        player.gun_arm = new GameObject("gun_arm");
        player.gun_arm.AddComponent<shooting>();
        player.cut = new AudioClip { name = "cut" };
        player.pick_up = new AudioClip { name = "pick_up" };
        player.moan = new AudioClip { name = "moan" };
        player.blood = GameObject.Prefab("blood");
        player.blood.tag = "blood";
        player.death = DeathPrefab("death");
        player.death2 = DeathPrefab("death2");
        return player;
    }

    static GameObject DeathPrefab(string name)
    {
        var death = GameObject.Prefab(name);
        death.tag = name;
        // Each Instantiate copy gets its own 死亡ctrl with started reset, so Start runs once for
        // each copy.
        death.AddComponent<死亡ctrl>();
        return death;
    }

    /// <summary>A turret with its range trigger; its bullets are tagged "turret bullet".</summary>
    public static 炮台控制 Turret(GameObject player, Vector3 position)
    {
        var turret = new GameObject("turret");
        turret.transform.position = position;
        turret.AddComponent<AudioSource>();
        var control = turret.AddComponent<炮台控制>();
        control.player = player;
        control.turret = new GameObject("turret range");
        control.turret.AddComponent<trigger_collider_ctrl>();
        control.firepoint = turret.transform;
        control.gun = new AudioClip { name = "gun" };
        control.bullet_pre = GameObject.Prefab("turret bullet");
        control.bullet_pre.tag = "turret bullet";
        // Copied into each bullet, this Rigidbody2D is what PlayerLoop.Step moves every fixed
        // step.
        control.bullet_pre.AddComponent<Rigidbody2D>();
        var health = turret.AddComponent<炮台爆炸>();
        health.explosion = GameObject.Prefab("explosion");
        health.explosion.tag = "explosion";
        return control;
    }

    /// <summary>The red trigger and the six lights it starts.</summary>
    public static 灯光控制 Lights(Vector3 triggerPosition)
    {
        var control = new GameObject("lights").AddComponent<灯光控制>();
        control.trigger = new GameObject("red trigger");
        control.trigger.transform.position = triggerPosition;
        control.trigger.AddComponent<trigger_collider_red>();
        // The lights are created active, in the order LevelPieceTests reads them.
        control.lights = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            control.lights[i] = new GameObject("light " + i);
        }
        return control;
    }
}
