using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Serialization;

public class Speed : MonoBehaviour
{ 
    private ZombieHP zHP; // the zombie's hp
    private float timer; // timer for when the buff activates
    public GameObject token;
    // Start is called before the first frame update
    void Awake()
    {
        zHP = GetComponent<ZombieHP>();
    }

    // Update is called once per frame
    void Update()
    {
        //runs the speed buff
        speedBuff();
    }

    public void speedBuff()
    {
        timer += Time.deltaTime;

        if (timer >= 3)
        {
            zHP.speed = 3;
            GetComponent<NavMeshAgent>().speed = 2;
        }
        
        if (timer >= 3.5) // when buff ends
        {
            timer = 0; //reset timer
            zHP.speed = 1;
            GetComponent<NavMeshAgent>().speed = 1;
        }

        

    }
    private void OnDestroy()
    {
        transform.parent = null;
        Instantiate(token, this.transform.position, this.transform.rotation, null);
    }
}
