/*
 * Runs the brushing step, which is active only while GameplayMainManager.currentSelectedTool is 3.
 * The first press shows the toothpaste panel, and a 4-second Invoke then clears isFirst; only
 * after that can the brush be dragged, with its collider on and a moving sprite. Touching a
 * trigger tagged "TeethYellownessCollider" reparents the brush under moveableParent and keeps the
 * brushing sound running, with a one-second grace after leaving. Each OneTeethProcess call counts
 * one processed tooth; the fourth sends the brush home and asks the manager for the next tool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethBrushTool : MonoBehaviour
{
    #region PRIVATE_VARIABLES
    private SoundController _soundController;
    private GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent;
    public GameObject stationaryParent;

    private Image imgOfTool;
    private Sprite spriteOfMovableTool;
    private Sprite spriteOfStationaryTool;
    private Sprite spriteOfMovableTool2;

    private Vector3 stationartyPos;
    private RectTransform _rectTransform;
    private BoxCollider2D _boxCollider2D;

    public GameObject finishParticle;

    private int character;
    bool canMove = true;
    private TweenScale _tweenScaleOfTool;
    private bool isCollidedWithTeeth; 

    private bool isFirst = true;
    private int processedTeethCount;

    public GameObject toothPastePanel; 

    private bool isBegin;
    #endregion

    #region METHODS
    // Start is called before the first frame update
    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();

        imgOfTool = GetComponent<Image>();
        // Three looks: spriteOfMovableTool while dragging, spriteOfMovableTool2 while touching a
        // tooth, and spriteOfStationaryTool when resting in the tray.
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/3");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/3-1");
        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/3-1");

        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();

        stationartyPos = this.transform.localPosition;
    }

    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ObjectPointerDown()
    {
       
        // isFirst stays true until SetToothpaste runs 4 s later, so the toothpaste panel shows on
        // the first press and dragging is refused until then.
        if (isFirst && _gameplayMainManager.currentSelectedTool == 3)
        {
            _gameplayMainManager.toolSelected = true;
            toothPastePanel.SetActive(true);
            _soundController.PlayButtonTapSound();
            _soundController.PlayPopupWooshSound();
            _gameplayMainManager.DisableGreenOxygen();
            _tweenScaleOfTool.enabled = false;
            // Invoke looks the method up by its name, so renaming SetToothpaste also requires
            // changing this string.
            Invoke("SetToothpaste", 4f);
        }
    }

    void SetToothpaste()
    {
       
        isFirst = false;
        imgOfTool.sprite = spriteOfStationaryTool;
    }

    public void ObjectPointerUp()
    {
      
        // A release returns the brush only after the toothpaste step. The collider is turned off
        // so the resting brush cannot hit a tooth, and the scale tween resumes its pulse.
        if (canMove && !isFirst && _gameplayMainManager.currentSelectedTool == 3)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();

            _boxCollider2D.enabled = false;

            _tweenScaleOfTool.enabled = true;
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove && !isFirst && _gameplayMainManager.currentSelectedTool == 3)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;

            transform.localScale = Vector3.one;
            // isBegin is set here and never cleared in this class, so it blocks ObjectDrag only
            // until the first accepted begin-drag.
            isBegin = true; 
        }
    }

    public void ObjectDrag()
    {
        if (canMove && !isFirst && _gameplayMainManager.currentSelectedTool == 3 && isBegin)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void ObjectEndDrag()
    {
       
    }

    public void OneTeethProcess()
    {
        StartCoroutine(OneTeethProcessE());
    }

    IEnumerator OneTeethProcessE()
    {
        // The collider is off for 1 s, so no trigger enter or exit fires during that pause.
        // processedTeethCount rises only after the pause.
        _boxCollider2D.enabled = false;
        yield return new WaitForSeconds(1f);
        _boxCollider2D.enabled = true;
        canMove = true;

        processedTeethCount++;
        Debug.Log("processed " + processedTeethCount);

        // Successive calls give counts of 1, 2, 3 and 4; the fourth call (4 > 3) is the first to
        // start MoveBackE.
        if(processedTeethCount > 3)
        {
            StartCoroutine(MoveBackE());
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "TeethYellownessCollider")
        {
            transform.SetParent(moveableParent.transform);

            isCollidedWithTeeth = true;
            imgOfTool.sprite = spriteOfMovableTool2;

            // Checking isPlaying keeps a new contact with a tooth from restarting a brushing sound
            // that is already playing.
            if (!_soundController._teethBrush.isPlaying)
            {
                _soundController.PlayTeethBrushSound();
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "TeethYellownessCollider")
        {
            isCollidedWithTeeth = false;

            // The sound stops only if the brush has not touched a yellow tooth again 1 s after
            // leaving; each exit starts its own check.
            StartCoroutine(ParticleDisableE());
        }
    }

    IEnumerator ParticleDisableE()
    {
        yield return new WaitForSeconds(1f);
        if (!isCollidedWithTeeth)
        {
            _soundController.StopTeethBrushSound();
        }
    }

    IEnumerator MoveBackE()
    {
        canMove = false;
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));

        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        imgOfTool.sprite = spriteOfStationaryTool;
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        imgOfTool.SetNativeSize();

        _boxCollider2D.enabled = false;

        // Waits as long as the return tween takes, so the done sound and NextTool come once the
        // brush has arrived.
        yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
        _soundController.PlayDoneEffectSound();
        // Unlike a plain release, this leaves the pulse tween off before control passes to the
        // next tool.
        _tweenScaleOfTool.enabled = false;
        _soundController.StopTeethBrushSound();
        _gameplayMainManager.NextTool();
    }

    #endregion
}
