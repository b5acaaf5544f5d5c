/*
 * Drives the table's menu flow: UI buttons call MoveCam, PlayChallengeN, MoveChallenge,
 * NewChallenge or MoveMenu, which set state flags and start a CamChange tween, and sometimes a
 * CamRotate tween, on this object's transform. CamChange spends and saves a credit when its focus
 * has x equal to zero, then, once the move ends, picks which GUI to reveal from isGame, isChall
 * and isChallLevel. isAnimating blocks every transition until the current move finishes.
 * SetupChallenge places the cue ball, spawns that challenge's ball set and sets its shot count.
 * Update spawns a ripple where a click lands on the table while shots remain and the cue ball is
 * still.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerInput : MonoBehaviour {
	//Class objects and variables

	public static playerInput piInst;
	/// <summary>
	/// Prefab spawned at the clicked table point in Update.
	/// </summary>
	public GameObject Ripple;

	/// <summary>
	/// True for the whole CamChange coroutine; every public transition checks it first, so a button
	/// pressed during the 2.5 second move is ignored.
	/// </summary>
	private bool isAnimating;
	/// <summary>
	/// True while CamRotate runs; while it is set, callers start no new rotation but still start
	/// CamChange.
	/// </summary>
	private bool isRotAnimating;

	//Importing all GUI elements that we are going to use
	public GameObject menuGUI;
	public GameObject gameGUI;
	public GameObject challGUI;
	public GameObject playGUI;
	public GameObject whiteBall;

	public GameObject cred1;
	public GameObject cred2;

	public GameObject but1;
	public GameObject but2;

	//Different types of ball states
	public GameObject ballsGame;

	//The number indicates the level, so it can be imported to the variable setup function update which challenge was loaded
	public GameObject ballsChall1;
	public GameObject ballsChall2;
	public GameObject ballsChall3;
	public GameObject ballsChall4;
	public GameObject ballsChall5;
	public GameObject ballsChall6;
	public GameObject ballsChall7;
	public GameObject ballsChall8;
	public GameObject ballsChall9;
	public GameObject ballsChall10;
	public GameObject ballsChall11;
	public GameObject ballsChall12;
	/// <summary>
	/// The live clone of a challenge ball set made by SetupChallenge; ReloadChallenge destroys it,
	/// and so does CamChange when it ends with isChall set.
	/// </summary>
	UnityEngine.Object ballsCurrent;
	/// <summary>
	/// Stays 0 after Start until a challenge is played; ReloadChallenge hands it to SetupChallenge,
	/// which only stops the cue ball for 0.
	/// </summary>
	public static int ballsLast; // this var is the same as the challenge number

	public GameObject tut1;
	public GameObject tut2;
	public GameObject tut3;
	public GameObject tut4;

	/// <summary>
	/// Set by MoveCam and cleared on the first shot or by MoveMenu, so it also marks that the
	/// free-game hints are still showing.
	/// </summary>
	bool isGame;
	/// <summary>
	/// Set by MoveChallenge and NewChallenge; CamChange reads and clears it after the move to show
	/// the challenge menu.
	/// </summary>
	bool isChall;
	/// <summary>
	/// Set by every PlayChallengeN; CamChange only acts on it when isChall is not set, showing the
	/// play GUI and then clearing it.
	/// </summary>
	bool isChallLevel;
	
	//All skyboxes
	public Material sky1;
	public Material sky2;
	public Material sky3;
	public Material sky4;

	/// <summary>
	/// Set true by MoveCam and MoveChallenge, set false by MoveMenu.
	/// </summary>
	bool notMenu; // This bool is used to disable shooting when state is in menu
	
	float time = 2.5f; // This is the amount of seconds the tween will tween for
	
	/// <summary>
	/// Read in Start, so cueballMove.cueballInstance must already be assigned by then; Update
	/// dereferences it every frame.
	/// </summary>
	cueballMove whiteBallScript;
	
	void Awake()
	{
		piInst = this;
	}

	void Start () {
		// The field is static, so it is reset here instead of relying on a freshly created object.
		ballsLast = 0;

		whiteBallScript = cueballMove.cueballInstance;
		gameGUI.SetActive(false);
		playGUI.SetActive(false);

		// The two text hints get twice the screen width and the full height; on a 1080 pixel tall
		// screen the offsets are about -92 and -216 and the font size is (int)(1080 * 0.0725) =
		// 78.
		tut2.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width *2,Screen.height);
		tut4.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width *2,Screen.height);

		tut2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,Screen.height * -0.085f);
		tut4.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,Screen.height * -0.200f);

		tut2.GetComponent<Text>().fontSize = (int)(Screen.height * 0.0725f);
		tut4.GetComponent<Text>().fontSize = (int)(Screen.height * 0.0725f);

		// All hints start hidden; MoveCam shows tut1 and PlayChallenge1 shows tut3.
		tut1.SetActive(false);
		tut2.SetActive(false);
		tut3.SetActive(false);
		tut4.SetActive(false);
		
		//This picks a random skybox
		int rand1 = UnityEngine.Random.Range(0, 4); // This has to be inclusive, but exclusive on the highest, so it's 0-3
		// Each value from 0 to 3 has its own branch, so a skybox is always assigned.
		if(rand1 == 0)
		{
			RenderSettings.skybox = sky1;
		}
		else if(rand1 == 1)
		{
			RenderSettings.skybox = sky2;
		}
		else if(rand1 == 2)
		{
			RenderSettings.skybox = sky3;
		}
		else if(rand1 == 3)
		{
			RenderSettings.skybox = sky4;
		}

		// Fills the credit labels and the button captions from varScript's current count.
		CredText ();
	}	
	
	void Update () {
		// Quit button for PC
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		// A shot click needs shots left, a non-menu state, a left press this frame and a cue ball
		// at rest.
		if(whiteBallScript.shotInt > 0 && notMenu == true && Input.GetMouseButtonDown(0) && cueballMove.cueballInstance.isWhiteMoving == false)
		{
			// The first shot of a free game hides its two hints and clears isGame; otherwise the
			// first shot of challenge 1 hides tut3 and tut4.
			if (isGame == true) {
				tut1.SetActive (false);
				tut2.SetActive (false);
				isGame = false;
			}
			else if (tut3.activeSelf == true) {
				tut4.SetActive (false);
				tut3.SetActive (false);
			}

			//This spawns a ripple where the table was clicked
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) 
			{
				if(hit.transform.tag == "table")
				{
					Instantiate(Ripple, new Vector3(hit.point.x, 0.55f , hit.point.z), Ripple.transform.rotation);
				}
			}
		}
	}
	
	public void MoveCam () {
		// Needs at least one credit and no running move. The focus x of 0 makes CamChange spend
		// the credit, and shotInt 1 gives the free game one shot at the start.
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			tut1.SetActive (true);
			isGame = true;
			menuGUI.SetActive(false);
			challGUI.SetActive(false);
			whiteBallScript.shotInt = 1;
			notMenu = true;
			cueballMove.cueballInstance.isNotGame = false;

			if (isRotAnimating == false) {
				StartCoroutine (CamRotate(new Vector3(70, 50, 0)));
			} 
			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
		
	//These are the challenge functions

	//This function type checks if we have more than 0 credits
	//Then calls the CamChange which check credits and uses them
	//For that reason, I have another "real" challenge start function, which is SetupChallenge
	public void PlayChallenge1 () {
		// Only challenge 1 shows the tut3 hint; CamChange later adds tut4 because tut3 is active.
		// SetupChallenge runs before the move starts, so the balls are in place at once.
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			tut3.SetActive (true);
			SetupChallenge(1);
			ballsLast = 1;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	/// <summary>
	/// Challenges 2 to 12 repeat the challenge 1 path without hints; each one spends a credit
	/// through the zero focus x and records its number in ballsLast.
	/// </summary>
	public void PlayChallenge2 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(2);
			ballsLast = 2;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge3 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(3);
			ballsLast = 3;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge4 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(4);
			ballsLast = 4;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge5 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(5);
			ballsLast = 5;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge6 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(6);
			ballsLast = 6;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}

	public void PlayChallenge7 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(7);
			ballsLast = 7;
			isChallLevel = true;
			
			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge8 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(8);
			ballsLast = 8;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge9 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(9);
			ballsLast = 9;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge10 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(10);
			ballsLast = 10;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge11 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(11);
			ballsLast = 11;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}
	
	public void PlayChallenge12 () {
		if(varScript.varInst != null && varScript.varInst.gameCredits > 0 && isAnimating == false) {
			SetupChallenge(12);
			ballsLast = 12;
			isChallLevel = true;

			StartCoroutine (CamChange(new Vector3(0,10,0)));
		}
	}

	
	/// <summary>
	/// Enters challenge selection with focus x 70, so no credit is spent. The flag changes on the
	/// cue ball script happen at once, while the challenge menu appears only after the move.
	/// </summary>
	public void MoveChallenge () {
		if (isAnimating == false) {
			menuGUI.SetActive (false);
			isChall = true;
			
			cueballMove.cueballInstance.challengeWin = false;
			cueballMove.cueballInstance.isNotGame = true;
			
			notMenu = true;
			
			if (isRotAnimating == false) {
				StartCoroutine (CamRotate(new Vector3(70, 50, 0)));
			} 
			
			StartCoroutine (CamChange(new Vector3(70,10,0)));
		}
	}
	
	/// <summary>
	/// Returns from a played challenge to the selection menu without a rotation; isChall makes
	/// CamChange destroy the current ball set when the move ends.
	/// </summary>
	public void NewChallenge () {
		if(isAnimating == false) {
			cueballMove.cueballInstance.challengeWin = false;
			playGUI.SetActive(false);
			isChall = true;
			
			StartCoroutine (CamChange(new Vector3(70,10,0)));
		}
	}
	
	/// <summary>
	/// The cue ball goes back to (-0.03, 0.65, -3.18), the same spot challenges 11 and 12 use. The
	/// free-game ball set is shown again, since entering challenges hid it.
	/// </summary>
	public void MoveMenu () {
		if (isAnimating == false) {
			gameGUI.SetActive (false);
			// A game left before its first shot still shows its hints.
			tut1.SetActive (false);
			tut2.SetActive (false);
			isGame = false;
			
			notMenu = false;
			
			whiteBall.transform.position = new Vector3(-0.03f,0.65f,-3.18f);
			ballsGame.SetActive(true);
			
			menuGUI.SetActive (true);
			
			if (isRotAnimating == false) {
				StartCoroutine (CamRotate(new Vector3(-70, -50, 0)));
			} 
			
			// Focus x is 10.85, not 0, so returning to the menu spends no credit.
			StartCoroutine (CamChange(new Vector3(10.85f, 8.75f, -10)));
		}
	}
	
	
	/// <summary>
	/// A focus with x equal to 0 marks a game start. For example, 3 credits become 2, which is
	/// stored in SaveData.saveCred, shown by CredText and written by SaveLoad.Save; the
	/// greater-than-zero check stops the count from going below zero.
	/// </summary>
	IEnumerator CamChange(Vector3 focus) {
		isAnimating = true;
		
		// If the focus is 0, which is game start, take away the credits
		if (focus.x == 0) {
			if(varScript.varInst != null) {
				if (varScript.varInst.gameCredits > 0) {
					varScript.varInst.gameCredits--;
				}

				SaveData.saveCred = varScript.varInst.gameCredits;

				CredText();
				SaveLoad.Save();
			}
			if (musicScript.musicInst != null) {
				musicScript.musicInst.isOff = true;
			}
		}
		
		// A two-point spline from the current position to the focus; the yield waits for the 2.5
		// second SineOut tween to finish, so the GUI changes below happen only after the camera
		// arrives.
		List<Vector3> pointsMenu = new List<Vector3>(){transform.position, focus};
		var spline = new GoSpline(pointsMenu);
		
		yield return StartCoroutine(
			Go.to( transform, time, new GoTweenConfig().positionPath(spline)
			      .setEaseType(GoEaseType.SineOut)).waitForCompletion()
			);
		
		// isGame is still set here only if no shot cleared it during the move; then the game GUI
		// and the second free-game hint appear.
		if(isGame == true) {
			gameGUI.SetActive(true);
			tut2.SetActive(true);
		}
		
		// isChall wins over isChallLevel, and each flag is cleared once handled so the next
		// CamChange does not repeat its work.
		if (isChall == true) {
			challGUI.SetActive(true);
			ballsGame.SetActive(false);
			isChall = false;
			
			if(ballsCurrent != null) {
				Destroy (ballsCurrent);
			}
		}
		
		else if (isChallLevel == true) {
			// tut4 follows only when tut3 is active, which happens only for challenge 1.
			if(tut3.activeSelf == true) {
				tut4.SetActive(true);
			}
			playGUI.SetActive (true);
			isChallLevel = false;
		}
		
		isAnimating = false;
	}
	
	/// <summary>
	/// The true argument to eulerAngles makes the angle relative to the current rotation, which is
	/// why entry uses (70, 50, 0) and MoveMenu uses (-70, -50, 0).
	/// </summary>
	IEnumerator CamRotate(Vector3 angle) {
		isRotAnimating = true;
		yield return StartCoroutine(
			Go.to(transform, time, new GoTweenConfig().eulerAngles(angle, true)
			      .setEaseType(GoEaseType.SineOut)).waitForCompletion()
			);
		isRotAnimating = false;
	}
	
	/// <summary>
	/// Acts only while a ball set exists: it destroys that set and rebuilds the challenge from
	/// ballsLast, which also resets the cue ball spot and the shot count.
	/// </summary>
	public void ReloadChallenge () {
		if(ballsCurrent != null) {
			Destroy (ballsCurrent);
			SetupChallenge (ballsLast);
		}
	}
	
	/// <summary>
	/// The cue ball's velocity is zeroed first so it does not keep moving from its new spot. Each
	/// number from 1 to 12 sets its own cue ball position, spawns its prefab at the origin with no
	/// rotation, sets a shot allowance and calls ShotText; for example, 12 gives 16 shots, while 9
	/// and 11 give 6. Other numbers change nothing more.
	/// </summary>
	void SetupChallenge (int challNum) {
		whiteBall.GetComponent<Rigidbody>().velocity = Vector3.zero;
		
		if (challNum == 1) {
			whiteBall.transform.position = new Vector3(0.42f,0.65f,2.03f);
			
			ballsCurrent = Instantiate (ballsChall1, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 1;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 2) {
			whiteBall.transform.position = new Vector3(-1.8f,0.65f,1f);
			
			ballsCurrent = Instantiate (ballsChall2, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 1;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 3) {
			whiteBall.transform.position = new Vector3(0f,0.65f,-0.4f);
			
			ballsCurrent = Instantiate (ballsChall3, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 2;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 4) {
			whiteBall.transform.position = new Vector3(0f,0.65f,-0.4f);
			
			ballsCurrent = Instantiate (ballsChall4, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 4;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 5) {
			whiteBall.transform.position = new Vector3(-1.6f,0.65f,-4f);
			
			ballsCurrent = Instantiate (ballsChall5, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 1;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 6) {
			whiteBall.transform.position = new Vector3(-0.51f,0.65f,1.19f);
			
			ballsCurrent = Instantiate (ballsChall6, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 2;
			cueballMove.cueballInstance.ShotText();
		}

		else if (challNum == 7) {
			whiteBall.transform.position = new Vector3(-0.64f,0.65f,-1.35f);
			
			ballsCurrent = Instantiate (ballsChall7, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 3;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 8) {
			whiteBall.transform.position = new Vector3(0f,0.65f,-0.4f);
			
			ballsCurrent = Instantiate (ballsChall8, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 4;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 9) {
			whiteBall.transform.position = new Vector3(0f,0.65f,-0.4f);
			
			ballsCurrent = Instantiate (ballsChall9, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 6;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 10) {
			whiteBall.transform.position = new Vector3(-0.03f,0.65f,-0.4f);
			
			ballsCurrent = Instantiate (ballsChall10, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 1;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 11) {
			whiteBall.transform.position = new Vector3(-0.03f,0.65f,-3.18f);
			
			ballsCurrent = Instantiate (ballsChall11, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 6;
			cueballMove.cueballInstance.ShotText();
		}
		
		else if (challNum == 12) {
			whiteBall.transform.position = new Vector3(-0.03f,0.65f,-3.18f);
			
			ballsCurrent = Instantiate (ballsChall12, Vector3.zero, Quaternion.identity);
			
			cueballMove.cueballInstance.shotInt = 16;
			cueballMove.cueballInstance.ShotText();
		}
	}
	
	/// <summary>
	/// Does nothing when varInst is null. With credits, both labels read "Credits: N" and the
	/// buttons read PLAY and CHALLENGES; at zero or below, the second label and both buttons say a
	/// credit is needed.
	/// </summary>
	public void CredText () {
		if(varScript.varInst != null) {
			if (varScript.varInst.gameCredits > 0) {
				cred1.GetComponent<Text>().text = "Credits: " + varScript.varInst.gameCredits.ToString ();
				cred2.GetComponent<Text>().text = "Credits: " + varScript.varInst.gameCredits.ToString ();
				but1.GetComponentInChildren<Text>().text = "PLAY";
				but2.GetComponentInChildren<Text>().text = "CHALLENGES";
			}
			
			else {
				cred1.GetComponent<Text>().text = "Credits: 0";
				cred2.GetComponent<Text>().text = "Need credit";
				but1.GetComponentInChildren<Text>().text = "Credit Needed";
				but2.GetComponentInChildren<Text>().text = "Credit Needed";
			}
		}
	}
}
