using UnityEngine;

// this script destroys most balls, but not the white ball
public class destroyObject : MonoBehaviour {
	private Transform yPos; // Transform component, used for if the yPos is bellow an amount
	private cueballMove whiteBall; // used to get the singleton instance

	void Start () {
		yPos = transform; // gets the transform of the game object, for later use
		whiteBall = cueballMove.cueballInstance; // gets the cueball singleton instance
	}
	
	void Update () {
		// A y of -2 or below counts as pocketed. This is checked every frame rather than by a
		// collision.
		if (yPos.position.y <= -2) { // if the game object is no longer visible
			if (transform.tag != "Player") { // cannot delete the white ball
                SoundEffectsHelper.Instance.MakePocketSound(); // plays a sound effect
				// The first non-challenge ball pocketed decides the colours. isColourSelected is
				// set even when that ball is black, so colours are chosen only once.
				if (tag != "challenge" && !whiteBall.isColourSelected) { // if it is not a challenge ball and a colour has has not been chosen
					if (tag == "blue") { // if the ball is blue
						whiteBall.ColourChange(1); // change UI text
					} else if (tag == "red") { // if the ball is red
						whiteBall.ColourChange(2); // change UI text
                    }
                    else if (tag == "black") { // if the ball is black, the other player wins
                        if (whiteBall.lastText == "1P") // if last text is 1P, player two wins
                        {
                            whiteBall.Win(2); 
                        }
                        else if (whiteBall.lastText == "2P") // if last text is 2P, player one wins
                        {
                            whiteBall.Win(1);
                        }
                    }
					whiteBall.isColourSelected = true; // a colour has been chosen
				} 
				// These checks run after ColourChange above. On the very first pocket the
				// shooter's colour already matches the ball, so they keep the turn.
				if(whiteBall.lastText == "1P" && whiteBall.colourOne == "blue") { // last automatically switches, so it is reversed, needs checking
					if(tag == "blue") { // check if player one hit their colour
						whiteBall.isPlayerSwap = false; // they did, return to false, stops player change and gives double shots
						// The count still includes this ball, since it is destroyed only at the
						// end of this block. A length of 1 therefore means this was the last of
						// that colour.
						if (GameObject.FindGameObjectsWithTag("blue").Length <= 1) { // needs to work like a foreach loop with the blue tag
							whiteBall.ColourChange(3); // this keeps track of how many blue balls remain in the scene, if this is the very last, make scoreboard black, and win player one
						}
					} else { // they didn't hit the blue ball, meaning they hit wrong ball, therefore a single shot
						// A wrong colour pocketed sets both flags. SwapText then passes the turn
						// and gives the opponent two shots.
						whiteBall.isPlayerSwap = true; // merely set this as true for now
						whiteBall.isDouble = true; // this decides if it will change to player two
					}
				} else if(whiteBall.lastText == "1P" && whiteBall.colourOne == "red") { // again colours are reversed here
					if(tag == "red") { // check if player one hit their colour
						whiteBall.isPlayerSwap = false; // they did, return to false, stops player change and gives double shots
						if (GameObject.FindGameObjectsWithTag("red").Length <= 1) { // needs to work like a foreach loop with the red tag
							whiteBall.ColourChange(3); // this keeps track of how many red balls remain in the scene, if this is the very last, make scoreboard black, and win player one
						}
					} else { // they didn't hit the red ball, meaning they hit wrong ball, therefore a single shot
						whiteBall.isPlayerSwap = true; // merely set this as true for now
						whiteBall.isDouble = true; // this decides if it will change to player two
					}
				} else if(whiteBall.lastText == "2P" && whiteBall.colourTwo == "blue") { // player colours from last turn is opposite of what it really needs to be
					if(tag == "blue") { // check if player one hit their colour
						whiteBall.isPlayerSwap = false; // they did, return to false, stops player change and gives double shots
						if (GameObject.FindGameObjectsWithTag("blue").Length <= 1) { // needs to work like a foreach loop with the blue tag
							whiteBall.ColourChange(3); // this keeps track of how many blue balls remain in the scene, if this is the very last, make scoreboard black, and win player one
						}
					} else { // they didn't hit the blue ball, meaning they hit wrong ball, therefore a single shot
						whiteBall.isPlayerSwap = true; // merely set this as true for now
						whiteBall.isDouble = true; // this decides if it will change to player two
					}
				} else if(whiteBall.lastText == "2P" && whiteBall.colourTwo == "red") { // player colours again flipped here
					if(tag == "red") { // check if player one hit their colour
						whiteBall.isPlayerSwap = false; // they did, return to false, stops player change and gives double shots
						if (GameObject.FindGameObjectsWithTag("red").Length <= 1) { // needs to work like a foreach loop with the red tag
							whiteBall.ColourChange(3); // this keeps track of how many red balls remain in the scene, if this is the very last, make scoreboard black, and win player one
						}
					} else { // they didn't hit the red ball, meaning they hit wrong ball, therefore a single shot
						whiteBall.isPlayerSwap = true; // merely set this as true for now
						whiteBall.isDouble = true; // this decides if it will change to player two
					}
				}
				// On the black ball, the shooter wins only if their colour is already "black",
				// meaning their colours are cleared. Otherwise the opponent wins.
				if (tag == "black") { // if the CPU hit the black scoreboard ball first, and then went to the black ball, automatic win for player one
					if (whiteBall.lastText == "1P" && whiteBall.colourOne != "black") {
						whiteBall.Win(2); // player two wins
					} else if (whiteBall.lastText == "2P" && whiteBall.colourTwo != "black") {
						whiteBall.Win(1); // player one wins
					} else if (whiteBall.lastText == "1P" && whiteBall.colourOne == "black") {
						whiteBall.Win(1); // player one wins
					} else if (whiteBall.lastText == "2P" && whiteBall.colourTwo == "black") {
						whiteBall.Win(2); // player two wins
					}
				}
				if (tag == "challenge") { // for challenge level balls
					// As above, this ball is still counted, so 1 means the last challenge ball was
					// just pocketed.
					if (GameObject.FindGameObjectsWithTag("challenge").Length <= 1) { // needs to work like a foreach loop with the challeng tag
                        if (varScript.varInst != null) { // checks if challenge is being played
                            // Only values 1 to 12 record a challenge. Any other value saves
                            // nothing, though challengeWin is still set below.
                            if (playerInput.ballsLast == 1) { // if the challenge ball was challenge 1
                                varScript.varInst.isC1 = true; // set challenge completed
                                SaveData.saveC1 = true; // save challenge completion
                            } else if (playerInput.ballsLast == 2) {
                                varScript.varInst.isC2 = true;
                                SaveData.saveC2 = true;
                            } else if (playerInput.ballsLast == 3) {
                                varScript.varInst.isC3 = true;
                                SaveData.saveC3 = true;
                            } else if (playerInput.ballsLast == 4) {
                                varScript.varInst.isC4 = true;
                                SaveData.saveC4 = true;
                            } else if (playerInput.ballsLast == 5) {
                                varScript.varInst.isC5 = true;
                                SaveData.saveC5 = true;
                            } else if (playerInput.ballsLast == 6) {
                                varScript.varInst.isC6 = true;
                                SaveData.saveC6 = true;
                            } else if (playerInput.ballsLast == 7) {
                                varScript.varInst.isC7 = true;
                                SaveData.saveC7 = true;
                            } else if (playerInput.ballsLast == 8) {
                                varScript.varInst.isC8 = true;
                                SaveData.saveC8 = true;
                            } else if (playerInput.ballsLast == 9) {
                                varScript.varInst.isC9 = true;
                                SaveData.saveC9 = true;
                            } else if (playerInput.ballsLast == 10) {
                                varScript.varInst.isC10 = true;
                                SaveData.saveC10 = true;
                            } else if (playerInput.ballsLast == 11) {
                                varScript.varInst.isC11 = true;
                                SaveData.saveC11 = true;
                            } else if (playerInput.ballsLast == 12) {
                                varScript.varInst.isC12 = true;
                                SaveData.saveC12 = true;
                            }
                            buttonLevel.buttonInstance.buttonColour(); // updates challenge level buttons, changing colour if win
                        }
                        // This is set even when varInst is null, so ShotText shows success either
                        // way.
                        whiteBall.challengeWin = true; // win for challenge levels
					}
				}
				// Destroy runs only after every check above, so the tag lookups in this frame
				// still see this ball.
				Destroy(this.gameObject); // destorys objects collided with
			} else { // if the tag was the white ball
                // A pocketed white before any ball was hit carries no penalty. After that, it
                // gives the opponent two shots.
                if (whiteBall.firstHit) // to check if it isn't the very start
                {
                    whiteBall.isPlayerSwap = true; // swap to the other player
                    whiteBall.isDouble = true; // player/CPU has 2 shots
                }
				// Speed is cleared before moving the ball, so the white does not keep rolling from
				// its reset spot.
				GetComponent<Rigidbody>().velocity = Vector3.zero; // prevents the curve from messing up
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                transform.position = new Vector3(-0.03f, 0.65f, -3.18f); // bring white ball back to its start position
			}
		}
	}

    void OnTriggerEnter(Collider other) {
        if (other.tag == "blue" || other.tag == "red" || other.tag == "black" || other.tag == "Player" || other.tag == "challenge") { // stops looping sound when the ball unpocketed is still in a pocket
            float vel = GetComponent<Rigidbody>().velocity.magnitude;
            // Only contacts faster than 0.4 make a tap sound, which keeps resting balls from
            // repeating it.
            if (vel > 0.4f) { // thresold for falling into pocket
                SoundEffectsHelper.Instance.MakeTapSound(vel); // makes a sound
            }
        }
    }
}
