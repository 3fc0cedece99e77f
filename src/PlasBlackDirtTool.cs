/*
 * Drives a draggable tool that only responds while the game manager's currentSelectedTool is 2.
 * The tool picks up dirt from one trigger and drops it on a tray. Dragging makes it follow the
 * pointer. Touching a "BlackDirtCollider" sets haveAlreadyLeaf. After that, Update keeps the tool
 * under the pointer even without drag events, and releasing it no longer sends it home. Touching
 * "BlackDirtTrayCollider" while loaded hands off to BlackDirtTray and then to MoveBackE, which
 * locks the tool, returns it, slides the tray away and shows teethTray.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlasBlackDirtTool : MonoBehaviour
{
    private SoundController _soundController;
    private GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent, stationaryParent;
    private Image imgOfTool;
    private Sprite spriteOfMovableTool, spriteOfStationaryTool, spriteOfMovableTool2;
    /// <summary>
    /// Local position captured in Start, and every return tween targets it, so the tool must sit at
    /// its rest spot when the scene starts.
    /// </summary>
    private Vector3 stationartyPos;
    private RectTransform _rectTransform;
    private BoxCollider2D _boxCollider2D;

    public GameObject finishParticle;

    int character;
    private TweenScale _tweenScaleOfTool;
    /// <summary>
    /// True from picking up dirt until dropping it on the tray; it decides which trigger is
    /// accepted and whether Update or the drag events move the tool.
    /// </summary>
    bool haveAlreadyLeaf = false;
    private bool canMove = true;
    BlackDirtTray _blackDirtTray;
    public GameObject blackDirtTrayGO;

    int leafCount = 0;
    public GameObject hint, teethTray;
    /// <summary>
    /// Set by the first accepted ObjectBeginDrag and never cleared, so ObjectDrag ignores drag
    /// events until one begin-drag has happened.
    /// </summary>
    bool isBegin = false;

    // Use this for initialization
    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/2");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/2");
        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/2-1");
        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        stationartyPos = transform.localPosition;
        // blackDirtTrayGO must carry a BlackDirtTray component, because the trigger handler calls
        // it both when dirt is picked up and when it is dropped.
        _blackDirtTray = blackDirtTrayGO.GetComponent<BlackDirtTray>();
    }

    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 2 && haveAlreadyLeaf == true)
        {
            // z = 10 places the point 10 units in front of the camera, so while loaded the tool
            // tracks the pointer every frame without needing drag events.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void ObjectPointerDown()
    {

    }



    public void ObjectPointerUp()
    {
        // Only an empty tool snaps home on release; once it is loaded, letting go leaves it
        // following the pointer until it reaches the tray.
        if (canMove && haveAlreadyLeaf == false && _gameplayMainManager.currentSelectedTool == 2)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            hint.SetActive(false);
            _tweenScaleOfTool.enabled = true;
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 2)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            // A drag that starts while carrying dirt keeps the loaded sprite instead of switching
            // back to the empty one.
            if (haveAlreadyLeaf == false)
            {
                imgOfTool.sprite = spriteOfMovableTool;
                _rectTransform.pivot = new Vector2(0.5f, 0.5f);
                imgOfTool.SetNativeSize();
            }

            _boxCollider2D.enabled = true;
            if (hint != null)
            {
                hint.SetActive(true);
            }
            _tweenScaleOfTool.enabled = false;
            // Scale is reset to one because the idle TweenScale pulse may have stopped part-way
            // through.
            transform.localScale = Vector3.one;
            _soundController.PlayButtonTapSound();
            isBegin = true;
        }
    }

    public void ObjectDrag()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 2 && isBegin)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void ObjectEndDrag()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "BlackDirtCollider" && haveAlreadyLeaf == false)
        {
            // When loading, the tool moves under moveableParent and the dirt collider is
            // destroyed, so this branch can fire only once per dirt object.
            transform.SetParent(moveableParent.transform);
            _gameplayMainManager.toolSelected = true;
            Debug.Log("Leaf Collided");
            haveAlreadyLeaf = true;
            Destroy(other.gameObject);
            imgOfTool.sprite = spriteOfMovableTool2;
            _blackDirtTray.TweenEnable();
            _soundController.PlayPuttingTeethBackSound();
        }
        else if (other.gameObject.tag == "BlackDirtTrayCollider" && haveAlreadyLeaf == true)
        {
            // Unloading clears the flag first; MoveBackE then sets canMove false before its first
            // yield, so Update and the drag handlers stop moving the tool immediately.
            haveAlreadyLeaf = false;

            leafCount += 1;

            imgOfTool.sprite = spriteOfMovableTool;
            _soundController.PlayPuttingTeethBackSound();
            _blackDirtTray.Dirt();
            StartCoroutine(MoveBackE());
        }
    }

    /// <summary>
    /// Timeline after the drop: 2 s of finish particle, then the tool rotates and moves home over
    /// MyConstants.moveBackSpeedMain while this waits MyConstants.moveBackSpeed. Next the tray
    /// slides to local x -615 over 0.5 s, and teethTray appears 1 s later.
    /// </summary>
    IEnumerator MoveBackE()
    {
        canMove = false;
        finishParticle.SetActive(true);
        yield return new WaitForSeconds(2);
        finishParticle.SetActive(false);
        _soundController.PlayDoneEffectSound();

        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        imgOfTool.sprite = spriteOfStationaryTool;
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        imgOfTool.SetNativeSize();
        yield return new WaitForSeconds(MyConstants.moveBackSpeed);
        iTween.MoveTo(blackDirtTrayGO.gameObject, iTween.Hash("position", new Vector3(-615, 0, 0), "time", 0.5f, "islocal", true));
        _boxCollider2D.enabled = false;
        _tweenScaleOfTool.enabled = false;
        yield return new WaitForSeconds(1f);
        teethTray.SetActive(true);
    }
}
