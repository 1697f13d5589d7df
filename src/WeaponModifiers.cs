/*
 * Fires the player's gun. While fire is held and no shot or reload is running, canShoot is cleared
 * and a coroutine for the current weapon type starts; each coroutine sets canShoot again after
 * fireRate seconds. Every shot spawns a visual bullet and does a hitscan raycast on the zombie
 * layer, which can damage the first zombie hit and one more behind it. The magazine refills to
 * reserveAmmo on demand or automatically when empty, so reserveAmmo works as the magazine size and
 * this code never lowers it.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class WeaponModifiers : MonoBehaviour
{
    private Inputs inputs;
    private PlayerAudio playerAudio;
    public GameObject Bullet;
    public Transform Cam;
    public Transform Gun;
    public Transform GunCast;
    private bool canShoot;
    private bool reloading;
    public Vector3 bloom;

    public int DMG = 1;
    /// <summary>
    /// 1 fires one shot per cycle, 2 fires bulletNum shots burstRate seconds apart (fewer when the
    /// magazine runs out), and 3 fires bulletNum spread pellets for one round of ammo.
    /// </summary>
    public int weaponType = 1;
    public float fireRate = 1f;
    public float burstRate = 0.1f;
    public float Spread = 0.5f;
    public float reloadTimer = 1f;

    public int bulletNum = 1;
    public int ammoInMag;
    public int reserveAmmo;

    public LayerMask zombieLayer;
    public GameObject hitImpact;

    public bool dmgBuff;
    public int weaponID;

    public TextMeshProUGUI ammoUI;

    void Awake()
    {
        inputs = GetComponent<Inputs>();
        playerAudio = GetComponent<PlayerAudio>();
        canShoot = true;
        Cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // The player starts with a full magazine.
        ammoInMag = reserveAmmo;
    }

    // Update is called once per frame
    void Update()
    {
        if (inputs.Firing && reloading == false && canShoot == true)
        {
            canShoot = false;

            if(weaponType == 1)
            {
                StartCoroutine(FullAuto());
            }

            if(weaponType == 2)
            {
                StartCoroutine(Burst());
            }

            if(weaponType == 3)
            {
                StartCoroutine(Shotgun());
            }

            
        }

        // A manual reload is skipped when the magazine is already full.
        if (inputs.Reloading & reloading == false & ammoInMag != reserveAmmo)
        {
            StartCoroutine(Reload());
            reloading = true;
        }

        ammoUI.text = "Ammo: " + ammoInMag.ToString() + "/" + reserveAmmo.ToString();

    }


    private void FixedUpdate()
    {
        // Reloads automatically when the magazine is empty; the reloading flag stops a second
        // Reload coroutine from starting while one is waiting.
        if(ammoInMag <= 0 && reloading == false)
        {
            StartCoroutine(Reload());
            reloading = true;
        }
    }



    public void bulletFunction()
    {
        
        playerAudio.GunShot();
        RaycastHit hit;
        float Damage;

        // With dmgBuff, a DMG of 1 becomes 1.5 damage per hit.
        if(dmgBuff == true)
        {
            Damage = DMG * 1.5f;
        }
        else
        {
            Damage = DMG;
        }
        

        // bloom only moves the ray's starting point; the ray still goes straight along the gun's
        // forward direction. The object hit needs a ZombieHP component.
        if(Physics.Raycast(GunCast.position + bloom, GunCast.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, zombieLayer))
        {
            Debug.Log("Did Hit");
            hit.collider.GetComponent<ZombieHP>().HP -= Damage;
            hit.collider.GetComponent<ZombieHP>().isHit();


            // A second ray, cast from the first zombie's centre in the same direction, damages one
            // more zombie behind it. It reuses hit, so it replaces the first result.
            if(Physics.Raycast(hit.collider.transform.position, GunCast.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, zombieLayer))
            {
                Debug.Log("Did Hit");
                hit.collider.GetComponent<ZombieHP>().HP -= Damage;
                hit.collider.GetComponent<ZombieHP>().isHit();
            }
        }
        
    }


    IEnumerator FullAuto()
    {
        bloom = new Vector3(0, 0, 0);
        Instantiate(Bullet, Gun);
        bulletFunction();
        ammoInMag -= 1;
        yield return new WaitForSeconds(fireRate);
        canShoot = true;
    }

    IEnumerator Burst()
    {
        for (int i = 0; i < bulletNum && ammoInMag > 0; i++)
        {
            bloom = new Vector3(0, 0, 0);
            Instantiate(Bullet, Gun);
            bulletFunction();
            ammoInMag -= 1;
            yield return new WaitForSeconds(burstRate);
        }
        yield return new WaitForSeconds(fireRate);
        canShoot = true;
    }

    IEnumerator Shotgun()
    {
        for (int i = 0; i < bulletNum; i++)
        {
            // Each pellet gets a random offset of up to Spread on x and y, applied to both its
            // bullet and its ray; with Spread 0.5 this falls within a 1 × 1 square.
            bloom = new Vector3(Random.Range(-Spread, Spread), Random.Range(-Spread, Spread), 0);
            Instantiate(Bullet, Gun.position + bloom, Gun.rotation);
            bulletFunction();
        }
        // Only one round is used, however many pellets are fired.
        ammoInMag -= 1;
        yield return new WaitForSeconds(fireRate);
        canShoot = true;
    }

    IEnumerator Reload()
    {
        playerAudio.Reload();
        yield return new WaitForSeconds(reloadTimer);
        // Refills fully after reloadTimer seconds; fire input is ignored until then because
        // reloading is true.
        ammoInMag = reserveAmmo;
        reloading = false;

    }
}
