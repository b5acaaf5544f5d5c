using UnityEngine;
using UnityEngine.UI;

// this script controls the white ball's movement and collision with the ball, either to move the ball or to control the game
public class cueballMove : MonoBehaviour {
	public static cueballMove cueballInstance; // static instance to use this script elsewhere
	private float speed = 58; // speed multiplier when the white ball hits
	public GameObject[] balls; // all balls in the scene
	private GameObject[] challengeBalls; // challenge level balls
	private bool isBallMoving; // if any ball is still moving
	public GameObject cam; // main camera
	public GameObject playerTextOb; // player text variable
	private string playerTextObString = "Player One!"; // default What to display text
	private float force; // force multiplier on the white ball
	private Vector3 moveAngle; // Vector 3 angle to move the cueball towards
	private Rigidbody whiteRB; // RigidBody component of this ball
	public bool isWhiteMoving; // if white is moving
	private bool isWhiteHit; // if white ball has been hit
	private float stopTimer; // sets time that white ball checks if it stops before to update variables
	public bool firstHit; // if white ball has hit anything
    public GameObject playerOne; // reference to player one scoreboard ball
    public GameObject playerTwo; // reference to player two scoreboard ball
    private Text P1; // text component for player scoreboard
    private Text P2; // text component for CPU or player two scoreboard
    public GameObject playerThree; // reference to CPU ball on scoreboard
    private Text P3; // text component for CPU
	public bool isColourSelected; // if this ball has chosen a colour, ie won the game
	public bool isDouble; // if player/CPU has 2 bonus shots
	private bool hitOnce; // if the white ball already hit one colour, check against hitting 2 different colours
	public string colourOne = string.Empty; // colour chosen by player one
    public string colourTwo = string.Empty; // colour chosen by player two
	public bool isPlayerSwap = true; // checks if the game should swap players
	public string lastText = "1P"; // last text shown (1P is player one, 2P is player two)
    public bool isNotGame; // checks if this is in the normal game or challenge levels
    public int shotInt; // int for shots per challenge
    public GameObject shotCount; // reference to the shot part of the scoreboard
    private Text shotText; // text component for shot part of the scoreboard
    public bool challengeWin; // if the challenge level has been beaten

	private Color32 poolBlue = new Color32(72,183,229,200); // blue colour
	private Color32 poolRed = new Color32(225,98,98,200); // red colour
	private Color32 poolBlack = new Color32(83,83,83,200); // black/choice colour

	void Awake() {
		cueballInstance = this; // assigns cueball game object to a static var
	}

	void Start () {
		whiteRB = GetComponent<Rigidbody>(); // assigns assigns a Rigidbody component to var
        P1 = playerOne.GetComponentInChildren<Text>(); // assigns text component of player one scoreboard ball
        P2 = playerTwo.GetComponentInChildren<Text>(); // assigns text component of CPU or player 2 scoreboard ball
        P3 = playerThree.GetComponentInChildren<Text>(); // assigns text component of CPU scoreboard ball
        shotText = shotCount.GetComponentInChildren<Text>(); // assigns text component of shot part of scoreboard
	}

	void Update() {
        // if the white ball is slower than the threshold, while the ball is moving
		if (whiteRB.velocity.magnitude < 0.05f && isWhiteMoving) {
			stopTimer += Time.deltaTime; // increment the timer
			if (stopTimer >= 0.5f) { // if timer goes above threshold
				whiteRB.velocity = Vector3.zero; // stop the ball completely, both linear and angular velocity
				whiteRB.angularVelocity = Vector3.zero;
				// If another ball is still moving, allStop leaves isWhiteMoving true. With the
				// timer reset, the check runs again after another half second.
				allStop(); // initiate the all stop method, which checks every ball
				stopTimer = 0; // reset timer
            }
		} else if (isWhiteHit) { // if the white ball isn't slower than the threshold, while the ball is moving
			isWhiteMoving = true; // set movement to true, as it has been hit, stops erroneous moves
			isWhiteHit = false; // set that the white was not hit back to false, as it is now moving
		}
	}

	void allStop() { // this checks if every ball is stopped
		isBallMoving = false; // reset this bool
		if(!isNotGame) { // if this is not in challenge mode
			foreach (GameObject ball in balls) { // for each ball in the ball game object, created an integer ball in a foreach loop, loops through each ball
				// Pocketed balls are destroyed by destroyObject, and destroyed objects compare
				// equal to null, so they are skipped.
				if (ball != null) { // if that ball is not null, thus a ball is always there; waits properly for ball to fly into pocket
					if (ball.GetComponent<Rigidbody>().velocity.magnitude > 0.025f) { // if the ball is faster than the threshold, using magnitude to check uniformly in all xyz directions
						isBallMoving = true; // set ball moving to true, since at least one ball is faster
					}
				}
			}
		} else { // if this is a challenge level
			// This is looked up again on each check because pocketed challenge balls are
			// destroyed.
			challengeBalls = GameObject.FindGameObjectsWithTag("challenge"); // finds challenge balls
			foreach (GameObject ball in challengeBalls) { // for each ball in the ball game object, created an integer ball in a foreach loop, loops through each ball
				if (ball != null) { // if that ball is not null, thus a ball is always there; waits properly for ball to fly into pocket
					if (ball.GetComponent<Rigidbody>().velocity.magnitude > 0.025f) { // if the ball is faster than the threshold, using magnitude to check uniformly in all xyz directions
						isBallMoving = true; // set ball moving to true, since at least one ball is faster
					}
				}
			}
		}
		if(!isBallMoving) { // if all balls are stopped, the game then checks a lot of variables
			isWhiteMoving = false; // white is no longer moving
			if(!isNotGame) { // if this is not a challenge level, it checks game state normally, otherwise, it will increment, set text colour, or end the level
				CheckTurnStatus(); // checks the game state: stopped/ended
			} else { // if this is a challenge level
				// Restores the label emptied when the ripple hit.
				P3.text = "1P"; // text is always 1P during challenge levels
				// This is an exact float comparison, so shots are only counted while the main
				// camera sits at x = 0 exactly.
				if (Camera.main.transform.position.x == 0) { // check if the 3D rotato level is active, only shows shot count for it
					// Keeps shotInt from dropping below 0, so ShotText sees 0 at the lowest.
					if (shotInt > 0) { // decrement shotInt, again to avoid 0
						shotInt--;
					}
					ShotText(); // shows shots remaining
				}
			}
		}
	}

	void OnTriggerEnter (Collider other) { // this activates when something enters the trigger zone of the white ball
        if (other.tag == "ripple" && !other.transform.GetComponent<shock>().isHit)
        { // if it was the shock, and the shock has not hit white yet
            SoundEffectsHelper.Instance.MakeWhiteSound(); // sound effect it
			hitOnce = false; // reset the 2 colours check bool
			if (!isNotGame) { // if this is not a challenge level, the text should turn invisible until it is decided which player is next
				P1.text = string.Empty; // make text invisible
				P2.text = string.Empty;
			} else { // if this is a challenge level, text is always 1P
				P3.text = string.Empty; // make text invisible
			}
			moveAngle = Vector3.Normalize(transform.position - other.transform.position); // calculate Vector 3 of 2 objects
			float distRaw = Vector3.Distance(transform.position, other.transform.position); // calculate actual distance between 2 objects to up the speed non proportionately
			// Force grows exponentially with distance from the ripple's centre: at 0 units it is
			// 58, at 0.5 about 441.7 (58^1.5), at 1 it is 3364 (58^2). A ball near the edge of the
			// ripple is pushed much harder than one at its centre.
			force = Mathf.Pow(speed, distRaw + 1f); // force multiplier from the distance
			// The y part is dropped so the push stays flat on the table. Because moveAngle was
			// normalised in 3D, any height difference shortens the flat push.
			GetComponent<Rigidbody>().AddForce(new Vector3(moveAngle.x*force, 0, moveAngle.z*force)); // add force effect in direction of the main camera from the trigger effector
			// Each ripple pushes the white ball once. The isHit check in the condition above
			// depends on this flag.
			other.transform.GetComponent<shock>().isHit = true; // set that the shock has hit the ball, so it will not hit the ball again, preventing multiple hits
			isWhiteHit = true; // set that the white ball was just hit, this helps stop a movement early
		}

		// This block runs in the same call as the ripple block. The ripple resets hitOnce there,
		// so the first ball touched on each shot is judged here.
		if (!hitOnce) { // if another colour has not already been hit
			if (other.tag == "blue" || other.tag == "red" || other.tag == "black") { // must be blue or red or black colour
				if (!firstHit) { // update firstHit bool to true
					firstHit = true;
				}
                // Only the first coloured ball the white touches after a ripple is judged. If it
                // is not the shooter's colour, isDouble gives the opponent two shots. Before
                // colours are chosen, no branch matches and nothing changes.
                if (lastText == "1P" && colourOne == "blue") { // if player one hit blue ball, check if the other colour was hit first, and is a double
					if (other.tag != "blue") { // if they were the same colour, it is not a double
                        // If the shooter was on a bonus shot (isPlayerSwap false), touching the
                        // wrong colour first ends it.
                        if(!isPlayerSwap) { // if player was going to get 2 bonus shots before, change it to a single one now
							isPlayerSwap = true;
                        }
                        isDouble = true; // they did not hit the same colour, change isDouble to true, they get one extra shot but player doesn't change
					}
                } else if (lastText == "1P" && colourOne == "red") { // if player one hit red ball, check if the other colour was hit first, and is a double
                    if (other.tag != "red")
                    { // if they were the same colour, it is not a double
                        if (!isPlayerSwap)
                        { // if player was going to get 2 bonus shots before, change it to a single one now
                            isPlayerSwap = true;
                        }
                        isDouble = true; // they did not hit the same colour, change isDouble to true, they get one extra shot but player doesn't change
                    }
                } else if (lastText == "2P" && colourTwo == "blue") { // if player two hit blue ball, check if the other colour was hit first, and is a double
                    if (other.tag != "blue")
                    { // if they were the same colour, it is not a double
                        if (!isPlayerSwap)
                        { // if player was going to get 2 bonus shots before, change it to a single one now
                            isPlayerSwap = true;
                        }
                        isDouble = true; // they did not hit the same colour, change isDouble to true, they get one extra shot but player doesn't change
                    }
                } else if (lastText == "2P" && colourTwo == "red") { // if player two hit red ball, check if the other colour was hit first, and is a double
                    if (other.tag != "red")
                    { // if they were the same colour, it is not a double
                        if (!isPlayerSwap)
                        { // if player was going to get 2 bonus shots before, change it to a single one now
                            isPlayerSwap = true;
                        }
                        isDouble = true; // they did not hit the same colour, change isDouble to true, they get one extra shot but player doesn't change
                    }
                }
				// Only blue, red or black balls set hitOnce. CheckTurnStatus reads it to tell
				// whether anything was touched this shot.
				hitOnce = true; // set that a ball has been hit, so no more balls of different colours will trigger isDouble
			}
		}
	}

	public void ShotText() { // this shows how many shots are left, also if the shots are all gone
        shotText.text = "SHOTS: " + shotInt; // display remaining shots for challenge level
		if (shotInt <= 0 && !challengeWin) { // if the shot counter reaches 0, but the level is not beaten
            playerTextOb.GetComponent<Text>().text = "Try Again"; // shows "Try Again" text
            playerTextOb.GetComponent<gameText>().MoveText(1f); // move the text for 1 second
            cam.GetComponent<playerInput>().ReloadChallenge(); // prepare to reload the level
		}
		if (challengeWin) { // if the level has been beaten
            playerTextOb.GetComponent<Text>().text = "SUCCESS!"; // shows "Success!" text
            playerTextOb.GetComponent<gameText>().MoveText(2f); // move the text for 2 seconds
		}
	}

	/// <summary>
	/// Any choice other than 1 or 2 shows whatever text was last stored.
	/// </summary>
	public void Win(int choice) { // this method tells whoever won
		if (choice == 1) { // if 1P won
			playerTextObString = "Player One\nWins!"; // player one won text
		} else if (choice == 2) { // if 2P won
            playerTextObString = "Player Two\nWins!"; // player two won text
		}
        playerTextOb.GetComponent<Text>().text = playerTextObString; // sets text
        playerTextOb.GetComponent<gameText>().MoveText(4f); // displays text for 4 seconds
	}

	void CheckTurnStatus() { // this checks the turn and what must be changed
		if (!hitOnce) { // if nothing was hit during the turn
			// Nothing has been hit yet this game, so the white is reset to the same spot
			// destroyObject uses after a pocketed white. Keep both positions in sync.
			if (!firstHit) { // nothing was hit, CPU messed up
                whiteRB.velocity = Vector3.zero; // stop ball completely
                whiteRB.angularVelocity = Vector3.zero;
                transform.position = new Vector3(-0.03f, 0.65f, -3.18f); // return white to its location
			} else if (colourOne != string.Empty) { // if at least one other ball was hit, 2 bonus shots
				if (!isPlayerSwap) { // checks if player was already going to get 2 shots
					isPlayerSwap = true; // if false, change it to single since swapping to the other player
				}
                isDouble = true; // set that the player/CPU has 2 shots, even if CPU still gets a third
			}
		} 
		// SwapText must run after the flags above are settled, because it reads and then consumes
		// them.
		SwapText(); // calls another method to update text
	}

	void SwapText() { // only changes if the text changes
		// lastText is the shooter during a shot. It changes only here, after all balls stop.
		if (lastText == "1P") { // currently the player's turn
			if (isPlayerSwap) { // if this was a single shot
				P1.text = string.Empty; // text to zero
				P2.text = "2P"; // show 2P
				lastText = "2P"; // set last text
			} else { // if this was 2 bonus shot, or not colour was selected yet
				P1.text = "1P"; // show 1P
				P2.text = string.Empty; // make text zero
				lastText = "1P"; // set last text
			}
		} else if (lastText == "2P") { // if it is CPUs turn at the moment
			if (isPlayerSwap) { // if it now must be 2's go
				P1.text = "1P"; // 1P
				P2.text = string.Empty; // zero
				lastText = "1P"; // set last text
			} else { // if it is againt 2P's go
				P1.text = string.Empty; // zero
				P2.text = "2P"; // 2P
				lastText = "2P"; // set last text
			}
		}
		// The banner shows only when the turn passes. A shooter who keeps the turn sees no
		// message.
		if (isPlayerSwap) { // update text, if white was swapped into the pocket, do not call method
            if (lastText == "1P") {
                if (!isDouble) {
                    playerTextObString = "Player One!";
                } else {
                    playerTextObString = "Player One\n2 shots!";
                }
            }
            else if (lastText == "2P") {
                if (!isDouble) {
                    playerTextObString = "Player Two!";
                } else {
                    playerTextObString = "Player Two\n2 shots!";
                }
            }
            playerTextOb.GetComponent<Text>().text = playerTextObString;
			playerTextOb.GetComponent<gameText>().MoveText(0.5f); // updates text for 0.5 seconds
		}
		// isDouble is consumed here. isPlayerSwap becomes false, so at the next stop the new
		// shooter keeps the turn once more, which makes two shots. Without isDouble, the turn
		// passes by default next stop.
		if (!isDouble) { // if non double swap the players
			isPlayerSwap = true;
		} else { // even if 2 bonus shots do not swap players, sets bonus shots to false
			isPlayerSwap = false;
			isDouble = false;
		}
	}

	/// <summary>
	/// col 1 means a blue ball was pocketed, 2 red, 3 the shooter's last colour ball. Colours are
	/// stored as the tag strings, so they must match the ball tags exactly.
	/// </summary>
	public void ColourChange(int col) { // changes the colour of the scoreboard depending on turn and colour
		if (lastText == "1P") { // if it is player's go
			if (col == 1) { // colour one is blue
				playerOne.GetComponent<Image>().color = poolBlue; // point player one scoreboard to blue
				colourOne = "blue"; // string var colourOne => blue
				playerTwo.GetComponent<Image>().color = poolRed; // point player two scoreboard to red
				colourTwo = "red"; // string var colourTwo => red
			} else if (col == 2) { // colour one is red
				playerOne.GetComponent<Image>().color = poolRed; // point player one scoreboard to red
				colourOne = "red"; // string var colourOne => red
				playerTwo.GetComponent<Image>().color = poolBlue; // point player two scoreboard to blue
				colourTwo = "blue"; // string var colourTwo => blue
			} else if (col == 3) { // black colour was hit
				// colourOne "black" marks that player one has cleared their colour. destroyObject
				// reads it to decide who wins on the black ball.
				playerOne.GetComponent<Image>().color = poolBlack; // point player one scoreboard ball to a different colour, thus achieving win
				playerOne.GetComponentInChildren<Text>().color = Color.white; // changes text colour from black to white, for contrast
				colourOne = "black"; // string var colourOne => black
			}
		} else { // if it is CPU's go (or player two's go)
			// The numbers are flipped in this branch so player two, the shooter here, gets the
			// colour they pocketed. For example, col 2 (red) leaves player two red and player one
			// blue.
			if (col == 2) { // colour 1 for player is blue
				playerOne.GetComponent<Image>().color = poolBlue; // point player one scoreboard to blue
				colourOne = "blue"; // string var colourOne => blue
				playerTwo.GetComponent<Image>().color = poolRed; // point CPU scoreboard to red
				colourTwo = "red"; // string var colourTwo => red
			} else if (col == 1) { // colour 1 for player is red
				playerOne.GetComponent<Image>().color = poolRed; // point player one scoreboard to red
				colourOne = "red"; // string var colourOne => red
				playerTwo.GetComponent<Image>().color = poolBlue; // point CPU scoreboard to blue
				colourTwo = "blue"; // string var colourTwo => blue
			} else if (col == 3) { // black colour was hit
				playerTwo.GetComponent<Image>().color = poolBlack; // point CPU scoreboard ball to a different colour, thus achieving win
				playerTwo.GetComponentInChildren<Text>().color = Color.white; // changes text colour from black to white, for contrast
				colourTwo = "black"; // string var colourTwo => black
			}
		}
	}
}
