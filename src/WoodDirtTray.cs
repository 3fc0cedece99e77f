using UnityEngine;

public class WoodDirtTray : MonoBehaviour {

	public GameObject leaf1, leaf2, leaf3;
	private TweenPosition _tweenPosition;

	// Use this for initialization
	void Start () {
		_tweenPosition = GetComponent<TweenPosition>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void TweenEnable(){
		_tweenPosition.enabled = true;
	}
	public void Leaf1(){
		leaf1.SetActive(true);
	}

	public void Leaf2(){
		leaf2.SetActive(true);		
	}
	
	public void Leaf3(){		
		leaf3.SetActive(true);
	}
}
