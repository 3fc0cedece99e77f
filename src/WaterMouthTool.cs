/*
 * A drag tool that, on touching the MouthWaterCollider, locks itself, marks a tool as in use on
 * the manager, moves into a fixed tilted pose and runs a scripted sequence. The water object
 * shrinks to zero over 5 seconds while the tool flips between two sprites, then particles play and
 * the tool returns to its rest spot. At the end it re-enables itself, calls the manager's
 * ResetMouthWater and clears toolSelected, so the tool can be used again. Dragging is accepted
 * only while no tool is marked selected.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WaterMouthTool : MonoBehaviour {

	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;
	public GameObject moveableParent, stationaryParent;
	private Image imgOfTool;
	/// <summary>
	/// The movable and stationary sprites load from the same path.
	/// </summary>
	private Sprite spriteOfMovableTool, spriteOfStationaryTool, spriteAnim1, spriteAnim2;
	private bool canMove=true;
	private Vector3 stationartyPos;
	private RectTransform _rectTransform;
	private BoxCollider2D _boxCollider2D;
	public GameObject finishParticle;
	public GameObject mouthWaterGO;
	private TweenScale _tweenScaleOfTool;

	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale>();
		_soundController = FindObjectOfType<SoundController>();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager>();
		imgOfTool = GetComponent<Image>();
		spriteOfMovableTool = Resources.Load("Gameplay/ToolsMove/13Animation/13", typeof(Sprite)) as Sprite;
		spriteOfStationaryTool = Resources.Load("Gameplay/ToolsMove/13Animation/13", typeof(Sprite)) as Sprite;
		spriteAnim1 = Resources.Load("Gameplay/ToolsMove/13Animation/13-1", typeof(Sprite)) as Sprite;
		spriteAnim2 = Resources.Load("Gameplay/ToolsMove/13Animation/13-2", typeof(Sprite)) as Sprite;
		_rectTransform = GetComponent<RectTransform>();
		_boxCollider2D = GetComponent<BoxCollider2D>();
		stationartyPos = transform.localPosition;
	}

	public void EnableTween(){
		_tweenScaleOfTool.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ObjectPointerDown(){
	}

	public void ObjectPointerUp(){
		if(canMove){
			transform.SetParent(stationaryParent.transform);
			// The same off-centre pivot that ObjectBeginDrag sets, so the sprite anchors the same
			// way at rest and while dragged.
			_rectTransform.pivot = new Vector2(0.29f,0.65f);
			iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize();
			_boxCollider2D.enabled = false;
		}
	}

	public void ObjectBeginDrag(){
		// toolSelected is set on grab by this tool and by the tweezer tools, so drags are refused
		// while any of them is in use.
		if(canMove && !_gameplayMainManager.toolSelected ){
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize();
			_rectTransform.pivot = new Vector2(0.29f,0.65f);
			_boxCollider2D.enabled = true;
			transform.localScale = Vector3.one;
		}
	}

	public void ObjectDrag(){
		if(canMove && !_gameplayMainManager.toolSelected ){
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectEndDrag(){
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag =="MouthWaterCollider"){
			canMove = false;
			_gameplayMainManager.toolSelected = true;
			transform.SetParent(moveableParent.transform);
			// A fixed local pose relative to moveableParent, reached over 1 second before the
			// sequence's first wait ends.
			iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(240,-180,0), "time", 1f, "islocal", true));
			iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 24f), "time", 1f, "islocal", true));
			StartCoroutine(MoveBackE());
		}
	}

	IEnumerator MoveBackE(){
		_soundController.PlayWaterSuckingSound();
		canMove = false;
		yield return new WaitForSeconds(1f);
		iTween.ScaleTo(mouthWaterGO.gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 5f, "islocal", true, "easeType", iTween.EaseType.linear));

		// Eight loops of 0.4 seconds give 3.2 seconds of alternating sprites, ending 4.2 seconds
		// after contact. The shrink ends at 6 seconds, before the particles appear at 6.2.
		for(int i=0; i<8; i++){
			imgOfTool.sprite = spriteAnim1;
			yield return new WaitForSeconds(0.2f);
			imgOfTool.sprite = spriteAnim2;
			yield return new WaitForSeconds(0.2f);
		}
		_soundController.StopWaterSuckingSound();
		imgOfTool.sprite = spriteOfStationaryTool;
		yield return new WaitForSeconds(2f);
		finishParticle.SetActive(true);
		yield return new WaitForSeconds(3f);
		finishParticle.SetActive(false);
		iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true));
		transform.SetParent(stationaryParent.transform);
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize();
		iTween.MoveTo(this.gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		// The collider is off for one second while the tool settles, then comes back on with
		// canMove so a new drag can start.
		_boxCollider2D.enabled = false;
		yield return new WaitForSeconds(1f);
		canMove = true;
		_boxCollider2D.enabled = true;
		// Returns control to the manager to restore the water, then frees the tool lock for every
		// tool.
		_gameplayMainManager.ResetMouthWater();
		_gameplayMainManager.toolSelected = false;
	}
}
