/*
 * Fills this object's Image with a coroutine-driven timer after a one-second delay, then uses
 * iTween to nudge the parent right and slide it left.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BracesTimer : MonoBehaviour {

	Image imgOfTimer;
	float fill;
	public GameObject parent;

	void Start () {
		imgOfTimer = GetComponent<Image> ();
		StartCoroutine (TimerE ());
	}

	void Update () {

	}

	IEnumerator TimerE()
	{
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < 100; i++) {
			// Fill is assigned before it grows, so the first value is 0 and 1 is reached near step
			// 67; later values exceed 1.
			imgOfTimer.fillAmount = fill;
			fill += 0.015f;
			yield return new WaitForSeconds (0.015f);
		}
		yield return new WaitForSeconds (0.5f);
		// Both targets use this object's local x, not the parent's, and reset y and z to 0.
		iTween.MoveTo (parent.gameObject, iTween.Hash ("position", new Vector3(transform.localPosition.x+30f,0,0), "time", 0.3f,"islocal", true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.25f);
		iTween.MoveTo (parent.gameObject, iTween.Hash ("position", new Vector3(transform.localPosition.x-500f,0,0), "time", 0.5f,"islocal", true,"easetype", iTween.EaseType.linear));
	}
}
