/*
 * Runs the per-frame parts of a delivery: the user steering the bowling spot, opening the
 * batsman's shot window, moving and spinning the ball, and the wicket keeper's catch, collection
 * and run-out handling. ActivateWicketKeeper must run before WicketKeeperPreBattingActions,
 * because it sets wicketKeeperIsActive and stores the keeper-to-ball geometry that the later
 * method reads. The two keeper methods are a state machine held in the string wicketKeeperStatus.
 * Timed states compare Time.time against stayStartTime plus timeBetweenBalls, and each path ends
 * in "loopEnd" after one UpdateCurrentBall report to interfaceConnector.
 */
using UnityEngine;

public partial class GroundController : MonoBehaviour {

	/// <summary>
	/// Arrow keys latch their flags on key down and clear them on key up, so the spot keeps moving
	/// while a key is held. Pressing S freezes the spot once, and no further movement happens in
	/// that branch after that.
	/// </summary>
	public virtual void UserChangingBowlingSpot() {	
		if(bowlingBy == "user" && userBowlerCanMoveBowlingSpot == true) {
			if (Input.GetKeyDown(KeyCode.UpArrow) == true) upArrowKeyDown = true;
			if (Input.GetKeyDown(KeyCode.DownArrow) == true) downArrowKeyDown = true;
			if (Input.GetKeyDown(KeyCode.LeftArrow) == true) leftArrowKeyDown = true;
			if (Input.GetKeyDown(KeyCode.RightArrow) == true) rightArrowKeyDown = true;
			if (Input.GetKeyUp(KeyCode.UpArrow) == true) upArrowKeyDown = false;
			if (Input.GetKeyUp(KeyCode.DownArrow) == true) downArrowKeyDown = false;
			if (Input.GetKeyUp(KeyCode.LeftArrow) == true) leftArrowKeyDown = false;
			if (Input.GetKeyUp(KeyCode.RightArrow) == true) rightArrowKeyDown = false;
			
			if(Input.GetKeyDown(KeyCode.S) == true && userBowlingSpotSelected == false) {
				userBowlingSpotSelected = true;
				userBowlerCanMoveBowlingSpot = false;
				bowlingSpotScript.FreezeBowlingSpot();
			}
			else if(userBowlingSpotSelected == false) {
				// Default speeds in world units per second for keyboard movement. A touch drag
				// overwrites them with values scaled to the drag length.
				var xSpeedModifier = 2f;
				var zSpeedModifier = 5f;
				if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
					// Drag speed is relative to 25 pixels per frame: a drag with deltaPosition.x
					// of 50 gives xSpeedModifier = 2 * 50 / 25 = 4.
					var referenceDragPixels = 25f;
					var touchDeltaPosition = Input.GetTouch(0).deltaPosition;
					// A positive horizontal drag sets the left flag, which lowers x below. A delta
					// of exactly 0 sets both opposing flags with a speed of 0, so the spot stays
					// put.
					if(touchDeltaPosition.x >= 0) {
						leftArrowKeyDown = true;
						xSpeedModifier = 2 * Mathf.Abs(touchDeltaPosition.x) / referenceDragPixels;
					}
					else leftArrowKeyDown = false;
					if(touchDeltaPosition.x <= 0) {
						rightArrowKeyDown = true;
						xSpeedModifier = 2 * Mathf.Abs(touchDeltaPosition.x) / referenceDragPixels;
					}
					else rightArrowKeyDown = false;
					if(touchDeltaPosition.y <= 0) {
						upArrowKeyDown = true;
						zSpeedModifier = 5 * Mathf.Abs(touchDeltaPosition.y) / referenceDragPixels;
					}
					else upArrowKeyDown = false;
					if(touchDeltaPosition.y >= 0) {
						downArrowKeyDown = true;
						zSpeedModifier = 5 * Mathf.Abs(touchDeltaPosition.y) / referenceDragPixels;
					}
					else downArrowKeyDown = false ;
				}
				
				// On a device, lifting every finger clears all four flags. In the editor,
				// keyboard-held flags are left alone.
				if(Application.isEditor == false && Input.touchCount == 0) {
					leftArrowKeyDown = false;
					rightArrowKeyDown = false;
					upArrowKeyDown = false;
					downArrowKeyDown = false;
				}
				
				// Each direction moves the spot by speed times Time.deltaTime, then clamps it. x
				// is held between the min and max limit objects' x positions.
				if(leftArrowKeyDown == true) {
					var bowlingSpotPosition = bowlingSpotGO.transform.position;
					bowlingSpotPosition.x = bowlingSpotPosition.x - xSpeedModifier * Time.deltaTime;
					bowlingSpotGO.transform.position = bowlingSpotPosition;
					if(bowlingSpotGO.transform.position.x < userBowlingMinLimit.transform.position.x) {
						bowlingSpotPosition = bowlingSpotGO.transform.position;
						bowlingSpotPosition.x = userBowlingMinLimit.transform.position.x;
						bowlingSpotGO.transform.position = bowlingSpotPosition;
					}
				}
				if(rightArrowKeyDown == true) {
					var bowlingSpotPosition = bowlingSpotGO.transform.position;
					bowlingSpotPosition.x = bowlingSpotPosition.x + xSpeedModifier * Time.deltaTime;
					bowlingSpotGO.transform.position = bowlingSpotPosition;
					if(bowlingSpotGO.transform.position.x > userBowlingMaxLimit.transform.position.x) {
						bowlingSpotPosition = bowlingSpotGO.transform.position;
						bowlingSpotPosition.x = userBowlingMaxLimit.transform.position.x;
						bowlingSpotGO.transform.position = bowlingSpotPosition;
					}
				}
				if(upArrowKeyDown == true) {
					var bowlingSpotPosition = bowlingSpotGO.transform.position;
					bowlingSpotPosition.z = bowlingSpotPosition.z + zSpeedModifier * Time.deltaTime;
					bowlingSpotGO.transform.position = bowlingSpotPosition;
					// Moving up clamps z to the min limit's z, and moving down clamps it to the
					// max limit's z. The z range therefore runs from the max limit's z up to the
					// min limit's z.
					if(bowlingSpotGO.transform.position.z > userBowlingMinLimit.transform.position.z) {
						bowlingSpotPosition = bowlingSpotGO.transform.position;
						bowlingSpotPosition.z = userBowlingMinLimit.transform.position.z;
						bowlingSpotGO.transform.position = bowlingSpotPosition;
					}
				}
				if(downArrowKeyDown == true) {
					var bowlingSpotPosition = bowlingSpotGO.transform.position;
					bowlingSpotPosition.z = bowlingSpotPosition.z - zSpeedModifier * Time.deltaTime;
					bowlingSpotGO.transform.position = bowlingSpotPosition;
					if(bowlingSpotGO.transform.position.z < userBowlingMaxLimit.transform.position.z) {
						bowlingSpotPosition = bowlingSpotGO.transform.position;
						bowlingSpotPosition.z = userBowlingMaxLimit.transform.position.z;
						bowlingSpotGO.transform.position = bowlingSpotPosition;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the shot window only while the ball's z lies strictly between the two activation
	/// limits and no shot has been triggered yet. It only ever sets canMakeShot to true; nothing
	/// here resets it.
	/// </summary>
	public virtual void FindBatsmanCanMakeShot() {
		if(ball.transform.position.z > shotActivationMinLimit.transform.position.z &&
		  ball.transform.position.z < shotActivationMaxLimit.transform.position.z) {
			if(batsmanTriggeredShot == false) canMakeShot = true;
		}
	}
	
	public virtual void BallMovement() {
		// ballAngle is measured in the x-z plane from +x toward +z. With ballAngle 90 the ball
		// moves only along +z at horizontalSpeed units per second.
		var ballDisplacementX = Mathf.Cos(ballAngle * DEG2RAD) * horizontalSpeed * Time.deltaTime;
		var ballDisplacementZ = Mathf.Sin(ballAngle * DEG2RAD) * horizontalSpeed * Time.deltaTime;
		// Height comes from a sine arc: y = ballRadius - sin(ballProjectileAngle) *
		// ballProjectileHeight. For example, angle 270, height 2 and radius 0.1 give y = 2.1. The
		// angle then advances at ballProjectileAnglePerSecond.
		var negatedYPos = Mathf.Sin(ballProjectileAngle * DEG2RAD) * ballProjectileHeight - ballRadius;
		var ballPosition = ballTransform.position;
		ballPosition.y = -negatedYPos;
		ballPosition.x = ballPosition.x + ballDisplacementX;
		ballPosition.z = ballPosition.z + ballDisplacementZ;
		ballTransform.position = ballPosition;
		ballProjectileAngle = ballProjectileAngle + ballProjectileAnglePerSecond * Time.deltaTime;
		
		// The ray-cast reference object follows the ball's position exactly.
		var rayCastReferencePosition = ballRayCastReferenceGOTransform.position;
		rayCastReferencePosition.x = ballTransform.position.x;
		rayCastReferencePosition.y = ballTransform.position.y;
		rayCastReferencePosition.z = ballTransform.position.z;
		ballRayCastReferenceGOTransform.position = rayCastReferencePosition;
		var rayCastReferenceAngles = ballRayCastReferenceGOTransform.eulerAngles;
		// Converts the math-style ballAngle into a Unity yaw measured clockwise from +z. ballAngle
		// 90 gives yaw 0, facing +z, and ballAngle 270 gives (90 - 270 + 360) % 360 = 180. Adding
		// 360 keeps the value non-negative before the modulo.
		rayCastReferenceAngles.y = (90 - ballAngle + 360) % 360;
		ballRayCastReferenceGOTransform.eulerAngles = rayCastReferenceAngles;
		
		// Spin is visual only. It rotates the ball about its local axes and does not change the
		// path computed above.
		ballTransform.Rotate(Vector3.right * Time.deltaTime * ballSpinningSpeedInX);
		ballTransform.Rotate(Vector3.forward * Time.deltaTime * ballSpinningSpeedInZ);
	}
	
	/// <summary>
	/// Builds a right triangle from the ball's heading and the keeper. The adjacent side is the
	/// straight keeper-to-ball distance. Theta is the bearing to the keeper minus the heading's
	/// yaw, (90 - ballAngle). For example, dx 0.5, dz 5 and ballAngle 90 give theta of about 5.71
	/// degrees, a hypotenuse of about 5.025 and an opposite side of about 0.5. That last value is
	/// the keeper's sideways offset from the ball's line.
	/// </summary>
	public virtual void ActivateWicketKeeper() {
		wicketKeeperIsActive = true;
		var netXDisplacement = wicketKeeper.transform.position.x - ball.transform.position.x;
		var netZDisplacement = wicketKeeper.transform.position.z - ball.transform.position.z;
		wicketKeeperAdjacentLength = Mathf.Sqrt(netXDisplacement * netXDisplacement + netZDisplacement * netZDisplacement);
		wicketKeeperThetaBtwAdjAndHyp = Mathf.Atan2(netXDisplacement, netZDisplacement) * RAD2DEG - (90 - ballAngle);
		
		wicketKeeperHypotenuse = wicketKeeperAdjacentLength / Mathf.Cos(wicketKeeperThetaBtwAdjAndHyp * DEG2RAD);
		
		wicketKeeperOppositeLength = Mathf.Sqrt(wicketKeeperHypotenuse * wicketKeeperHypotenuse - wicketKeeperAdjacentLength * wicketKeeperAdjacentLength);
	}
	
	public virtual void WicketKeeperPreBattingActions() {
		if(wicketKeeperIsActive == true) {
			var netXDisplacement = wicketKeeper.transform.position.x - ball.transform.position.x;
			var netZDisplacement = wicketKeeper.transform.position.z - ball.transform.position.z;
			var adjacentDistance = Mathf.Sqrt(netXDisplacement * netXDisplacement + netZDisplacement * netZDisplacement);
			
			// The catch clip is chosen once per delivery, from the sideways offset and the sign of
			// theta. Under 0.3 it is a chest catch, or a hip catch for spin when the bowling spot
			// is within 6 units of the keeper. Offsets from 0.3 up to 0.8 get a short catch, up to
			// 1.2 a side catch, and anything beyond that a jump.
			if(wicketKeeperCatchingAnimationSelected == false) {
				wicketKeeperCatchingAnimationSelected = true;
				// Frame numbers within each clip at which the gloves reach the ball. The trigger
				// distance below is derived from these.
				var chestCatch = 4;
				var shortishCatch = 6;
				var sideCatch = 10;
				var hipCatch = 4;
				var jumpCatch = 8;
				
				if(wicketKeeperOppositeLength < 0.3f) {
					wicketKeeperCatchingFrame = chestCatch;
					wicketKeeperAnimationClip = "chestCatch";
					if(currentBowlerType == "spin" && DistanceBetweenTwoVector2(bowlingSpotGO, wicketKeeper) < 6) {
						wicketKeeperCatchingFrame = hipCatch;
						wicketKeeperAnimationClip = "spinHipCatch";
					}
				}
				else if(wicketKeeperThetaBtwAdjAndHyp <= 0) {
					if(wicketKeeperOppositeLength < 0.8f) {
						wicketKeeperAnimationClip = "rightShortCatch";
						wicketKeeperCatchingFrame = shortishCatch;
					}
					else if(wicketKeeperOppositeLength < 1.2f) {
						wicketKeeperAnimationClip = "rightSideCatch";
						wicketKeeperCatchingFrame = sideCatch;
					}
					else{
						wicketKeeperAnimationClip = "extremeRightJump2";
						wicketKeeperCatchingFrame = jumpCatch;
					}
				}
				else{
					if(wicketKeeperOppositeLength < 0.8f) {
						wicketKeeperAnimationClip = "leftShortCatch";
						wicketKeeperCatchingFrame = shortishCatch;
					}
					else if(wicketKeeperOppositeLength < 1.2f) {
						wicketKeeperAnimationClip = "leftSideCatch";
						wicketKeeperCatchingFrame = sideCatch;
					}
					else{
						wicketKeeperAnimationClip = "extremeLeftJump";
						wicketKeeperCatchingFrame = jumpCatch;
					}
				}
			}
			
			// A bowled ball is checked before any catch logic, so it ends the keeper's play with
			// an appeal even during a catch attempt. The early return skips the rest of this
			// frame.
			if ((wicketKeeperStatus == string.Empty || wicketKeeperStatus == "catchAttempt") && ballStatus == "bowled") {
				wicketKeeper.animation.Play("appealFast");
				stayStartTime = Time.time;
				wicketKeeperStatus = "bowledEnd";
				waitForCommentary = true;
				return;
			}
			
			// The catch clip starts when the ball is about as far away as it travels during the
			// clip's catching frames at horizontalSpeed. This lets the catch pose and the ball
			// arrive together.
			if(adjacentDistance < wicketKeeperCatchingFrame / animationFPS * horizontalSpeed && wicketKeeperStatus == string.Empty) {
				wicketKeeper.animation.CrossFade(wicketKeeperAnimationClip);
				wicketKeeperStatus = "catchAttempt";
				
				// Chest and hip clips do not reach sideways, so the keeper slides by the opposite
				// length over 0.2 seconds. The slide goes to lower x when theta is not positive
				// and to higher x otherwise.
				if(wicketKeeperAnimationClip == "chestCatch" || wicketKeeperAnimationClip == "spinHipCatch") {
					if(wicketKeeperThetaBtwAdjAndHyp <= 0) {
						iTween.MoveTo(wicketKeeper, iTween.Hash("x", wicketKeeper.transform.position.x - wicketKeeperOppositeLength, "time", 0.2f));
					}
					else{
						iTween.MoveTo(wicketKeeper, iTween.Hash("x", wicketKeeper.transform.position.x + wicketKeeperOppositeLength, "time", 0.2f));
					}
				}
			}
			else {
				// The ball counts as reaching the keeper when their z positions are within 0.5, or
				// when the keeper's z is not below the ball's.
				if(Mathf.Abs(wicketKeeper.transform.position.z - ball.transform.position.z) < 0.5f || wicketKeeper.transform.position.z >= ball.transform.position.z) {
					// The catch succeeds only if the offset is within
					// wicketKeeperMaxCatchingDistance. The real ball is then hidden, the keeper's
					// held ball is shown, and the ball is paused.
					if(wicketKeeperStatus == "catchAttempt" && wicketKeeperOppositeLength <= wicketKeeperMaxCatchingDistance) {
						stayStartTime = Time.time;
						wicketKeeperStatus = "catchEnd";
						wicketKeeperBall.renderer.enabled = true;
						ShowBall(false);
						pauseTheBall = true;
						
						if(wideBall == false) {
							// Commentary depends on the length band. From 8 to 13 a line is picked
							// 50/50, because the integer Random.Range(0, 2) yields 0 or 1. From 13
							// to 15 the same 50/50 choice applies. From 15 up, a line plays only
							// if the ball passed more than 0.3 from the stumps' x.
							if(ballSpotLength >= 8 && ballSpotLength <= 13) {
								if(UnityEngine.Random.Range(0, 2) == 0) {
									if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound("WicketKeeper/Shortish delivery");
								}
								else{
									if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound("WicketKeeper/Good length");
								}
							}
							else if(ballSpotLength > 13 && ballSpotLength < 15) {
								if(UnityEngine.Random.Range(0, 2) == 0) {
									if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound("WicketKeeper/Good length");
								}
								else{
									if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound("WicketKeeper/Perfect length");
								}
							}
							else if(ballSpotLength >= 15) {
								if(Mathf.Abs(ballSpotAtStump.transform.position.x) > 0.3f) {
									if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound("WicketKeeper/O that was a close");
								}	
							}
						}
						
						return;
					}
				}
				if(Mathf.Abs(wicketKeeper.transform.position.z - ball.transform.position.z) < 0.5f || wicketKeeper.transform.position.z >= ball.transform.position.z) {
					// A reached ball with an offset beyond the catching range is a miss. The view
					// switches to the left side camera at field of view 35.
					if(wicketKeeperStatus == "catchAttempt" && wicketKeeperOppositeLength > wicketKeeperMaxCatchingDistance) {
						wicketKeeperStatus = "catchMissed";
						leftSideCamera.enabled = true;
						leftSideCamera.fieldOfView = 35;
						mainCamera.enabled = false;
						return;
					}
				}
				
				// After a bowled dismissal, commentary waits 0.7 seconds and plays once, because
				// waitForCommentary is cleared. The ball is reported after 1 + timeBetweenBalls
				// seconds.
				if(wicketKeeperStatus == "bowledEnd") {
					if(stayStartTime + 0.7f < Time.time && waitForCommentary == true) {
						waitForCommentary = false;
						if(hattrickBall == true) {
							var hattrickRandomNumber = UnityEngine.Random.Range(0, 1);
							if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound(bowledCommentary[hattrickRandomNumber]);
						}
						else{
							if(ballSpotLength > 17.5f && ballSpotLength < 18) {
								// The integer Random.Range(1, 10) yields 1 to 9, so "> 5" passes
								// for 6 to 9, a 4 in 9 chance. The alternative picks index 1 or 2.
								if(UnityEngine.Random.Range(1, 10) > 5) {
									if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound(bowledCommentary[0]);
								}
								else{
									var randomNumber = UnityEngine.Random.Range(1, 3);
									if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound(bowledCommentary[randomNumber]);
								}
							}
							else {
								var randomNumber = UnityEngine.Random.Range(1, 3);
								if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound(bowledCommentary[randomNumber]);
							}
						}
					}
						
					// Only the plain delivery branch passes 1, 1 as the sixth and seventh
					// arguments. The no-ball and free-hit branches pass 0, 0, and the no-ball
					// branch also swaps the first and fourth arguments to 0 and 1.
					if(stayStartTime + 1 + timeBetweenBalls < Time.time) {
						wicketKeeperStatus = "loopEnd";
						if(interfaceConnector != null) {
							if(noBall == true) {
								interfaceConnector.UpdateCurrentBall(0, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, CONTROLLER.StrikerIndex, false);
							}
							else if(freeHit == true) {
								interfaceConnector.UpdateCurrentBall(1, 1, 0, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, CONTROLLER.StrikerIndex, false);
							}
							else if(noBall == false && freeHit == false) {
								interfaceConnector.UpdateCurrentBall(1, 1, 0, 0, CONTROLLER.StrikerIndex, 1, 1, CONTROLLER.CurrentBowlerIndex, 0, CONTROLLER.StrikerIndex, false);
							}
						}
					}
				}
				else if(wicketKeeperStatus == "catchEnd") {
					if(stayStartTime + 1 + timeBetweenBalls < Time.time) {
						// A caught wide waits for the umpire's signal before reporting. Every
						// other camera is turned off, and the umpire camera is placed 3 units
						// along +z from the main umpire's start, 2 units high and turned to yaw
						// 180. Its pitch is 5 to 9 degrees, from the integer Random.Range(0, 5).
						if(wideBall == true) {
							stayStartTime = Time.time;
							wicketKeeperStatus = "waitForWideSignal";
							mainCamera.enabled = false;
							rightSideCamera.enabled = false;
							leftSideCamera.enabled = false;
							closeUpCamera.enabled = false;
							umpireCamera.enabled = true;
							umpireCamera.transform.position = mainUmpireInitPosition;
							var umpireCameraPosition = umpireCamera.transform.position;
							umpireCameraPosition.y = 2;
							umpireCameraPosition.z = umpireCameraPosition.z + 3;
							umpireCamera.transform.position = umpireCameraPosition;
							var umpireCameraAngles = umpireCamera.transform.eulerAngles;
							umpireCameraAngles.y = 180;
							umpireCameraAngles.x = 5 + UnityEngine.Random.Range(0, 5);
							umpireCamera.transform.eulerAngles = umpireCameraAngles;
							// A no-ball takes precedence over the wide signal for the umpire
							// animation.
							if(noBall == true)	mainUmpire.animation.Play("noBall");
							else mainUmpire.animation.Play("wide");
							if(interfaceConnector != null)	interfaceConnector.PlayGameSound("Beaten");
						}
						else {
							wicketKeeperStatus = "loopEnd";
							if(interfaceConnector != null) {
								if(noBall == true) {
									interfaceConnector.UpdateCurrentBall(0, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
								}
								else if(freeHit == true) {
									interfaceConnector.UpdateCurrentBall(1, 1, 0, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
								}
								else if(noBall == false && freeHit == false) {
									interfaceConnector.UpdateCurrentBall(1, 1, 0, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
								}
							}
						}
					}
				}
				else if(wicketKeeperStatus == "waitForWideSignal") {
					// The wide is reported 2 + timeBetweenBalls seconds after the signal started,
					// one second longer than the other timed waits.
					if(stayStartTime + 2 + timeBetweenBalls < Time.time) {
						wicketKeeperStatus = "loopEnd";
						if(interfaceConnector != null) interfaceConnector.UpdateCurrentBall(0, 0, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
					}		
				}
			}
		}
	}
	
	/// <summary>
	/// Drives the keeper once the ball has been played: waiting, collecting a throw, optionally
	/// running out, and reporting the result. The waitForBall checks are independent, so if the
	/// ball is on the boundary and a wicket is also recorded, the later Play("idle") overrides the
	/// CrossFade.
	/// </summary>
	public virtual void WicketKeeperPostBattingActions() {
		if(wicketKeeperStatus == "waitForBall") {
			if(ballOnboundaryLine == true) {
				wicketKeeper.animation.CrossFade("idle");
				wicketKeeperStatus = "finish";
			}
			if(ballResult == "wicket") {
				wicketKeeper.animation.Play("idle");
				wicketKeeperStatus = "finish";
			}
		}
		else if(wicketKeeperStatus == "waitToCollect") {
			// The collect clip is started 6 animation frames ahead of the ball. With animationFPS
			// 30 and horizontalSpeed 20, that is 0.2 seconds, or 4 units of approach.
			var animationOffset = 6f;
			var animationLength = animationOffset / animationFPS;
			var animationDistance = animationLength * horizontalSpeed;
			
			if(DistanceBetweenTwoVector2(ball, wicketKeeper) < animationDistance) {
				// Once the keeper commits to the collection, running is disabled both in game
				// state and through the interface.
				canTakeRun = false;
				if(interfaceConnector != null)	interfaceConnector.EnableRun(false);
				if(runOut == true) {
					if(interfaceConnector != null) {
						interfaceConnector.PlayGameSound("Cheer");
						interfaceConnector.PlayGameSound("Bowled");
					}
					wicketKeeper.animation.Play("collectStumpAppeal");
					wicketKeeperStatus = "collectTheThrowAndStump";
				}
				else {
					wicketKeeperStatus = "collectTheThrow";
					wicketKeeper.animation.Play("collectAndStand");
				}
			}
		}
		else if(wicketKeeperStatus == "collectTheThrow" || wicketKeeperStatus == "collectTheThrowAndStump") {
			// The throw is treated as taken within 1 unit. ballStatus is cleared and the real ball
			// is swapped for the keeper's held ball, as in a caught delivery.
			if(DistanceBetweenTwoVector2(ball, wicketKeeper) < 1) {
				ballStatus = string.Empty;
				pauseTheBall = true;
				wicketKeeperBall.renderer.enabled = true;
				ShowBall(false);
				
				if(wicketKeeperStatus == "collectTheThrow") {
					// The fielding praise needs a pickup distance over 55, a 4 in 9 roll and a
					// first-bounce distance of zero. A null interfaceConnector suppresses only
					// this sound, not the state change.
					if(shortestBallPickupDistance > 55 && UnityEngine.Random.Range(1, 10) > 5 && interfaceConnector != null && throwingFirstBounceDistance == 0)	
						interfaceConnector.PlayCommentarySound("GoodFielding/A very good throw");
					stayStartTime = Time.time;
					wicketKeeperStatus = "end";
				}
				else if(wicketKeeperStatus == "collectTheThrowAndStump") {
					var limitFrame = 10f;
					// The keeper faces the stumps and waits until the appeal clip is past 10
					// frames, so the stumps break in time with the glove movement. isRunOut is
					// latched from runOut at that moment.
					wicketKeeper.transform.LookAt(stump1Spot.transform);
					if(wicketKeeper.animation["collectStumpAppeal"].time > limitFrame / animationFPS) {
						isRunOut = runOut;
						stayStartTime = Time.time;
						wicketKeeperStatus = "runOutAppeal";
						if(isRunOut == true) {
							if(UnityEngine.Random.Range(1, 10) > 5 && interfaceConnector != null)
								interfaceConnector.PlayCommentarySound("RunOut/Poor running between");
						}
						
						// The stump animation follows the keeper's post-batting direction. Any
						// value other than these three plays no stump animation.
						if(postBattingWicketKeeperDirection == "straight") stump1.animation.Play("legSideStumping");
						else if(postBattingWicketKeeperDirection == "offSide") stump1.animation.Play("fielderRunoutIn");
						else if(postBattingWicketKeeperDirection == "legSide") stump1.animation.Play("fielderRunoutAway");
					}
				}
			}
		}
		else if(wicketKeeperStatus == "end") {
			// A plain collection reports currentBallNoOfRuns after 1 + timeBetweenBalls seconds.
			// The no-ball branch again differs in the first and fourth arguments.
			if(stayStartTime + 1 + timeBetweenBalls < Time.time) {
				wicketKeeperStatus = "loopEnd";
				if(interfaceConnector != null) {
					if(noBall == true) {
						interfaceConnector.UpdateCurrentBall(0, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
					}
					else if(freeHit == true) {
						interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
					}
					else if(noBall == false && freeHit == false) {
						interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
					}
				}
			}
		}
		else if(wicketKeeperStatus == "runOutAppeal") {
			// After the appeal pause, the side umpire camera is set 1.5 units high at yaw 90 and
			// tweened 3 units along +x over 2 seconds. The side umpire then signals out or not
			// out. Only an out sets waitForCommentary for the follow-up line.
			if(stayStartTime + 1 + timeBetweenBalls < Time.time) {
				stayStartTime = Time.time;
				wicketKeeperStatus = "waitForResult";
				mainCamera.enabled = false;
				previewCamera.enabled = false;
				rightSideCamera.enabled = false;
				leftSideCamera.enabled = false;
				umpireCamera.enabled = true;
				umpireCamera.transform.position = sideUmpireCameraSpot.transform.position;
				var umpireCameraPosition = umpireCamera.transform.position;
				umpireCameraPosition.y = 1.5f;
				umpireCamera.transform.position = umpireCameraPosition;
				var umpireCameraAngles = umpireCamera.transform.eulerAngles;
				umpireCameraAngles.y = 90;
				umpireCamera.transform.eulerAngles = umpireCameraAngles;
				iTween.MoveTo(umpireCamera.gameObject, iTween.Hash("x", umpireCamera.transform.position.x + 3, "time", 2, "easetype", "easeInOutSine"));
				
				if(isRunOut == true) {
					sideUmpire.animation.Play("runOut");
					if(interfaceConnector != null)	interfaceConnector.PlayGameSound("Cheer");
					waitForCommentary = true;
				}
				else {
					sideUmpire.animation.Play("notRunOut");
					if(interfaceConnector != null)	interfaceConnector.PlayGameSound("Beaten");
				}
			}
		}
		else if(wicketKeeperStatus == "waitForResult") {
			// The run-out line plays once, 1 + timeBetweenBalls seconds after the signal. The
			// result is reported after 3 + timeBetweenBalls seconds.
			if(isRunOut == true && waitForCommentary == true && stayStartTime + 1 + timeBetweenBalls < Time.time) {
				waitForCommentary = false;
				if(interfaceConnector != null)	interfaceConnector.PlayCommentarySound("RunOut/And there goes");
			}
			
			if(stayStartTime + 3 + timeBetweenBalls < Time.time) {
				wicketKeeperStatus = "loopEnd";
				if(isRunOut == true) {
					var runOutBatsmanIndex = 0;
					// The dismissed batsman is chosen from the parity of completed runs. For
					// example, 2 runs select NonStrikerIndex and 1 run selects StrikerIndex.
					if(currentBallNoOfRuns % 2 == 0) runOutBatsmanIndex = CONTROLLER.NonStrikerIndex;
					else runOutBatsmanIndex = CONTROLLER.StrikerIndex;
					
					if(interfaceConnector != null) {
						// In a run out only the no-ball case differs. A free hit falls into the
						// same branch as a plain delivery, reporting 1, 4 as the sixth and seventh
						// arguments.
						if(noBall == true) {
							interfaceConnector.UpdateCurrentBall(0, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 1, 4, CONTROLLER.CurrentBowlerIndex, 0, runOutBatsmanIndex, false);
						}
						else {
							interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 1, 4, CONTROLLER.CurrentBowlerIndex, 0, runOutBatsmanIndex, false);
						}
					}
				}
				else {
					if(interfaceConnector != null) {
						if(noBall == true) {
							interfaceConnector.UpdateCurrentBall(0, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
						}
						else if(freeHit == true) {
							interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
						}
						else if(freeHit == false && noBall == false) {
							interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
						}
					}
				}
			}
		}
	}
}
