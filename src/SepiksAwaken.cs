/*
 * Stays dormant until the tagged player comes within 10 units. It then fades the music to the
 * intro clip, spawns the awaken sound and starts two coroutines. One adds a sparks explosion after
 * 0.4 seconds; the other plays the Awaken animation and, after that clip's length, replaces this
 * object with the Sepiks prefab. Update keeps draining the child particle system's emission rate
 * in the meantime.
 */
using System.Collections;
using UnityEngine;

public class SepiksAwaken : MonoBehaviour
{
    public Transform sepiksParentPrefab;
    public Transform sepiksAwakenSoundPrefab;
    public Transform SparksExplosionPrefab;

    public AudioClip theLastArray;
    public AudioClip SepiksIntro;
    GameObject musicController;
    MusicController music;

    bool sleeping = true;

    Animator animator;
    float time;
    GameObject player;

    Transform particle01;
    ParticleSystem part;
    bool particleFade;

    public void Start()
    {
        particle01 = transform.FindChild("Particle01");
        part = particle01.GetComponent<ParticleSystem>();

        player = GameObject.FindGameObjectWithTag("Player");

        animator = GetComponent<Animator>();

    }

    public void Update()
    {
        // The player may not exist yet at Start, so the lookup is retried every frame and nothing
        // else runs until it succeeds.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            return;
        }
        float dist = Vector3.Distance(player.transform.position, gameObject.transform.position);
        // Clearing the sleeping flag below limits this block to a single frame.
        if (dist <= 10f && sleeping == true)
        {
            musicController = GameObject.FindWithTag("Music");
            musicController.GetComponent<MusicController>().Fade(SepiksIntro, 0.1f, 0.05f, false);

            Instantiate(sepiksAwakenSoundPrefab, transform.position, transform.rotation);

            StartCoroutine(explosionDelay());
            StartCoroutine(Awaken());
            sleeping = false;
        }

        if(particleFade == true)
        {
            // Drops by one per frame, so the fade speed depends on frame rate.
            part.emissionRate -= 1;
        }
    }

    void SpawnSepiks()
    {
        Instantiate(sepiksParentPrefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    IEnumerator explosionDelay()
    {
        yield return new WaitForSeconds(0.4f);

        Instantiate(SparksExplosionPrefab, transform.position, transform.rotation);
    }

    IEnumerator Awaken()
    {
        particleFade = true;

        animator.SetTrigger("Awaken");

        RuntimeAnimatorController ac = animator.runtimeAnimatorController;

        for (int i = 0; i < ac.animationClips.Length; ++i)
        {
            // If no clip is named exactly "Sepiks Awaken", the wait is skipped and SpawnSepiks is
            // never called.
            if (ac.animationClips[i].name == "Sepiks Awaken") //change to the name of your animation. Remember, its case sensitive.
            {
                time = ac.animationClips[i].length;
                yield return new WaitForSeconds(time);

                SpawnSepiks();
            }
        }

    }

}
