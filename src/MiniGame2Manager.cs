/*
 * Times the tablet-through-pipes game: after NURSE_ANIM_TIME a two-minute countdown starts, and
 * its handle is kept so a win can stop it. Tablet calls Complete when it reaches the exit, which
 * sets the selected character's flag, stops the timer and shows youWon. If time runs out first,
 * only the game-over popup is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGame2Manager : MonoBehaviour
{
    private int minute;
    private int second;
    private int timeLeft = 120;
    public Text timeLeftTxt;
    private int selectedCharacter;
    public GameObject youWon;
    public GameObject gameOver;
    /// <summary>
    /// Stays null until StartGame runs, which is why YouWon checks it before stopping the
    /// countdown.
    /// </summary>
    private Coroutine countDownCoroutine;
    // Use this for initialization
    void Start()
    {
        selectedCharacter = MyUtils.GetInt(MyConstants.SELECTED_CHARACTER);
        Invoke("StartGame", MyConstants.NURSE_ANIM_TIME);
    }

    void StartGame()
    {
        countDownCoroutine = StartCoroutine(CountDownE());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RestartLevel()
    {
        SceneManager.LoadScene("MiniGame-2");
        FlurryAnalyticsCheck.EndSessionFlurry();
    }

    public void GameOverOk()
    {
        FlurryAnalyticsCheck.EndSessionFlurry();
        SceneManager.LoadScene("SelectionScreen");
    }


    /// <summary>
    /// Starts at 120, shown as 2:00 (120 / 60 = 2, remainder 0), and counts down once per second.
    /// </summary>
    IEnumerator CountDownE()
    {
        while (timeLeft > 0)
        {
            minute = timeLeft / 60;
            second = timeLeft % 60;
            timeLeftTxt.text = string.Format("{0:0}:{1:00}", minute, second);
            timeLeft--;
            yield return new WaitForSeconds(1f);
            if (timeLeft == 0)
            {
                GameOver();
            }
        }
    }


    void GameOver()
    {
        gameOver.SetActive(true);
    }

    void YouWon()
    {
        if (countDownCoroutine != null)
        {
            StopCoroutine(countDownCoroutine);
        }
        youWon.SetActive(true);
    }

    public void Complete()
    {
        Debug.Log("COMPLETE");

        // Same mapping as in the other mini-games: 1 EMMA, 2 MARRIE, 3 MASON, 4 JASON; other
        // values unlock nothing.
        if (selectedCharacter == 4)
        {
            MyUtils.SetBool(MyConstants.JASON, true);
        }
        else if (selectedCharacter == 3)
        {
            MyUtils.SetBool(MyConstants.MASON, true);
        }
        else if (selectedCharacter == 2)
        {
            MyUtils.SetBool(MyConstants.MARRIE, true);
        }
        else if (selectedCharacter == 1)
        {
            MyUtils.SetBool(MyConstants.EMMA, true);
        }
        YouWon();

        FlurryAnalyticsCheck.EndSessionFlurry();
    }
}
