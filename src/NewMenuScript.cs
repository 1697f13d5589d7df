/*
 * Loads scene build index 1 when the player interacts while a collider stays in this trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewMenuScript : MonoBehaviour
{
    
    private GameObject player;
    private Inputs inputs;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        inputs = player.GetComponent<Inputs>();
    }

    /// <summary>
    /// Called each physics step for any staying collider, whichever it is.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // you need a collider to enter
        
            if(inputs.Interacting == true)
            {
                SceneManager.LoadScene(1);
            }
        
    }
}
