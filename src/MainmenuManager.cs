/*
 * Drives the main menu: on start it opens an analytics session, notifies AdsController, starts
 * background music and begins a repeating pulse on the play button. Each button handler first
 * stores the pressed button in btnGO, because the shared click-animation coroutines read that
 * field, then plays the tap sound and schedules its action. Play and mini-games both fade the
 * screen out through Fade, wait on fixed timers and load another scene. The analytics session is
 * closed just after the load call, which Unity carries out on the next frame, so that line still
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class MainmenuManager : MonoBehaviour
{
    private SoundController _soundController;

    public GameObject playBtnGO, moreGameBtnGO, rateUsBtnGO;
    private GameObject btnGO;
    private Fade _fade;
    public GameObject characterGO, loadingGO;
    /// <summary>
    /// Keeps the PopAnimE loop running; PlayButtonMethod clears it and stops the running pulse.
    /// </summary>
    private bool isAnim = true;
    private Coroutine popAnimCoroutine;
    // Use this for initialization
    void Start()
    {
        FlurryAnalyticsCheck.StartFlurry("Mainmenu");
        _soundController = FindObjectOfType<SoundController>();
        popAnimCoroutine = StartCoroutine(PopAnimE());
        _fade = FindObjectOfType<Fade>();
        AdsController._instance.MAIN_MENU();
        _soundController.PlayBgMusic();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the character 0.5 s after it starts and enables its Animator 0.2 s later, so the
    /// animation begins only once the object is visible.
    /// </summary>
    IEnumerator AnimE()
    {
        yield return new WaitForSeconds(0.5f);
        characterGO.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        characterGO.GetComponent<Animator>().enabled = true;
    }

    public void PlayButtonMethod()
    {
        Exit.stopAtLoading = true;
        btnGO = playBtnGO;
        isAnim = false;
        StopCoroutine(popAnimCoroutine);
        // Snaps the play button back to its normal size, since a pulse may have left it at up to
        // 1.3.
        playBtnGO.transform.localScale = Vector3.one;
        StartCoroutine(ButtonClickAnimE());
        // Both coroutines run side by side: the click bounce takes about 0.3 s and is over before
        // PlayE starts the fade at 0.5 s.
        StartCoroutine(PlayE());
        _soundController.PlayButtonTapSound();
    }

    public void RateUsButtonMethod()
    {
        btnGO = rateUsBtnGO;
        StartCoroutine(MoreButtonAnimE());
        // The one-second delay lets the button animation and tap sound play before the app hands
        // off to the store.
        Invoke("RateUs", 1.0f);
        _soundController.PlayButtonTapSound();
    }

    public void MoreGamesButtonMethod()
    {
        btnGO = moreGameBtnGO;
        StartCoroutine(MoreButtonAnimE());
        Invoke("MoreGames", 1.0f);
        _soundController.PlayButtonTapSound();
    }

    /// <summary>
    /// Idles 4 s, then repeats a double bounce: two scale-ups to 1.3 and back, each step given 0.13
    /// s, followed by a 2 s rest, so one cycle lasts 0.13 × 3 + 2 = 2.39 s.
    /// </summary>
    IEnumerator PopAnimE()
    {
        yield return new WaitForSeconds(4.0f);

        while (isAnim)
        {
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
            // Waiting 0.13 s, slightly less than the 0.15 s tween, starts the next tween just
            // before the previous one ends, so the bounce runs without a pause.
            yield return new WaitForSeconds(0.13f);
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.13f);
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.13f);
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2f);
        }
    }
    IEnumerator ButtonClickAnimE()
    {
        iTween.ScaleTo(btnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true));
        yield return new WaitForSeconds(0.14f);
        iTween.ScaleTo(btnGO.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.15f, "islocal", true));
    }

    /// <summary>
    /// Grows btnGO to 1.0 and returns it to 0.8 on x and y, so these buttons end at 0.8 scale with
    /// z left at 1.
    /// </summary>
    IEnumerator MoreButtonAnimE()
    {
        iTween.ScaleTo(btnGO.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.15f, "islocal", true));
        yield return new WaitForSeconds(0.14f);
        iTween.ScaleTo(btnGO.gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1.0f), "time", 0.15f, "islocal", true));
    }


    /// <summary>
    /// Timeline from the tap: fade at 0.5 s, loading overlay at 1.0 s, ads call at 2.0 s, scene
    /// load at 4.5 s.
    /// </summary>
    IEnumerator PlayE()
    {
        yield return new WaitForSeconds(0.5f);
        _fade.FadeIn();
        yield return new WaitForSeconds(0.5f);
        loadingGO.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        AdsController._instance.LOADING_1();
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene("SelectionScreen");
        FlurryAnalyticsCheck.EndSessionFlurry();
    }

    void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.virtual.dentist.hospital");
    }

    public void MiniGamesGames()
    {
        StartCoroutine(PlayMiniGamesE());
    }

    IEnumerator PlayMiniGamesE()
    {
        // Stores 3 as the selected character; the mini-game managers read this value on start, and
        // if nothing changes it first, a win sets the MASON flag.
        MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, 3);
        yield return new WaitForSeconds(1.0f);
        _fade.FadeIn();
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("MiniGameSelection");
        FlurryAnalyticsCheck.EndSessionFlurry();
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }

    public void ShowAdmob()
    {
        AdsController._instance.SHOW_ADMOB_INTERSTITIAL();
    }

    public void UnityShow()
    {
        AdsController._instance.SHOW_UNITY();
    }
}
