/*
 * Drives a spray tool that only responds while currentSelectedTool is 5. Dragging makes it follow
 * the pointer, and releasing sends it back to its tray spot. On overlap with a "SprayCollider", it
 * snaps beside the target and tilts. MoveBackE then plays four spray pulses, destroys the target
 * and shows a finish particle. Finally it returns the tool and calls GameplayMainManager.NextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SprayTool : MonoBehaviour
{
    private SoundController _soundController;
    private GameplayMainManager _gameplayMainManager;
    public GameObject moveableParent, stationaryParent;
    private Image imgOfTool;
    private Sprite spriteOfMovableTool, spriteOfStationaryTool, spriteOfMovableTool2;
    /// <summary>
    /// Local rest position captured in Start; both return paths tween to it.
    /// </summary>
    private Vector3 stationartyPos;
    private RectTransform _rectTransform;
    private BoxCollider2D _boxCollider2D;

    public GameObject finishParticle;

    int character;
    private TweenScale _tweenScaleOfTool;
    bool canMove = true;
    public GameObject hint, sprayParticle;

    /// <summary>
    /// The spray target, kept from the trigger so MoveBackE can destroy it after spraying.
    /// </summary>
    GameObject otherGO;

    /// <summary>
    /// Set on the first accepted begin-drag and never cleared; ObjectDrag moves the tool only after
    /// that.
    /// </summary>
    bool isBegin = false;

    // Use this for initialization
    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/5");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/5");
        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/5-1");
        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        stationartyPos = transform.localPosition;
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

    }

    public void ObjectPointerUp()
    {
        // After a spray hit, canMove is already false, so releasing then does not pull the tool
        // away from the target.
        if (canMove && _gameplayMainManager.currentSelectedTool == 5)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = true;
            hint.SetActive(false);
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 5)
        {
            _soundController.PlayButtonTapSound();
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            // With a centre pivot, the pointer position maps to the middle of the moving sprite.
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            transform.localScale = Vector3.one;
            hint.SetActive(true);
            isBegin = true;
        }
    }

    public void ObjectDrag()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 5 && isBegin)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void ObjectEndDrag()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // There is no canMove check here; disabling _boxCollider2D below is what stops repeated
        // hits.
        if (other.gameObject.tag == "SprayCollider")
        {
            _gameplayMainManager.toolSelected = true;

            otherGO = other.gameObject;
            // Reparenting happens before the tween, so the target's local coordinates are applied
            // as a position inside moveableParent.
            transform.SetParent(moveableParent.transform);
            hint.SetActive(false);
            // The tool lands 73 units right of and 110 units below the target's local position,
            // tilted to 330 degrees about z, with both tweens taking 0.3 s.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x + 73f, other.transform.localPosition.y - 110, other.transform.localPosition.z), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 330), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            _boxCollider2D.enabled = false;

            StartCoroutine(MoveBackE());
        }
    }

    IEnumerator MoveBackE()
    {
        // StartCoroutine runs this body up to its first yield immediately, so canMove is cleared
        // within the trigger call itself.
        canMove = false;
        yield return new WaitForSeconds(0.5f);


        // Each of the 4 passes shows the first sprite with the particle off for 0.3 s, then the
        // second sprite with it on for 0.3 s: 2.4 s in all, after the 0.5 s settle.
        for (int i = 0; i < 4; i++)
        {
            _soundController.PlaySpraySound();
            imgOfTool.sprite = spriteOfMovableTool;

            sprayParticle.SetActive(false);


            yield return new WaitForSeconds(0.3f);
            imgOfTool.sprite = spriteOfMovableTool2;

            sprayParticle.SetActive(true);

            yield return new WaitForSeconds(0.3f);
        }
        // The target is removed only after spraying, so it stays visible during the effect.
        Destroy(otherGO.gameObject);
        sprayParticle.SetActive(false);
        finishParticle.SetActive(true);
        yield return new WaitForSeconds(2);
        finishParticle.SetActive(false);
        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();

        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        // Waits for the return tween to finish before handing control to the next tool.
        yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);

        _boxCollider2D.enabled = false;
        _soundController.PlayDoneEffectSound();
        _tweenScaleOfTool.enabled = false;
        _gameplayMainManager.NextTool();


    }
}
