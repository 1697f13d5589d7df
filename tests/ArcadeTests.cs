/*
 * Tests the arcade machine. With a token, Interact switches the player's movement and look off,
 * freezes the main zombies and shows a separate arcade game in which an avatar faces one arcade
 * zombie. The constructor builds that game under an inactive root, and Enter pays for a session.
 * Each test then steps the engine and reads machineState, the avatar, the arcade zombie and the
 * main player's stats. The last test checks that killing the zombie offers four buff choices whose
 * effects reach the main player.
 */
using UnityEngine;
using Xunit;

public class ArcadeTests : SceneTest
{
    readonly ArcadeInteraction arcade;
    readonly GameObject game, avatar, winOptions;
    readonly PlayerMove avatarMove;
    readonly ZombieBehaviour arcadeZombie;
    readonly PickingABuff[] choices = new PickingABuff[4];

    // The arcade machine beside the player, and its game away from the rest of the scene.
    public ArcadeTests()
    {
        // The machine stays inactive until every field below is set: the stub's AddComponent only
        // awakes components on an active object, so ArcadeInteraction first wakes at
        // SetActive(true) with arcadeGame already assigned.
        var machine = new GameObject("ArcadeMachine");
        machine.SetActive(false);
        // At z 0.5, the trigger's default 0.5 radius reaches the player at the origin, so Interact
        // counts as used at the machine.
        machine.transform.position = new Vector3(0, 0, 0.5f);
        machine.AddComponent<Collider>().isTrigger = true;
        arcade = machine.AddComponent<ArcadeInteraction>();
        arcade.arcadeGame = game = new GameObject("ArcadeGame");
        game.transform.position = new Vector3(100, 0, 0);
        game.SetActive(false);

        avatar = GameScene.Child("Avatar", game, Vector3.zero);
        avatar.tag = "ArcadePlayer";
        avatar.AddComponent<ArcadeInputs>();
        avatar.AddComponent<CharacterController>();
        avatarMove = avatar.AddComponent<PlayerMove>();
        avatarMove.arcadeMachine = machine;
        avatarMove.speed = 2;
        avatarMove.HP = 3;

        winOptions = GameScene.Child("WinOptions", game, Vector3.zero);
        winOptions.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            // x = 2i - 3 spreads the four choices across -3, -1, 1 and 3, all at z -3 from the
            // game root.
            var choice = GameScene.Child("Buff" + (i + 1), winOptions, new Vector3(2 * i - 3, 0, -3));
            choice.AddComponent<Collider>().isTrigger = true;
            choices[i] = choice.AddComponent<PickingABuff>();
            choices[i].buffIndex = i + 1;
            choices[i].arcadeMachine = machine;
            choices[i].shader = GameScene.Child("Shader", choice, Vector3.zero);
        }

        var zombie = GameScene.Child("ArcadeZombie", game, new Vector3(0, 0, 5));
        GameScene.Child("Skin", zombie, Vector3.zero).AddComponent<Renderer>();
        zombie.AddComponent<Animator>();
        zombie.AddComponent<Collider>().isTrigger = true;
        arcadeZombie = zombie.AddComponent<ZombieBehaviour>();
        arcadeZombie.player = avatar.transform;
        arcadeZombie.winOptions = winOptions;
        arcadeZombie.skin = zombie.transform.GetChild(0).gameObject;
        arcadeZombie.greenParticles = GameScene.Child("GreenParticles", zombie, Vector3.zero);
        // One prefab serves for both the explosion and the death particles.
        arcadeZombie.explosion = arcadeZombie.deathParticals = Engine.Prefab("Burst");
        arcadeZombie.deathMat = new Material();
        machine.SetActive(true);
    }

    /// <summary>
    /// Gives exactly one token and holds Interact for a single 0.1 s step, so the session is paid
    /// for once.
    /// </summary>
    void Enter()
    {
        stats.tokens = 1;
        Input.SetButton("Interact", true);
        Engine.Step(0.1);
        Input.SetButton("Interact", false);
    }

    [Fact]
    public void EnteringSpendsATokenAndStopsTheZombies()
    {
        // The player has no token yet, so 1.5 s of Interact leaves the machine in state 0 and the
        // game hidden.
        Input.SetButton("Interact", true);
        Engine.Step(1.5);
        Assert.Equal(0, arcade.machineState);
        Assert.False(game.activeSelf);

        var zombie = GameObject.FindGameObjectWithTag("Zombie");
        Enter();
        Assert.Equal(1, arcade.machineState);
        Assert.Equal(0, stats.tokens);
        Assert.True(game.activeSelf);
        Assert.True(stopZombies.inMachine);
        Assert.False(movement.enabled || look.enabled);

        // A 1 s step follows; an unmoved zombie and an unchanged spawn cooldown show the main
        // scene is held still while the player is in the machine.
        spawning.ZombieLimit = 1;
        var at = zombie.transform.position;
        float cooldown = spawning.SpawnCDTimer;
        Engine.Step(1);
        Assert.Equal(0, Vector3.Distance(at, zombie.transform.position));
        Assert.Equal(cooldown, spawning.SpawnCDTimer);
    }

    [Fact]
    public void TheArcadeZombieWearsTheAvatarDownAndItsDeathGivesControlBack()
    {
        Enter();
        // At speed 2, 0.5 s of forward input moves the avatar 1 unit along z; the zombie, starting
        // at 5, closes in to below 4.1.
        Input.SetAxis("Vertical", 1);
        Engine.Step(0.5);
        Input.SetAxis("Vertical", 0);
        Engine.Step(0.5);
        Assert.Equal(1, avatar.transform.position.z, 0.05);
        Assert.True(arcadeZombie.transform.position.z < 4.1f);

        // After 3.5 s more the avatar has lost exactly one of its 3 HP and the session is still
        // running; 2 s after that, the machine is in state 3.
        Engine.Step(3.5);
        Assert.Equal(2, avatarMove.HP);
        Assert.Equal(1, arcade.machineState);

        Engine.Step(2);
        Assert.Equal(3, arcade.machineState);
        Assert.False(game.activeSelf);
        Assert.False(stopZombies.inMachine);
        Assert.True(movement.enabled && look.enabled);
    }

    [Fact]
    public void EachArcadeZombieTypeHasItsOwnPower()
    {
        Enter();
        avatarMove.HP = 100;
        // Type 1 heals: 40 HP rises to 45 within 0.6 s, with the green particles showing.
        arcadeZombie.ZombieType = 1;
        arcadeZombie.HP = 40;
        Engine.Step(0.6);
        Assert.Equal(45, arcadeZombie.HP);
        Assert.True(arcadeZombie.greenParticles.activeSelf);

        // Type 2 sprints at speed 10 for a while, then drops back to its default speed of 3.
        arcadeZombie.ZombieType = 2;
        Engine.Step(2.1);
        Assert.Equal(10, arcadeZombie.speed);
        Engine.Step(0.5);
        Assert.Equal(3, arcadeZombie.defaultSpeed);

        // Type 3 hides its skin for about two seconds and then shows it again.
        arcadeZombie.ZombieType = 3;
        Engine.Step(2.1);
        Assert.False(arcadeZombie.skin.activeSelf);
        Engine.Step(2);
        Assert.True(arcadeZombie.skin.activeSelf);
    }

    [Fact]
    public void KillingTheArcadeZombieOffersBuffsAndFiringInAChoiceTakesOne()
    {
        Enter();
        // Nothing in the scripts lowers an arcade zombie's HP: the test does.
        arcadeZombie.HP = 0;
        Engine.Step(0.5);
        Assert.True(arcadeZombie == null);
        Assert.True(winOptions.activeSelf);

        // Choice 1 carries buffIndex 2; standing on it and firing raises MaxHP to 6 within 0.3 s
        // and to 9 a second later, with HP filled to 9.
        avatar.transform.position = choices[1].transform.position;
        Input.SetButton("Fire1", true);
        Engine.Step(0.3);
        Assert.Equal(6, stats.MaxHP);
        Assert.Equal(1, arcade.machineState);

        Engine.Step(1);
        Assert.Equal(9, stats.MaxHP);
        Assert.Equal(9, stats.HP);
        Assert.Equal(3, arcade.machineState);
        Assert.False(game.activeSelf);
        Assert.True(movement.enabled);

        // The remaining buffs are applied by direct calls rather than by firing in their triggers.
        foreach (int index in new[] { 0, 2, 3 }) choices[index].BuffIndexFunction();
        var buffs = player.GetComponent<Buffs>();
        Assert.True(buffs.regenActive && weapon.dmgBuff);
        Assert.Equal(2.25f, movement.walkSpeed);
        Assert.Equal(2.5f, movement.sprintSpeed);

        stats.HP = 4;
        stats.HPtimer = 0;
        // With regen on, one HP returns within 3.1 s, sooner than the five seconds HudTests shows
        // without it.
        Engine.Step(3.1);
        Assert.Equal(5, stats.HP);
    }
}
