/*
 * The game scene, built in code as the engine would load it: the player with its camera, gun and
 * HUD, the zombie manager, two spawners, and the prefabs that Spawning, the gun and the zombies
 * instantiate. The values set here are the inspector's.
 */
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each prefab is made once and shared: the explosion, particle and token prefabs go to every
/// zombie kind that uses them, and the three special kinds come from the same Zombie helper as the
/// plain one.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Builds the scene on the engine stand-in and returns the player.
    /// </summary>
    public static GameObject Build()
    {
        int zombieLayer = LayerMask.NameToLayer("Zombie");
        int playerLayer = LayerMask.NameToLayer("Player");

        var explosion = Engine.Prefab("Explosion");
        explosion.AddComponent<DeathCubeScript>().expolsionRadius = 2;
        var particles = Engine.Prefab("Particles");
        particles.AddComponent<QuickDespawn>();
        var token = Engine.Prefab("Token");
        token.AddComponent<TokenBehaviour>();
        token.AddComponent<Collider>().isTrigger = true;
        // On the Ignore Raycast layer, so that looks and shots pass the visual bullets.
        var bullet = Engine.Prefab("Bullet");
        bullet.layer = 2;
        bullet.AddComponent<BulletBehavior>().projectileSpeed = 40;
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Collider>().radius = 0.05f;

        // The ZombieManager tag is how ArcadeInteraction finds StopZombies, so the tag and that
        // component must stay on this same object.
        var manager = Root("ZombieManager", "ZombieManager", Vector3.zero);
        var spawning = manager.AddComponent<Spawning>();
        manager.AddComponent<StopZombies>();
        spawning.ZombiePrefab = Zombie("Zombie", zombieLayer, playerLayer, explosion, particles);
        var tank = Zombie("Tank", zombieLayer, playerLayer, explosion, particles);
        var tankRegen = tank.AddComponent<Tank>();
        tankRegen.token = token;
        tankRegen.greenParticles = Child("GreenParticles", tank, Vector3.zero);
        var speed = Zombie("Speed", zombieLayer, playerLayer, explosion, particles);
        speed.AddComponent<Speed>().token = token;
        var invis = Zombie("Invis", zombieLayer, playerLayer, explosion, particles);
        var invisSkin = invis.AddComponent<Invis>();
        invisSkin.token = token;
        // Takes the first child, which Zombie creates as Skin before any other, so Invis gets the
        // object that holds the renderer.
        invisSkin.skin = invis.transform.GetChild(0).gameObject;
        spawning.Specials = new[] { tank, speed, invis };
        spawning.SpawnCDTimer = 1;
        spawning.StartTimeCD = 3;

        // Both spawners stand on the negative z axis, 4 units apart, while the player and the
        // manager start at the origin.
        var spawners = new[] { Root("Spawner", "Spawner", new Vector3(0, 0, -12)), Root("Spawner", "Spawner", new Vector3(0, 0, -16)) };

        // Player is the tag ArcadeInteraction searches for, and the tag it checks on whatever
        // stays in its trigger.
        var player = Root("Player", "Player", Vector3.zero);
        player.layer = playerLayer;
        var camera = Child("Camera", player, new Vector3(0, 0.5f, 0));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var gun = Child("Gun", camera, new Vector3(0.3f, -0.2f, 0.5f));
        var hud = Child("HUD", player, Vector3.zero);

        player.AddComponent<Inputs>();
        player.AddComponent<Movement>();
        // The player starts turned 30 degrees away from the spawners.
        player.AddComponent<CameraRotation>().yRot = -30;
        player.AddComponent<OutlineToggle>();

        var stats = player.AddComponent<StatsManager>();
        stats.Points = Ui<TextMeshProUGUI>(hud, "Points");
        stats.Tokens = Ui<TextMeshProUGUI>(hud, "Tokens");
        stats.Timer = Ui<TextMeshProUGUI>(hud, "Timer");
        stats.BloodImage = Ui<Image>(hud, "Blood");
        stats.BloodImage1 = Ui<Image>(hud, "Blood1");
        stats.LossScreen = Ui<Image>(hud, "LossScreen");
        stats.WinScreen = Ui<Image>(hud, "WinScreen");
        stats.LossScreen.gameObject.SetActive(false);
        stats.WinScreen.gameObject.SetActive(false);

        var weapon = player.AddComponent<WeaponModifiers>();
        weapon.Bullet = bullet;
        weapon.Gun = gun.transform;
        weapon.GunCast = Child("GunCast", gun, new Vector3(0, 0, 0.3f)).transform;
        // WeaponModifiers takes a layer mask, not a layer index: index 8 would become 1 << 8 =
        // 256, with only that bit set.
        weapon.zombieLayer = 1 << zombieLayer;
        weapon.DMG = 20;
        weapon.fireRate = 0.25f;
        weapon.reserveAmmo = 12;
        weapon.ammoUI = Ui<TextMeshProUGUI>(hud, "Ammo");

        var audio = player.AddComponent<PlayerAudio>();
        // GetComponent would return only the first of three sources on one object, so each is
        // handed over by reference.
        audio.WalkAS = player.AddComponent<AudioSource>();
        audio.GunAS = player.AddComponent<AudioSource>();
        audio.BuyAS = player.AddComponent<AudioSource>();
        audio.softLayer = 1 << LayerMask.NameToLayer("Soft");
        audio.woodLayer = 1 << LayerMask.NameToLayer("Wood");
        audio.concreteLayer = 1 << LayerMask.NameToLayer("Concrete");
        audio.FootStepArray = Clips("Step", 12);
        audio.GunShotArray = Clips("Shot", 2);
        audio.reload = Clips("Reload", 1)[0];
        audio.buy = Clips("Buy", 1)[0];
        audio.volume = 0.5f;

        player.AddComponent<Buffs>();
        // Added after Movement, whose Awake fetches it; this works because the player root is
        // still inactive here, so Awake waits until the player is activated at the end.
        player.AddComponent<CharacterController>();

        manager.SetActive(true);
        foreach (var spawner in spawners) spawner.SetActive(true);
        player.SetActive(true);
        return player;
    }

    // A zombie prefab; its first child holds the renderer.
    static GameObject Zombie(string name, int layer, int playerLayer, GameObject explosion, GameObject particles)
    {
        var zombie = Engine.Prefab(name);
        zombie.tag = "Zombie";
        zombie.layer = layer;
        Child("Skin", zombie, Vector3.zero).AddComponent<SkinnedMeshRenderer>().material = new Material();

        var hp = zombie.AddComponent<ZombieHP>();
        hp.speed = 1.5f;
        hp.zombieMat = new Material();
        hp.deathMat = new Material { name = "Dead" };
        hp.explosion = explosion;
        hp.deathParticals = particles;
        // ZombieChasing gets a mask of the player's layer, built the same way as the gun's zombie
        // mask.
        zombie.AddComponent<ZombieChasing>().playerMask = 1 << playerLayer;

        var audio = zombie.AddComponent<ZombieAudio>();
        audio.zombieAudioSource = new[] { zombie.AddComponent<AudioSource>(), zombie.AddComponent<AudioSource>() };
        audio.FootStepArray = Clips("ZombieStep", 12);
        audio.AttackArray = Clips("Attack", 2);
        audio.DeathClip = Clips("Death", 1)[0];

        zombie.AddComponent<NavMeshAgent>();
        zombie.AddComponent<Animator>();
        zombie.AddComponent<Outline>().enabled = false;
        zombie.AddComponent<Collider>().radius = 1;
        return zombie;
    }

    // A scene root, kept inactive until the whole scene is built, as a scene is loaded whole.
    static GameObject Root(string name, string tag, Vector3 position)
    {
        var root = new GameObject(name) { tag = tag };
        root.transform.position = position;
        root.SetActive(false);
        return root;
    }

    /// <summary>
    /// Parents with worldPositionStays false and then sets the local position, so the offset is
    /// from the parent: with no rotation, the gun at (0.3, -0.2, 0.5) under the camera at (0, 0.5,
    /// 0) sits at (0.3, 0.3, 0.5) from the player.
    /// </summary>
    public static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Every HUD element is its own child of hud at its origin, named for the element, carrying one
    /// component of type T.
    /// </summary>
    static T Ui<T>(GameObject hud, string name) where T : Component, new() => Child(name, hud, Vector3.zero).AddComponent<T>();

    // Blank placeholders: the clips hold no sound.
    static AudioClip[] Clips(string name, int count)
    {
        var clips = new AudioClip[count];
        // Names run from name0 up: Clips("Shot", 2) gives Shot0 and Shot1, and a count of 0 gives
        // an empty array, so callers that take [0] need a count of at least 1.
        for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = name + i };
        return clips;
    }
}
