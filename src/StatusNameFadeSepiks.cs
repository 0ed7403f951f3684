/*
 * Shows this canvas group at full alpha while the EnemyAISepiks on the parent object is aggro, and
 * fades it out when aggro ends. Update calls FadeIn or starts the FadeOut coroutine only when that
 * flag is unset, and each path clears the other flag.
 */
using UnityEngine;
using System.Collections;

public class StatusNameFadeSepiks : MonoBehaviour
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

        // At deltaTime / 2 per frame, alpha falls from 1 to 0 in about two seconds; setting fadeIn
        // ends the loop early.
        while (canvas.alpha > 0 && fadeIn == false)
        {
            canvas.alpha -= Time.deltaTime / 2;

            yield return null;
        }
    }

    void Update()
    {
        if (gameObject.transform.parent.GetComponent<EnemyAISepiks>().isAggro == true && fadeIn == false)
        {
            FadeIn();
        }

        if (gameObject.transform.parent.GetComponent<EnemyAISepiks>().isAggro == false && fadeOut == false)
        {
            StartCoroutine(FadeOut());
        }


    }
}
