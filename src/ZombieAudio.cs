/*
 * Plays a zombie's footsteps, attacks and death sound. Index 0 of zombieAudioSource carries
 * attacks and death, and index 1 carries steps. Update only sets the step interval and step volume
 * from isRunning. The step timer advances only when other code calls FootStepFunction.
 */
using UnityEngine;

public class ZombieAudio : MonoBehaviour
{
    public AudioSource[] zombieAudioSource;
    public LayerMask woodLayer;
    public LayerMask softLayer;
    public LayerMask concreteLayer;
    public AudioClip[] FootStepArray;
    public AudioClip[] AttackArray;
    public AudioClip CurrentStepSound;
    public AudioClip DeathClip;


    public float footstepSpacing = 0.5f; // Time in seconds between footsteps
    float footstepCycleTimer = 0.0f; // Timer to track the footstep cycle
    public bool isRunning;
    public float volume;
    public float spacing;

    void Update()
    {
        if(isRunning)
        {
            spacing = footstepSpacing * 0.7f;
            zombieAudioSource[1].volume = volume * 1.5f;
        }
        else
        {
            spacing = footstepSpacing;
            zombieAudioSource[1].volume = volume;
        }
    }

    /// <summary>
    /// Each call adds one frame's deltaTime, so the interval holds only if this is called once per
    /// frame while walking.
    /// </summary>
    public void FootStepFunction()
    {
        // Increment the footstep cycle timer
        footstepCycleTimer += Time.deltaTime;
        // Check if it's time to play the next footstep sound
        if (footstepCycleTimer >= spacing) 
        {
            // Reset the footstep cycle timer
            footstepCycleTimer = 0.0f;
            // The clip played here was chosen by an earlier call, since the surface check runs
            // below it. On the first step it is whatever CurrentStepSound already held.
            zombieAudioSource[1].PlayOneShot(CurrentStepSound);
        }

        RaycastHit hit;

        // Same surface rule as the player: twelve clips are needed, and later hits override
        // earlier ones.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 1f, softLayer)) {
            CurrentStepSound = FootStepArray[Random.Range(0,4)];
        }
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 1f, woodLayer)) {
            CurrentStepSound = FootStepArray[Random.Range(4,8)];
        }
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 1f, concreteLayer)) {
            CurrentStepSound = FootStepArray[Random.Range(8,12)];
        }
    }

    public void AttackFunction() => zombieAudioSource[0].PlayOneShot(AttackArray[Random.Range(0,AttackArray.Length)]);
    public void DyingAudio() => zombieAudioSource[0].PlayOneShot(DeathClip);
}
