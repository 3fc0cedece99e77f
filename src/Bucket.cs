/*
 * Moves the catching bucket between three lanes 2.5 units apart, driven by the arrow keys or by a
 * horizontal swipe measured from press to release. Each move is an iTween slide lasting Speed
 * seconds, and canMove blocks new moves until the slide has finished. Collisions report to
 * MiniGame1Manager: good items raise the score, and a bad item ends the round and removes the
 * bucket.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bucket : MonoBehaviour
{
    public float Speed;
    /// <summary>
    /// Speed plus 0.01 s, so canMove reopens only after the slide tween has finished; for example,
    /// Speed 0.2 gives 0.21 s.
    /// </summary>
    private float waitTime;
    private bool canMove = true;
    private float currentMouserPosX, previousMousePosX;
    private MiniGame1Manager _miniGame1Manager;
    // Use this for initialization
    void Start()
    {
        _miniGame1Manager = FindObjectOfType<MiniGame1Manager>();
        waitTime = Speed + 0.01f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MoveRight();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MoveLeft();
        }

        if (Input.GetMouseButtonDown(0))
        {
            previousMousePosX = Input.mousePosition.x;
        }

        if (Input.GetMouseButtonUp(0))
        {
            currentMouserPosX = Input.mousePosition.x;
            SwipeDetect();
        }
    }

    void FixedUpdate()
    {

    }


    /// <summary>
    /// Only the sign of the drag counts: a release x greater than the press x moves right, a
    /// smaller one moves left, and an equal one (a tap) does nothing.
    /// </summary>
    void SwipeDetect()
    {
        if (currentMouserPosX > previousMousePosX)
        {
            MoveRight();
        }
        else if (currentMouserPosX < previousMousePosX)
        {
            MoveLeft();
        }
    }

    public void MoveRight()
    {
        // Lanes sit at -2.5, 0 and 2.5, so x < 2 allows a step right from the left or middle lane
        // but not from the right one.
        if (transform.position.x < 2)
        {
            StartCoroutine(RightAnimE());
        }
    }

    public void MoveLeft()
    {
        if (transform.position.x > -2)
        {
            StartCoroutine(LeftAnimE());
        }
    }


    IEnumerator RightAnimE()
    {
        // The check is inside the coroutine, so a press during a slide still starts a coroutine,
        // but it ends at once without moving.
        if (canMove)
        {
            canMove = false;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x + 2.5f, transform.localPosition.y, 0), "time", Speed, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(waitTime);
            canMove = true;
        }
    }

    IEnumerator LeftAnimE()
    {
        if (canMove)
        {
            canMove = false;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x - 2.5f, transform.localPosition.y, 0), "time", Speed, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(waitTime);
            canMove = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Mini1Target")
        {
            Destroy(other.gameObject);
            _miniGame1Manager.IncreaseScoreUpdate();
        }
        else if (other.gameObject.tag == "Mini1NotTarget")
        {
            Destroy(other.gameObject);
            // GameOver runs before this object is destroyed; if the score already meets the
            // target, it completes the game instead of failing it.
            _miniGame1Manager.GameOver();
            Destroy(gameObject);
        }
    }

    void Restart()
    {
        SceneManager.LoadScene("MiniGame-1");
    }

    IEnumerator RestartE()
    {
        yield return new WaitForSeconds(2f);
        Restart();
    }
}
