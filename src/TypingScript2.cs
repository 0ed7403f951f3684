/*
 * On the player's first entry into this trigger, spawns engramPickup here, hides the parent's
 * sprite, expands animBox and types myText into _text letter by letter. No handler here sets
 * exited to true or entered back to false. So the text types once and stays shown, and later
 * entries do nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class TypingScript2 : MonoBehaviour
{



    public string myText;
    public Text _text;
    public float typingSpeed = 0.1f;
    private char letter;
    private bool entered;
    private bool exited;
    private bool hasTriggered;
    public Animator animBox;
    private AudioSource aSource;
    public GameObject textBox;

    public Transform engramPickup;

    void Awake()
    {
        aSource = transform.GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && entered == false)
        {
            Instantiate(engramPickup, transform.position, Quaternion.identity);
            transform.parent.GetComponent<SpriteRenderer>().enabled = false;
            animBox.SetTrigger("expand");
            entered = true;
            exited = false;
            StartCoroutine(Typing());

            // The sound plays at most once, and only if the source is not already playing at that
            // entry.
            if (!aSource.isPlaying && !hasTriggered)
            {
                aSource.Play();
                hasTriggered = true;
            }

        }
    }

    IEnumerator Typing()
    {

        yield return new WaitForSeconds(0.6f);
        foreach (char letter in myText.ToCharArray())
        {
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
