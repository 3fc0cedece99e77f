/*
 * Runs the hole-drilling step, which is active while GameplayMainManager.currentSelectedTool is 4.
 * Dragging swaps in the moving sprite, enables the collider and shows hints; releasing returns the
 * tool to its tray spot. Touching a trigger tagged "BlackHoleCollider" and named "1" or "2" parks
 * the tool beside that hole, disables the hole's collider and runs a 3-second drill shake, after
 * which the matching inner tooth view appears. processedTeethCount is raised by each hole and by
 * OneTeethProcess, and it decides whether the tool just returns or also ends the step through
 * MoveBackE and NextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethHoleRemoveTool : MonoBehaviour
{
    #region PRIVATE_VARIABLES
    private SoundController _soundController;
    private GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent;
    public GameObject stationaryParent;

    private Image imgOfTool;
    /// <summary>
    /// Paired arrays: one index picks both the resting and the dragged look, so both arrays need an
    /// entry at that index.
    /// </summary>
    public Sprite[] moveableSprite;
    public Sprite[] stationarySprite;
    private Sprite spriteOfMovableTool;
    private Sprite spriteOfStationaryTool;

    private Vector3 stationartyPos;
    private RectTransform _rectTransform;
    private BoxCollider2D _boxCollider2D;

    public GameObject finishParticle;

    private int character;
    bool canMove = true;
    private TweenScale _tweenScaleOfTool;

    private bool isFirst = true;
    private int processedTeethCount;

    public GameObject leftInnerViewTeeth;
    public GameObject rightInnerViewTeeth;
    /// <summary>
    /// Name of the hole last hit, kept so that DrillAnimE, which runs later, knows which inner view
    /// to show.
    /// </summary>
    private string otherName;

    public GameObject bar1;
    public GameObject bar2;

    public GameObject hintParent;
    public GameObject hint1, hint2;

    /// <summary>
    /// Set on an accepted begin-drag and cleared on a hole hit. After drilling, the tool does not
    /// follow the pointer until a new drag begins, and a release restarts the pulse tween only if a
    /// drag had begun.
    /// </summary>
    bool isBegin;
    private float offsetX;
    private float offsetY;
    #endregion

    #region METHODS
    // Start is called before the first frame update
    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();

        imgOfTool = GetComponent<Image>();
        random = Random.Range(0, 2);
        random = 0;
        Debug.Log("Random: " + random);
        // Start shows the stationary sprite at native size, so the resting tool has its tray look
        // before any drag.
        imgOfTool.sprite = stationarySprite[random];
        spriteOfMovableTool = moveableSprite[random];
        spriteOfStationaryTool = stationarySprite[random];
        imgOfTool.SetNativeSize();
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
       
    }

    public void ObjectPointerUp()
    {
      
        if (canMove && _gameplayMainManager.currentSelectedTool == 4)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;

            imgOfTool.SetNativeSize();

            _boxCollider2D.enabled = false;
            // isBegin gates the pulse, so a release without a started drag leaves the tween off.
            if(isBegin)
            _tweenScaleOfTool.enabled = true;

            hintParent.SetActive(false);
        }
    }

    /// <summary>
    /// Return path used after the first hole: the same as a release, but with the pulse tween kept
    /// off. It is private and is reached only from DrillAnimE, which sets canMove true just before
    /// calling it.
    /// </summary>
    void OneToolProcessed()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 4)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;

            imgOfTool.SetNativeSize();

            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = false;

            hintParent.SetActive(false);
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 4)
        {
            _soundController.PlayButtonTapSound();
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            // The off-centre pivot (0.55, 0.7) puts the pointer at that point of the moving sprite
            // rather than at its middle; the rest and return paths use the centre.
            _rectTransform.pivot = new Vector2(0.55f, 0.7f);
            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;

            transform.localScale = Vector3.one;

            hintParent.SetActive(true);
            isBegin = true;
        }
    }

    public void ObjectDrag()
    {
        if (canMove && _gameplayMainManager.currentSelectedTool == 4 && isBegin)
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
        // Locks dragging and collisions for 1 s, then re-enables both and counts. This is the same
        // counter the hole hits raise, so these calls also count toward the above-1 check in
        // DrillAnimE.
        canMove = false;
        _boxCollider2D.enabled = false;
        yield return new WaitForSeconds(1f);
        _boxCollider2D.enabled = true;
        canMove = true;

        processedTeethCount++;
        Debug.Log("processed " + processedTeethCount);

        // Four calls on their own (count 4 > 3) start MoveBackE.
        if(processedTeethCount > 3)
        {
            StartCoroutine(MoveBackE());
        }
    }
    int random;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "BlackHoleCollider")
        {
            // Reparenting into the hole means the move below is measured in the hole's local
            // space.
            _gameplayMainManager.toolSelected = true;
            transform.SetParent(other.transform);
            // The hole's first child grows to 1.4 over 1.2 s, so the hole must have at least one
            // child.
            iTween.ScaleTo(other.transform.GetChild(0).gameObject, iTween.Hash("scale", new Vector3(1.4f, 1.4f, 1.4f), "time", 1.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            Debug.Log("collided with" + other.name);
            
            if (other.gameObject.name == "1")
            {
                hint1.SetActive(false);
             
                    // The offsets are added to the hole's own local position. For example, a hole
                    // at (100, 300) gives a target of (165, 80) for hole "1" and (−110, 80) for
                    // hole "2", both with z 0.
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x + 65f, other.transform.localPosition.y - 220f, 0), "time", 0.5f, "islocal", true));
                
            }
            else if (other.gameObject.name == "2")
            {
                hint2.SetActive(false);
                
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x  - 210f, other.transform.localPosition.y - 220f, 0), "time", 0.5f, "islocal", true));
                
            }
            

            canMove = false;
            isBegin = false;
            // Disabling the hole's collider stops a second hit from the same hole, so each hole
            // adds to the count at most once through this path.
            other.GetComponent<BoxCollider2D>().enabled = false;
            otherName = other.name;
            
            // Counts after the hits: the first hole gives 1, so DrillAnimE calls OneToolProcessed;
            // the second gives 2, and DrillAnimE starts MoveBackE.
            processedTeethCount++;
            StartCoroutine(DrillAnimE());
        }
        
    }

    IEnumerator DrillAnimE()
    {
        _soundController.PlayTeethFillingSound();
        yield return new WaitForSeconds(0.5f);
        // Thirty cycles of a 5-unit step up-left and back, 0.1 s each, shake the tool for 3 s and
        // leave it where it started.
        for (int i = 0; i < 30; i++)
        {
            transform.localPosition = new Vector3(transform.localPosition.x - 5, transform.localPosition.y + 5, transform.localPosition.z);
            yield return new WaitForSeconds(0.05f);
            transform.localPosition = new Vector3(transform.localPosition.x + 5, transform.localPosition.y - 5, transform.localPosition.z);
            yield return new WaitForSeconds(0.05f);
        }
        

        _soundController.StopTeethFillingSound();

        if (otherName == "1")
        {
            leftInnerViewTeeth.SetActive(true);
            _gameplayMainManager.DisableGreenOxygen();
        }
        else if (otherName == "2")
        {
            rightInnerViewTeeth.SetActive(true);
            _gameplayMainManager.DisableGreenOxygen();
        }

        // canMove must be true here because OneToolProcessed checks it; MoveBackE sets it false
        // again.
        canMove = true;

        if (processedTeethCount > 1)
        {
            StartCoroutine(MoveBackE());
        }
        else
        {
            OneToolProcessed();
        }
        
        yield return new WaitForSeconds(3f);
    }

    IEnumerator MoveBackE()
    {
        gameObject.layer = 4;
        hintParent.SetActive(false);

        canMove = false;
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));

        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        imgOfTool.sprite = spriteOfStationaryTool;
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        imgOfTool.SetNativeSize();

        _boxCollider2D.enabled = false;

        // Waits as long as the tween takes, so the done sound and NextTool run after the tool has
        // reached its spot.
        yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
        _soundController.PlayDoneEffectSound();
        _tweenScaleOfTool.enabled = false;
        _gameplayMainManager.NextTool();
    }

    #endregion
}
