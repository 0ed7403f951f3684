using UnityEngine;
using System.Collections;

//Spawns the explosion sound, launches the part and spawns an extra explosion after a delay
public class ShankExplosionEffect2 : MonoBehaviour
{
    public Transform explosionSound;
    public Transform extraExplosion;

    // Use this for initialization
    void Start()
    {
        AudioSource source = GetComponent<AudioSource>();
        Rigidbody2D smallParts = transform.GetComponent<Rigidbody2D>();

        Instantiate(explosionSound, transform.position, transform.rotation);
        // Started before the early return, so the delayed explosion and destruction happen with or
        // without a Rigidbody2D.
        StartCoroutine(DelayExplosion());

        // Shoot the parts in a random direction
        if (smallParts == null)
        {
            Destroy(gameObject, Random.Range(3f, 5f)); // destroy particles if they have no rigidbody2D
            return;
        }
        Vector3 ApplyForce = new Vector3(Random.Range(-200, 200), Random.Range(0, 100), 0);
        smallParts.AddForce(ApplyForce);
        smallParts.AddTorque(Random.Range(-10f, 10f));
    }

    /// <summary>
    /// After 1.8 s spawns extraExplosion if one is set, then always destroys this object.
    /// </summary>
    IEnumerator DelayExplosion()
    {
        yield return new WaitForSeconds(1.8f);

        if (extraExplosion == null)
        {
            Destroy(gameObject);
            yield break;
        }

        Instantiate(extraExplosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
