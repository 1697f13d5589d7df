using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs on a new game scene, built as the example builds it.
/// </summary>
public abstract class SceneTest
{
    protected readonly GameObject player;
    protected readonly Inputs inputs;
    protected readonly Movement movement;
    protected readonly CameraRotation look;
    protected readonly StatsManager stats;
    protected readonly WeaponModifiers weapon;
    protected readonly PlayerAudio playerAudio;
    protected readonly Spawning spawning;
    protected readonly StopZombies stopZombies;

    protected SceneTest()
    {
        Engine.Reset();
        player = GameScene.Build();
        inputs = player.GetComponent<Inputs>();
        movement = player.GetComponent<Movement>();
        look = player.GetComponent<CameraRotation>();
        stats = player.GetComponent<StatsManager>();
        weapon = player.GetComponent<WeaponModifiers>();
        playerAudio = player.GetComponent<PlayerAudio>();
        spawning = GameObject.FindGameObjectWithTag("ZombieManager").GetComponent<Spawning>();
        stopZombies = spawning.GetComponent<StopZombies>();
    }

    // Stops the spawner and turns the player to face down -z, where the tests place zombies.
    protected void FaceTheLine()
    {
        spawning.ZombieLimit = 0;
        look.yRot = 0;
    }

    protected static GameObject Spawn(GameObject prefab, float z, float x = 0) =>
        Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);

    protected static void StepUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 1000 && !done(); frame++) Engine.Step(0.02);
    }
}
