/*
 * Tests the HUD in StatsManager: the points, tokens and time text, the blood overlays that fade as
 * HP returns, the loss screen (skipped in god mode), the win screen when the timer runs out, and
 * how aiming at a zombie outlines it. Each test sets stats directly and steps the engine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HudTests : SceneTest
{
    [Fact]
    public void TheHudShowsTheStatsAndHpReturnsOnePointEveryFiveSeconds()
    {
        spawning.ZombieLimit = 0;
        stats.Kills = 3;
        stats.tokens = 2;
        // 65.5 s shows as "1:05": whole minutes, then whole seconds, with the half second dropped.
        stats.WinStateTimer = 65.5f;
        Engine.Step(0.02);
        Assert.Equal("Points - 3", stats.Points.text);
        Assert.Equal("Tokens - 2", stats.Tokens.text);
        Assert.Equal("Time Remaining \n1:05", stats.Timer.text);
        Assert.False(Cursor.visible);

        stats.HP = 3;
        Engine.Step(4.9);
        Assert.Equal(3, stats.HP);
        // Alpha is 1 - HP / MaxHP: at 3 of 6 it is 0.5; at 4 it is 1 - 4/6, and the second image
        // shows a quarter of that.
        Assert.Equal(0.5f, stats.BloodImage.color.a, 0.001);
        Engine.Step(0.2);
        Assert.Equal(4, stats.HP);
        Assert.Equal(1 - 4 / 6f, stats.BloodImage.color.a, 0.001);
        Assert.Equal(0.25f - 4 / 6f * 0.25f, stats.BloodImage1.color.a, 0.001);
    }

    [Fact]
    public void LosingAllHpShowsTheLossScreenAndReturnsToTheMenuUnlessInGodMode()
    {
        stats.godMode = true;
        stats.HP = 0;
        // With godMode on, 0 HP changes nothing, so the loss is only checked after godMode is
        // cleared.
        Engine.Step(0.1);
        Assert.False(stats.LossScreen.gameObject.activeSelf);
        Assert.True(movement.enabled);

        stats.godMode = false;
        Engine.Step(0.1);
        Assert.True(stats.LossScreen.gameObject.activeSelf);
        Assert.False(movement.enabled || look.enabled);
        // Scene 0 is requested between 2.9 s and 3.1 s after the loss screen appears.
        Engine.Step(2.8);
        Assert.Equal(-1, SceneManager.requestedScene);
        Engine.Step(0.2);
        Assert.Equal(0, SceneManager.requestedScene);
    }

    [Fact]
    public void TheTimerReachingZeroShowsTheWinScreen()
    {
        stats.WinStateTimer = 0.1f;
        // 0.1 s on the timer has not run out after 0.08 s, but has after 0.12 s.
        Engine.Step(0.08);
        Assert.False(stats.WinScreen.gameObject.activeSelf);
        Engine.Step(0.04);
        Assert.True(stats.WinScreen.gameObject.activeSelf);
        Assert.False(movement.enabled || look.enabled);
        Assert.Equal("Time Remaining \n0:00", stats.Timer.text);
        Engine.Step(3.1);
        Assert.Equal(0, SceneManager.requestedScene);
    }

    [Fact]
    public void AimingAtAZombieOutlinesItAndHalvesLookSensitivity()
    {
        FaceTheLine();
        var outline = Spawn(spawning.ZombiePrefab, -6).GetComponent<Outline>();
        Engine.Step(0.1);
        Assert.True(outline.enabled);
        Assert.Equal(0.5f, look.multiplier);

        // A collider at z -2 sits between the player and the zombie at -6, blocks the aim ray and
        // clears the outline.
        new GameObject("Wall").AddComponent<Collider>().transform.position = new Vector3(0, 0, -2);
        Engine.Step(0.1);
        Assert.False(outline.enabled);
        Assert.Equal(1, look.multiplier);
    }
}
