/*
 * Lets the oxygen cylinder be dragged onto its target, then plays a timed oxygen sequence and
 * returns it to its tray. The manager's shared toolSelected flag acts as a lock. Dragging starts
 * only while the flag is false, a hit on "OxygenCylinderCollider" sets it, and the end of
 * MoveBackE clears it and restores canMove, so the tool can be used again. A release that misses
 * the target just glides the tool back to its stored local position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CylinderOxygenTool : MonoBehaviour {

	SoundController _soundController;

	GameplayMainManager _gameplayMainManager;

	public GameObject moveableParent;
	public GameObject stationaryParent;
	Image imgOfTool;

	Sprite spriteOfMovableTool;
	Sprite spriteOfStationaryTool;

	/// <summary>
	/// Local position taken in Start; every return tween targets it.
	/// </summary>
	Vector3 stationartyPos;

	RectTransform _rectTransform;
	BoxCollider2D _boxCollider2D;
	public GameObject finishParticle;
	public GameObject oxygenParticles;

	TweenScale _tweenScaleOfTool;

	bool canMove = true;

	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();
		imgOfTool = GetComponent<Image> ();
		spriteOfMovableTool = Resources.Load<Sprite> ("Gameplay/ToolsMove/14");
		spriteOfStationaryTool = Resources.Load<Sprite> ("Gameplay/ToolsMove/15");
		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
		stationartyPos = transform.localPosition;
	}

	public void EnableTween() {
		_tweenScaleOfTool.enabled = true;
	}

	// Update is called once per frame
	void Update () {
	}

	public void ObjectPointerDown() {
	}

	public void ObjectPointerUp() {
		// After a hit canMove is false, so releasing the pointer cannot interrupt the glide to the
		// target or the sequence.
		if (canMove) {
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize ();
			_boxCollider2D.enabled = false;
		}
	}

	public void ObjectBeginDrag() {
		if (canMove && !_gameplayMainManager.toolSelected) {
			_soundController.PlayButtonTapSound ();
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize ();
			_rectTransform.pivot = new Vector2 (0.5f, 0.8f);
			_boxCollider2D.enabled = true;
			transform.localScale = Vector3.one;
		} 
	}
	public void ObjectDrag() {
		if (canMove && !_gameplayMainManager.toolSelected) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		} 
	}

	public void ObjectEndDrag() {
	}

	void OnTriggerEnter2D(Collider2D other)  {
		if (other.gameObject.tag == "OxygenCylinderCollider") {
			// Both flags are set first so later drag events and other tools stay blocked for the
			// whole sequence.
			canMove = false;
			_gameplayMainManager.toolSelected = true;
			transform.SetParent (moveableParent.transform);
			// Copies the collider's local position, which is then applied as a local position
			// under moveableParent.
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(other.transform.localPosition.x, other.transform.localPosition.y, other.transform.localPosition.z), "time", 0.5f, "islocal", true));
			StartCoroutine (MoveBackE());
		}

	}

	IEnumerator MoveBackE() {
		// Each scale tween lasts 0.15 s but the wait is 0.13 s, so shrinking back starts just
		// before growing finishes.
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",new Vector3(1.3f,1.3f,1.3f),"time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.13f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",new Vector3(1,1,1),"time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.13f);
		_soundController.PlayOxygenMaskSound ();
		canMove = false;
		oxygenParticles.SetActive(true);
		// After the pulse: 7 s of oxygen particles, 3 s of finish particles, then the return,
		// about 11.3 s in total before toolSelected is released.
		yield return new WaitForSeconds (7f);
		oxygenParticles.SetActive(false);
		finishParticle.SetActive (true);
		yield return new WaitForSeconds (3f);
		finishParticle.SetActive (false);
		_soundController.StopOxygenMaskSound ();
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0,0,0),"time", 0.5f, "islocal", true));
		transform.SetParent (stationaryParent.transform);
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize ();
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
		// The 1 s wait lets the return glide play before the collider is disabled and the lock
		// released.
		yield return new WaitForSeconds (1f);
		_boxCollider2D.enabled = false;
		_soundController.PlayDoneEffectSound();
		_gameplayMainManager.toolSelected = false;
		canMove = true;
	}
	
}
