/*
 * Runs a one-shot paste-on-brush animation. Start hides the paste image, and EnableStick swings
 * the stick into place and starts its pulsing scale tween. The first pointer-down then plays the
 * animator while the paste fades in, parks the stick, hands off to the brush tool, and slides the
 * whole panel off screen before deactivating it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BowlStick : MonoBehaviour {

	private Animator anim;
	private Image imgOfPaste;
	public GameObject pasteGO;
	public GameObject parent;
	public GameObject toothPastePanel;
	private TeethBrushTool _teethBrushTool;
	public GameObject teethBrushGO;
	private TweenScale _tweenScale;
	/// <summary>
	/// Cleared when the sequence starts and never set back, so every later pointer-down does
	/// nothing.
	/// </summary>
	private bool canMove=true;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		imgOfPaste = pasteGO.GetComponent<Image>();
		// With a 0.1 second duration, the paste is effectively invisible from the start until the
		// sequence fades it back in.
		imgOfPaste.CrossFadeAlpha(0, 0.1f, true);
		_teethBrushTool = teethBrushGO.GetComponent<TeethBrushTool>();
		_tweenScale = GetComponent<TweenScale>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void EnableStick(){
		iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		// The target is 30 units left of wherever the stick sits now, so each call shifts it a
		// further 30.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x-30f, transform.localPosition.y, transform.localPosition.z), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		_tweenScale.enabled = true;
	}

	public void ObjectPointerDown(){
		if(canMove){
			_tweenScale.enabled = false;
			// Clears whatever scale the pulse tween left mid-cycle.
			transform.localScale = Vector3.one;
			StartCoroutine(BowlStickE());
		}
	}

	IEnumerator BowlStickE(){
		canMove = false;
		imgOfPaste.CrossFadeAlpha(1, 7f, true);
		anim.enabled = true;
		yield return new WaitForSeconds(8f);
		anim.enabled = false;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(81f, -12f, 0f), "time", 1f, "islocal", true));
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 320f), "time", 1f, "islocal", true));
		yield return new WaitForSeconds(2f);
		_teethBrushTool.EnableTween();
		// The panel dips 100 units, then 0.15 seconds later heads up to 1700 and is deactivated
		// once that one-second move has had 1.2 seconds.
		iTween.MoveTo(parent.gameObject, iTween.Hash("position", new Vector3(0f, -100f, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.15f);				
		iTween.MoveTo(parent.gameObject, iTween.Hash("position", new Vector3(0f, 1700f, 0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.2f);		
		toothPastePanel.SetActive(false);
	}
}
