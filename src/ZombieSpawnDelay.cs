/*
 * Works as a one-second spawn marker. It destroys itself after a second, and on destruction spawns
 * one of the first two ZombiePref entries at its position, detached from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieSpawnDelay : MonoBehaviour
{
    public GameObject[] ZombiePref;
    public GameObject spawnedObj;
    // Start is called before the first frame update
    void Awake()
    {
        StartCoroutine(SpawnDelay());
    }

    IEnumerator SpawnDelay()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        spawnedObj = Instantiate(ZombiePref[UnityEngine.Random.Range(0, 2)], transform);
        spawnedObj.transform.parent = null;
    }
}
