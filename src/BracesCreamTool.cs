/*
 * Moves the cream tool by drag while the manager's current tool is 11, and sends it back to the
 * tray on release. Begin-drag swaps in the moving sprite, turns on the collider and hints, and
 * sets isBegin; drag follows the pointer; pointer-up returns it to stationartyPos. On a trigger
 * tagged BracesCreamCollider, movement is locked, the tool slides next to the target, and
 * MoveBackE flickers sprites and returns it. After the second application it shows the finish
 * effect and asks the manager for the next tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BracesCreamTool : MonoBehaviour {
	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;
	public GameObject moveableParent, stationaryParent;
	private Image imgOfTool;
	private Sprite spriteOfMovableTool, spriteOfStationaryTool,spriteOfMovableTool2;
	private Vector3 stationartyPos;
	private RectTransform _rectTransform;
	private BoxCollider2D _boxCollider2D;
	public GameObject finishParticle;
	private TweenScale _tweenScaleOfTool;
	public GameObject hintParent1, hintParent2;
	/// <summary>
	/// Cleared while an application plays out, so pointer events are ignored until MoveBackE sets
	/// it again.
	/// </summary>
	bool canMove = true;
	/// <summary>
	/// Counts successful applications; MoveBackE finishes the tool once this passes 1.
	/// </summary>
	private int count;

	/// <summary>
	/// Set only by a valid begin-drag, so ObjectDrag cannot move a tool whose drag began while it
	/// was locked or not selected.
	/// </summary>
	private bool isBegin;


	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();
		imgOfTool = GetComponent<Image> ();
		spriteOfMovableTool = Resources.Load<Sprite> ("Gameplay/ToolsMove/11");
		spriteOfStationaryTool = Resources.Load<Sprite> ("Gameplay/Tray/11");
		spriteOfMovableTool2 = Resources.Load<Sprite> ("Gameplay/ToolsMove/11-1");
		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
		// Tray position taken at start; every return tween aims here.
		stationartyPos = transform.localPosition;

	}

	public void EnableTween()
	{
		_tweenScaleOfTool.enabled = true;
	}

	void Update () {
		
	}
	public void ObjectPointerDown()
	{
	}

	public void ObjectPointerUp()
	{
		// Pointer-up also arrives after a hit, but canMove is false then, so only the coroutine
		// returns the tool.
		if (canMove  && _gameplayMainManager.currentSelectedTool == 11) {
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain,"islocal", true,"easetype", iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize ();
			_boxCollider2D.enabled = false;
			_tweenScaleOfTool.enabled = true;
			hintParent1.SetActive (false);
			hintParent2.SetActive (false);
		}
	}

	public void ObjectBeginDrag()
	{

		if (canMove && _gameplayMainManager.currentSelectedTool == 11) {
			_soundController.PlayButtonTapSound ();
			// A z of 10 gives ScreenToWorldPoint a depth, placing the tool on a plane 10 units in
			// front of the camera.
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f));
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize ();
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			_boxCollider2D.enabled = true;
			_tweenScaleOfTool.enabled = false;
			transform.localScale = Vector3.one;
			hintParent1.SetActive (true);
			hintParent2.SetActive (true);
			isBegin = true;
		}
	}
	public void ObjectDrag()
	{
		if (canMove  && _gameplayMainManager.currentSelectedTool == 11 && isBegin) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f));
		}
	}
	public void ObjectEndDrag()
	{
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "BracesCreamCollider") {
			_gameplayMainManager.toolSelected = true;
			canMove = false;
			isBegin = false;
			count++;
			_boxCollider2D.enabled = false;

			// The tool slides over 0.2 s to the target's local position offset by (+100, +180).
			// The reparenting happens after this tween starts.
			iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(other.transform.localPosition.x+100f,other.transform.localPosition.y+180f,other.transform.localPosition.z),"time",0.2f,"islocal",true,"easetype", iTween.EaseType.linear));
			transform.SetParent (moveableParent.transform);
				_soundController.PlayCreamSound ();
				// Timeline: 0.3 s, then sprite 2; 0.3 s, then the moving sprite again; 2 s, then
				// the return starts; then a 0.5 s wait.
				StartCoroutine (MoveBackE ());
		}
	}

	IEnumerator MoveBackE()
	{
		canMove = false;
		yield return new WaitForSeconds (0.3f);
		imgOfTool.sprite = spriteOfMovableTool2;
		yield return new WaitForSeconds (0.3f);
		imgOfTool.sprite = spriteOfMovableTool;
		yield return new WaitForSeconds (2f);
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize ();
		transform.SetParent (stationaryParent.transform);
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain,"islocal", true,"easetype", iTween.EaseType.linear));
		_boxCollider2D.enabled = false;
		yield return new WaitForSeconds (0.5f);
		_tweenScaleOfTool.enabled = false;
		// The first hit leaves count at 1 and frees the tool for another. The second makes it 2
		// and ends this step.
		if (count > 1) {
			canMove = false;
			finishParticle.SetActive (true);
			yield return new WaitForSeconds (2f);
			finishParticle.SetActive (false);
			_soundController.PlayDoneEffectSound ();
			_gameplayMainManager.NextTool ();
		}
		else {
			canMove = true;
		}
	}

}
