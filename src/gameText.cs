/*
 * Slides a full-width UI text in from off-screen left to the screen centre, holds it for a given
 * pause, then slides it off to the right and resets it. MoveText starts the TextChange coroutine
 * only when no run is active, which the isAnimating flag tracks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gameText : MonoBehaviour {

	private bool isAnimating;

	private float halfWidth;
	private float halfHeight;
	
	// Use this for initialization
	void Start () {
		// (halfWidth, halfHeight) is the screen centre.
		halfWidth = Screen.width / 2f;
		halfHeight = Screen.height / 2f;

		GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width * 2, Screen.height);
		// Font size is one eighth of screen height, e.g. a 1080 px tall screen gives 135.
		GetComponent<Text> ().fontSize = (int)(Screen.height * 0.125f);

		transform.position = new Vector3 (halfWidth * -4, halfHeight, 0);
	}

	public void MoveText(float time){
		// Calls made while a run is in progress are ignored, not queued.
		if (!isAnimating)
			StartCoroutine (TextChange (time));
	}

	IEnumerator TextChange(float pause){
		isAnimating = true;

		List<Vector3> pointsMenu = new List<Vector3>();
		pointsMenu.Add(transform.position);
		pointsMenu.Add(new Vector3(halfWidth, halfHeight, 0));

		var spline = new GoSpline(pointsMenu);
		yield return StartCoroutine(Go.to(transform, 1, new GoTweenConfig().positionPath(spline).setEaseType(GoEaseType.QuartOut)).waitForCompletion());

		yield return new WaitForSeconds (pause);

		pointsMenu = new List<Vector3>();
		pointsMenu.Add(transform.position);
		pointsMenu.Add(new Vector3(halfWidth * 4, halfHeight, 0));

		spline = new GoSpline(pointsMenu);
		yield return StartCoroutine(Go.to(transform, 1, new GoTweenConfig().positionPath(spline).setEaseType(GoEaseType.QuartOut)).waitForCompletion());

		// Snap back to the left start position so the next call slides in again.
		transform.position = new Vector3 (halfWidth * -4, halfHeight, 0);

		isAnimating = false;
	}
}
