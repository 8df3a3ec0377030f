// The start: does the host's part for one level as its scene would hold it, runs it through the
// engine stand-in's player loop with a few seconds of input, and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The level is not a chapter start, so the player comes from player.json, written by hand beside the program.
Application.persistentDataPath = AppContext.BaseDirectory;
PlayerLoop.Open("lab1");
var player = Level.MainPlayer();
var lights = Level.Lights(new Vector3(-6, 0));
var turret = Level.Turret(player.gameObject, new Vector3(4, 4));
var contact = player.GetComponent<CircleCollider2D>();
var magazine = new GameObject("magazine") { tag = "弹夹" };
var zombie = new GameObject("zombie") { tag = "zombie" }.AddComponent<Collider2D>();
var shot = new GameObject("bullet") { tag = "bullet" };

void Report(string what) => Console.WriteLine(
    $"{Time.time,5:0.00}s {what}: player at {player.transform.position}, hp {player.hp}, ammo {player.gun_arm.GetComponent<shooting>().total_ammo}, " +
    $"lights on {lights.lights.Count(light => light.activeSelf)}, bullets fired {turret.GetComponent<AudioSource>().played.Count}, scene {SceneManager.GetActiveScene().name}");

PlayerLoop.Step();
Report("spawned from the saved player");

// Walk right, jumping once; the host reports each contact as the player reaches it.
Input.mousePosition = new Vector3(100, 0);
Input.SetAxis("Horizontal", 1);
bool lit = false, inRange = false, picked = false;
float peak = 0;
for (int step = 0; player.transform.position.x < 2; step++)
{
    float x = player.transform.position.x;
    peak = Math.Max(peak, player.transform.position.y);
    if (step == 20) Input.PressKey(KeyCode.Space);
    if (!lit && (lit = x >= -6)) lights.trigger.SendMessage("OnTriggerEnter2D", contact);
    if (!inRange && (inRange = x >= -2)) turret.turret.SendMessage("OnTriggerEnter2D", contact);
    if (!picked && (picked = x >= 0)) player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(magazine));
    PlayerLoop.Step();
}
Input.SetAxis("Horizontal", 0);
PlayerLoop.Step(100);
Report($"walked under the turret, jumping {peak:0.0} high, past the red trigger and a magazine");

// Knife dash back out of the turret's range.
Input.mousePosition = new Vector3(-100, 0);
Input.HoldMouseButton(1, true);
PlayerLoop.Step();
Input.PressMouseButton(0);
PlayerLoop.Step(10);
Input.HoldMouseButton(1, false);
turret.turret.SendMessage("OnTriggerExit2D", contact);
PlayerLoop.Step(50);
Report("dashed out of range");

// Ten shots of the gun arm hit the turret.
for (int i = 0; i < 10; i++) turret.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(shot));
PlayerLoop.Step();
Report($"shot the turret ({(turret == null ? "exploded" : "still standing")})");

// A zombie keeps biting until the player dies and the cutscene loads.
while (SceneManager.GetActiveScene().name == "lab1")
{
    if (player.gameObject.activeSelf) player.gameObject.SendMessage("OnTriggerEnter2D", zombie);
    PlayerLoop.Step();
}
Report("bitten to death by a zombie");
