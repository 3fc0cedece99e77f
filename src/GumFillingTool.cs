/*
 * Runs the gum-filling step: CanIntract, also called from Start, enables the tool and slides it to
 * a fixed spot. The player then drags it onto "GelCollider", and a timed coroutine plays the
 * filling effect and hands over to nextTool. During the sequence the tool is parented to the
 * collider so it sits at a fixed offset on it. Afterwards it is returned to stationaryParet and
 * slid away along x. canMove stays false after that; only a new CanIntract call makes the tool
 * draggable again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GumFillingTool : MonoBehaviour {

	Vector3 offset;
	public Vector3 returningPos;

	bool isBegin;
	public bool canMove;

	public TweenScale _tweenScale; 
	public BoxCollider2D _boxCollider2D;

	public GameObject stationaryParet;
	public Image imgGel;
	public GameObject finishParticle;
	public GameObject gumParticle;

	public GameObject nextTool;

	public Image imgOfTool;
	public Image movingTool;
	public Image gumUseTool;

	// Use this for initialization
	void Start () 
	{
		CanIntract ();
	}

	public void CanIntract() {
		canMove = true;
		_tweenScale.enabled = true;
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (450,94,0), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void ObjectPointerDown() {
		if (canMove) {
			isBegin = true;
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x + 30f, Input.mousePosition.y, 10));
			_boxCollider2D.enabled = true;
			_tweenScale.enabled = false;
			imgOfTool.enabled = false;
			movingTool.enabled = true;
			transform.localScale = Vector3.one;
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
			iTween.MoveTo (gameObject, iTween.Hash ("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
			_tweenScale.enabled = true;
			imgOfTool.enabled = true;
			movingTool.enabled = false;
			_boxCollider2D.enabled = false;
		}
	}

	void OnTriggerEnter2D(Collider2D other)  {
		if (other.gameObject.tag == "GelCollider" && canMove) {
			_boxCollider2D.enabled = false;
			canMove = false;
			// Reparenting makes the target (276,161,0) below relative to the collider, not to the
			// tool's previous parent.
			transform.SetParent (other.gameObject.transform);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (276,161,0), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			transform.localRotation = Quaternion.Euler (0, 0, 0);
			// Turns on the collider's first child; the collider must have at least one child.
			other.transform.GetChild (0).gameObject.SetActive (true);
			MoveBack ();
		}
	}

	public void MoveBack() {
		StartCoroutine (MoveBackE());
	}

	/// <summary>
	/// Timeline: 0.3 s to the gum particle, 1 s to the gumUseTool swap, 0.7 s to hide the particle,
	/// 2.5 s of filling sound, about 4.5 s before the finish.
	/// </summary>
	IEnumerator MoveBackE() {
		yield return new WaitForSeconds (0.3f);
		gumParticle.SetActive (true);
		yield return new WaitForSeconds (1f);
		movingTool.enabled = false;
		gumUseTool.enabled = true;
		yield return new WaitForSeconds (0.7f);
		gumParticle.SetActive (false);
		SoundController._instance.PlayTeethFillingSound ();
		yield return new WaitForSeconds (2.5f);
		SoundController._instance.StopTeethFillingSound ();
		finishParticle.SetActive (false);
		// Turning the object off first makes it enter the enabled state again even if it was still
		// active.
		finishParticle.SetActive (true);
		SoundController._instance.PlayDoneEffectSound ();
		transform.SetParent (stationaryParet.gameObject.transform);
		Debug.Log ("CodeExecute");
		gumUseTool.enabled = false;
		imgOfTool.enabled = true;
		iTween.MoveTo (gameObject, iTween.Hash ("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.4f);
		// Only the x axis is tweened, so the tool slides sideways after returning home while
		// keeping its y.
		iTween.MoveTo (gameObject, iTween.Hash ("x", -507f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		imgGel.CrossFadeAlpha (0, 1, true);
		// Passes control on through Unity's SendMessage, which needs a CanIntract method on
		// nextTool.
		nextTool.SendMessage ("CanIntract");
	}
}
