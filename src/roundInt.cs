/*
 * Every frame, stores value rounded to the nearest integer in result; halves go to the even
 * integer, so 2.5 gives 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class roundInt : MonoBehaviour {

    public float value;
    public int result;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        result = Mathf.RoundToInt(value);

    }
}
