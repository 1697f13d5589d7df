using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Serialization;

public class Invis : MonoBehaviour
{ 
    private ZombieHP zHP; // the zombie's hp
    private float timer; // timer for when the buff activates
    public GameObject token;
    [FormerlySerializedAs("Zskin")] public GameObject skin;
    // Start is called before the first frame update
    void Awake()
    {
        zHP = GetComponent<ZombieHP>();
    }

    // Update is called once per frame
    void Update()
    {
        //runs the invisibility buff
        invisBuff();
    }

    public void invisBuff()
    {
        timer += Time.deltaTime;

        if (timer >= 2)
        {
            skin.SetActive(false);
        }
        
        if (timer >= 4) // when buff ends
        {
            timer = 0; //reset timer
            skin.SetActive(true);
        }

    }

    private void OnDestroy()
    {
        transform.parent = null;
        Instantiate(token, this.transform.position, this.transform.rotation, null);
    }
}
