/*
 * Lets the player drag a capsule, but only once its count is above 1, and snaps it back to its
 * starting spot when released. The collider is on only while dragging, so it can hit a trigger
 * tagged "MedicineCollider" only mid-drag. That hit locks the capsule, reparents it under
 * moveableParent and starts a timed drop animation that ends by destroying it. The count is raised
 * from outside the class; Medicine adds one each time it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Capsule : MonoBehaviour
{
    #region POPULIC_VARIABLES
    public GameObject moveableParent;
    public GameObject stationaryParent;

    /// <summary>
    /// Gate for dragging: ObjectBeginDrag and ObjectDrag act only when it is above 1. Example:
    /// starting from 0, two finished Medicine objects raise it to 2 and unlock dragging.
    /// </summary>
    public int count;
    public GameObject teethFillingAnimGO;
    #endregion

    #region PRIVATE_VARIABLES
    private Vector3 stationartyPos;
    bool canMove = true;

    private BoxCollider2D _boxCollider2D;

    SoundController _soundController;
    private int processedTeethCount;
    public GameObject hint;
    #endregion

    #region METHODS

    // Start is called before the first frame update
    void Start()
    {
        _soundController = FindObjectOfType<SoundController>();
        _boxCollider2D = GetComponent<BoxCollider2D>();

        // Captured once in Start, in the local space of the parent at that moment. ObjectPointerUp
        // reparents to stationaryParent and tweens here with islocal true, so the spot matches
        // only if stationaryParent is the parent the capsule had at Start.
        stationartyPos = this.transform.localPosition;
        _soundController.PlayPopupWooshSound();
    }

    public void EnableTween()
    {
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
        // canMove is false once the capsule has hit the target, so a later release does not pull
        // it out of its drop animation. Turning the collider off means no trigger can fire while
        // the capsule sits idle.
        if (canMove)
        {
            this.transform.SetParent(stationaryParent.transform);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", 0.4f, "islocal", true));
            _boxCollider2D.enabled = false;
            hint.SetActive(false);
        }
        
    }

    public void ObjectBeginDrag()
    {
        if (canMove && count > 1)
        {
            _soundController.PlayButtonTapSound();
            // The z of 10 is the distance from the camera at which the screen point is converted,
            // which places the capsule under the pointer.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            _boxCollider2D.enabled = true;
            hint.SetActive(true);

            transform.localScale = Vector3.one;
        }
    }

    public void ObjectDrag()
    {
        if (canMove && count > 1)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void ObjectEndDrag()
    {
       
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "MedicineCollider")
        {
            _soundController.PlayPuttingTeethBackSound();
            // Locks out further drag and release handling for the rest of this object's life.
            canMove = false;
            hint.SetActive(false);
            this.transform.SetParent(moveableParent.transform);
            Debug.Log("medicine collider");
            // The object is reparented first, so this local target is read in moveableParent's
            // space, using the collider's own local coordinates.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x, other.transform.localPosition.y, other.transform.localPosition.z), "time", 0.3f, "islocal", true));

            StartCoroutine(MedicineDropAnimE());
        }
    }

    /// <summary>
    /// Timeline from the hit: at 1 s a 5-second slide toward local y 52 starts. One rock to +20°
    /// and then −20° takes 1.6 s. At about 2.6 s the sound plays, rotation returns to 0 and the
    /// filling animation is shown. At 3.6 s the capsule grows to 1.3, at 3.85 s it shrinks toward
    /// 0, and at 4.85 s it is destroyed while the slide is still running.
    /// </summary>
    IEnumerator MedicineDropAnimE()
    {
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, 52f, transform.localPosition.z), "time", 5f, "islocal", true));

        for (int i = 0; i < 1; i++)
        {
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 20f), "time", 1f, "islocal", true));
            yield return new WaitForSeconds(0.8f);
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, -20f), "time", 1f, "islocal", true));
            yield return new WaitForSeconds(0.8f);
        }
        _soundController.PlayGermsKillingPuchukSound();
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1f, "islocal", true));
        teethFillingAnimGO.SetActive(true);
        yield return new WaitForSeconds(1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.25f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
    #endregion
}
