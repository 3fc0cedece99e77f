/*
 * Spins this object about its local z axis at rotationSpeed degrees per second; reverse flips the
 * direction.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

	public bool reverse;
	public float  rotationSpeed = 99;


	void Update () {

		if (reverse == true) {
			transform.Rotate(Vector3.back * Time.deltaTime * rotationSpeed);
		}
		else{
			transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
		}


	}

}
