/*
 * Moves a visual bullet straight ahead at projectileSpeed, separate from the gun. It is removed
 * after lifeTime seconds, or 0.2 seconds after hitting anything not tagged Player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletBehavior : MonoBehaviour
{
    public float projectileSpeed;
    public float lifeTime = 1f;
    Rigidbody rb;

    public GameObject hitImpact;

    void Awake()
    {
        // Unparenting lets the bullet fly on its own instead of moving with the gun it was spawned
        // under.
        transform.parent = null;
        rb = GetComponent<Rigidbody>();
        StartCoroutine(LifeSpan());
    }

    public void Update()
    {
        // Velocity is set again every frame, so collisions cannot change its course; setting
        // projectileSpeed to 0 stops it in place.
        rb.velocity = transform.forward * projectileSpeed;
    }

    IEnumerator LifeSpan()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag != "Player")
        {
            StartCoroutine(delay());
        }
    }



    IEnumerator delay()
    {
        projectileSpeed = 0;
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }


}
