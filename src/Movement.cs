/*
 * Moves the player with a CharacterController from the move input, as PlayerMove does for the
 * arcade avatar. Each frame the input becomes a direction relative to the player's facing,
 * normalized so diagonals are no faster, then scaled by walkSpeed, or sprintSpeed while sprinting.
 * SpeedBuff raises both speeds.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    private Inputs inputs;
    private CharacterController controller;
    private PlayerAudio playerAudio;
    public float yInp;
    public float xInp;
    public Vector3 moveDirection;
    public float walkSpeed = 1.5f;
    public float sprintSpeed = 2f;

    void Awake()
    {
        inputs = gameObject.GetComponent<Inputs>();
        controller = gameObject.GetComponent<CharacterController>();
        playerAudio = gameObject.GetComponent<PlayerAudio>();
    }

    // Update is called once per frame
    void Update()
    {
        yInp = inputs.yInput;
        xInp = inputs.xInput;

        moveDirection = transform.forward * yInp;
        moveDirection += transform.right * xInp;
        moveDirection.Normalize();

        // PlayerAudio takes its step pace and volume from isRunning.
        playerAudio.isRunning = inputs.Sprinting;
        float speed = inputs.Sprinting ? sprintSpeed : walkSpeed;

        controller.Move(moveDirection * speed * Time.deltaTime);
    }
}
