using UnityEngine;

// this script plays the sound effects of the balls, through one instance in the scene
public class SoundEffectsHelper : MonoBehaviour {

	public static SoundEffectsHelper Instance; // set in Awake, used by the balls

	public AudioClip whiteSound; // the ripple reaching the white ball
	public AudioClip pocketSound; // a ball dropping into a pocket
	public AudioClip tapSound; // two balls touching

	void Awake () {
		Instance = this;
	}

	public void MakeWhiteSound () {
		AudioSource.PlayClipAtPoint(whiteSound, transform.position);
	}

	public void MakePocketSound () {
		AudioSource.PlayClipAtPoint(pocketSound, transform.position);
	}

	// The faster the contact, the louder the tap, at full volume from a speed of 10.
	public void MakeTapSound (float vel) {
		AudioSource.PlayClipAtPoint(tapSound, transform.position, Mathf.Clamp01(vel / 10f));
	}
}
