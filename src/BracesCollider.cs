/*
 * Reacts once when an object named BracesTool enters this trigger: it hides the hint, turns off
 * its own collider, and starts a coroutine that shows the timer, pulses the braces image, then
 * fades the cream image while the teeth tween to zero local rotation and to correctPos.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BracesCollider : MonoBehaviour {

	Image imgOfBracesCream;
	public GameObject bracesCreamGO,bracesImageGO,hint;
	BoxCollider2D _boxCollider2D;
	public GameObject teethToCorrect;
	public Vector3 correctPos;
	public GameObject timer;

	void Start () {
		imgOfBracesCream = bracesCreamGO.GetComponent<Image> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
	}

	void Update () {

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "BracesTool") {
			hint.SetActive (false);
			// With the collider off, no further enters arrive, so the sequence cannot restart.
			_boxCollider2D.enabled = false;
			Debug.Log ("Collided with braces  tool");
			StartCoroutine (BracesAnimE ());
		}
	}

	IEnumerator BracesAnimE()
	{
		timer.SetActive (true);
		iTween.ScaleTo (bracesImageGO.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.5f, "islocal", true));
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo (bracesImageGO.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 0.2f, "islocal", true));
		yield return new WaitForSeconds (0.2f);
		// The fade, rotation and move all last 3 seconds and run together; the last CrossFadeAlpha
		// argument makes the fade ignore time scale.
		imgOfBracesCream.CrossFadeAlpha (0.0f, 3.0f, true);
		iTween.RotateTo (teethToCorrect.gameObject, iTween.Hash ("rotation",new Vector3 (0, 0, 0), "time", 3f,"islocal", true,"easetype", iTween.EaseType.linear));
		iTween.MoveTo(teethToCorrect.gameObject,iTween.Hash("position",correctPos,"time",3,"islocal",true,"easetype", iTween.EaseType.linear));
	}
}
