using UnityEngine;
using System.Collections;

//This is for the Start and Credits scripts
public class StartMenu : MonoBehaviour
{
    public GameObject Circles;

    public float fadeSpeed = 4f;

    bool sceneStarting = true;

    bool loadCosmo;
    bool loadCred;
    bool exit;

    bool buttonsActive;

    public float rotationSpeed = 2f;

    public AudioSource inputSound;

    public GameObject music;
    AudioSource musicSource;

    public Canvas canvas;
    CanvasGroup canvasG;

    // Use this for initialization
    void Awake()
    {

        // Stretches the fade texture over the whole screen; StartScene fades it from its starting
        // colour to clear.
        GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        musicSource = music.GetComponent<AudioSource>();

        canvasG = canvas.GetComponent<CanvasGroup>();

        // The input sound and pending loads stay inactive for the first 5 seconds.
        StartCoroutine(ActivateButtons());

    }


    // Update is called once per frame
    void Update()
    {
        // Rotate Circles
        Circles.transform.Rotate(Vector3.forward * Time.deltaTime * -rotationSpeed);

        // Once a load or exit starts, its flag keeps it running every frame until the fade
        // completes. A fade started before the buttons are active pauses until then.
        if (buttonsActive == true)
        {
            if (loadCosmo == true)
            {
                LoadCosmodrome();
            }

            if (loadCred == true)
            {
                LoadCredits();
            }

            if (exit == true)
            {
                Exit();
            }
        }
        // If the scene is starting...
        if (sceneStarting)
            // ... call the StartScene function.
            StartScene();
    }

    /// <summary>
    /// Lerping by fadeSpeed * deltaTime only approaches clear, so StartScene stops at alpha 0.1.
    /// </summary>
    void FadeToClear()
    {
        // Lerp the colour of the texture between itself and transparent.
        GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.clear, fadeSpeed * Time.deltaTime);
    }


    void FadeToBlack()
    {
        // Fade out the menu, then lerp the colour of the texture between itself and black.
        canvasG.alpha = Mathf.Lerp(canvasG.alpha, 0, 5 * Time.deltaTime);

        // The screen darkens and the music fades only once the menu canvas is nearly invisible.
        if (canvasG.alpha <= 0.05f)
        {
            GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.black, 0.5f * Time.deltaTime);
            musicSource.volume = Mathf.Lerp(musicSource.volume, 0, 0.6f * Time.deltaTime);
        }


    }

    // The scene is starting until the fade texture's alpha value is close enough to 0.
    void StartScene()
    {
        // Fade the texture to clear.
        FadeToClear();

        // If the fader is almost clear...
        if (GetComponent<GUITexture>().color.a <= 0.1f)
        {
            // ... set the colour to clear and disable the GUITexture.
            GetComponent<GUITexture>().color = Color.clear;
            GetComponent<GUITexture>().enabled = false;

            // Make sure scene doesnt start again
            sceneStarting = false;
        }
    }

    public void LoadCosmodrome()
    {


        loadCosmo = true;
        // Enable the gui to fade to black
        GetComponent<GUITexture>().enabled = true;
        FadeToBlack();

        // Lerping toward black only approaches alpha 1, so 0.95 is the load threshold; Exit uses
        // 0.8.
        if (GetComponent<GUITexture>().color.a >= 0.95f)
        {
            Application.LoadLevel("Cosmodrome");
        }

    }

    public void LoadCredits()
    {


        loadCred = true;
        // Enable the gui to fade to black
        GetComponent<GUITexture>().enabled = true;
        FadeToBlack();

        if (GetComponent<GUITexture>().color.a >= 0.95f)
        {
            Application.LoadLevel("Credits");
        }

    }

    public void Exit()
    {
        exit = true;
        // Enable the gui to fade to black
        GetComponent<GUITexture>().enabled = true;
        FadeToBlack();

        if (GetComponent<GUITexture>().color.a >= 0.8f)
        {
            Debug.Log("Exit");

            Application.Quit();
        }
    }

    IEnumerator ActivateButtons()
    {
        yield return new WaitForSeconds(5);

        buttonsActive = true;

    }

    public void sound()
    {
        if (buttonsActive == true)
        {
            inputSound.Play();
        }

    }

}
