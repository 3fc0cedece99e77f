/*
 * Offers two public calls: one enables the TweenPosition fetched in Start, the other shows the
 * dirt object.
 */
using UnityEngine;

public class BlackDirtTray : MonoBehaviour {
	private TweenPosition _tweenPosition;
	public GameObject dirt;

	void Start () {
		_tweenPosition = GetComponent<TweenPosition> ();
	}

	void Update () {
	
	}

	public void TweenEnable()
	{
		_tweenPosition.enabled = true;
	}
	public void Dirt()
	{
		dirt.SetActive (true);
	}
}
