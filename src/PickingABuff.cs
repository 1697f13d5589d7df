/*
 * Lets the arcade avatar choose one buff by standing in this object's trigger and firing. The
 * choice is applied to the real player's Buffs component, and the arcade machine is set to state
 * 3. Picks are blocked until one second after Awake, when Delay sets interactionActive. The
 * highlight object (shader) is hidden while the avatar is inside the trigger and shown again when
 * it leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickingABuff : MonoBehaviour
{

    public GameObject player;
    public GameObject arcadeMachine;

    private Buffs buffs;
    bool interactionActive;

    public GameObject shader;

    /// <summary>
    /// 1 turns on regeneration, 2 raises max HP, 3 raises speed and 4 enables bonus damage; any
    /// other value applies nothing, but the machine state is still set to 3.
    /// </summary>
    public int buffIndex;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        buffs = player.GetComponent<Buffs>();
        interactionActive = false;
        StartCoroutine(Delay());  
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.tag == "ArcadePlayer")
        {
            shader.SetActive(false);
            if (other.GetComponent<ArcadeInputs>().Firing && interactionActive == true)
            {
                Debug.Log(this.gameObject.name + "Picked");

                BuffIndexFunction();

                arcadeMachine.GetComponent<ArcadeInteraction>().machineState = 3;
            } 
        }    
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "ArcadePlayer")
        {
            shader.SetActive(true);
        }
    }

    public void BuffIndexFunction()
    {
        if (buffIndex == 1)
        {
            buffs.regenActive = true;

        }
        else if (buffIndex == 2)
        {
            buffs.HPBuff();
        }
        else if (buffIndex == 3)
        {
            buffs.SpeedBuff();
        }
        else if (buffIndex == 4)
        {
            buffs.DMGBuff();
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1);
        interactionActive = true;
    }

}
