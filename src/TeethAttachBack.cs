/*
 * Makes an image follow the pointer while dragged and tweens it back to its starting local
 * position on release. Touching a trigger tagged "TeethAttach" ends dragging for good and hides
 * the image, leaving the object where it was dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeethAttachBack : MonoBehaviour
{
    #region PRIVATE_VARIABLES
    private Vector3 stationartyPos;
    private bool canMove = true;

    private Image img;
    private BoxCollider2D _boxCollider2D;

    #endregion
    // Start is called before the first frame update
    void Start()
    {
        // The start position is read in local space, which matches the islocal tween in
        // ObjectPointerUp.
        stationartyPos = this.transform.localPosition;
        img = GetComponent<Image>();

        _boxCollider2D = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ObjectPointerUp()
    {
        if (canMove)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void ObjectDrag()
    {
        if (canMove)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "TeethAttach")
        {
            // With canMove false, the drag and release handlers do nothing, so the hidden image
            // stays where it was dropped. The disabled collider cannot fire again.
            canMove = false;
            _boxCollider2D.enabled = false;

            img.enabled = false;

            
        }
    }
}
