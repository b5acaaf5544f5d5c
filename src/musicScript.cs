/*
 * Keeps the music object across scene loads and, once isOff is set, fades out, then destroys its
 * AudioSource and this script.
 */
using UnityEngine;

public class musicScript : MonoBehaviour {

	public static musicScript musicInst;
	public bool isOff;

	void Start () {
		musicInst = this;
		DontDestroyOnLoad (this);
	}
	
	void Update () {
		if (isOff) {
			// Volume drops 0.001 per frame, so fading from 1 takes about 1000 frames.
			if (GetComponent<AudioSource> ().volume > 0)
				GetComponent<AudioSource> ().volume -= 0.001f;
			else if (GetComponent<AudioSource> ().volume <= 0){
				Destroy(GetComponent<AudioSource>());
				Destroy(this);
			}
		}
	}
}
