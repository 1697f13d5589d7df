/*
 * Plays the player's footsteps, gunshots, reloads and purchase sounds through three audio sources.
 * Each frame, Update picks the step interval and walk volume from isRunning. While the Movement
 * component reports a nonzero xInp or yInp, it counts time until a step is due. FootStepFunction
 * then picks a clip for the surface underfoot, and that step plays.
 */
using UnityEngine;

public class PlayerAudio : MonoBehaviour
{
    public AudioSource WalkAS;
    public AudioSource GunAS;
    public AudioSource BuyAS;
    public LayerMask woodLayer;
    public LayerMask softLayer;
    public LayerMask concreteLayer;
    public AudioClip[] FootStepArray;
    public AudioClip[] GunShotArray;
    public AudioClip CurrentStepSound;
    public AudioClip reload;
    public AudioClip buy;


    public float footstepSpacing = 0.5f; // Time in seconds between footsteps
    float footstepCycleTimer = 0.0f; // Timer to track the footstep cycle
    public bool isRunning;
    public float volume;

    void Update()
    {
        float spacing;
        if(isRunning)
        {
            // Running cuts the interval to 70 percent, so the default 0.5 s becomes 0.35 s, and it
            // raises walk volume by half.
            spacing = footstepSpacing * 0.7f;
            WalkAS.volume = volume * 1.5f;
        }
        else
        {
            spacing = footstepSpacing;
            WalkAS.volume = volume;
        }
        // Check if the player is moving
        if (GetComponent<Movement>().xInp != 0 || GetComponent<Movement>().yInp != 0) 
        {
            // Increment the footstep cycle timer
            footstepCycleTimer += Time.deltaTime;

            // Check if it's time to play the next footstep sound
            if (footstepCycleTimer >= spacing) 
            {
                // Reset the footstep cycle timer
                footstepCycleTimer = 0.0f;
                // Play the footstep sound
                FootStepFunction();
                WalkAS.PlayOneShot(CurrentStepSound);
            }
        }
    }

    /// <summary>
    /// FootStepArray needs at least twelve clips, because integer Random.Range excludes its upper
    /// bound: soft picks 0 to 3, wood 4 to 7 and concrete 8 to 11. If no ray hits within 1 unit,
    /// the previous clip is kept. If several rays hit, the later check wins.
    /// </summary>
    void FootStepFunction()
    {
        RaycastHit hit;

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

    public void GunShot() => GunAS.PlayOneShot(GunShotArray[Random.Range(0,GunShotArray.Length)]);
    public void Reload() => GunAS.PlayOneShot(reload);
    public void Purchase() => BuyAS.PlayOneShot(buy);
}
