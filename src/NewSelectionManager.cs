/*
 * Runs a swipeable character carousel: Start reveals each character whose unlock flag is saved,
 * Forward and Backward slide the row 750 local units, and SelectCharacter starts loading only for
 * an unlocked character. canSwipe blocks swipes until the tween ends, and characterSelected
 * freezes them once loading begins. Loading hides the banner, fades, makes a second ad call after
 * one second and loads the gameplay scene two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewSelectionManager : MonoBehaviour
{
    public GameObject playerParent;
    private bool characterSelected;
    public GameObject[] reports;
    public GameObject reportParent;
    public GameObject[] unlockImages;
    public Fade _fade;
    public GameObject loadingGO;
    public GameObject[] EyeBlinkCharacters;
    public Image[] charImges;
    public Sprite[] UnlockCharSprites;
    // Start is called before the first frame update
    void Start()
    {
        AdsController._instance.SHOW_BANNER_MIDSCENE1();

        // Flags are keyed 1 to 4 while the arrays are zero-based, so flag UnlockChar2 updates
        // element 1 of each array; each array needs at least four entries.
        for (int i = 1; i < 5; i++)
        {
            if (MyUtils.GetBool("UnlockChar" + i))
            {
                unlockImages[i-1].SetActive(false);
                EyeBlinkCharacters[i-1].SetActive(true);
                charImges[i - 1].sprite = UnlockCharSprites[i - 1];
            }
        }


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private bool canSwipe = true;
    private float swipeTime = 1f;

    public void Forward()
    {
        if(!characterSelected && canSwipe)
        {
            // Limits leftward travel: from x = 0, three swipes reach -2250, after which this check
            // fails and Forward does nothing.
            if(playerParent.transform.localPosition.x > -2240f)
            {
                canSwipe = false;
                iTween.MoveTo(playerParent.gameObject, iTween.Hash("x", playerParent.transform.localPosition.x - 750, "time", swipeTime, "islocal", true));
                StartCoroutine(MovingE());
            }
        }
    }
    public void Backward()
    {
        if (!characterSelected && canSwipe)
        {
            // Stops at the first card: from -750 one swipe reaches 0, and 0 fails the < -10 test.
            if (playerParent.transform.localPosition.x < -10f)
            {
                canSwipe = false;
                iTween.MoveTo(playerParent.gameObject, iTween.Hash("x", playerParent.transform.localPosition.x + 750, "time", swipeTime, "islocal", true));
                StartCoroutine(MovingE());
            }
        }
    }

    /// <summary>
    /// Waits the same swipeTime that is passed to iTween, so a tap during the tween cannot queue a
    /// second move.
    /// </summary>
    IEnumerator MovingE()
    {
        yield return new WaitForSeconds(swipeTime);
        canSwipe = true;
    }
    /// <summary>
    /// Each branch acts only when its index matches and its flag is saved; any other index, or a
    /// locked character, leaves all state unchanged.
    /// </summary>
    public void SelectCharacter(int charIndex)
    {
        if (MyUtils.GetBool(MyConstants.UNLOCK_CHAR_1) && charIndex == 1)
        {
            characterSelected = true;
            Debug.Log(charIndex);
            MyConstants.CHARACTER_INT = charIndex;
            LoadGameplay();

        }
        else if (MyUtils.GetBool(MyConstants.UNLOCK_CHAR_2) && charIndex == 2)
        {
            characterSelected = true;
            Debug.Log(charIndex);
            MyConstants.CHARACTER_INT = charIndex;
            LoadGameplay();
        }
        else if (MyUtils.GetBool(MyConstants.UNLOCK_CHAR_3) && charIndex == 3)
        {
            characterSelected = true;
            Debug.Log(charIndex);
            MyConstants.CHARACTER_INT = charIndex;
            LoadGameplay();
        }
        else if (MyUtils.GetBool(MyConstants.UNLOCK_CHAR_4) && charIndex == 4)
        {
            characterSelected = true;
            Debug.Log(charIndex);
            MyConstants.CHARACTER_INT = charIndex;
            LoadGameplay();
        }

    }

    public void LoadGameplay()
    {
        Exit.stopAtLoading = true;
        _fade.FadeIn();
        AdsController._instance.hideBanner();
        loadingGO.SetActive(true);
        StartCoroutine(LoadGameplayE());
    }

    IEnumerator LoadGameplayE()
    {
        yield return new WaitForSeconds(1f);
        AdsController._instance.LOADING_2();
        yield return new WaitForSeconds(2f);
        SceneManager.LoadSceneAsync("GameplayCommon");
    }


}
