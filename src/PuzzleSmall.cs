/*
 * Makes one bar puzzle piece draggable, swapping between small and big sprites loaded by
 * spriteNumber. While dragged it follows the pointer under puzzleParents, and on release it
 * returns to its start position under barParent. When it overlaps a "PuzzleBig" object with the
 * same GameObject name, it locks and snaps onto that object. It then tells PuzzleManager to drop
 * it from the bar and, after a short pulse, reports completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleSmall : MonoBehaviour
{
    private SoundController _soundController;
    private Image imgOfTool;
    private Sprite spriteOfMovableTool, spriteOfStationaryTool;

    private BoxCollider2D _boxCollider2D;
    private Vector3 stationartyPos;

    /// <summary>
    /// Resource name used in both the PuzzleBig and PuzzleSmall sprite folders.
    /// </summary>
    public string spriteNumber;

    private PuzzleManager _puzzleManager;
    public GameObject puzzleManagerGO, puzzleParents, barParent;

    /// <summary>
    /// Position in PuzzleManager.puzzleItemsBar; the manager's reflow sets it, and the piece passes
    /// it back when it is placed.
    /// </summary>
    public int indexNum;

    private bool canMove = true;

    // Use this for initialization
    void Start()
    {
        // Recorded once in Start and used as the release target from then on.
        stationartyPos = transform.localPosition;
        imgOfTool = GetComponent<Image>();
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/TeethPuzzle/PuzzleBig/" + spriteNumber);
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/TeethPuzzle/PuzzleSmall/" + spriteNumber);
        _boxCollider2D = GetComponent<BoxCollider2D>();
        _puzzleManager = puzzleManagerGO.GetComponent<PuzzleManager>();
        _soundController = FindObjectOfType<SoundController>();
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ObjectPointerUp()
    {
        if (canMove)
        {
            transform.SetParent(barParent.transform);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", 0.4f, "islocal", true));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove)
        {
            _soundController.PlayButtonTapSound();
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            transform.SetParent(puzzleParents.transform);
            _boxCollider2D.enabled = true;
        }
    }

    public void ObjectDrag()
    {
        if (canMove)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Matching is by GameObject name, so each piece and its target must share a name.
        if (other.gameObject.tag == "PuzzleBig" && other.gameObject.name == gameObject.name)
        {
            canMove = false;
            // Both colliders are turned off so the match fires only once and no other piece can
            // trigger on the same target.
            other.GetComponent<BoxCollider2D>().enabled = false;
            _boxCollider2D.enabled = false;
            // The target's local position is used as this piece's local destination.
            iTween.MoveTo(gameObject, iTween.Hash("position", other.transform.localPosition, "time", 0.2f, "islocal", true));
            StartCoroutine(PuzzleAttachE());
            // Removal from the bar happens now, while PuzzleComplete waits for the pulse in
            // PuzzleAttachE, about 0.66 s later.
            _puzzleManager.RemoveItemFromList(indexNum);
            _soundController.PlayPuttingTeethBackSound();
        }
    }

    IEnumerator PuzzleAttachE()
    {
        // Lets the 0.2 s snap finish before a 1.3× scale pulse.
        yield return new WaitForSeconds(0.4f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        _puzzleManager.PuzzleComplete();
    }
}
