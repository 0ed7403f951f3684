/*
 * Shows a text box and types myText into a UI Text one letter at a time while the player is inside
 * this trigger, then shrinks and clears it on exit. The entered and exited flags alternate, so
 * each handler acts once per visit. The Typing coroutine checks exited between letters to stop.
 * The beacon effect is hidden on entry, and the sound plays only on the first entry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class TypingScript : MonoBehaviour
{



    public string myText;
    private Text _text;
    public float typingSpeed = 0.1f;
    private char letter;
    private bool entered;
    private bool exited;
    private bool hasTriggered;
    private Animator animBox;
    private AudioSource aSource;

    public GameObject patrolBeaconEffect;
    public GameObject textBox;

    void Awake()
    {
        _text = gameObject.GetComponent<Text>();
        animBox = textBox.GetComponent<Animator>();
        aSource = transform.GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && entered == false)
        {
            animBox.SetTrigger("expand");
            entered = true;
            exited = false;
            // A typing left waiting from an earlier entry stops, so only one types.
            StopAllCoroutines();
            StartCoroutine(Typing());
            patrolBeaconEffect.SetActive(false);

            // hasTriggered never resets, so later entries stay silent even after the sound ends.
            if (!aSource.isPlaying && !hasTriggered)
            {
                aSource.Play();
                hasTriggered = true;
            }

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" && exited == false)
        {
            animBox.SetTrigger("shrink");
            _text.text = string.Empty;
            entered = false;
            exited = true;
            _text.text = string.Empty;
        }
    }

    IEnumerator Typing()
    {

        yield return new WaitForSeconds(0.5f);
        foreach (char letter in myText.ToCharArray())
        {
            // After an exit, no further letters are added. Each remaining pass only clears the
            // text without waiting, so the loop finishes in the same frame.
            if(exited == false)
            {
                _text.text += letter;
                yield return new WaitForSeconds(typingSpeed);
            }
            else
            {
                _text.text = string.Empty;
            }

        }
    }
}
