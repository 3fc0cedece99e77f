/*
 * Drives a full-screen fade Image through CrossFadeAlpha and switches the Image off once it is
 * fully clear. Start publishes the component through the static _instance and fades in from black,
 * optionally after delayAmount seconds. Each public fade first snaps alpha with a zero-length
 * cross-fade and then animates from there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
    Image imgOfFade;
    public bool delayFadeInStart;

    public float delayAmount = 1f;
    public static Fade _instance;


    // Start is called before the first frame update
    void Start()
    {

        _instance = this;

        imgOfFade = GetComponent<Image>();
        if (delayFadeInStart)
        {
            // Invoke looks up ScreenLoad by its name, so renaming that method breaks the delayed
            // path without any compile error.
            Invoke("ScreenLoad", delayAmount);
        }
        else
        {

            ScreenLoad();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    //This get called when starts a level
    public void ScreenLoad()
    {
        imgOfFade.CrossFadeAlpha(1, 0f, true);//set to image to black screen
        imgOfFade.CrossFadeAlpha(0, 2f, true);
        StartCoroutine(DisableFadeImage());
    }

    IEnumerator DisableFadeImage()
    {
        // The 2 s wait matches the 2 s fade in ScreenLoad, so the Image is switched off only once
        // it is transparent.
        yield return new WaitForSeconds(2f);
        imgOfFade.enabled = false;
    }

    public void FadeIn()
    {
        // FadeIn leaves the Image enabled and opaque. FadeOut never enables the Image itself, so
        // it relies on the Image already being on, for example after FadeIn.
        imgOfFade.enabled = true;
        imgOfFade.CrossFadeAlpha(0, 0f, true);
        imgOfFade.CrossFadeAlpha(1, 1f, true);
    }

    public void FadeOut()
    {
        imgOfFade.CrossFadeAlpha(1, 0f, true);//set to image to black screen
        imgOfFade.CrossFadeAlpha(0, 1f, true);
        StartCoroutine(FadeOutE());
    }

    IEnumerator FadeOutE()
    {
        yield return new WaitForSeconds(1f);
        imgOfFade.enabled = false;
    }

    public void FadeInFadeOut()
    {
        imgOfFade.enabled = true;
        StartCoroutine(FadeInThenFadeOutAnimE());
    }

    IEnumerator FadeInThenFadeOutAnimE()
    {
        imgOfFade.CrossFadeAlpha(0, 0f, true);
        imgOfFade.CrossFadeAlpha(1f, 1f, true);


        // The screen fades to black over 1 s and holds for 0.2 s, then fades back over 1 s, so the
        // whole effect takes 2.2 s.
        yield return new WaitForSeconds(1.2f);

        imgOfFade.CrossFadeAlpha(0f, 1f, true);

        yield return new WaitForSeconds(1f);
        imgOfFade.enabled = false;

    }
}
