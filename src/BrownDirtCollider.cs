/*
 * Fades one dirt spot while the object named BrownDirtRemoverTool stays in its trigger. count
 * persists across exits, so the scrubbing can span several touches. After 30 steps the spot clears
 * and raises the tool's shared processed count. The spot that lifts that count above 7 calls the
 * tool's ObjectPointerUp.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BrownDirtCollider : MonoBehaviour {
	public GameObject hint;
	Image imgOfThis;
	float alphaOfImage = 1f;
	int count;
	bool isCollided;
	BoxCollider2D _boxCollider2D;
	Coroutine dirtRemoveCoroutine;
	private BrownDirtRemoverTool _brownDirtRemoverTool;
	public GameObject brownDirtRemoverToolGO;

	void Start () {
		imgOfThis = GetComponent<Image> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
		_brownDirtRemoverTool = brownDirtRemoverToolGO.GetComponent<BrownDirtRemoverTool> ();
	}

	void Update () {

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "BrownDirtRemoverTool") {
			Debug.Log ("Enter");
			isCollided = true;
			// Stopping the old loop keeps two coroutines from fading the same spot at once.
			if (dirtRemoveCoroutine != null) StopCoroutine (dirtRemoveCoroutine);
			dirtRemoveCoroutine = StartCoroutine (DirtRemoveE ());
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name == "BrownDirtRemoverTool") {
			Debug.Log ("Exit");
			isCollided = false;
		}
	}

	IEnumerator DirtRemoveE()
	{
		while (isCollided && count < 30) {
			count++;
			alphaOfImage -= 0.02f;
			imgOfThis.color = new Color (1f, 1f, 1f, alphaOfImage);
			yield return new WaitForSeconds (0.1f);
		}
		// 30 steps × 0.02 lower alpha only to 0.4, so here it is forced to 0.
		if (count > 29) {
			_boxCollider2D.enabled = false;
			hint.SetActive (false);
			imgOfThis.color = new Color (1f, 1f, 1f, 0f);
			_brownDirtRemoverTool.proccessedDirtCount++;
			if (_brownDirtRemoverTool.proccessedDirtCount > 7) {
				_brownDirtRemoverTool.ObjectPointerUp();
			}
		}
	}
}
