using UnityEngine;

//Plays the sound of an explosion at a slightly random pitch
public class ShankExplosionEffect : MonoBehaviour
{
    public AudioClip explosionSound;

    // Use this for initialization
    void Start()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = explosionSound;
        // Varies pitch by up to 10% so repeated explosions sound different.
        source.pitch = Random.Range(0.9f, 1.1f);
        source.Play();
    }
}
