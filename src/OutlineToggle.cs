/*
 * Each frame, casts a ray forward from this object. If it hits something on the Zombie layer, that
 * zombie's Outline is enabled, a different zombie outlined before is switched off and look
 * sensitivity is halved. If it hits anything else, the last outlined zombie is switched off and
 * sensitivity is restored.
 */
using UnityEngine;

public class OutlineToggle : MonoBehaviour
{
    private CameraRotation camRot;
    public GameObject LastLookedAtZombie;

    void Awake()
    {
        camRot = GetComponent<CameraRotation>();
    }

    // Update is called once per frame
    void Update()
    {
        int zombieLayer = LayerMask.NameToLayer("Zombie");

        RaycastHit hit;

        // The length of the direction vector does not limit the ray, so it has no distance limit.
        // If the ray hits nothing, neither branch runs and the outline and multiplier stay as they
        // were.
        if (Physics.Raycast(transform.position, transform.forward * 15, out hit))
        {
            if (hit.collider.gameObject.layer == zombieLayer)
            {
                camRot.multiplier = 0.5f;
                if (LastLookedAtZombie != null && LastLookedAtZombie != hit.collider.gameObject && LastLookedAtZombie.GetComponent<Outline>() != null)
                {
                    LastLookedAtZombie.GetComponent<Outline>().enabled = false;
                }
                LastLookedAtZombie = hit.collider.gameObject;
                
                if(LastLookedAtZombie.GetComponent<Outline>() != null)
                {
                    LastLookedAtZombie.GetComponent<Outline>().enabled = true;
                }
            }
            else
            {
                camRot.multiplier = 1f;

                if (LastLookedAtZombie != null && LastLookedAtZombie.GetComponent<Outline>() != null)
                {
                    LastLookedAtZombie.GetComponent<Outline>().enabled = false;
                }
            }
        }        
    }
}
