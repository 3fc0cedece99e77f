/*
 * Handles the first tool: it is dragged with a 30-pixel horizontal offset from the pointer and
 * snaps back on release. Once it touches "FirstToolCollider", it locks itself and runs a timed
 * sequence. The sequence returns it home, shows a result image for about 5 s while fading it out,
 * and finally sends EnableGumInjuryPopup to nextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FirstTool : MonoBehaviour 
{

	Vector3 offset;
	public Vector3 returningPos;

	bool isBegin;
	/// <summary>
	/// Made true by CanIntract; cleared on the first valid hit and not set again in this class.
	/// </summary>
	public bool canMove;

	public TweenScale _tweenScale; 
	public BoxCollider2D _boxCollider2D;

	public GameObject stationaryParet;
	public GameObject firstToolImage;
	public GameObject nextTool;

	public Image iconTool;
	public Image moveableTool;

	// Use this for initialization
	void Start () 
	{
		CanIntract ();
	}

	public void CanIntract() {
		canMove = true;
		_tweenScale.enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void ObjectPointerDown() {
		if (canMove) {
			isBegin = true;
			// The +30 on screen x keeps the tool right of the pointer; ObjectDrag uses the same
			// offset so it does not jump.
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x + 30f, Input.mousePosition.y, 10));
			_boxCollider2D.enabled = true;
			_tweenScale.enabled = false;
			transform.localScale = Vector3.one;
			iconTool.enabled = false;
			moveableTool.enabled = true;
			SoundController._instance.PlayButtonTapSound ();
		}
	}

	public void ObjectDrag() {
		if (isBegin && canMove) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x + 30f, Input.mousePosition.y, 10));
		}
	}

	public void ObjectPointerUp() {
		if (canMove) {
			iconTool.enabled = true;
			moveableTool.enabled = false;
			iTween.MoveTo (gameObject, iTween.Hash ("position", returningPos, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			_tweenScale.enabled = true;
			_boxCollider2D.enabled = false;
		}
	}

	void OnTriggerEnter2D(Collider2D other)  {
		if (other.gameObject.tag == "FirstToolCollider" && canMove) {
			// Disabling the collider first stops further trigger hits while the coroutine runs.
			_boxCollider2D.enabled = false;
			canMove = false;
			MoveBack ();
		}
	}
		
	public void MoveBack() {
		StartCoroutine (MoveBackE());
	}

	IEnumerator MoveBackE() {
		yield return new WaitForSeconds (1f);
		transform.SetParent (stationaryParet.gameObject.transform);
		iTween.MoveTo (gameObject, iTween.Hash ("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		firstToolImage.SetActive (true);
		yield return new WaitForSeconds (4f);
		iconTool.enabled = true;
		moveableTool.enabled = false;
		// Fades to zero alpha over 1 s; the following 1 s wait lets the fade end before the object
		// is hidden.
		firstToolImage.GetComponent<Image> ().CrossFadeAlpha (0, 1, true);
		yield return new WaitForSeconds (1f);
		firstToolImage.SetActive (false);
		nextTool.SendMessage("EnableGumInjuryPopup");
	}
}
