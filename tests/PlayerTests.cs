/*
 * Tests the player's controls: mouse look with a clamped pitch, walking and sprinting with
 * footstep sounds that depend on the floor's layer, the cutscene that first zombie triggers, and
 * the two menus. Each test drives Input, steps the engine and reads the components that SceneTest
 * picked from the built player or the objects built in the test.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void LookTurnsTheBodySidewaysAndTheCameraUpAndDownWithinSixtyDegrees()
    {
        // One second at full axis input turns yaw by 30; the body reads 210 because yRot 0 faces
        // -z, so its yaw is yRot + 180.
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -1);
        Engine.Step(1);
        Assert.Equal(30, look.yRot, 0.01);
        Assert.Equal(210, player.transform.eulerAngles.y, 0.1);
        // Pitch stops at 60; two seconds of the opposite input stop at -60, which euler angles
        // report as 300.
        Assert.Equal(60, look.xRot);
        Assert.Equal(60, look.Cam.eulerAngles.x, 0.1);

        Input.SetAxis("Mouse Y", 1);
        Engine.Step(2);
        Assert.Equal(-60, look.xRot);
        Assert.Equal(300, look.Cam.eulerAngles.x, 0.1);
    }

    [Fact]
    public void ThePlayerWalksSprintsFasterAndStepsSoundOfTheSurfaceBelow()
    {
        // A sphere of radius 50 centred at y -50.5 has its top at y -0.5, just below the player,
        // on the layer named Wood.
        var floor = new GameObject("Floor") { layer = LayerMask.NameToLayer("Wood") };
        floor.transform.position = new Vector3(0, -50.5f, 0);
        floor.AddComponent<Collider>().radius = 50;

        Engine.Step(0.02);
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Horizontal", 1);
        Engine.Step(1);
        // Both axes are at 1, yet one second covers exactly walkSpeed, so diagonal input does not
        // move faster.
        Assert.Equal(movement.walkSpeed, player.transform.position.magnitude, 0.01);
        Assert.False(playerAudio.isRunning);
        int step = Array.IndexOf(playerAudio.FootStepArray, playerAudio.WalkAS.lastClip);
        // The clip played must come from entries 4 to 7 of FootStepArray, the entries this test
        // expects for the Wood layer.
        Assert.InRange(step, 4, 7);

        Input.SetButton("Sprint", true);
        var from = player.transform.position;
        Engine.Step(1);
        Assert.Equal(movement.sprintSpeed, Vector3.Distance(from, player.transform.position), 0.01);
        Assert.True(movement.sprintSpeed > movement.walkSpeed);
        Assert.True(playerAudio.isRunning);
        Assert.Equal(playerAudio.volume * 1.5f, playerAudio.WalkAS.volume);
    }

    [Fact]
    public void TheCutsceneFreezesThePlayerAndSlowsTimeUntilItGivesThemBack()
    {
        var looker = new GameObject("Looker").AddComponent<Lookat>();
        // Placed at x 5 and aimed at the player at the origin, the looker's forward must point
        // along -x.
        looker.transform.position = new Vector3(5, 0, 0);
        looker.Target = player.transform;

        var playerCam = look.Cam.gameObject;
        var shot = new GameObject("CutsceneCam");
        shot.AddComponent<Camera>().enabled = false;
        var cutscene = shot.AddComponent<CutsceneCam>();
        cutscene.PlayerCam = playerCam;
        cutscene.Text = GameScene.Child("Text", shot, Vector3.zero);
        cutscene.Text.SetActive(false);
        cutscene.PlayerDisplay = new GameObject("Display");
        cutscene.PlayerDisplay.SetActive(false);
        cutscene.camSpeed = 1;

        Input.SetButton("Fire1", true);
        Engine.Step(0.5);
        Assert.Equal(-1, looker.transform.forward.x, 0.001);
        Assert.Equal(0, cutscene.camState);
        Assert.True(inputs.Firing);

        // The cutscene begins once the first zombie exists; firing is held until then and must be
        // cut off during it.
        StepUntil(() => GameObject.FindGameObjectWithTag("Zombie") != null);
        Engine.Step(0.1);
        var zombie = GameObject.FindGameObjectWithTag("Zombie");
        Assert.True(inputs.InCutscene);
        Assert.False(inputs.Firing);
        Assert.Equal(0.05f, Time.timeScale);
        Assert.False(playerCam.activeSelf);
        Assert.True(shot.GetComponent<Camera>().enabled);
        Assert.True(zombie.GetComponent<Outline>().enabled);
        Assert.True(cutscene.Text.activeSelf);

        Engine.Step(7);
        // The destroyed cutscene compares equal to null through the overloaded operator, but its
        // fields stay readable, so PlayerDisplay can still be checked.
        Assert.True(cutscene == null);
        Assert.True(playerCam.activeSelf && cutscene.PlayerDisplay.activeSelf);
        Assert.False(inputs.InCutscene);
        Assert.True(inputs.Firing);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheMainMenuMovesBetweenPlayAndExitAndActsOnThem()
    {
        var menu = new GameObject("Menu");
        var nav = menu.AddComponent<MainMenuNav>();
        nav.playButton = menu.AddComponent<Button>();
        nav.exitButton = menu.AddComponent<Button>();

        Engine.Step(0.1);
        Assert.Same(nav.playButton, Button.selected);
        Assert.True(Cursor.visible);

        // One second down moves the selection from Play (1) to Exit (2); one second up returns it.
        Input.SetAxis("Vertical", -1);
        Engine.Step(1);
        Assert.Equal(2, nav.menuInt);
        Assert.Same(nav.exitButton, Button.selected);

        Input.SetAxis("Vertical", 1);
        Engine.Step(1);
        Assert.Equal(1, nav.menuInt);
        Assert.Same(nav.playButton, Button.selected);

        // Options asks for scene 2 and Play for scene 1; Exit only sets quitRequested.
        nav.Options();
        Assert.Equal(2, SceneManager.requestedScene);
        nav.Play();
        Assert.Equal(1, SceneManager.requestedScene);
        nav.Exit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheWalkInMenuLoadsTheGameOnInteractInsideItsTrigger()
    {
        var door = new GameObject("Door");
        door.transform.position = new Vector3(5, 0, 0);
        door.AddComponent<NewMenuScript>();
        door.AddComponent<Collider>().isTrigger = true;

        // At x 5 the door's trigger cannot reach the player, so Interact loads nothing.
        Input.SetButton("Interact", true);
        Engine.Step(0.2);
        Assert.Equal(-1, SceneManager.requestedScene);

        Input.SetButton("Interact", false);
        // Inside the trigger with Interact released, nothing loads either; only pressing Interact
        // there asks for scene 1.
        door.transform.position = Vector3.zero;
        Engine.Step(0.2);
        Assert.Equal(-1, SceneManager.requestedScene);

        Input.SetButton("Interact", true);
        Engine.Step(0.2);
        Assert.Equal(1, SceneManager.requestedScene);
    }
}
