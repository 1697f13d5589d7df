/*
 * Applies the buffs picked in the arcade to the player's movement, stats and weapon. HPBuff,
 * SpeedBuff and DMGBuff each set fixed values once. Regeneration instead stays on through
 * regenActive and is ticked every LateUpdate.
 */
using UnityEngine;

public class Buffs : MonoBehaviour
{
    private Movement movement;
    private StatsManager stats;

    private WeaponModifiers weaponModifiers;

    float timer;

    public bool regenActive;


    private void Awake()
    {
        movement = GetComponent<Movement>();
        stats = GetComponent<StatsManager>();

        weaponModifiers = GetComponent<WeaponModifiers>();
    }

    public void LateUpdate()
    {
        if (regenActive == true)
        {
            RegenBuff();
        }
    }

    public void RegenBuff()
    {
        // Adds 1 HP every 3 seconds, only while HP is below half of MaxHP. Above that the timer
        // pauses rather than resets.
        if (stats.HP < stats.MaxHP/2)
        {
            timer += Time.deltaTime;
            if (timer >= 3)
            {
                timer = 0;
                stats.HP += 1;
            }
            
        }
    }

    public void HPBuff()
    {
        stats.MaxHP = 9;
        stats.HP = stats.MaxHP;
    }

    public void SpeedBuff()
    {
        movement.walkSpeed = 2.25f;
        movement.sprintSpeed = 2.5f;
    }

    public void DMGBuff()
    {
        weaponModifiers.dmgBuff = true;
    }

}
