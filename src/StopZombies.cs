/*
 * Holds a single inMachine flag, which Awake clears to false.
 */
using UnityEngine;

public class StopZombies : MonoBehaviour
{
    public bool inMachine;
    
    private void Awake()
    {
        inMachine = false;
    }
}
