/*
 * Shows a splash while the menu scene loads. Awake turns the logo black. Start then runs
 * StartLoading, which, every frame until the asynchronous load finishes, brightens the logo and
 * grows the progress bar.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour {

    public GameObject Logo;
    public GameObject ProgressBar;

    bool isPro;
    float brightness = 0.0f;
    AsyncOperation operation;

    void Awake()
    {        
        Logo.renderer.material.SetColor("_Color", Color.black);
    }

    void Start()
    {
        isPro = true;
        if (isPro)
        {
            StartCoroutine(StartLoading());
        }
        else
        {
            Logo.GetComponent<FadeIn>().IsFading = false;
            Application.LoadLevel("MenuScene");
        }
    }

    IEnumerator StartLoading()
    {
        // Start to load the target scene async.
        operation = Application.LoadLevelAsync("MenuScene");
        float timer = 0f;
        while (!operation.isDone)
        {
            // The bar tracks elapsed time, not load progress: timer gains 0.01 per second whatever
            // the frame rate, so it reaches 1 after 100 seconds, and from then on the bar stops
            // growing.
            timer += Time.deltaTime * 0.01f;
            if (brightness < 1)
            {
                Logo.renderer.material.SetColor("_Color", new Color(brightness, brightness, brightness));
                // Brightness climbs by 4 per second, so the logo reaches full white in about a
                // quarter second; after that, the else branch keeps it at pure white.
                brightness += Time.deltaTime * 4; //increase brightness
            }
            else
            {
                Logo.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f));
            }
            if (timer < 1)
            {
                ProgressBar.transform.localScale = new Vector3(timer, 0.05f, 1f);
            }
            // One pass a frame until the load is done.
            yield return null;
        }
    }
}
