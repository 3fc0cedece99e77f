/*
 * Drives a tweezer through a three-item pickup task, acting only while the manager's selected tool
 * is 1. Beginning a drag swaps to the moving sprite and shows hints; touching a LeafCollider grabs
 * the item, destroys it and hides its hint, after which Update keeps the tool on the pointer.
 * Touching the LeafTrayCollider drops the item into the tray and counts it, and after a one-second
 * lock the tool either returns to rest or, on the third drop, plays the finish sequence and asks
 * the manager for the next tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TweezerLeafTool : MonoBehaviour {

	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;
	public GameObject moveableParent, stationaryParent;
	private Image imgOfTool;
	private Sprite spriteOfMovableTool, spriteOfStationaryTool,spriteOfMovableTool2;
	/// <summary>
	/// Public and never set in Start, so unless set in the inspector the tool ignores input until
	/// EnableTween runs.
	/// </summary>
	public bool canMove;
	/// <summary>
	/// Local position captured in Start; every return animation targets it.
	/// </summary>
	private Vector3 stationartyPos;
	private RectTransform _rectTransform;
	private BoxCollider2D _boxCollider2D;
	public GameObject finishParticle;
	private int character;
	private TweenScale _tweenScaleOfTool;
	/// <summary>
	/// True from a grab until the drop in the tray; it picks which trigger tag is accepted and
	/// keeps the tool on the pointer in Update.
	/// </summary>
	private bool haveAlreadyLeaf;
	private WoodDirtTray _leafDirtTray;
	public GameObject leafDirtTrayGO;
	private string leafName;
	/// <summary>
	/// Drops into the tray; the third one ends the task.
	/// </summary>
	private int leafCount;
	public GameObject hintParent, hint1, hint2, hint3;
	/// <summary>
	/// Set on an accepted begin-drag and cleared on return, so ObjectDrag moves the tool only
	/// during such a drag.
	/// </summary>
	private bool isBegin;



	// Use this for initialization
	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale>();
		_soundController = FindObjectOfType<SoundController>();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager>();
		imgOfTool = GetComponent<Image>();
		spriteOfMovableTool = Resources.Load("Gameplay/ToolsMove/1", typeof(Sprite)) as Sprite;
		spriteOfStationaryTool = Resources.Load("Gameplay/Tray/1", typeof(Sprite)) as Sprite;
		spriteOfMovableTool2 = Resources.Load("Gameplay/ToolsMove/1-1", typeof(Sprite)) as Sprite;
		_rectTransform = GetComponent<RectTransform>();
		_boxCollider2D = GetComponent<BoxCollider2D>();
		stationartyPos = transform.localPosition;
		_leafDirtTray = leafDirtTrayGO.GetComponent<WoodDirtTray>();
	}
	
	// Update is called once per frame
	void Update () {
		if(canMove && _gameplayMainManager.currentSelectedTool == 1 && haveAlreadyLeaf){
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void EnableTween(){
		canMove = true;
		_tweenScaleOfTool.enabled = true;
	}

	public void ObjectPointerDown(){
	}

	public void ObjectPointerUp(){
		// Returns the tool only when it holds nothing, so releasing while carrying an item leaves
		// it following the pointer until the tray is reached.
		if(canMove && !haveAlreadyLeaf && _gameplayMainManager.currentSelectedTool == 1){
			transform.SetParent(stationaryParent.transform);
			_rectTransform.pivot = new Vector2(0.5f,0.5f);
			iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize();
			_boxCollider2D.enabled = false;
			_tweenScaleOfTool.enabled = true;
			hintParent.SetActive(false);
			isBegin = false;
		}
	}

	public void ObjectBeginDrag(){
		if(canMove && _gameplayMainManager.currentSelectedTool == 1){
			_soundController.PlayButtonTapSound();
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
			if(!haveAlreadyLeaf){
				imgOfTool.sprite = spriteOfMovableTool;
				imgOfTool.SetNativeSize();
				_rectTransform.pivot = new Vector2(0.5f,0.5f);
			}
			_boxCollider2D.enabled = true;
			_tweenScaleOfTool.enabled = false;
			transform.localScale = Vector3.one;
			hintParent.SetActive(true);
			isBegin = true;
		}
	}

	public void ObjectDrag(){
		if(canMove && _gameplayMainManager.currentSelectedTool == 1 && isBegin){
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectEndDrag(){
	}


	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "LeafCollider" && !haveAlreadyLeaf){
			transform.SetParent(moveableParent.transform);
			_gameplayMainManager.toolSelected = true;
			_soundController.PlayCatchingBugsSound();
			Debug.Log("Leaf Collided");
			haveAlreadyLeaf = true;
			// Destroy takes effect at the end of the frame, so the collided object's name is still
			// readable below.
			Destroy(other.gameObject);
			imgOfTool.sprite = spriteOfMovableTool2;
			leafName = other.gameObject.name;
			// The tray's tween starts on the first grab only, before any item has been dropped.
			if(leafCount == 0){
				_leafDirtTray.TweenEnable();
			}
			// Items are matched by the names "1", "2" and "3"; any other name hides no hint and
			// adds nothing to the tray.
			if(leafName == "1"){
				hint1.SetActive(false);
			}else if(leafName == "2"){
				hint2.SetActive(false);
			}else if(leafName == "3"){
				hint3.SetActive(false);
			}
		}else if(other.gameObject.tag == "LeafTrayCollider" && haveAlreadyLeaf){
			haveAlreadyLeaf = false;
			leafCount++;
			imgOfTool.sprite = spriteOfMovableTool;
			_soundController.PlayCatchingBugsSound();
			if(leafName == "1") {
				_leafDirtTray.Leaf1();
			}else if(leafName == "2"){
				_leafDirtTray.Leaf2();
			}else if(leafName == "3"){
				_leafDirtTray.Leaf3();
			}

			// The third drop makes leafCount 3, so after the pause leafCount > 2 starts MoveBackE;
			// the first two drops send the tool home through ObjectPointerUp.
			StartCoroutine(LeafDropE());
		}
	}

	IEnumerator LeafDropE(){
		// Blocks input and the Update follow for one second.
		canMove = false;
		yield return new WaitForSeconds(1f);
		canMove = true;
		if(leafCount > 2){
			StartCoroutine(MoveBackE());
		}else{
			// canMove is true again and haveAlreadyLeaf false, so this returns the tool unless the
			// selected tool changed during the pause.
			ObjectPointerUp();
		}
	}


	IEnumerator MoveBackE(){
		// Never set back to true, so the tool stays inert after the task ends.
		canMove = false;
		hintParent.SetActive(false);
		finishParticle.SetActive(true);
		yield return new WaitForSeconds(2f);
		finishParticle.SetActive(false);
		_soundController.PlayDoneEffectSound();
		iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true));
		transform.SetParent(stationaryParent.transform);
		_rectTransform.pivot = new Vector2(0.5f,0.5f);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
		imgOfTool.sprite = spriteOfStationaryTool;

		yield return new WaitForSeconds(MyConstants.moveBackSpeed);
		// The tray slides to a fixed local x once the tool has had moveBackSpeed seconds to get
		// home.
		iTween.MoveTo(leafDirtTrayGO.gameObject, iTween.Hash("position", new Vector3(-615, 0, 0), "time", 0.5f, "islocal", true));
		imgOfTool.SetNativeSize();
		_boxCollider2D.enabled = false;
		_tweenScaleOfTool.enabled = false;
		_gameplayMainManager.NextTool();
	}
}
