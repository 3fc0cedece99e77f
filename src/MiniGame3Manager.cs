/*
 * Runs the tapping game: after NURSE_ANIM_TIME it starts a 60 s countdown and a spawner that
 * places random objects in random holes taken from objectParent. Each spawned object animates
 * itself through M3_HiddenObjects and calls IncreaseScore or DecreaseScore when tapped. When time
 * runs out, gameOver stops further spawning, and the score is compared with targetScore. The game
 * then either unlocks the selected character and shows youWonPopup, or shows the game-over popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MiniGame3Manager : MonoBehaviour
{
    private int score;
    public Text scoreText;
    public GameObject[] objectParent;
    public GameObject[] objectToAppear;

    /// <summary>
    /// Set when the countdown reaches 0; the spawn loop checks it only between rounds, so a
    /// two-object round already under way still places its second object.
    /// </summary>
    public bool gameOver;

    public Text timeLeftTxt;
    private int minute;
    private int second;
    public GameObject gameOverPopUp;
    public int targetScore = 30;
    private int selectedCharacter;
    public GameObject youWonPopup;

    private int totalObjectAtOnce;
    private int position;
    private int newPosition;
    private int timeLeft = 60;
    // Use this for initialization
    void Start()
    {
        selectedCharacter = MyUtils.GetInt(MyConstants.SELECTED_CHARACTER);
        Invoke("StartGame", MyConstants.NURSE_ANIM_TIME);
    }

    void StartGame()
    {
        StartCoroutine(CountDownE());
        StartCoroutine(InstantiateObjectsE());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {

        }
    }

    IEnumerator CountDownE()
    {
        while (timeLeft > 0)
        {
            minute = timeLeft / 60;
            second = timeLeft % 60;
            timeLeftTxt.text = string.Format("{0:0}:{1:00}", minute, second);
            timeLeft--;
            yield return new WaitForSeconds(1f);
            // Example with targetScore 30: four target hits and one wrong tap give 40 - 10 = 30,
            // which meets the target and wins.
            if (timeLeft == 0)
            {
                gameOver = true;
                if (score >= targetScore)
                {
                    YouWon();
                }
                else
                {
                    GameOver();
                }
            }
        }
    }

    public void GameOver()
    {
        gameOverPopUp.SetActive(true);
    }

    private void YouWon()
    {
        Debug.Log("YOU WON");
        // Values 1 to 4 unlock EMMA, MARRIE, MASON and JASON; other values show the win popup
        // without unlocking anything.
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
        youWonPopup.SetActive(true);
    }

    public void RestartLevel()
    {
        FlurryAnalyticsCheck.EndSessionFlurry();
        SceneManager.LoadScene("MiniGame-3");
    }

    public void GameOverOk()
    {
        FlurryAnalyticsCheck.EndSessionFlurry();
        SceneManager.LoadScene("SelectionScreen");
    }

    public void IncreaseScore()
    {
        score += 10;
        scoreText.text = score.ToString() + " /" + targetScore;
        scoreText.color = Color.blue;
    }

    public void DecreaseScore()
    {
        // Steps of 10 from 0 keep the score at 0 or above.
        if (score > 0)
        {
            score -= 10;
        }
        scoreText.text = score.ToString() + " /" + targetScore;
        scoreText.color = Color.red;
    }

    IEnumerator InstantiateObjectsE()
    {
        yield return new WaitForSeconds(1.0f);

        while (!gameOver)
        {
            // Integer range with an exclusive upper bound, so each round places 1 or 2 objects.
            totalObjectAtOnce = Random.Range(1, 3);

            if (totalObjectAtOnce == 1)
            {
                // Created at the world origin, then parented to the chosen hole; AppearObject runs
                // after SetParent, so its local positions are relative to that hole.
                GameObject go = Instantiate(objectToAppear[Random.Range(0, objectToAppear.Length)], Vector3.zero, Quaternion.identity);
                position = Random.Range(0, objectParent.Length);
                Debug.Log("Position: " + position);

                go.transform.SetParent(objectParent[position].transform);
                go.GetComponent<M3_HiddenObjects>().AppearObject();
                // A one-object round lasts 2 s; a two-object round lasts 2.5 s.
                yield return new WaitForSeconds(2f);
            }
            else if (totalObjectAtOnce == 2)
            {
                GameObject go = Instantiate(objectToAppear[Random.Range(0, objectToAppear.Length)], Vector3.zero, Quaternion.identity);
                position = Random.Range(0, objectParent.Length);
                newPosition = position;
                Debug.Log("Position: " + position);
                go.transform.SetParent(objectParent[position].transform);
                go.GetComponent<M3_HiddenObjects>().AppearObject();
                yield return new WaitForSeconds(0.5f);
                // Redraws until the second hole differs from the first; this loop only ends if
                // objectParent has at least two entries.
                while (newPosition == position)
                {
                    newPosition = Random.Range(0, objectParent.Length);
                }
                Debug.Log("Position: " + newPosition);

                GameObject go2 = Instantiate(objectToAppear[Random.Range(0, objectToAppear.Length)], Vector3.zero, Quaternion.identity);
                go2.transform.SetParent(objectParent[newPosition].transform);
                go2.GetComponent<M3_HiddenObjects>().AppearObject();

                yield return new WaitForSeconds(2.0f);
            }
        }
    }
}
