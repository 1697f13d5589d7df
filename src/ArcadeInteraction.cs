/*
 * The arcade machine. The player interacting inside its trigger spends one token to play: the
 * zombies stand still, the player's movement and look stop and the arcade game is switched on.
 * PlayerMove or PickingABuff set machineState to 3 when the play is over; the arcade game is then
 * switched off and the player is given back control, once. The machine stays at 3, so each machine
 * is played once.
 */
using UnityEngine;

public class ArcadeInteraction : MonoBehaviour
{
    /// <summary>
    /// 0 until played, 1 while the mini-game runs, 3 once it is over.
    /// </summary>
    public int machineState;

    /// <summary>
    /// Holds the arcade camera, avatar, arcade zombie and buff choices.
    /// </summary>
    public GameObject arcadeGame;

    private GameObject player;
    private Inputs inputs;
    private StatsManager stats;
    private StopZombies stopZombies;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        inputs = player.GetComponent<Inputs>();
        stats = player.GetComponent<StatsManager>();
        stopZombies = GameObject.FindGameObjectWithTag("ZombieManager").GetComponent<StopZombies>();
    }

    void Update()
    {
        if (machineState == 3 && arcadeGame.activeSelf)
        {
            arcadeGame.SetActive(false);
            SetPlaying(false);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && inputs.Interacting && machineState == 0 && stats.tokens >= 1)
        {
            stats.tokens -= 1;
            machineState = 1;
            arcadeGame.SetActive(true);
            SetPlaying(true);
        }
    }

    void SetPlaying(bool playing)
    {
        stopZombies.inMachine = playing;
        player.GetComponent<Movement>().enabled = !playing;
        player.GetComponent<CameraRotation>().enabled = !playing;
    }
}
