/*
 * Shows this canvas group at full alpha while the EnemyAI on the object two levels up is aggro,
 * and fades it out when aggro ends. The fadeIn and fadeOut flags make each change start once:
 * Update calls FadeIn or starts FadeOut only when that flag is unset, and each path clears the
 * other flag.
 */
using UnityEngine;
using System.Collections;

public class StatusBarFade : MonoBehaviour
{
    CanvasGroup canvas;

    bool fadeIn;
    bool fadeOut;

    // Use this for initialization
    void Start()
    {
        canvas = gameObject.GetComponent<CanvasGroup>();

        canvas.alpha = 0;

    }

    public void FadeIn()
    {
        fadeIn = true;
        fadeOut = false;
        canvas = gameObject.GetComponent<CanvasGroup>();
        // If the coroutine is running, stop it
        StopCoroutine(FadeOut());
        canvas.alpha = 1;
    }

    IEnumerator FadeOut()
    {
        fadeOut = true;
        fadeIn = false;
        canvas = gameObject.GetComponent<CanvasGroup>();

        // Losing deltaTime / 2 per frame takes a full bar from 1 to 0 in about two seconds; the
        // loop also ends as soon as FadeIn sets fadeIn.
        while (canvas.alpha > 0 && fadeIn == false)
        {
            canvas.alpha -= Time.deltaTime / 2;

            yield return null;
        }
    }

    void Update()
    {
        if (gameObject.transform.parent.transform.parent.GetComponent<EnemyAI>().isAggro == true && fadeIn == false)
        {
            FadeIn();
        }

        if (gameObject.transform.parent.transform.parent.GetComponent<EnemyAI>().isAggro == false && fadeOut == false)
        {
            StartCoroutine(FadeOut());
        }


    }

}
