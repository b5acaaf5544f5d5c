/*
 * Each frame it adds 0.30 to every axis of the scale until the x scale passes 11, then destroys
 * the object.
 */
using UnityEngine;

public class shock : MonoBehaviour {

	public bool isHit;

	float scaler = 0.30f;
	
	void Update () {
		if (transform.localScale.x <= 11f) {
			transform.localScale = new Vector3 (transform.localScale.x + scaler,
			                                    transform.localScale.y + scaler,
			                                    transform.localScale.z + scaler);
		} else {
			Destroy (gameObject);
		}
	}
}
