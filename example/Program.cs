/*
 * The start. Unity can't run here, so this does the engine's part on the stand-in in stubs/: it
 * builds the game scene, then runs the game for a fixed simulated time with scripted input. The
 * player turns toward the spawners for half a second, then holds fire. Once a simulated second it
 * prints the HUD texts and the player's HP.
 */
using System;
using UnityEngine;

var player = GameScene.Build();
var stats = player.GetComponent<StatsManager>();
var weapon = player.GetComponent<WeaponModifiers>();

Input.SetAxis("Mouse X", 1);
Engine.Step(0.5);
Input.SetAxis("Mouse X", 0);
Input.SetButton("Fire1", true);

for (int second = 1; second <= 15; second++)
{
    Engine.Step(1);
    Console.WriteLine($"{second,2} s | {stats.Points.text} | {stats.Tokens.text} | {stats.Timer.text.Replace('\n', ' ')} | {weapon.ammoUI.text} | HP {stats.HP}");
}
