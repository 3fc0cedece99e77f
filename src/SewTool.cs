/*
 * Runs a stitching tool. CanIntract unlocks it and shows the first of six "GumStitch" colliders,
 * and the pointer handlers drag it with a small horizontal offset. Each stitch hit swaps imgCut to
 * the next cutSprite frame, plays the animated tool image briefly and unlocks the next collider.
 * After the sixth hit, MoveBackE parks the tool and messages nextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SewTool : MonoBehaviour
{
    private Vector3 offset;
    /// <summary>
    /// Local rest position; both a release and the final return tween here.
    /// </summary>
    public Vector3 returningPos;

    bool isBegin = false;
    public bool canMove;

    public TweenScale _tweenScale;
    public BoxCollider2D _boxCollider2D;

    public GameObject stationaryParet;
    public Image imgCut;
    public Sprite[] cutSprite;

    public GameObject[] cutColliders;

    /// <summary>
    /// Index of the next stitch; cutSprite and cutColliders need at least six entries, covering
    /// indices 0 to 5.
    /// </summary>
    public int stitchCount;

    public GameObject finishParticle;
    public GameObject nextTool;

    public Image imgofTool, AnimTool;

    // Use this for initialization
    void Start()
    {
    }

    public void CanIntract()
    {
        canMove = true;
        _tweenScale.enabled = true;
        // Slides the tool into its working position at local (260, 94).
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(260f, 94f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        cutColliders[0].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ObjectPointerDown()
    {
        if (canMove)
        {
            isBegin = true;
            // Adding 10 to the pointer's screen x shifts the tool to the right of the touch point.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + 10f, Input.mousePosition.y, 10));
            _boxCollider2D.enabled = true;
            _tweenScale.enabled = false;
            transform.localScale = Vector3.one;
            SoundController._instance.PlayButtonTapSound();
        }

    }

    public void ObjectDrag()
    {
        if (isBegin && canMove)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + 10F, Input.mousePosition.y, 10));
        }

    }

    public void ObjectPointerUp()
    {
        if (canMove)
        {
            imgofTool.enabled = true;
            // Restores the static image in case a release interrupts the stitch animation.
            AnimTool.enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));

            _tweenScale.enabled = true;
            _boxCollider2D.enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "GumStitch" && canMove)
        {
            SoundController._instance.PlayPuttingTeethBackSound();
            // canMove drops first, so further overlaps are ignored until CanMoveE re-enables
            // input.
            canMove = false;
            other.gameObject.SetActive(false);
            imgofTool.enabled = false;
            AnimTool.enabled = true;
            imgCut.sprite = cutSprite[stitchCount];
            _boxCollider2D.enabled = false;
            stitchCount = stitchCount + 1;

            // Example: at stitchCount 0 the hit shows cutSprite[0], the count becomes 1 and
            // cutColliders[1] is shown; the hit at count 5 makes it 6 and ends the sequence.
            if (stitchCount < 6)
            {
                cutColliders[stitchCount].SetActive(true);
                StartCoroutine(CanMoveE());
            }
            else
            {
                MoveBack();
                SoundController._instance.PlayDoneEffectSound();
            }

        }

    }

    /// <summary>
    /// Shows the animated image for 0.2 s, then waits another 0.5 s before accepting input again.
    /// </summary>
    IEnumerator CanMoveE()
    {
        yield return new WaitForSeconds(0.2f);

        imgofTool.enabled = true;
        AnimTool.enabled = false;
        yield return new WaitForSeconds(.5f);
        canMove = true;
        _boxCollider2D.enabled = true;
    }






    public void MoveBack()
    {
        StartCoroutine(MoveBackE());
    }
    IEnumerator MoveBackE()
    {
        // Turning the particle off first restarts it if it is already active.
        finishParticle.SetActive(false);
        finishParticle.SetActive(true);
        yield return new WaitForSeconds(1f);
        transform.SetParent(stationaryParet.gameObject.transform);
        Debug.Log("CodeExecute");
        iTween.MoveTo(gameObject, iTween.Hash("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.4f);
        // After reaching returningPos, the tool slides to local x -507; canMove stays false, so it
        // accepts no more input.
        iTween.MoveTo(gameObject, iTween.Hash("x", -507f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));

        // SendMessage expects nextTool to have a DisableGumInjuryPopup method; by default Unity
        // logs an error if no receiver exists.
        nextTool.SendMessage("DisableGumInjuryPopup");
    }

}
