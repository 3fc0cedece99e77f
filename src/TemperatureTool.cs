/*
 * Handles the thermometer while the manager's current tool is 2: a drag follows the pointer, and a
 * release returns the tool to the tray. On a trigger tagged TemperatureToolCollider, it sits
 * beside the target, turns that collider off, shows the machine and the reading, and starts
 * MoveBackE. That coroutine pulses the tool, waits about 7 s, plays the finish effect and sound,
 * returns the tool, moves the machine away and calls NextTool. With no hit count, a single contact
 * completes this step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TemperatureTool : MonoBehaviour {
	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;
	public GameObject moveableParent, stationaryParent;
	private Image imgOfTool;
	private Sprite spriteOfMovableTool, spriteOfStationaryTool;
	private Vector3 stationartyPos;
	private RectTransform _rectTransform;
	private BoxCollider2D _boxCollider2D;
	public GameObject temperatureMachine,finishParticle,temperatureValue;
	private TweenScale _tweenScaleOfTool;
	public GameObject hint2;
	private bool isBegin;


	/// <summary>
	/// Cleared on contact and never set back, so after one measurement all pointer input is
	/// ignored.
	/// </summary>
	bool canMove = true;


	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();
		imgOfTool = GetComponent<Image> ();
		spriteOfMovableTool = Resources.Load<Sprite> ("Common/tempreture");
		spriteOfStationaryTool = Resources.Load<Sprite> ("Common/tray-tempreture");
		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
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
		if (canMove  && _gameplayMainManager.currentSelectedTool == 2) {
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			// This return takes a fixed 0.4 s with iTween's default easing, not the constant-speed
			// tween used after a measurement.
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", stationartyPos, "time", 0.4f, "islocal", true));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize ();
			_boxCollider2D.enabled = false;
			hint2.SetActive (false);
			_tweenScaleOfTool.enabled = true;
		}
	}

	public void ObjectBeginDrag()
	{

		// Unlike the other tools, no tap sound plays here.
		if (canMove  && _gameplayMainManager.currentSelectedTool == 2) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f));
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize ();
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			_boxCollider2D.enabled = true;
			hint2.SetActive (true);
			_tweenScaleOfTool.enabled = false;
			transform.localScale = Vector3.one;
			isBegin = true;
		}
	}
	public void ObjectDrag()
	{
		if (canMove  && _gameplayMainManager.currentSelectedTool == 2 && isBegin) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f));
		}
	}
	public void ObjectEndDrag()
	{
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "TemperatureToolCollider"){
			canMove = false;
			hint2.SetActive (false);
			temperatureValue.SetActive (true);
			temperatureMachine.SetActive (true);
			// Turning off the target's collider stops a second entry from restarting the sequence.
			other.GetComponent<BoxCollider2D>().enabled = false;
			// Placed at once, with no tween: offset (+41, −10) from the target's local position,
			// set before reparenting.
			transform.localPosition = new Vector3 (other.transform.localPosition.x + 41f, other.transform.localPosition.y -10f, other.transform.localPosition.z);
			transform.SetParent (moveableParent.transform);
			StartCoroutine(MoveBackE ());
		}
	}

	IEnumerator MoveBackE()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3(1.3f,1.3f,1.3f), "time", 0.15f,"islocal",true,"easetype", iTween.EaseType.linear));
		// Each wait of 0.13 s is slightly under the 0.15 s tween, so the shrink begins as the grow
		// ends.
		yield return new WaitForSeconds (0.13f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3(1f,1f,1f), "time", 0.15f,"islocal",true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.13f);
		// Pulse 0.26 s plus this 7 s plus 2 s of particles: about 9.26 s of measuring before the
		// tool goes back.
		yield return new WaitForSeconds (7f);
		finishParticle.SetActive (true);
		yield return new WaitForSeconds (2f);
		finishParticle.SetActive (false);
		_soundController.PlayDoneEffectSound ();
		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true));
		transform.SetParent (stationaryParent.transform);
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		temperatureValue.SetActive (false);
		// The reading is hidden before the tool tweens home over MyConstants.moveBackSpeed.
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeed,"islocal", true,"easetype", iTween.EaseType.linear));
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize ();
		_boxCollider2D.enabled = false;
		// Waits the same duration as the return, so the machine leaves only once the tool is back.
		yield return new WaitForSeconds (MyConstants.moveBackSpeed);
		// The machine slides to a fixed local position over 1 s. NextTool is called at once,
		// without waiting for that move.
		iTween.MoveTo (temperatureMachine.gameObject, iTween.Hash ("position", new Vector3(-771f,-53f,0f), "time", 1,"islocal", true));
		_tweenScaleOfTool.enabled = false;
		_gameplayMainManager.NextTool ();
	}
}
