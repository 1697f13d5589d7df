/*
 * Holds a zombie's health and turns it into behaviour each frame: berserk speed when low, and a
 * one-time death sequence at zero. Starting HP rises with the Spawning manager's zombieHPScale. A
 * death frees a spawn slot and counts the kill in Spawning, and adds to the player's Kills, which
 * weapon pickups spend as points. isHit flashes the mesh red for 0.2 seconds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class ZombieHP : MonoBehaviour
{
    ZombieAudio zombieAudio;

    //objects
    public Spawning spawning;
    public StatsManager statsManager;


    //zombie stats
    [HideInInspector] public float HP = 98.5f;
    public float speed;
    public NavMeshAgent agent;
    public Animator anim;

    //waves
    public Material deathMat;
    public bool dead;
    public GameObject deathParticals;
    public GameObject explosion;
    public Material zombieMat;

    // Start is called before the first frame update
    void Awake()
    {
        dead = false;
        zombieAudio = GetComponent<ZombieAudio>();
        spawning = GameObject.FindGameObjectWithTag("ZombieManager").GetComponent<Spawning>();
        statsManager = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsManager>();
        // For example, with zombieHPScale at 3 a zombie starts at 101.5 HP.
        HP = 98.5f + spawning.zombieHPScale;
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        agent.speed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        if (HP <= 0)
        {
            agent.SetDestination(transform.position);
            anim.SetBool("Dead", true);
            anim.SetBool("Beserk", false);
            transform.GetChild(0).gameObject.GetComponent<Renderer>().material = deathMat;
            // This runs every frame while HP is zero or below. The dead flag in Death lets only
            // the first coroutine act.
            StartCoroutine(Death());
        }

        // The bound reduces to HP <= zombieHPScale, so the zombie turns berserk after losing 98.5
        // HP. At scale 3 that happens at 3 HP or below, and it then runs at five times its speed.
        if (HP <= 100 + spawning.zombieHPScale - 100 && HP > 0)
        {
            anim.SetBool("Beserk", true);
            agent.speed = speed * 5;
        }
    }

    void DeathAnimation()
    {
        spawning.zombiesKilled++;
        // Raising ZombieLimit lets Spawning create another zombie.
        spawning.ZombieLimit++;
        statsManager.Kills++;
        Instantiate(explosion, transform.position, transform.rotation);
        for (int i = 0; i < 20; i++)
        {
            Instantiate(deathParticals,
                new Vector3(Random.Range(transform.position.x - .6f, transform.position.x + .6f),
                    Random.Range(transform.position.y - .6f, transform.position.y + .6f),
                    Random.Range(transform.position.z - .6f, transform.position.z + .6f)), transform.rotation);
        }
    }

    public void isHit()
    {
        StartCoroutine(visualFeedback());
    }

    IEnumerator visualFeedback()
    {
        GetComponentInChildren<SkinnedMeshRenderer>().material.color = new Color32(255, 1, 1, 255);
        yield return new WaitForSeconds(.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().material.color = zombieMat.color;
    }

    IEnumerator Death()
    {
        if (!dead)
        {
            dead = true;
            zombieAudio.DyingAudio();
            yield return new WaitForSeconds(.4f);
            DeathAnimation();
            yield return new WaitForSeconds(.1f);
            Destroy(this.gameObject);
        }
    }
}
