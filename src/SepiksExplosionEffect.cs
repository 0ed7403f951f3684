/*
 * Runs the Sepiks death burst on spawn. It fades the music to the outro clip, shakes the camera
 * through GameMaster's CameraShake, flings each remains piece with random force and spin, and
 * kicks this body. A second explosion follows three seconds later.
 */
using UnityEngine;
using System.Collections;

public class SepiksExplosionEffect : MonoBehaviour
{
    public float camShakeAmt = 0.01f;
    public float camShakeLength = 0.5f;
    public float remainsForceAmount = 200f;

    public Transform explosionSound;
    public Transform extraExplosion;

    GameObject musicController;
    MusicController music;
    public AudioClip sepiksOutro;

    CameraShake camShake;

    public Transform[] Remains;
    public Transform sepiksCore;

    void Start()
    {
        musicController = GameObject.FindWithTag("Music");
        music = musicController.GetComponent<MusicController>();
        music.Fade(sepiksOutro, 0.2f, 0.02f, false);

        camShake = GameMaster.gm.GetComponent<CameraShake>();
        camShake.Shake(camShakeAmt, camShakeLength);

        Rigidbody2D rb = transform.GetComponent<Rigidbody2D>();

        for (int i = 0; i < Remains.Length; i++)
        {
            // With the default 200, x falls in -200 to 200 and y in 100 to 200, so pieces always
            // fly upward.
            Vector3 randomAssPosition = new Vector3(Random.Range(-remainsForceAmount, remainsForceAmount), Random.Range(remainsForceAmount/2, remainsForceAmount), 0);
            Remains[i].GetComponent<Rigidbody2D>().AddForce(randomAssPosition);
            Remains[i].GetComponent<Rigidbody2D>().AddTorque(Random.Range(-200, 200));
        }

        Transform explosionSoundClone = Instantiate(explosionSound, transform.position, transform.rotation) as Transform;
        StartCoroutine(DelayExplosion());
     
        // Int Range excludes the maximum: x is -200 to 199 and y is 0 to 99.
        Vector3 randomPosition = new Vector3(Random.Range(-200, 200), Random.Range(0, 100), 0);

        rb.AddForce(randomPosition);
        rb.AddTorque(Random.Range(-10f, 10f));

        
        
    }

    IEnumerator DelayExplosion()
    {
        yield return new WaitForSeconds(3f);

        // Uses the position after the wait, so the blast appears where the kicked body has moved.
        Instantiate(extraExplosion, transform.position, transform.rotation);
    }
}
