/*
 * Drives a character's status display. SetHealth fills the health bar image by the current-to-max
 * ratio and switches it to the red material when health is low. HitVignette shows the vignette at
 * once, and FixedUpdate fades it back to clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusIndicator : MonoBehaviour
{
    [SerializeField]
    private RectTransform heathBarRect;
    [SerializeField]
    private Text characterName;

    public Material whiteHealthMat;
    public Material redHealthMat;

    public RectTransform vignette;

    void Awake()
    {

        // The vignette stays hidden until HitVignette is called.
        CanvasGroup canvas = vignette.GetComponent<CanvasGroup>();
        canvas.alpha = 0;
        if (heathBarRect == null)
        {
            Debug.LogError("STATUS INDICATOR: No Health Bar Object referenced");
        }
        if (characterName == null)
        {
            Debug.LogError("STATUS INDICATOR: No characterName text referenced");
        }
    }

    public void HitVignette()
    {
        CanvasGroup canvas = vignette.GetComponent<CanvasGroup>();
        canvas.alpha = 1;
    }

    void FixedUpdate()
    {
        CanvasGroup canvas = vignette.GetComponent<CanvasGroup>();
        if (canvas.alpha > 0)
        {
            // Inside FixedUpdate deltaTime is the fixed step, so a full vignette clears in about
            // 1.5 seconds.
            canvas.alpha -= Time.deltaTime / 1.5f;
        }
    }

    public void SetHealth(int _cur, int _max)
    {
        // Casting to float first keeps the fraction: 30 of 120 gives 0.25, not integer 0.
        float _value = (float)_cur / _max;

        Image _bar = heathBarRect.GetComponent<Image>();
        _bar.fillAmount = _value;

        // _max / 4 is integer division: with _max 10 the threshold is 2, so the bar turns red only
        // at 1 or 0.
        if (_cur < (_max / 4))
        {
            _bar.material = redHealthMat;
        }
        else
        {
            _bar.material = whiteHealthMat;
        }

    }

}
