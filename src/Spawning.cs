using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Spawning : MonoBehaviour
{
    StopZombies stopZombies;
    public GameObject ZombiePrefab;
    public GameObject[] Specials;
    public int ZombieLimit = 1;
    public int zombiesInRound = 1;

    public GameObject[] Spawners;

    public bool isSpawning;

    public bool specialSpawned;

    public int roundNum = 1;

    public float zombieHPScale = 0;

    public float SpawnCDTimer;
    
    public float StartTimeCD;

    public int zombiesKilled;

    // Start is called before the first frame update
    void Awake()
    {
        isSpawning = false;
        stopZombies = GetComponent<StopZombies>();
    }

    // Update is called once per frame
    void Update()
    {
       
        //counts down the spawn cooldown while zombies may spawn
        if (ZombieLimit > 0 & !stopZombies.inMachine)
        {
            SpawnCDTimer -= Time.deltaTime;
        }
    }

    void LateUpdate()
    {
        Spawners = GameObject.FindGameObjectsWithTag("Spawner");
        if (ZombieLimit > 0 && SpawnCDTimer <= 0)
        {
            SpawnCDTimer = StartTimeCD;
            isSpawning = true;
            int index = Random.Range(0, Spawners.Length);
            Instantiate(ZombiePrefab, Spawners[index].transform.position, transform.rotation);
            ZombieLimit--;
            zombiesKilled = 0;
            NextRound();
        }
        //if round is at y, spawn special
        if (roundNum % 20 == 0 & !specialSpawned) 
        {
            specialSpawned = true;
            int index = Random.Range(0, Spawners.Length);
            Instantiate(Specials[Random.Range(0, Specials.Length)], Spawners[index].transform.position,
                transform.rotation);
        }
        
    }

    public void NextRound()
    {
        //adds to the round and changes the other variables in the games
        roundNum++;

        zombieHPScale += 1.5f;

        specialSpawned = false;

        if (StartTimeCD >= 2)
        {
            StartTimeCD -= .1f;
        }
    }
}
