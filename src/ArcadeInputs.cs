/*
 * Reads the device for the arcade avatar each frame, as Inputs does for the player: the move axes
 * and the fire button.
 */
using UnityEngine;

public class ArcadeInputs : MonoBehaviour
{
    public float xInput;
    public float yInput;
    public bool Firing;

    void Update()
    {
        xInput = Input.GetAxis("Horizontal");
        yInput = Input.GetAxis("Vertical");
        Firing = Input.GetButton("Fire1");
    }
}
