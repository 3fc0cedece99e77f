/*
 * Drives a drag-to-scrub tool that only responds while the manager's currentSelectedTool is 6.
 * Starting a drag switches to the moving sprite, enables the trigger collider and starts a
 * two-frame sprite flicker, and releasing glides the tool back to its tray slot. 0.1 s after each
 * release, SetCorrectSprite checks proccessedDirtCount, which other code raises. Once that count
 * exceeds 7, it hides the dirt, locks the tool and runs the finish sequence, which ends in
 * GameplayMainManager.NextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BrownDirtRemoverTool : MonoBehaviour {

	SoundController _soundController;

	GameplayMainManager _gameplayMainManager;

	public GameObject moveableParent;
	public GameObject stationaryParent;
	Image imgOfTool;

	Sprite spriteOfMovableTool;
	Sprite spriteOfStationaryTool;
	Sprite spriteOfMovableTool2;

	Vector3 stationartyPos;

	RectTransform _rectTransform;
	BoxCollider2D _boxCollider2D;
	public GameObject finishParticle;

	int character;

	TweenScale _tweenScaleOfTool;

	public GameObject hintParent;

	/// <summary>
	/// Nothing in this class increments this counter; SetCorrectSprite only compares it with 7.
	/// </summary>
	public int proccessedDirtCount;
	
	/// <summary>
	/// Cleared once the finish starts; from then on every input handler ignores the tool.
	/// </summary>
	bool canMove = true;
	bool isAnimate;
	/// <summary>
	/// Set only by a begin-drag that passed the checks, so ObjectDrag ignores drags that began
	/// while the tool was locked or not selected.
	/// </summary>
	bool isBegin;
	Coroutine toolAnimationCoroutine;

	public GameObject parentDirtOff;

	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();
		imgOfTool = GetComponent<Image> ();
		spriteOfMovableTool = Resources.Load<Sprite> ("Gameplay/ToolsMove/6");
		spriteOfStationaryTool = Resources.Load<Sprite> ("Gameplay/Tray/6");
		spriteOfMovableTool2 = Resources.Load<Sprite> ("Gameplay/ToolsMove/6-1");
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

	public void removeAllBrownDirt() {
		parentDirtOff.SetActive(false);
	}

	public void ObjectPointerUp() {
		if (canMove && _gameplayMainManager.currentSelectedTool == 6) {
			isAnimate = false;
			// Stopping the flicker here keeps it from putting a moving sprite back over the
			// stationary one set below.
			if (toolAnimationCoroutine != null) StopCoroutine (toolAnimationCoroutine);
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize ();
			_boxCollider2D.enabled = false;
			_tweenScaleOfTool.enabled = true;
			hintParent.SetActive(false);
			_soundController.StopTeethCleaningSound ();
			// In normal play this delayed call is where the finish condition gets checked.
			Invoke ("SetCorrectSprite", 0.1f);
		}
	}

	void SetCorrectSprite() {
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize ();
		_boxCollider2D.enabled = false;
		// Greater than 7, so the eighth processed dirt completes the step.
		if (proccessedDirtCount > 7 && canMove) {
			removeAllBrownDirt ();
			canMove = false;
			StartCoroutine (MoveBackE ());
		}
	}

	public void ObjectBeginDrag() {
		if (canMove && _gameplayMainManager.currentSelectedTool == 6) {
			_soundController.PlayTeethCleaningSound ();
			// The z of 10 is the distance from the main camera at which the pointer's screen
			// position becomes a world position.
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize ();
			_rectTransform.pivot = new Vector2 (0.7f, 0.8f);
			_boxCollider2D.enabled = true;
			_tweenScaleOfTool.enabled = false;
			transform.localScale = Vector3.one;
			hintParent.SetActive(true);
			isAnimate = true;
			toolAnimationCoroutine = StartCoroutine (ToolAnimationE());
			isBegin = true;
		}
	}

	public void ObjectDrag() {
		if (canMove && _gameplayMainManager.currentSelectedTool == 6 && isBegin) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectEndDrag() {
		
	}

	void OnTriggerEnter2D(Collider2D other)  {
		// Only marks the manager as busy; the dirt count is not changed here.
		if (other.gameObject.tag == "BrownDirtCollider") {
			_gameplayMainManager.toolSelected = true;
			Debug.Log (other.gameObject.name);
		}

	}

	/// <summary>
	/// Alternates the two moving sprites every 0.1 s (a 0.2 s cycle) until isAnimate is cleared or
	/// the coroutine is stopped.
	/// </summary>
	IEnumerator ToolAnimationE() {
		while (isAnimate) {
			imgOfTool.sprite = spriteOfMovableTool;
			yield return new WaitForSeconds (0.1f);
			imgOfTool.sprite = spriteOfMovableTool2;
			yield return new WaitForSeconds (0.1f);
		}
	}

	public void MoveBack() {
		SetCorrectSprite ();
		// SetCorrectSprite may already have started the finish and cleared canMove, so this check
		// keeps the sequence from running twice.
		if (canMove)
			StartCoroutine (MoveBackE());
		_soundController.StopTeethCleaningSound ();
	}

	IEnumerator MoveBackE() {
		canMove = false;
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize ();
		finishParticle.SetActive (true);
		yield return new WaitForSeconds (2f);
		finishParticle.SetActive (false);
		_boxCollider2D.enabled = false;
		Debug.Log ("doneTool");
		
		_soundController.PlayDoneEffectSound();
		transform.localScale = Vector3.one;
		canMove = false;
		_gameplayMainManager.NextTool();
	}
	
}
