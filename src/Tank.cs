using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class Tank : MonoBehaviour
{
    private ZombieHP zHP; // the zombie's hp
    public float maxHP;
    private float timer; // timer for when the buff activates
    [FormerlySerializedAs("GreenParticles")] public GameObject greenParticles;
    public GameObject token;
    // Start is called before the first frame update
    void Awake()
    {
        zHP = GetComponent<ZombieHP>();

        StartCoroutine(newStartHP());
    }

    // Update is called once per frame
    void Update()
    {
        //runs the regen buff
        RegenBuff();
    }

    IEnumerator newStartHP()
    {
        yield return new WaitForEndOfFrame();
        zHP.HP = zHP.HP + (zHP.HP * 0.5f);
        maxHP = zHP.HP;
    }

    public void RegenBuff()
    {
        if (zHP.HP < maxHP/2)
        {
            timer += Time.deltaTime;

            greenParticles.SetActive(true);

            if (timer >= 3) // when buff activates
            {
                timer = 0; //reset timer
                zHP.HP += maxHP / 20; // add a small chunk of HP back

                
            }
        }
        else
        {
            greenParticles.SetActive(false);
        }
        
    }

    private void OnDestroy()
    {
        transform.parent = null;
        Instantiate(token, this.transform.position, this.transform.rotation, null);
    }
}
