/*
 * Loads saved data and stops screen sleep on wake, then loads the level scene after six seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class logoScript : MonoBehaviour {

	float secondsPassed = 0;
	void Awake(){
		SaveLoad.Load ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void FixedUpdate () {
		secondsPassed += Time.deltaTime;
		if (secondsPassed > 6) {
			secondsPassed = 0;
			SceneManager.LoadScene ("level");
		}
	}
}
