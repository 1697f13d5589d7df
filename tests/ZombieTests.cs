/*
 * Exercises zombie spawning, chasing, damage, death effects, special zombie powers and token
 * pickup by advancing a scene clock with Engine.Step and checking the resulting state. Each test
 * reads and sets shared scene fields such as spawning, stats, player and stopZombies. Assertions
 * are timed against step boundaries, so every Engine.Step duration brackets a threshold in the
 * behaviour under test.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ZombieTests : SceneTest
{
    [Fact]
    public void ZombiesSpawnWhenTheCooldownRunsOutAndRoundsRise()
    {
        // Stepping 0.9 then 0.2 seconds brackets the first spawn between those two times.
        Engine.Step(0.9);
        Assert.Null(GameObject.FindGameObjectWithTag("Zombie"));
        Engine.Step(0.2);
        var zombie = GameObject.FindGameObjectWithTag("Zombie");
        // The zombie must appear within half a unit of one of two spawn points on the z axis.
        Assert.Contains(new[] { -12f, -16f }, z => Vector3.Distance(zombie.transform.position, new Vector3(0, 0, z)) < 0.5f);
        Assert.Equal(2, spawning.roundNum);
        Assert.Equal(1.5f, spawning.zombieHPScale);
        Assert.Equal(0, spawning.ZombieLimit);

        // Round 19 with a limit of 1 and an expired cooldown leaves three zombies in the scene,
        // and exactly one of them carries a Tank, Speed or Invis component.
        spawning.roundNum = 19;
        spawning.ZombieLimit = 1;
        spawning.SpawnCDTimer = 0;
        Engine.Step(0.02);
        var spawned = GameObject.FindGameObjectsWithTag("Zombie");
        Assert.Equal(3, spawned.Length);
        Assert.Single(spawned, z => z.GetComponent<Tank>() != null || z.GetComponent<Speed>() != null || z.GetComponent<Invis>() != null);

        // While inMachine is set, the spawn cooldown must stay frozen.
        stopZombies.inMachine = true;
        spawning.ZombieLimit = 1;
        float cooldown = spawning.SpawnCDTimer;
        Engine.Step(0.5);
        Assert.Equal(cooldown, spawning.SpawnCDTimer);

        var delay = new GameObject("SpawnDelay").AddComponent<ZombieSpawnDelay>();
        delay.transform.position = new Vector3(3, 0, 3);
        delay.ZombiePref = new[] { spawning.ZombiePrefab, spawning.Specials[0] };
        Engine.Step(0.9);
        Assert.Null(delay.spawnedObj);
        Engine.Step(0.2);
        // Unity's overloaded == reports the destroyed delay as null, while its managed spawnedObj
        // field stays readable for the checks below.
        Assert.True(delay == null);
        Assert.Equal(3, delay.spawnedObj.transform.position.x);
        Assert.Null(delay.spawnedObj.transform.parent);
    }

    [Fact]
    public void AZombieChasesThePlayerAndHitsWhileInRange()
    {
        FaceTheLine();
        var zombie = Spawn(spawning.ZombiePrefab, -5).GetComponent<ZombieChasing>();
        Engine.Step(1);
        // Moving from z = -5 to -3.5 in one second means a chase of 1.5 units.
        Assert.Equal(-3.5f, zombie.transform.position.z, 0.05);

        StepUntil(() => zombie.attackBool);
        Assert.True(zombie.anim.GetBool("Attacking"));
        Engine.Step(1.1);
        Assert.Equal(5, stats.HP);

        // Moving the player far away once the attack starts means the pending hit must not land,
        // so HP stays 5.
        StepUntil(() => zombie.attackBool);
        player.transform.position = new Vector3(0, 0, 20);
        Engine.Step(1.1);
        Assert.Equal(5, stats.HP);

        // After inMachine is set and a short settle step, the zombie must not move at all.
        stopZombies.inMachine = true;
        Engine.Step(0.1);
        var at = zombie.transform.position;
        Engine.Step(1);
        Assert.Equal(0, Vector3.Distance(at, zombie.transform.position));
    }

    [Fact]
    public void AHitZombieFlashesRedAndDiesAtZeroHp()
    {
        FaceTheLine();
        var zombie = Spawn(spawning.ZombiePrefab, -20).GetComponent<ZombieHP>();
        var skin = zombie.GetComponentInChildren<SkinnedMeshRenderer>();
        zombie.isHit();
        // A hit drops the green channel to 1/255, and it returns to 1 within 0.22 seconds.
        Assert.Equal(1 / 255f, skin.material.color.g);
        Engine.Step(0.22);
        Assert.Equal(1, skin.material.color.g);

        // Zero HP triggers the death animation and material, then a kill and a limit of 1 are
        // counted before the object is destroyed.
        zombie.HP = 0;
        Engine.Step(0.1);
        Assert.True(zombie.anim.GetBool("Dead"));
        Assert.Same(zombie.deathMat, skin.material);
        Engine.Step(0.4);
        Assert.Equal(1, stats.Kills);
        Assert.Equal(1, spawning.ZombieLimit);
        Engine.Step(0.1);
        Assert.True(zombie == null);

        // The prefabs are instantiated directly so their own timed growth and self-destruction can
        // be checked.
        var explosion = Object.Instantiate(zombie.explosion, Vector3.zero, Quaternion.identity);
        var particle = Object.Instantiate(zombie.deathParticals, Vector3.zero, Quaternion.identity);
        Engine.Step(0.2);
        Assert.Equal(1.4f, explosion.transform.localScale.x, 0.01);
        Engine.Step(0.12);
        Assert.True(explosion == null);
        Assert.False(particle == null);
        Engine.Step(0.7);
        Assert.True(particle == null);
    }

    [Fact]
    public void SpecialZombiesHaveTheirPowersAndEachLeavesAToken()
    {
        FaceTheLine();
        var specials = spawning.Specials.Select((prefab, i) => Spawn(prefab, -30, 10 * i)).ToArray();
        var tank = specials[0].GetComponent<Tank>();
        var zombieHP = specials[0].GetComponent<ZombieHP>();
        var skin = specials[2].GetComponent<Invis>().skin;
        Engine.Step(0.02);
        Assert.True(skin.activeSelf);
        // The tank starts at 98.5 × 1.5 = 147.75 HP.
        Assert.Equal(98.5f * 1.5f, zombieHP.HP);
        zombieHP.HP = 50;
        Engine.Step(3.1);
        // After 3.1 seconds the tank has regained one twentieth of maxHP.
        Assert.Equal(50 + tank.maxHP / 20, zombieHP.HP, 0.01);
        Assert.True(tank.greenParticles.activeSelf);

        var agent = specials[1].GetComponent<ZombieHP>().agent;
        Assert.Equal(2, agent.speed);
        Engine.Step(0.5);
        Assert.Equal(1, agent.speed);

        // The invisible zombie's skin is hidden at this point and shown again 0.4 seconds later.
        Assert.False(skin.activeSelf);
        Engine.Step(0.4);
        Assert.True(skin.activeSelf);

        // Each special is destroyed, then the player is moved onto its old spot, so the tokens it
        // leaves are collected.
        foreach (var special in specials)
        {
            var at = special.transform.position;
            Object.Destroy(special);
            Engine.Step(0.02);
            player.transform.position = at;
            Engine.Step(0.1);
        }
        Assert.Equal(3, stats.tokens);
    }

    [Fact]
    public void ATokenBobsAndSpinsUntilThePlayerTakesIt()
    {
        var token = Object.Instantiate(spawning.Specials[0].GetComponent<Tank>().token, new Vector3(3, 0, 0), Quaternion.identity);
        Engine.Step(0.5);
        // The token sits at height 0.0625 after both 0.5 and 1.5 seconds and has turned 30 degrees
        // after half a second.
        Assert.Equal(0.0625f, token.transform.position.y, 0.005);
        Assert.Equal(30, token.transform.eulerAngles.y, 0.1);
        Engine.Step(1);
        Assert.Equal(0.0625f, token.transform.position.y, 0.005);

        player.transform.position = token.transform.position;
        Engine.Step(0.1);
        Assert.Equal(1, stats.tokens);
        Assert.True(token == null);
    }
}
