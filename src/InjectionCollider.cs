using UnityEngine;

public class InjectionCollider : MonoBehaviour {

	public GameObject hint;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)  
	{
		
		if (other.gameObject.name == "InjectionTool") {
			Destroy (hint.gameObject);
		}
	}


}
