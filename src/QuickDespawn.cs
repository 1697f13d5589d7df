using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuickDespawn : MonoBehaviour
{
    // Start is called before the first frame update
    void Awake()
    {
        StartCoroutine(DespawnDelay());
    }

    IEnumerator DespawnDelay()
    {
        yield return new WaitForSeconds(1);
        Destroy(this.gameObject);
    }
}
