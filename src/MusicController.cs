/*
 * Swaps the music clip with a fade: Awake keeps the source's starting volume as the target, and
 * Fade replaces any running fade with one coroutine that lowers, swaps and raises.
 */
using UnityEngine;
using System.Collections;

// On the Music-tagged object with its AudioSource
public class MusicController : MonoBehaviour
{
    AudioSource source;
    float volume;
    IEnumerator fading;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        volume = source.volume;
    }

    // Fades the current music out, then the clip in
    public void Fade(AudioClip clip, float fadeOutSpeed, float fadeInSpeed, bool loop)
    {
        if (fading != null)
        {
            StopCoroutine(fading);
        }
        fading = Fading(clip, fadeOutSpeed, fadeInSpeed, loop);
        StartCoroutine(fading);
    }

    IEnumerator Fading(AudioClip clip, float fadeOutSpeed, float fadeInSpeed, bool loop)
    {
        while (source.volume > 0)
        {
            // Speeds are per frame, not per second: 0.25 takes volume 1 to 0 in four steps.
            source.volume -= fadeOutSpeed;
            yield return null;
        }
        source.volume = 0;
        source.clip = clip;
        source.loop = loop;
        source.Play();

        while (source.volume < volume)
        {
            source.volume += fadeInSpeed;
            yield return null;
        }
        source.volume = volume;
    }
}
