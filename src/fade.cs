using UnityEngine;
using System.Collections;

// this script controls the fading in of colour by first material black, and then interpolating to a different colour

public class fade : MonoBehaviour {
	private bool isColouring; // if the colour effect is still interpolating
	/// <summary>
	/// These are byte channels: near-black with alpha 0, the colour the material fades to.
	/// </summary>
	private Color32 finalCol = new Color32(1,1,1,0); // end colour, which is set black

	void Start () { // the first time the game object pops into the game, does nothing else
		if (!isColouring) { // if colouring is not in process
			StartCoroutine(ColourChange()); // start routine to change colour
		}
	}

	IEnumerator ColourChange () {
		isColouring = true; // colour change has begun
		// Tweens the material's "_Color" to finalCol over 1 second with sine ease-out. The
		// coroutine waits until the tween completes.
		yield return StartCoroutine(Go.to(transform, 1f, new GoTweenConfig().materialColor(finalCol, "_Color").setEaseType(GoEaseType.SineOut)).waitForCompletion()); // interpolates colour to black, _Color is the variable changed, pauses routine until its finished
		isColouring = false; // colou change has finished
	}
}
