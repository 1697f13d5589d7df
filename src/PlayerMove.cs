/*
 * Moves the arcade avatar with a CharacterController from stick input and ends the round when its
 * HP runs out. Each frame the input becomes a direction relative to the avatar's facing,
 * normalized so diagonals are no faster, then scaled by speed.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    private ArcadeInputs arcadeInputs;
    private CharacterController controller;
    private ArcadeInteraction arcadeInteraction;
    public float yInp;
    public float xInp;
    public Vector3 moveDirection;
    public float speed;
    /// <summary>
    /// Lowered by ZombieBehaviour's contact attacks; at zero or below the machine is set to state 3
    /// every frame.
    /// </summary>
    public int HP;

    public GameObject arcadeMachine;

    void Awake()
    {
        arcadeInputs = gameObject.GetComponent<ArcadeInputs>();
        controller = gameObject.GetComponent<CharacterController>();
        arcadeInteraction = arcadeMachine.GetComponent<ArcadeInteraction>();

    }

    // Update is called once per frame
    void Update()
    {
        yInp = arcadeInputs.yInput;
        xInp = arcadeInputs.xInput;

        moveDirection = transform.forward * yInp;
        moveDirection += transform.right * xInp;
        moveDirection.Normalize();
        moveDirection *= speed;

        controller.Move(moveDirection * Time.deltaTime);

        if (HP <= 0)
        {
            arcadeInteraction.machineState = 3;
        }
    }

}
