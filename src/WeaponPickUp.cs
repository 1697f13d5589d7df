/*
 * Sells a weapon. While the Player stands in its trigger and does not already hold this weaponID,
 * it shows a price prompt. If they interact with at least pointReq kills, it copies its stats onto
 * the player's WeaponModifiers and spends the price from Kills. The prompt clears on purchase or
 * when the player leaves.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class WeaponPickUp : MonoBehaviour
{
    //weapon vars
    public int weaponType = 1;
    public float fireRate = 1f;
    public float burstRate = .1f;
    public float Spread = .5f;
    public float reloadTimer = 1f;
    public int bulletNum = 1;
    public int DMG = 10;
    private Inputs inputs;
    private StatsManager statsManager;
    private WeaponModifiers weaponModifiers;

    public int pointReq;

    public TextMeshProUGUI buyPrompt;

    public int reserveAmmo;

    public string WeaponName;

    public int weaponID;
    // Start is called before the first frame update
    private void Start()
    {
        
        // Needs an object tagged Player that carries StatsManager, Inputs and WeaponModifiers when
        // Start runs.
        statsManager = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsManager>();
        inputs = GameObject.FindGameObjectWithTag("Player").GetComponent<Inputs>();
        weaponModifiers = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponModifiers>();
        buyPrompt.text = null;

    }

    private void OnTriggerStay(Collider other)
    {
        // WeaponSwap stores this weaponID on the player, so the offer disappears once this weapon
        // is owned.
        if (other.tag == "Player" && weaponID != weaponModifiers.weaponID)
        {
            buyPrompt.text = (pointReq.ToString() + " points for "+ WeaponName);
            if (inputs.Interacting && pointReq <= statsManager.Kills)
            {
                other.GetComponent<PlayerAudio>().Purchase();
                WeaponSwap();
                buyPrompt.text = null;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            buyPrompt.text = null;
        }
    }

    private void WeaponSwap()
    {
        weaponModifiers.weaponType = weaponType;
        weaponModifiers.bulletNum = bulletNum;
        weaponModifiers.Spread = Spread;
        weaponModifiers.fireRate = fireRate;
        weaponModifiers.burstRate = burstRate;
        // The magazine and the reserve are both filled from reserveAmmo.
        weaponModifiers.ammoInMag = reserveAmmo;
        weaponModifiers.reserveAmmo = reserveAmmo;
        weaponModifiers.reloadTimer = reloadTimer;
        weaponModifiers.DMG = DMG;
        // Kills acts as the currency here. For example, 50 kills minus a 30 price leaves 20.
        statsManager.Kills = statsManager.Kills - pointReq;
        weaponModifiers.weaponID = weaponID;
    }
}
