/*
 * Spins a pickup about the vertical axis at 60 degrees per second and bobs it on a two-second
 * cycle. A Player entering its trigger gains one token and removes the pickup.
 */
using UnityEngine;

public class TokenBehaviour : MonoBehaviour
{
    private bool up;
    private float timer;
    private float yRot;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.GetComponent<StatsManager>().tokens += 1;
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        yRot += Time.deltaTime * 60;

        transform.rotation = Quaternion.Euler(0f, yRot, 0f);
        
        timer += Time.deltaTime;

        if (up)
        {
            transform.position += new Vector3(0, Time.deltaTime/8, 0);
        }

        if (!up)
        {
            transform.position += new Vector3(0, -Time.deltaTime/8, 0);
        }
        
        // The pickup rises at 1/8 unit per second during the first second of each cycle and sinks
        // during the second, so it returns to its starting height.
        if (timer <= 1)
        {
            up = true;
        }

        if (timer > 1)
        {
            up = false;
        }

        if (timer >= 2)
        {
            timer = 0;
        }
    }
}
