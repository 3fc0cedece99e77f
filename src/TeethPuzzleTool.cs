/*
 * Drives tool number 8 in the teeth puzzle. Pressing it while that tool is selected, or the tool
 * touching a puzzle collider, sends it back to its resting spot, opens the puzzle panel and
 * advances the main manager to the next tool. The drag and release handlers move it with the
 * pointer and snap it back, but only while canMove is true, and MoveBackE sets canMove to false.
 * The resting local position is recorded in Start and reused by both return tweens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TeethPuzzleTool : MonoBehaviour
{
    private SoundController _soundController;
    private GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent;
    public GameObject stationaryParent;

    private bool canMove;
    private Image imgOfTool;
    private Sprite spriteOfMovableTool;
    private Sprite spriteOfStationaryTool;

    private Vector3 stationartyPos;
    private RectTransform _rectTransform;
    private BoxCollider2D _boxCollider2D;

    public GameObject finishParticle;
    private int character;
    private TweenScale _tweenScaleOfTool;
    public GameObject hint;

    public GameObject teethPuzzlePanel;
    public GameObject bar2;
    public GameObject bar3;

    private bool isBegin;
    private bool isClicked;

    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/8");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/8");
        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        // Captured in local space and later applied with islocal true after reparenting to
        // stationaryParent, so both return tweens target this offset within that parent.
        stationartyPos = transform.localPosition;
    }

    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true;
    }

    void Update()
    {
    }

    public void ObjectPointerDown()
    {
        // isClicked lets a press start the return only once per instance; later presses do
        // nothing.
        if (_gameplayMainManager.currentSelectedTool == 8 && !isClicked)
        {
            isClicked = true;
            _gameplayMainManager.toolSelected = true;
            StartCoroutine(MoveBackE());
        }
    }

    public void ObjectPointerUp()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 8)
        {
            transform.SetParent(stationaryParent.transform);
            // Centring the pivot makes the tweened position refer to the middle of the image.
            _rectTransform.pivot = new Vector2(.5f, .5f);

            iTween.MoveTo(gameObject,
                iTween.Hash("position", stationartyPos, "time",
                    MyConstants.moveBackSpeedMain, "islocal", true,
                    "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = true;
            hint.SetActive(false);
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 8)
        {
            // A z of 10 places the converted point 10 units in front of the main camera, so the
            // tool follows the pointer on that plane.
            transform.position = Camera.main.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                    10));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            _rectTransform.pivot = new Vector2(.5f, .5f);
            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            transform.localScale = Vector3.one;
            // ObjectDrag only follows the pointer once this is set, so a drag needs a begin event
            // first.
            isBegin = true;
        }
    }

    public void ObjectDrag()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 8 &&
            isBegin)
        {
            transform.position = Camera.main.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                    10));
        }
    }

    public void ObjectEndDrag()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "TeethPuzzleCollider")
        {
            transform.SetParent(moveableParent.transform);
            hint.SetActive(false);

            iTween.MoveTo(gameObject,
                iTween.Hash("position",
                    new Vector3(other.transform.localPosition.x,
                        other.transform.localPosition.y,
                        other.transform.localPosition.z), "time",
                    1f, "islocal", true));

            // The collider is destroyed so the same target cannot trigger this again. The move
            // toward its position and the return started by MoveBackE both begin in this call.
            Destroy(other.gameObject);
            StartCoroutine(MoveBackE());
        }
    }

    IEnumerator MoveBackE()
    {
        canMove = false;

        _soundController.PlayPuttingTeethBackSound();

        teethPuzzlePanel.SetActive(true);

        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();

        iTween.RotateTo(this.gameObject,
            iTween.Hash("rotation", new Vector3(0, 0, 0), "time", .5f,
                "islocal", true));

        this.transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(.5f, .5f);

        iTween.MoveTo(this.gameObject,
            iTween.Hash("position", stationartyPos, "time",
                MyConstants.moveBackSpeedMain, "islocal", true,
                "easetype", iTween.EaseType.linear));
        // Waiting the same time as the return tween means the collider and scale tween are
        // switched off, and NextTool is called, once the move should have finished.
        yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
        _boxCollider2D.enabled = false;
        _tweenScaleOfTool.enabled = false;
        _gameplayMainManager.NextTool();
    }
}
