/*
 * Grows the object equally on every axis at expolsionRadius units per second, then destroys it 0.3
 * seconds after it appears.
 */
using UnityEngine;

public class DeathCubeScript : MonoBehaviour
{
    public float Timer;

    public float expolsionRadius;
    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        // At expolsionRadius 10, each axis has grown by about 3 units by the time it is destroyed.
        gameObject.transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * expolsionRadius, transform.localScale.y + Time.deltaTime*expolsionRadius, transform.localScale.z + Time.deltaTime * expolsionRadius);
        if (Timer >= .3f)
        {
            Destroy(gameObject);
        }
        
    }
}
