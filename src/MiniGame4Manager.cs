/*
 * Runs a three-cup shell game for one round per entry in lives. A mouse click starts GameStartE,
 * once the intro delay has passed and the previous round has reset. GameStartE returns the cups
 * home, slides the ball under a random cup and parents it there, then SwitchGlass and
 * GlassAnimationE swap random cup pairs maxSwitch times before setting canCheck. A Glass tap calls
 * RightChoice or WrongChoice, which unparent the ball, colour a life image, count the round and
 * start ResetE. After the last round, the number of right answers picks the win popup or the
 * game-over popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGame4Manager : MonoBehaviour
{
    public GameObject[] glass;
    public Vector3 tempPos1;
    public Vector3 tempPos2;
    /// <summary>
    /// Holds the cup indices still free to pick in the current swap. SwitchGlass moves two of them
    /// into deletedList and ResetArray moves them back, so the two picks always differ.
    /// </summary>
    List<int> numberList = new List<int>();
    List<int> deletedList = new List<int>();
    int random1;
    int random2;
    /// <summary>
    /// This is the number of pair swaps per round. Each swap takes 0.1 + animTime + 0.05 s, so the
    /// defaults give 15 × 0.45 = 6.75 s of shuffling.
    /// </summary>
    public int maxSwitch = 15;
    int switchCount;
    public float animTime = 0.3f;
    float initialAnimTime;
    int randomItem1;
    int randomItem2;
    /// <summary>
    /// Starts true so clicks are ignored during the intro. It is set true again when a round starts
    /// and cleared by ResetE, so only one round runs at a time.
    /// </summary>
    bool isAnimate = true;

    public GameObject glassParent;
    public TweenPosition _tweenPosGlassParent;
    public GameObject ball;
    public GameObject ballParent;
    public Vector3[] glassPos;
    public GameObject rightChoice;
    public GameObject wrongChoice;
    int playsCount;
    /// <summary>
    /// Set by GlassAnimationE after the last swap and cleared by Glass on a tap, so only the first
    /// tap after shuffling is scored.
    /// </summary>
    public bool canCheck;
    public Image [] lives;

    int correctAnswer;
    int selectedCharacter = 0;

    public GameObject gameOverPopUp;
    public GameObject youWonPopUp;

    bool isGameOver;
    // Start is called before the first frame update
    void Start()
    {
        // Home positions are read from the scene here, replacing any inspector values; GameStartE
        // moves the cups back to them each round.
        glassPos = new Vector3[glass.Length];

        initialAnimTime = animTime;

        selectedCharacter = MyUtils.GetInt(MyConstants.SELECTED_CHARACTER);

        for (int i = 0; i < glass.Length; i++)
        {
            // Fills numberList with 0, 1, …, glass.Length - 1.
            numberList.Insert(i, i);
            glassPos[i] = glass[i].transform.localPosition;
        }

        // Clicks stay blocked for the same NURSE_ANIM_TIME that the nurse intro waits before it
        // leaves.
        Invoke("IsAnimateFalse", MyConstants.NURSE_ANIM_TIME);

    }

    void IsAnimateFalse()
    {
        isAnimate = false;
    }
    // Update is called once per frame
    void Update()
    {
        // These keyboard keys run single steps of the game directly and skip the isGameOver and
        // isAnimate guards.
        if (Input.GetKeyDown(KeyCode.A))
        {
            SwitchGlass();
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            ResetArray();
        }
        if (Input.GetKeyDown(KeyCode.Z))
        {
            GameStart();
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            Reset();
        }

        //add after story
        if(Input.GetMouseButtonDown(0) && !isGameOver && !isAnimate)
        {
            // Set before the round starts, so further clicks are ignored until ResetE clears it.
            isAnimate = true;
            GameStart();
        }
      
    }

    public void GameStart()
    {
        // No round starts once every life image has been used. The right and wrong markers are
        // hidden by scaling them to zero.
        if (playsCount < lives.Length)
        {
            rightChoice.transform.localScale = Vector3.zero;
            wrongChoice.transform.localScale = Vector3.zero;

            StartCoroutine(GameStartE());
        }
    }
    IEnumerator GameStartE()
    {
        switchCount = 0;
        for (int i = 0; i < glass.Length; i++)
        {
            glass[i].transform.localPosition = glassPos[i];
        }

        // Integer Random.Range excludes 3, so ran is 0, 1 or 2. It selects both the ball's x
        // position (-250, 0 or 250) and the cup the ball is parented to, so glass needs at least
        // three entries.
        int ran = UnityEngine.Random.Range(0, 3);
        Debug.Log("Random Ball position: " + ran);
        if (ran == 0)
        {
            iTween.MoveTo(ball.gameObject, iTween.Hash("position", new Vector3(-250f, 0f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
               
        }else if(ran == 1)
        {
            iTween.MoveTo(ball.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if(ran == 2)
        {
            iTween.MoveTo(ball.gameObject, iTween.Hash("position", new Vector3(250f, 0f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        }

        yield return new WaitForSeconds(0.6f);

        // The glass parent's TweenPosition is switched off so it does not compete with the iTween
        // move that lowers the cups to y 0. ResetE switches it back on.
        _tweenPosGlassParent.enabled = false;
        iTween.MoveTo(glassParent.gameObject, iTween.Hash("position", new Vector3(glassParent.gameObject.transform.localPosition.x, 0f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));


        yield return new WaitForSeconds(0.5f);

        // Parenting makes the ball follow its cup through every swap, which is how Glass finds it
        // later. SetAsFirstSibling places it before the cup's other children, so they draw over
        // it.
        ball.transform.SetParent(glass[ran].transform);
        ball.transform.SetAsFirstSibling();

        yield return new WaitForSeconds(0.5f);
        SwitchGlass();
    }

    public void UnParentBall()
    {
        // The ball goes back under ballParent before the cups are lifted, so no cup holds it when
        // the next round starts.
        ball.transform.SetParent(ballParent.transform);
        Reset();
    }
    public void Reset()
    {
        StartCoroutine(ResetE());
    }

    IEnumerator ResetE()
    {
        // Waits until the tapped cup has finished its one-second lift in Glass before lifting the
        // others.
        yield return new WaitForSeconds(1f);

        switchCount = 0;
        iTween.MoveTo(glass[0].gameObject, iTween.Hash("position", new Vector3(glass[0].gameObject.transform.localPosition.x, 200f, 0f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(glass[1].gameObject, iTween.Hash("position", new Vector3(glass[1].gameObject.transform.localPosition.x, 200f, 0f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(glass[2].gameObject, iTween.Hash("position", new Vector3(glass[2].gameObject.transform.localPosition.x, 200f, 0f), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);

        // The cups drop back to y 0 inside the parent while the parent rises to y 200. Their x
        // positions stay shuffled until GameStartE restores glassPos.
        iTween.MoveTo(glass[0].gameObject, iTween.Hash("position", new Vector3(glass[0].gameObject.transform.localPosition.x, 0f, 0f), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(glass[1].gameObject, iTween.Hash("position", new Vector3(glass[1].gameObject.transform.localPosition.x, 0f, 0f), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(glass[2].gameObject, iTween.Hash("position", new Vector3(glass[2].gameObject.transform.localPosition.x, 0f, 0f), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(glassParent.gameObject, iTween.Hash("position", new Vector3(glassParent.gameObject.transform.localPosition.x,200f, 0f), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.4f);

        _tweenPosGlassParent.enabled = true;



        // Clicking is re-enabled only while rounds remain; after the last round isAnimate stays
        // true.
        if (playsCount < lives.Length)
        {
            isAnimate = false;
        }
    }

    void ResetArray()
    {
        for (int i = 0; i < deletedList.Count; i++)
        {
            numberList.Add(deletedList[i]);
        }
        deletedList.Clear();
    }

    void SwitchGlass()
    {
        // Example: with numberList [0,1,2] and random1 = 1, randomItem1 = 1 and the list becomes
        // [0,2]. Then random2 = 0 gives randomItem2 = 0, leaving [2] and deletedList [1,0].
        // ResetArray later appends them to give [2,1,0]. numberList must hold at least two
        // entries.
        random1 = Random.Range(0, numberList.Count);
        randomItem1 = numberList[random1];
        Debug.Log("Random Get : " + random1 + " and the value at this index is: " + numberList[random1]);
        deletedList.Add(randomItem1);
        numberList.RemoveAt(random1);

        random2 = Random.Range(0, numberList.Count);
        randomItem2 = numberList[random2];
        Debug.Log("Random Get : " + random2 + " and the value at this index is: " + numberList[random2]);
        deletedList.Add(numberList[random2]);
        numberList.RemoveAt(random2);

        StartCoroutine(GlassAnimationE());

    }

    IEnumerator GlassAnimationE()
    {
        //for same speed
        animTime = initialAnimTime;

        // Both start positions are captured before any tween, so the second cup can move to where
        // the first one began.
        tempPos1 = glass[randomItem1].transform.localPosition;
        tempPos2 = glass[randomItem2].transform.localPosition;

    

        yield return new WaitForSeconds(0.1f);
        // Refills numberList before this coroutine calls SwitchGlass for the next swap.
        ResetArray();

        //1 is big number to not get overlapped when multiple Glass positions are getting suffeld  -- and  -1 is big number to not get overlapped when multiple Glass positions are getting suffeld
        iTween.MoveTo(glass[randomItem1].gameObject, iTween.Hash("position", new Vector3(glass[randomItem2].gameObject.transform.localPosition.x, glass[randomItem2].gameObject.transform.localPosition.y, 1f), "time", animTime, "islocal", true, "easetype", iTween.EaseType.linear));
        // The first cup shrinks to 0.6 and the second grows to 1.4, and both return to 1 over the
        // two halves of animTime, so one appears to pass behind the other. The delay on each
        // second ScaleTo chains it after the first.
        iTween.ScaleTo(glass[randomItem1].gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 0.6f), "time", animTime/2f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(glass[randomItem1].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", animTime/2f, "islocal", true, "delay", animTime/2f, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(glass[randomItem2].gameObject, iTween.Hash("position", new Vector3(tempPos1.x, tempPos1.y, -1f), "time", animTime, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(glass[randomItem2].gameObject, iTween.Hash("scale", new Vector3(1.4f, 1.4f, 1.4f), "time", animTime/2f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(glass[randomItem2].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", animTime/2f, "islocal", true, "delay", animTime/2f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(animTime);

        yield return new WaitForSeconds(0.05f);
        switchCount += 1;
        // Each swap starts the next one until switchCount reaches maxSwitch. Only then does
        // canCheck allow a tap to score.
        if (switchCount < maxSwitch)
        {
            SwitchGlass();
        }
        else
        {
            canCheck = true;
            
        }
        // Resets the ±1 depth used during the swap, so every cup sits at z 0 again.
        for(int i = 0; i< glass.Length; i++)
        {
            glass[i].transform.localPosition = new Vector3(glass[i].transform.localPosition.x, glass[i].transform.localPosition.y, 0);
        }
       
    }

    public void RightChoice()
    {
        UnParentBall();
        // The marker pops to scale 3 over 0.4 s, then settles at 2 over the next 0.2 s.
        iTween.ScaleTo(rightChoice.gameObject, iTween.Hash("scale", new Vector3(3f, 3f, 3f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(rightChoice.gameObject, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 0.2f,"islocal", true,"delay", 0.4f, "easetype", iTween.EaseType.linear));

        // playsCount is read before UpdatePlaysCount increments it, so this colours the current
        // round's life image.
        lives[playsCount].color = Color.green;

        // Only right answers are counted here; UpdatePlaysCount compares this total to decide the
        // result.
        correctAnswer += 1;
  

        UpdatePlaysCount();
      
    }

    public void WrongChoice()
    {
        UnParentBall();
        iTween.ScaleTo(wrongChoice.gameObject, iTween.Hash("scale", new Vector3(3f, 3f, 3f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(wrongChoice.gameObject, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 0.2f, "islocal", true, "delay", 0.4f, "easetype", iTween.EaseType.linear));

        lives[playsCount].color = Color.red;

        UpdatePlaysCount();
    }

   
    void UpdatePlaysCount()
    {
        playsCount += 1;
        if (playsCount >= lives.Length)
        {
            // Blocks further clicks. The popup is delayed 3.5 s on a win and 3 s on a loss, and
            // Invoke finds those methods by name.
            isGameOver = true;
            // More than two right answers wins. For example, with five life images, 3 right
            // answers win and 2 lose.
            if (correctAnswer > 2)
            {
                Invoke("YouWon", 3.5f);

            }
            else
            {
                Invoke("GameOverFail", 3f);
            }
         
        }
    }

    void GameOverFail()
    {
        Debug.Log("GameOver");
        gameOverPopUp.SetActive(true);
        FlurryAnalyticsCheck.EndSessionFlurry();
    }

    void YouWon()
    {
        Debug.Log("You Won");
        // Saves true under the key for character number 1 to 4. Any other value, including the 0
        // returned when nothing was saved, unlocks nothing.
        switch (selectedCharacter)
        {
            case 4:
                MyUtils.SetBool(MyConstants.JASON, true);
                break;
            case 3:
                MyUtils.SetBool(MyConstants.MASON, true);
                break;
            case 2:
                MyUtils.SetBool(MyConstants.MARRIE, true);
                break;
            case 1:
                MyUtils.SetBool(MyConstants.EMMA, true);
                break;

            default:
                break;
        }
        FlurryAnalyticsCheck.EndSessionFlurry();
        youWonPopUp.SetActive(true);
    }

    public void RestartLevel()
    {
        // Reloading the scene by name starts everything over, including playsCount and
        // correctAnswer.
        SceneManager.LoadScene("MiniGame-4");
    }

    public void GameOverOk()
    {
        SceneManager.LoadScene("SelectionScreen");
    }

  
}
