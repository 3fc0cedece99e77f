/*
 * Drives a tweezer through a three-item pickup task, acting only while the manager's selected tool
 * is 10. An accepted begin-drag swaps to the moving sprite and shows hints, and touching a
 * WoodCollider grabs the item, destroys it and hides its hint. Update then keeps the tool on the
 * pointer until it touches the WoodTrayCollider, where the item is shown in the tray and counted.
 * After a one-second lock the tool returns to rest, or on the third drop runs the finish sequence
 * and asks the manager for the next tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TweezerWoodTool : MonoBehaviour {

	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;
	public GameObject moveableParent, stationaryParent;
	private Image imgOfTool;
	private Sprite spriteOfMovableTool, spriteOfStationaryTool,spriteOfMovableTool2;
	/// <summary>
	/// Starts true, so the tool responds as soon as tool 10 is selected; only the drop pause and
	/// the finish sequence clear it.
	/// </summary>
	private bool canMove=true;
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
	private WoodDirtTray _woodDirtTray;
	public GameObject woodDirtTrayGO;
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


	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale>();
		_soundController = FindObjectOfType<SoundController>();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager>();
		imgOfTool = GetComponent<Image>();
		spriteOfMovableTool = Resources.Load("Gameplay/ToolsMove/10", typeof(Sprite)) as Sprite;
		spriteOfStationaryTool = Resources.Load("Gameplay/Tray/1", typeof(Sprite)) as Sprite;
		spriteOfMovableTool2 = Resources.Load("Gameplay/ToolsMove/10-1", typeof(Sprite)) as Sprite;
		_rectTransform = GetComponent<RectTransform>();
		_boxCollider2D = GetComponent<BoxCollider2D>();
		stationartyPos = transform.localPosition;
		_woodDirtTray = woodDirtTrayGO.GetComponent<WoodDirtTray>();
	}
	
	public void EnableTween(){
		_tweenScaleOfTool.enabled = true;
	}

	// Update is called once per frame
	void Update () {
		if(canMove && _gameplayMainManager.currentSelectedTool == 10 && haveAlreadyLeaf){
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectPointerDown(){
	}

	public void ObjectPointerUp(){
		// Returns the tool only when it holds nothing, so releasing while carrying an item leaves
		// it following the pointer until the tray is reached.
		if(canMove && !haveAlreadyLeaf && _gameplayMainManager.currentSelectedTool == 10){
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
		if(canMove && _gameplayMainManager.currentSelectedTool == 10){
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
		if(canMove && _gameplayMainManager.currentSelectedTool == 10 && isBegin){
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectEndDrag(){
	}


	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "WoodCollider" && !haveAlreadyLeaf){
			_gameplayMainManager.toolSelected = true;
			transform.SetParent(moveableParent.transform);
			Debug.Log("Leaf Collided" + other.name);
			haveAlreadyLeaf = true;
			_soundController.PlayCatchingBugsSound();
			// Destroy takes effect at the end of the frame, so the collided object's name is still
			// readable below.
			Destroy(other.gameObject);
			imgOfTool.sprite = spriteOfMovableTool2;
			leafName = other.gameObject.name;
			// The tray's tween starts on the first grab only, before any item has been dropped.
			if(leafCount == 0){
				_woodDirtTray.TweenEnable();
			}
			// Items are matched by the names "1", "2" and "3"; any other name hides no hint and
			// adds nothing to the tray.
			if(leafName == "2"){
				hint2.SetActive(false);
				Debug.Log("2222");
			}else if(leafName == "1"){
				Debug.Log("1111");
				hint1.SetActive(false);
			// Hint 1's object is destroyed as well as hidden, while hints 2 and 3 are only
			// deactivated.
			Destroy(hint1.gameObject);
			}else if(leafName == "3"){
				Debug.Log("3333");
				hint3.SetActive(false);
			}
		}else if(other.gameObject.tag == "WoodTrayCollider" && haveAlreadyLeaf){
			haveAlreadyLeaf = false;
			leafCount++;
			imgOfTool.sprite = spriteOfMovableTool;
			_soundController.PlayCatchingBugsSound();
			if(leafName == "1") {
				_woodDirtTray.Leaf1();
			}else if(leafName == "2"){
				_woodDirtTray.Leaf2();
			}else if(leafName == "3"){
				_woodDirtTray.Leaf3();
			}
		
			// The third drop makes leafCount 3, so after the pause leafCount > 2 starts MoveBackE;
			// the first two drops go home through ObjectPointerUp.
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
	

	/// <summary>
	/// Finish sequence: hints off, particles for 3 seconds, then the tool rotates upright and
	/// glides home. After moveBackSpeedMain the tray slides to a fixed x, and after another
	/// moveBackSpeedMain the done sound plays and the manager advances. canMove stays false,
	/// leaving the tool inert.
	/// </summary>
	IEnumerator MoveBackE(){

		hintParent.SetActive(false);
		canMove = false;
		finishParticle.SetActive(true);

		yield return new WaitForSeconds(3f);
		finishParticle.SetActive(false);

		iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true));
		transform.SetParent(stationaryParent.transform);
		_rectTransform.pivot = new Vector2(0.5f,0.5f);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
		imgOfTool.sprite = spriteOfStationaryTool;

		yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
		iTween.MoveTo(woodDirtTrayGO.gameObject, iTween.Hash("position", new Vector3(-615, 0, 0), "time", 0.5f, "islocal", true));
		imgOfTool.SetNativeSize();
		_boxCollider2D.enabled = false;
		yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
		_soundController.PlayDoneEffectSound();
		_tweenScaleOfTool.enabled = false;
		_gameplayMainManager.NextTool();
	}
}
