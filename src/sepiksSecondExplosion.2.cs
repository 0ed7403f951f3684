/*
 * On spawn, shakes the camera, spawns sparksExplosion here, and flings its own Rigidbody2D with a
 * random force and spin if it has one. It destroys itself after 3 to 5 seconds either way.
 */
using UnityEngine;

public class sepiksSecondExplosion : MonoBehaviour {

    public Transform sparksExplosion;
    public float camShakeAmt = 0.005f;
    public float camShakeLength = 0.5f;
    private CameraShake camShake;
    void Start()
    {
        camShake = GameMaster.gm.GetComponent<CameraShake>();
        camShake.Shake(camShakeAmt, camShakeLength);
        Instantiate(sparksExplosion, transform.position, transform.rotation);
        Rigidbody2D clonebody = transform.GetComponent<Rigidbody2D>();
        if (clonebody == null)
        {
            Destroy(gameObject, Random.Range(3f, 5f));
            return;
        }
        
        // Integer ranges give x from -200 to 199 and y from 50 to 299, so the push always has an
        // upward part.
        Vector3 force = new Vector3(Random.Range(-200, 200), Random.Range(50, 300), 0);
        clonebody.AddForce(force);
        clonebody.AddTorque(Random.Range(1f, 20f));
        Destroy(gameObject, Random.Range(3f, 5f));
        
    }

	
}
