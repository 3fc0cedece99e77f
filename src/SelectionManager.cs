/*
 * Handles a character selection screen. Start hides the mini-game entry objects for characters
 * whose flag is saved, then reveals the character objects one by one. Each character button stores
 * its number under SELECTED_CHARACTER, plays a sound and requests an interstitial. Mason always
 * proceeds, while Emma, Marrie and Jason proceed only when their flag is saved and otherwise open
 * their mini-game pop-up. PlayerSelectE bounces the chosen object, fades and loads gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionManager : MonoBehaviour
{
  
    private AdsController _adsController;
    private SoundController _soundController;
    public GameObject[] characters;
    public GameObject MarrieGO, EmmaGO, MasonGO, JasonGO;
    private GameObject player;
    private Fade _fade;
    public GameObject emmaMinigameGO, jasonMinigameGO, marrieMinigameGO;
    public GameObject emmaMiniPopUp, jasonMiniPopUp, marrieMiniPopUp;
    /// <summary>
    /// Set inside PlayerSelectE, so it locks out further taps only once a selection animation has
    /// started; opening a mini-game pop-up leaves it false.
    /// </summary>
    private bool isSelected;

    void Start()
    {
        FlurryAnalyticsCheck.StartFlurry("SelectionScreen");
        MiniGameDisable();
        _adsController = FindObjectOfType<AdsController>();
        _soundController = FindObjectOfType<SoundController>();
        StartCoroutine(CharacterAnimationE());
        _fade = FindObjectOfType<Fade>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void MiniGameDisable()
    {
        // A saved flag is also what lets the matching button go straight to gameplay, so its
        // mini-game entry is hidden; unset flags leave the objects in their scene state.
        if (MyUtils.GetBool(MyConstants.EMMA))
        {
            emmaMinigameGO.SetActive(false);
        }
        if (MyUtils.GetBool(MyConstants.JASON))
        {
            jasonMinigameGO.SetActive(false);
        }
        if (MyUtils.GetBool(MyConstants.MARRIE))
        {
            marrieMinigameGO.SetActive(false);
        }
    }

    IEnumerator CharacterAnimationE()
    {
        // Waits one second, then activates characters in array order; with four entries the last
        // appears 0.9 seconds after the first.
        yield return new WaitForSeconds(1f);
        for(int i = 0;i<characters.Length;i++)
        {
            characters[i].SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
    }
    public void MasonMethod()
    {
        if(!isSelected)
        {
            Debug.Log("I am Mason");
            player = MasonGO;
            MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, 3);
            StartCoroutine(PlayerSelectE());
            _soundController.PlayCharacterSelectionSound();
            _adsController.SHOW_ADMOB_INTERSTITIAL();
        }
       

    }
    public void EmmaMethod()
    {
        if(!isSelected)
        {
            Debug.Log("I am Emma");
            player = EmmaGO;
            // Numbers saved are Emma 1, Marrie 2, Mason 3 and Jason 4; the value is written even
            // when a locked character opens its pop-up instead.
            MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, 1);
            _soundController.PlayCharacterSelectionSound();
            if (MyUtils.GetBool(MyConstants.EMMA))
            {
                StartCoroutine(PlayerSelectE());
            }
            else
            {
                emmaMiniPopUp.SetActive(true);
            }
            _adsController.SHOW_ADMOB_INTERSTITIAL();
        }
       
    }
    public void MarrieMethod()
    {
        if(!isSelected)
        {
            Debug.Log("I am Marrie");
            player = MarrieGO;
            MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, 2);
            _soundController.PlayCharacterSelectionSound();
            if (MyUtils.GetBool(MyConstants.MARRIE))
            {
                StartCoroutine(PlayerSelectE());
            }
            else
            {
                marrieMiniPopUp.SetActive(true);
            }
            _adsController.SHOW_ADMOB_INTERSTITIAL();
        }
       
    }
    public void JasonMethod()
    {
        if(!isSelected)
        {
            Debug.Log("I am Jason");
            player = JasonGO;
            MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, 4);
            _soundController.PlayCharacterSelectionSound();
            if (MyUtils.GetBool(MyConstants.JASON))
            {
                StartCoroutine(PlayerSelectE());
            }
            else
            {
                jasonMiniPopUp.SetActive(true);
            }
            _adsController.SHOW_ADMOB_INTERSTITIAL();
        }
    }
    /// <summary>
    /// Scales player to 1.2, then 0.9, then back to 1 over 0.6 seconds in total, then fades and
    /// loads gameplay one second later, about 1.6 seconds after the tap.
    /// </summary>
    IEnumerator PlayerSelectE()
    {
        isSelected = true;
        iTween.ScaleTo(player.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.3f, "islocal", true));
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(player.gameObject, iTween.Hash("scale", new Vector3(0.9f, 0.9f, 0.9f), "time", 0.2f, "islocal", true));
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(player.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.1f, "islocal", true));
        yield return new WaitForSeconds(0.1f);
        _fade.FadeIn();
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("GameplayCommon");
        FlurryAnalyticsCheck.EndSessionFlurry();
    }
}
