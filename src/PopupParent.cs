/*
 * Animates a pop-up in and out and can leave the scene from it. Each enable plays a whoosh, then
 * overshoots popUp to 1.3 scale before settling at 1. Closing bumps it to 1.2, shrinks it to zero
 * and then deactivates parent. PlayButton stores the scene name, fades, and loads that scene after
 * 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupParent : MonoBehaviour
{
    private SoundController _soundController;
    public GameObject popUp, parent;
    private string sceneToLoad;
    private Fade _fade;
    private void OnEnable()
    {
        // Looked up on every enable rather than in Start, because OnEnable runs before Start and
        // the sound must play on the first appearance.
        _soundController = FindObjectOfType<SoundController>();
        _soundController.PlayPopupWooshSound();
        StartCoroutine(EnableAnimationE());
    }
    // Start is called before the first frame update
    void Start()
    {
        _fade = FindObjectOfType<Fade>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator EnableAnimationE()
    {
        iTween.ScaleTo(popUp.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        iTween.ScaleTo(popUp.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "islocal", true));
        yield return new WaitForSeconds(0.2f);
    }

    public void CloseButton()
    {
        StartCoroutine(CloseButtonE());
        _soundController.PlayButtonTapSound();
    }
    IEnumerator CloseButtonE()
    {
        iTween.ScaleTo(popUp.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.2f, "islocal", true));
        yield return new WaitForSeconds(0.15f);
        // The 0.5 second wait matches the shrink time, so parent is hidden only after popUp
        // reaches zero scale.
        iTween.ScaleTo(popUp.gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        parent.SetActive(false);
    }

    public void PlayButton(string scene)
    {
        sceneToLoad = scene;
        StartCoroutine(PlayButtoneE());
        _soundController.PlayButtonTapSound();
    }
    IEnumerator PlayButtoneE()
    {
        _fade.FadeIn();
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(sceneToLoad);
    }
}
