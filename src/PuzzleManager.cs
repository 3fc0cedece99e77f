/*
 * Coordinates the puzzle pieces in a bottom bar. Each placed piece is removed from puzzleItemsBar,
 * and the remaining pieces are renumbered and slid left. Each finished attach increments count.
 * After the eighth PuzzleComplete call, PuzzleFinishedE fills a progress image, pops the pop-up
 * away, calls ActivateBar3 and hides this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleManager : MonoBehaviour
{
    private SoundController _soundController;
    private GameplayMainManager _gameplayMainManager;
    public GameObject popUp;
    int count = 0;
    public List<GameObject> puzzleItemsBar;

    private Image imgOfFilled;
    public GameObject filledImageGO;
    private float imageFillAmount;

    // Use this for initialization
    void Start()
    {
        _soundController = FindObjectOfType<SoundController>();
        imgOfFilled = filledImageGO.GetComponent<Image>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// index must be the piece's current list position; resetBarItems rewrites every
    /// PuzzleSmall.indexNum so that later removals still hit the right entry.
    /// </summary>
    public void RemoveItemFromList(int index)
    {
        puzzleItemsBar.RemoveAt(index);
        StartCoroutine(resetBarItems());
        if (count < 6)
        {
            StartCoroutine(resetBarItems());
        }
    }

    public void PuzzleComplete()
    {
        count += 1;
        // count > 7 first becomes true on the eighth call.
        if (count > 7)
        {
            StartCoroutine(PuzzleFinishedE());
        }
    }

    IEnumerator resetBarItems()
    {
        // Suspends before reading the list, so the reflow runs on a later frame.
        yield return new WaitForSeconds(0);
        int tempCount = 0;
        int itemCount = puzzleItemsBar.Count;

        while (itemCount > 0)
        {
            puzzleItemsBar[tempCount].GetComponent<PuzzleSmall>().indexNum = tempCount;
            // Slot x is -540 + 150 × position; for example, after one of three items is removed,
            // the remaining two land at -540 and -390.
            iTween.MoveTo(puzzleItemsBar[tempCount], iTween.Hash("x", -540 + (150 * tempCount), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.01f);
            tempCount += 1;
            itemCount -= 1;
        }
    }

    IEnumerator PuzzleFinishedE()
    {
        yield return new WaitForSeconds(1);

        // One hundred steps of 0.01 take fillAmount from 0 to about 1 over at least one second.
        for (int i = 0; i < 100; i++)
        {
            imageFillAmount += 0.01f;
            imgOfFilled.fillAmount = imageFillAmount;
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(1.5f);
        // The pop-up briefly grows to 1.2, then shrinks to zero before the sound and ActivateBar3
        // run.
        iTween.ScaleTo(popUp.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.15f);
        iTween.ScaleTo(popUp.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        _soundController.PlayGoodJobSound();
        _gameplayMainManager.ActivateBar3();
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }
}
