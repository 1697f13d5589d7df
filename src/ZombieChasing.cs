/*
 * Moves a zombie's NavMeshAgent toward the Player every physics step and holds it still while the
 * ZombieManager's StopZombies reports inMachine. When the player is within attackRange on
 * playerMask, the zombie stops and plays its attack animation and sound. After one second it
 * damages the player only if they are still in range. attackBool lets only one attack run at a
 * time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class ZombieChasing : MonoBehaviour
{
    private ZombieAudio zombieAudio;
    public NavMeshAgent agent;
    public Transform playerTrans;
    public GameObject playerOBJ;
    public LayerMask playerMask;
    StopZombies stopZombies;

    public float attackRange = 1f;
    public bool attackBool;

    public Animator anim;

    private void Awake()
    {
        playerTrans = GameObject.FindGameObjectWithTag("Player").transform;
        playerOBJ = playerTrans.gameObject;
        agent = GetComponent<NavMeshAgent>();
        zombieAudio = GetComponent<ZombieAudio>();
        anim = GetComponent<Animator>();
        stopZombies = GameObject.FindGameObjectWithTag("ZombieManager").GetComponent<StopZombies>();
    }

    private void FixedUpdate()
    {
        if (stopZombies.inMachine)
        {
            // Setting its own position as the destination keeps the agent in place.
            agent.SetDestination(transform.position);
        }
        if (!stopZombies.inMachine)
        {
            if (Physics.CheckSphere(transform.position, attackRange, playerMask))
            {
                Attack();
            }
            else
            {
                Chase();
                // Footsteps are requested on every physics step spent chasing.
                zombieAudio.FootStepFunction();
            }
        }
    }
    
    void Chase()
    {
        agent.SetDestination(playerTrans.position);
    }

    void Attack()
    {
        if (attackBool != true)
        {
            attackBool = true;
            anim.SetBool("Attacking", true);
            agent.SetDestination(transform.position);
            StartCoroutine(HitDelay());
        }
        
    }

    IEnumerator HitDelay()
    {
        zombieAudio.AttackFunction();
        // Range is checked again after the one-second wind-up, so a player who has moved away
        // takes no hit.
        yield return new WaitForSeconds(1);
        if (Physics.CheckSphere(transform.position, attackRange, playerMask))
        {
            playerOBJ.GetComponent<StatsManager>().playerHit();
        }
        anim.SetBool("Attacking", false);
        attackBool = false;
    }
}
