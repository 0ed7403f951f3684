using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// The mission-end timer: shows the whole seconds left, then loads the credits
public class CountDown : MonoBehaviour
{
    public float seconds = 10f;

    public void StartCountDown()
    {
        StartCoroutine(Counting());
    }

    IEnumerator Counting()
    {
        Text text = GetComponent<Text>();
        while (seconds > 0)
        {
            text.text = ((int)seconds).ToString();
            yield return null;
            seconds -= Time.deltaTime;
        }
        text.text = "0";
        Application.LoadLevel("Credits");
    }
}
