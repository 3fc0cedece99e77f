/*
 * Runs the bucket game's timer, score and outcome. After NURSE_ANIM_TIME it counts 60 s down on
 * screen; each good catch adds 10 and each miss subtracts 10 without going below zero. The round
 * ends when time runs out or when Bucket reports a bad item. Both paths compare the score with
 * targetScore and then either unlock the selected character and show youWon, or show the game-over
 * popup. gameOverFlag marks the end for the countdown and for BottomCollider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGame1Manager : MonoBehaviour
{
    private int minute;
    private int second;
    private int timeLeft = 60;
    public Text timeLeftTxt;
    private int selectedCharacter;
    public GameObject gameOverPopUp;
    public bool gameOverFlag;

    public Text scoreValueTxt;
    private int score;
    public int targetScore;
    public GameObject youWon, bucket;
    // Use this for initialization
    void Start()
    {
        // Read once at start; Complete uses it to pick which character flag to set.
        selectedCharacter = MyUtils.GetInt(MyConstants.SELECTED_CHARACTER);
        Invoke("StartGame", MyConstants.NURSE_ANIM_TIME);
    }

    void StartGame()
    {
        StartCoroutine(CountDownE());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RestartLevel()
    {
        SceneManager.LoadScene("MiniGame-1");
    }

    public void GameOverOk()
    {
        SceneManager.LoadScene("SelectionScreen");
    }

    public void GameOver()
    {
        // Catching a bad item counts as a loss only while the target has not been reached;
        // otherwise it ends the game as a win.
        if (score >= targetScore)
        {
            Complete();
        }
        else
        {
            bucket.SetActive(false);
            gameOverFlag = true;
            gameOverPopUp.SetActive(true);
            timeLeftTxt.enabled = false;
            FlurryAnalyticsCheck.EndSessionFlurry();
        }
    }

    IEnumerator CountDownE()
    {
        // Example: timeLeft 60 gives 60 / 60 = 1 and 60 % 60 = 0, shown as 1:00, and the next pass
        // shows 0:59; the text is set before each decrement, so the last value shown is 0:01. The
        // loop also exits once GameOver or Complete sets gameOverFlag.
        while (timeLeft > 0 && !gameOverFlag)
        {
            minute = timeLeft / 60;
            second = timeLeft % 60;
            timeLeftTxt.text = string.Format("{0:0}:{1:00}", minute, second);
            timeLeft--;
            yield return new WaitForSeconds(1f);
            if (timeLeft == 0 && score >= targetScore)
            {
                Complete();
            }
            else if (timeLeft == 0)
            {
                GameOver();
            }
        }
    }

    private void Complete()
    {
        bucket.SetActive(false);
        gameOverFlag = true;
        // Values 1 to 4 map to EMMA, MARRIE, MASON and JASON; any other value wins without
        // unlocking anything.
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

        FlurryAnalyticsCheck.EndSessionFlurry();

        youWon.SetActive(true);
    }

    public void IncreaseScoreUpdate()
    {
        score += 10;
        scoreValueTxt.text = score.ToString() + " /" + targetScore;
        scoreValueTxt.color = Color.blue;
    }

    public void DecreaseScoreUpdate()
    {
        if (!gameOverFlag)
        {
            // The score moves in steps of 10 from 0, so this check keeps it from going negative.
            if (score > 0)
            {
                score -= 10;
            }
            scoreValueTxt.text = score.ToString() + " /" + targetScore;
            scoreValueTxt.color = Color.red;
        }
    }
}
