using UnityEngine;

public class ShankDeathExplosion : MonoBehaviour
{
    public float camShakeAmt = 0.005f; // amount to shake
    public float camShakeLength = 0.5f; // length to shake

    CameraShake camShake; // reference to our camera's shake script

    // Use this for initialization
    void Start()
    {
        // Shake Camera
        camShake = GameMaster.gm.GetComponent<CameraShake>();
        camShake.Shake(camShakeAmt, camShakeLength);

        // If theres no rigidbody then its a particle effect - remove it and don't launch
        Rigidbody2D particle = transform.GetComponent<Rigidbody2D>();
        if (particle == null)
        {
            Destroy(gameObject, Random.Range(3f, 5f));
            return;
        }

        // Shoot the parts in a random direction
        Vector3 ApplyForce = new Vector3(Random.Range(-200, 200), Random.Range(50, 300), 0);
        particle.AddForce(ApplyForce);

        particle.AddTorque(Random.Range(1f, 20f));

        Destroy(gameObject, Random.Range(3f, 5f));
    }
}
