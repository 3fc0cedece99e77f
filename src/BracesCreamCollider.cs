/*
 * When an object named BracesCreamTool enters, the hint is hidden and the collider is turned off
 * so this fires once. After 1.2 s the cream image grows to 1.3 over 0.5 s, then shrinks back to 1
 * over 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class BracesCreamCollider : MonoBehaviour {
	public GameObject creamImageGO,hint;
	BoxCollider2D _boxCollider2D;

	void Start () {
		_boxCollider2D = GetComponent<BoxCollider2D> ();
	}

	void Update () {

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "BracesCreamTool") {
			hint.SetActive (false);
			_boxCollider2D.enabled = false;
			Debug.Log ("Collided with braces cream tool");
			StartCoroutine (CreamAnimE ());
		}
	}

	IEnumerator CreamAnimE()
	{
		yield return new WaitForSeconds (1.2f);
		iTween.ScaleTo (creamImageGO.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.5f, "islocal", true));
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo (creamImageGO.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 0.2f, "islocal", true));
		yield return new WaitForSeconds (0.2f);
	}
}
