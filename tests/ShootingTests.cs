/*
 * Tests shooting: Fire holds the trigger in 0.02 s steps and times each round leaving the
 * magazine, while the tests read zombie HP, the ammo text, the reload sound, bullet lifetimes and
 * weapon purchases. Zombies are spawned on the line the player faces, set up by FaceTheLine.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ShootingTests : SceneTest
{
    [Fact]
    public void ShootingAZombieDeadRaisesThePoints()
    {
        // Half a second of mouse input turns the player 15 degrees toward a zombie before firing
        // starts.
        Input.SetAxis("Mouse X", 1);
        Engine.Step(0.5);
        Input.SetAxis("Mouse X", 0);
        Input.SetButton("Fire1", true);
        Engine.Step(1.5);
        Assert.Equal("Points - 0", stats.Points.text);
        Assert.True(GameObject.FindGameObjectWithTag("Zombie").GetComponent<ZombieHP>().HP < 98.5f);

        // The zombie only dies on further fire, which then raises the points from 0 to 1.
        Engine.Step(2);
        Assert.Equal("Points - 1", stats.Points.text);
    }

    // Fires for the given time and returns the times at which rounds left the magazine.
    List<float> Fire(double seconds)
    {
        var shots = new List<float>();
        Input.SetButton("Fire1", true);
        for (double run = 0; run < seconds; run += 0.02)
        {
            // A step can drop the magazine by more than one round, so each round spent is recorded
            // at that step's time.
            int before = weapon.ammoInMag;
            Engine.Step(0.02);
            for (int i = weapon.ammoInMag; i < before; i++) shots.Add(Time.time);
        }
        Input.SetButton("Fire1", false);
        return shots;
    }

    [Fact]
    public void EachWeaponTypeFiresItsOwnWay()
    {
        FaceTheLine();
        var zombie = Spawn(spawning.ZombiePrefab, -6).GetComponent<ZombieHP>();
        weapon.DMG = 1;
        weapon.reserveAmmo = weapon.ammoInMag = 100;
        // One second of single fire spends 4 rounds at least fireRate apart; at DMG 1 that takes
        // 98.5 to 94.5.
        var single = Fire(1);
        Assert.Equal(4, single.Count);
        Assert.True(single[1] - single[0] >= weapon.fireRate);
        Assert.Equal(94.5f, zombie.HP);

        Engine.Step(0.5);
        weapon.weaponType = 2;
        // Burst fire with bulletNum 3 spends exactly three rounds in 0.3 s.
        weapon.bulletNum = 3;
        Assert.Equal(3, Fire(0.3).Count);

        Engine.Step(1);
        weapon.weaponType = 3;
        // Type 3 with 5 pellets and no spread spends one round but deals 5 at DMG 1, as every
        // pellet hits.
        weapon.bulletNum = 5;
        weapon.Spread = 0;
        float hp = zombie.HP;
        Assert.Single(Fire(0.1));
        Assert.Equal(hp - 5, zombie.HP);
    }

    [Fact]
    public void AShotDamagesTheFirstZombieOnTheRayAndOneBehindIt()
    {
        FaceTheLine();
        var zombies = new[] { Spawn(spawning.ZombiePrefab, -5), Spawn(spawning.ZombiePrefab, -8), Spawn(spawning.ZombiePrefab, -11) };
        weapon.DMG = 10;
        Fire(0.1);
        // The first two zombies lose 10 each from 98.5; the third, behind both, keeps 98.5.
        Assert.Equal(new[] { 88.5f, 88.5f, 98.5f }, System.Array.ConvertAll(zombies, z => z.GetComponent<ZombieHP>().HP));

        weapon.dmgBuff = true;
        Engine.Step(0.3);
        Fire(0.1);
        // With dmgBuff, one hit takes 88.5 to 73.5: 15, or 1.5 times DMG 10.
        Assert.Equal(73.5f, zombies[0].GetComponent<ZombieHP>().HP);
    }

    [Fact]
    public void TheMagazineShowsOnTheHudAndRefills()
    {
        Engine.Step(0.1);
        Input.SetButton("Reload", true);
        Engine.Step(0.1);
        // Reloading a full magazine must not play the reload clip.
        Assert.NotSame(playerAudio.reload, playerAudio.GunAS.lastClip);

        Fire(0.1);
        Assert.Equal("Ammo: 11/12", weapon.ammoUI.text);
        Engine.Step(1.1);
        Assert.Same(playerAudio.reload, playerAudio.GunAS.lastClip);
        Assert.Equal("Ammo: 12/12", weapon.ammoUI.text);

        Input.SetButton("Reload", false);
        // With Reload released, an empty magazine fires nothing yet is full again about 1.1 s
        // later.
        weapon.ammoInMag = 0;
        Engine.Step(0.5);
        Assert.Empty(Fire(0.3));
        Engine.Step(0.3);
        Assert.Equal(12, weapon.ammoInMag);
    }

    [Fact]
    public void ABulletFliesOnUntilItsLifeEndsOrItHitsSomething()
    {
        // A yaw of 90 points the bullets along +x; the wall at (3, 0, 2) lies in the second
        // bullet's path only.
        var rotation = Quaternion.Euler(0, 90, 0);
        var free = Object.Instantiate(weapon.Bullet, Vector3.zero, rotation);
        var stopped = Object.Instantiate(weapon.Bullet, new Vector3(0, 0, 2), rotation);
        new GameObject("Wall").AddComponent<Collider>().transform.position = new Vector3(3, 0, 2);

        Engine.Step(0.1);
        // After 0.1 s the free bullet is between x 3 and 4, so it flies at about 30 to 40 units a
        // second.
        Assert.InRange(free.transform.position.x, 3, 4);
        Engine.Step(0.2);
        Assert.True(stopped == null);
        Assert.False(free == null);
        Engine.Step(0.75);
        // The free bullet, which hits nothing, is still there at 0.3 s and gone by 1.05 s.
        Assert.True(free == null);
    }

    [Fact]
    public void BuyingAWeaponSwapsItForPoints()
    {
        var pickupObject = new GameObject("Pickup");
        pickupObject.transform.position = new Vector3(5, 0, 0);
        pickupObject.AddComponent<Collider>().isTrigger = true;
        var pickup = pickupObject.AddComponent<WeaponPickUp>();
        pickup.buyPrompt = pickupObject.AddComponent<TextMeshProUGUI>();
        pickup.WeaponName = "Burst";
        pickup.pointReq = 3;
        pickup.weaponID = 2;
        pickup.weaponType = 2;
        pickup.bulletNum = 3;
        pickup.burstRate = 0.2f;
        pickup.reserveAmmo = 30;

        Engine.Step(0.1);
        // Out of range, the prompt stays empty; in range with 2 of 3 points it shows the price but
        // buys nothing.
        Assert.Null(pickup.buyPrompt.text);
        player.transform.position = pickupObject.transform.position;
        stats.Kills = 2;
        Input.SetButton("Interact", true);
        Engine.Step(0.1);
        Assert.Equal("3 points for Burst", pickup.buyPrompt.text);
        Assert.Equal(1, weapon.weaponType);

        // With 5 points the purchase goes through: 3 are spent, leaving 2, and the magazine holds
        // 30.
        stats.Kills = 5;
        Engine.Step(0.1);
        Assert.Equal(2, weapon.weaponType);
        Assert.Equal(30, weapon.ammoInMag);
        Assert.Equal(2, stats.Kills);
        Assert.Same(playerAudio.buy, playerAudio.BuyAS.lastClip);

        player.transform.position = Vector3.zero;
        Engine.Step(0.1);
        Assert.Null(pickup.buyPrompt.text);
        var shots = Fire(0.5);
        // The bought burst weapon spaces its rounds by its burstRate of 0.2 s.
        Assert.Equal(0.2f, shots[1] - shots[0], 0.001);
    }
}
