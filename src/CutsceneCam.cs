/*
 * Runs a one-time slow-motion shot toward an object tagged Zombie, with camState counting steps 0
 * to 3. Nothing happens until such an object exists. Then the player camera is switched off and
 * time slows. The camera drifts and rolls toward the zombie while its Outline and Text are shown.
 * Finally the player view and normal time return, and this object is destroyed.
 */
using UnityEngine;

public class CutsceneCam : MonoBehaviour
{
    public GameObject Zombie; // The GameObject tagged "Zombie."
    public GameObject PlayerCam;
    public GameObject Text;
    public GameObject PlayerDisplay;
    public float timer;
    private Inputs inputs;
    public float camSpeed;
    public float camRot;
    public int camState;

    private void Awake()
    {
        inputs = GameObject.FindGameObjectWithTag("Player").GetComponent<Inputs>();
        camState = 0;
    }

    void Update()
    {
        Zombie = GameObject.FindGameObjectWithTag("Zombie");

        if (Zombie != null) {
            // These are separate ifs, so state 0 falls through to state 1 in the same frame.
            if(camState == 0)
            {
                transform.LookAt(Zombie.transform.position);
                PlayerCam.SetActive(false);  
                gameObject.GetComponent<Camera>().enabled = true;
                
                inputs.InCutscene = true;
                // Time.deltaTime is scaled by this, so the timers run twenty times slower than
                // real time. A timer of 0.05 takes about one real second, and 0.25 about five.
                Time.timeScale = 0.05f; 
                camState = 1;    
            }

            if(camState == 1)
            {
                // Each frame covers deltaTime times camSpeed of the remaining distance, so the
                // camera slows as it nears the zombie.
                transform.position = Vector3.Lerp(transform.position, Zombie.transform.position, Time.deltaTime * camSpeed);

                transform.rotation = Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y,
                    transform.eulerAngles.z + Time.deltaTime * camRot);

                Zombie.GetComponent<Outline>().enabled = true;
                Text.SetActive(true);

                timer += Time.deltaTime;
                if (timer >= 0.05f)
                {
                    camState = 2;
                    timer = 0;
                }
            }
            if(camState == 2)
            {
                Zombie.GetComponent<Outline>().enabled = true;
                timer += Time.deltaTime;
                if (timer >= 0.25f)
                {
                    camState = 3;
                    timer = 0;
                }
            }
            if(camState == 3)
            {
                PlayerDisplay.SetActive(true);
                PlayerCam.SetActive(true);
                inputs.InCutscene = false;
                Time.timeScale = 1;
                Destroy(gameObject);  
            }
        }
    }
}
