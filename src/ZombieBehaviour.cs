/*
 * Drives an arcade zombie. Every frame it walks straight at the player transform and faces it.
 * While touching the arcade avatar it slows down and deals one HP of damage per second of contact.
 * ZombieType selects an extra behaviour run in LateUpdate: 1 regenerates when badly hurt, 2 dashes
 * periodically and 3 turns invisible at intervals. When HP reaches zero, the death animation and
 * material are applied; after 0.4 seconds the win options appear and the zombie is destroyed,
 * spawning an explosion and a burst of particles.
 */
using System.Collections;
using UnityEngine;

public class ZombieBehaviour : MonoBehaviour
{
    public Transform player;
    public float speed = 1f;
    public float defaultSpeed = 3f;
    public int ZombieType;
    public float HP = 100f;
    public float startHP = 100f;
    /// <summary>
    /// Counts seconds of continuous contact with the avatar; it is reset on exit, so damage only
    /// builds up while touching.
    /// </summary>
    public float attackTimer;

    public GameObject deathParticals;
    public GameObject explosion;

    public Material deathMat;

    public Animator anim;

    public GameObject winOptions;

    float regenTimer;
    public GameObject greenParticles;

    float dashTimer;

    float invisTimer;
    public GameObject skin;

    void Awake()
    {
        anim = GetComponent<Animator>();
        startHP = HP;
    }

    // Update is called once per frame
    void Update()
    {
        float step = Time.deltaTime * speed;
        transform.position = Vector3.MoveTowards(transform.position, player.position, step);
        transform.LookAt(player);

        if (HP <= 0)
        {
            anim.SetBool("Dead", true);
            // Relies on the first child holding the zombie's visible Renderer.
            transform.GetChild(0).gameObject.GetComponent<Renderer>().material = deathMat;
            StartCoroutine(Death());
        }
        

    }


    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "ArcadePlayer")
        {
            speed = 0.2f;
            attackTimer += Time.deltaTime;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "ArcadePlayer")
        {
            speed = defaultSpeed;
            attackTimer = 0f;
        }
    }

    private void LateUpdate()
    {
        // Once contact time passes one second, the timer restarts and one HP is taken from
        // PlayerMove, so steady contact costs about one HP per second.
        if(attackTimer > 1)
        {
            attackTimer = 0f;
            player.GetComponent<PlayerMove>().HP -= 1;
        }

        if (ZombieType == 1)
        {
            Ztank();
        }

        if (ZombieType == 2)
        {
            ZSpeed();
        }

        if (ZombieType == 3)
        {
            ZInvis();
        }
    }

    void OnDestroy()
    {
        Instantiate(explosion, transform.position, transform.rotation);

        // Twenty particles spawn at random points within 0.6 units of the centre on each axis.
        for (int i = 0; i < 20; i++) 
        {
            Instantiate(deathParticals, new Vector3(Random.Range(transform.position.x - 0.6f, transform.position.x + 0.6f), Random.Range(transform.position.y - 0.6f, transform.position.y + 0.6f), Random.Range(transform.position.z - 0.6f, transform.position.z + 0.6f)), transform.rotation);
        }
    }


    IEnumerator Death()
    {
        yield return new WaitForSeconds(0.4f);
        winOptions.SetActive(true);
        Destroy(this.gameObject);
    }






    public void Ztank()
    {
               
        // Regeneration runs only below half of startHP. With startHP 100, it begins under 50 and
        // adds 5 HP every 0.5 seconds until HP reaches 50 or more.
        if(HP < startHP/2)
        {
            regenTimer += Time.deltaTime;
            greenParticles.SetActive(true);
            if(regenTimer >= 0.5f)
            {
                regenTimer = 0f;
                HP += 5;
            }
        }
        else
        {
            greenParticles.SetActive(false);
        }
        
    }

    public void ZSpeed()
    {
        dashTimer += Time.deltaTime;

        // Runs on a 2.5-second cycle: for the last half second speed is 10, then both values go
        // back to 3. defaultSpeed changes too, so leaving the avatar's trigger restores the speed
        // of the current phase.
        if (dashTimer >= 2f)
        {
            speed = 10f;
            defaultSpeed = 10f;
        }

        if(dashTimer >= 2.5f)
        {
            dashTimer = 0f;
            speed = 3f;
            defaultSpeed = 3f;
        }
    }

    public void ZInvis()
    {
        invisTimer += Time.deltaTime;

        // The zombie is visible for 2 seconds, then hidden for 2, on a repeating 4-second cycle.
        if(invisTimer >= 2f)
        {
            skin.SetActive(false);
        }

        if(invisTimer >= 4f)
        {
            invisTimer = 0f;
            skin.SetActive(true);
        }
    }
}
