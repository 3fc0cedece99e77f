/*
 * Drag handlers for shelf items, ignored while the bowl reports an animation running. Beginning a
 * drag brings the item's parent to the front, dragging follows the pointer, and ending snaps it
 * back to returnPosition. An object named Honey_Shelf stays put and instead drags its first child,
 * which is shown only during the drag.
 */
using UnityEngine;

public class MoveObjects_Script : MonoBehaviour {

	public Vector3 returnPosition;
	private GameObject honey_stick;
	public GameObject bowl;
	private BowlCollider _BC;


	void Start () {

		_BC = bowl.GetComponent <BowlCollider> ();
	
	}
	
	void Update () {
	
	}

	public void BeginDrag(){
		if (!_BC.animation_on) {
			this.gameObject.transform.parent.SetAsLastSibling ();
			print ("Name" + this.gameObject.transform.parent.name);
			if (this.gameObject.name == "Honey_Shelf") {
				honey_stick = this.gameObject.transform.GetChild (0).gameObject;
				honey_stick.GetComponent <UnityEngine.UI.Image> ().enabled = true;
			}
		}


	}

	public void Drag(){
		
		if (this.gameObject.tag != "Untagged" && !_BC.animation_on) {
			if (this.gameObject.name != "Honey_Shelf") { 
				// Depth 10 puts the converted point 10 units in front of the main camera.
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			} else {
				honey_stick.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			}
		}	
	}

	public void EndDrag(){
		// Unlike the other handlers this skips the bowl check, so an ended drag always resets.
		if (this.gameObject.tag != "Untagged") {
            Debug.Log("hello");
			if (this.gameObject.name != "Honey_Shelf") {
				this.gameObject.transform.localPosition = returnPosition;
			} else if (honey_stick != null) {
				honey_stick.transform.localPosition = new Vector3 (0, 0, 0);
				honey_stick.GetComponent <UnityEngine.UI.Image> ().enabled = false;
			}
		}
    }
}
