/*
 * Turns this object every frame so its forward axis faces Target.
 */
using UnityEngine;

public class Lookat : MonoBehaviour
{
    public Transform Target;  // The GameObject to look at.
    void Update()
    {
        transform.LookAt(Target);
    }
}
