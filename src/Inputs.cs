/*
 * Reads the player's device each frame into the values the other scripts use: look from the mouse
 * axes, movement and menu navigation from the move axes, and the fire, reload, interact and sprint
 * buttons. While InCutscene is set every input reads as none, so the player can't move, look or
 * fire. InMenu marks the menu scene's player.
 */
using UnityEngine;

public class Inputs : MonoBehaviour
{
    public float horizontalInp;
    public float verticalInp;

    public float xInput;
    public float yInput;
    public Vector2 menuInput;

    public bool Firing;
    public bool Reloading;
    public bool Interacting;
    public bool Sprinting;

    public bool InCutscene;
    public bool InMenu;

    void Update()
    {
        horizontalInp = Axis("Mouse X");
        verticalInp = Axis("Mouse Y");

        xInput = Axis("Horizontal");
        yInput = Axis("Vertical");
        menuInput = new Vector2(xInput, yInput);

        Firing = Button("Fire1");
        Reloading = Button("Reload");
        Interacting = Button("Interact");
        Sprinting = Button("Sprint");
    }

    float Axis(string axisName) => InCutscene ? 0 : Input.GetAxis(axisName);

    bool Button(string buttonName) => !InCutscene && Input.GetButton(buttonName);
}
