/*
 * Runs the fielding side of a delivery each time ActivateFielders is called, as a string state
 * machine per active fielder. activeFielderAction holds each fielder's state and lines up by index
 * with activeFielderNumber, which picks the fielder, its hand-held ball and its chase point. A
 * catch runs goForCatch, waitToCatch, catchAttempt, catched, celebrationRun, waitForResult. A
 * chase runs goForChase, waitToPick, pickupAttempt, then pickedup and throw, or end. Shared flags
 * such as stopTheFielders, pauseTheBall, canTakeRun, misFieldRandom and stayStartTime pass results
 * between fielders and across calls. Ground-plane distance and heading helpers drive the movement,
 * and FindNewBowlingSpot places the bowling marker at random within limit objects.
 */
using System;
using UnityEngine;

public partial class GroundController : MonoBehaviour
{
	
	/// <summary>
	/// Each call moves every active fielder by one step scaled by Time.deltaTime, or changes its
	/// animation, and advances its state only when that state's condition holds, so each stage
	/// lasts many calls. States with no branch here, such as "", waitAndSeeTheCatch,
	/// waitingTooHighBall, diveEnd and throw, leave the fielder where it is.
	/// </summary>
	public virtual  void  ActivateFielders ()
	{
		int fielderIndex;
		GameObject fielder;
		GameObject fielderBall;
		GameObject fielderChasePoint;
		float turnangle;
		Vector3 fielderPosition;
		
		// Entry i of activeFielderAction is the state of fielder number activeFielderNumber[i].
		// Both collections must stay the same length and order.
		for (fielderIndex=0; fielderIndex<activeFielderNumber.length; fielderIndex++) {
			fielder = (GameObject)this.fielder [(int)activeFielderNumber [fielderIndex]];
			fielderBall = (GameObject)this.fielderBall [(int)activeFielderNumber [fielderIndex]];
			fielderChasePoint = (GameObject)this.fielderChasePoint [(int)activeFielderNumber [fielderIndex]];
			if ((string)activeFielderAction [fielderIndex] == "goForCatch") {
				if (DistanceBetweenTwoGameObjects (fielder, ballCatchingSpot) > 0.17f) {
					// The fielder named in fielderToCatchTheBall runs right onto the spot. Any
					// other fielder stops once it is within 3 units, so only one fielder reaches
					// the catching spot while the rest stand and watch.
					if (fielderToCatchTheBall == fielder || fielderToCatchTheBall != fielder && DistanceBetweenTwoGameObjects (fielder, ballCatchingSpot) > 3) {
						turnangle = AngleBetweenTwoGameObjects (fielder, ballCatchingSpot);
						fielderPosition = fielder.transform.position;
						// Step length is fielderSpeed * Time.deltaTime along the heading, and y is
						// never changed. With fielderSpeed 6 and a 1/60 s frame, the fielder moves
						// 0.1 units.
						fielderPosition.x = fielderPosition.x + Mathf.Cos (turnangle * DEG2RAD) * fielderSpeed * Time.deltaTime;
						fielderPosition.z = fielderPosition.z + Mathf.Sin (turnangle * DEG2RAD) * fielderSpeed * Time.deltaTime;
						fielder.transform.position = fielderPosition;
						fielder.transform.LookAt (ballCatchingSpot.transform);
					} else {
						activeFielderAction [fielderIndex] = "waitAndSeeTheCatch";
						fielder.transform.LookAt (ballCatchingSpot.transform);
						fielder.animation.Play ("idle");
					}
				} else {
					// Once within 0.17 units of the spot, the catcher stops and faces
					// ballTimingOrigin until the ball is close enough to react.
					activeFielderAction [fielderIndex] = "waitToCatch";
					fielder.transform.LookAt (ballTimingOrigin.transform);
					fielder.animation.Play ("idle");
				}
			} else if ((string)activeFielderAction [fielderIndex] == "waitToCatch") {
				// The catch animation starts about 7 animation frames before the ball arrives.
				// reactionDistance is how far the ball travels in that time. With animationFPS 30
				// and horizontalSpeed 15, that is 7/30 * 15 = 3.5 units.
				var reactionFrames = 7.0f - 0.0f;
				
				var reactionDistance = (reactionFrames / animationFPS) * horizontalSpeed;
				
				if (DistanceBetweenTwoVector2 (fielder, ball) < reactionDistance) {
					// Estimates the ball's height on arrival from its projectile arc: angle = 360
					// - (ballPreCatchingDistance / horizontalSpeed) *
					// ballProjectileAnglePerSecond, and height = |ballProjectileHeight *
					// sin(angle)|. The height bands choose the catch pose. At 2.5 or above, no
					// pose is cross-faded, but the state still moves to catchAttempt.
					var currentBallProjectileAngle = 360 - (ballPreCatchingDistance / horizontalSpeed) * (ballProjectileAnglePerSecond);
					var currentBallHeight = Mathf.Abs (ballProjectileHeight * Mathf.Sin (currentBallProjectileAngle * DEG2RAD));
					if (currentBallHeight < 0.33f) {
						fielder.animation.CrossFade ("lowCatch");
					} else if (currentBallHeight < 1.33f) {
						fielder.animation.CrossFade ("hipCatch");
					} else if (currentBallHeight < 2.0f) {
						fielder.animation.CrossFade ("sideCatch");
					} else if (currentBallHeight < 2.5f) {
						fielder.animation.CrossFade ("highCatch");
					}
					if (interfaceConnector != null) {
						interfaceConnector.PlayGameSound ("Cheer");
					}
					activeFielderAction [fielderIndex] = "catchAttempt";
				}
			} else if ((string)activeFielderAction [fielderIndex] == "catchAttempt") {
				// The catch is judged on the ground plane, within 0.5 units. A ball at 2.5 or
				// higher passes over, and the fielder turns to face y 180 in waitingTooHighBall.
				if (DistanceBetweenTwoVector2 (fielder, ball) < 0.5f) {
					if (ball.transform.position.y < 2.5f) {
						// A ball in hand ends running: canTakeRun is cleared and the run control
						// is disabled through the interface.
						canTakeRun = false;
						if (interfaceConnector != null) {
							interfaceConnector.EnableRun (false);
						}
						// The flying ball is hidden and the copy in the fielder's hand is shown in
						// its place.
						ShowBall (false);
						fielderBall.renderer.enabled = true;
						int commentaryIndex = 0;
						// A catch off a no-ball or free hit is not out. The ball is in hand, so the
						// fielder goes on as after a pickup and throws it in.
						if (noBall || freeHit) {
							fielder.animation.Play ("throw");
							activeFielderAction [fielderIndex] = "pickedup";
						} else {
							fielder.animation.PlayQueued ("celebration", QueueMode.CompleteOthers);
							fielder.animation.PlayQueued ("celebrationRun", QueueMode.CompleteOthers);
							activeFielderAction [fielderIndex] = "catched";
							ballResult = "wicket";
							makeFieldersToCelebrate (fielder);
						}
						// pauseTheBall stops the ball. stopTheFielders makes other chasing
						// fielders stop at their next goForChase check and blocks any further
						// pickup attempt.
						pauseTheBall = true;
						stopTheFielders = true;
						// Unity's integer Random.Range leaves out its upper bound. So a catch
						// taken at height 2 or above always uses catchCommentary[0], and a lower
						// catch uses index 2, 3 or 4.
						if (!hattrickBall) {
							if (ball.transform.position.y >= 2) {
								commentaryIndex = UnityEngine.Random.Range (0, (1));
								if (interfaceConnector != null) {
									interfaceConnector.PlayCommentarySound ((string)catchCommentary [commentaryIndex]);
								}
							} else {
								commentaryIndex = UnityEngine.Random.Range (2, (5));
								if (interfaceConnector != null) {
									interfaceConnector.PlayCommentarySound ((string)catchCommentary [commentaryIndex]);
								}
							}
						}
					} else {
						fielder.animation.Play ("highCatch");
						iTween.RotateTo (fielder, iTween.Hash ("y", 180, "time", 2));
						activeFielderAction [fielderIndex] = "waitingTooHighBall";
					}
				}
			} else if ((string)activeFielderAction [fielderIndex] == "catched") {
				// Waits until the queued celebrationRun clip has actually begun, then stamps
				// stayStartTime as the start of the run.
				if (fielder.animation.IsPlaying ("celebrationRun")) {
					stayStartTime = Time.time;
					activeFielderAction [fielderIndex] = "celebrationRun";
				}
			} else if ((string)activeFielderAction [fielderIndex] == "celebrationRun") {
				// The celebrating fielder runs toward ballTimingOrigin at two-thirds of
				// fielderSpeed.
				turnangle = AngleBetweenTwoGameObjects (fielder, ballTimingOrigin);
				fielderPosition = fielder.transform.position;
				fielderPosition.x = fielderPosition.x + Mathf.Cos (turnangle * DEG2RAD) * (fielderSpeed / 1.5f) * Time.deltaTime;
				fielderPosition.z = fielderPosition.z + Mathf.Sin (turnangle * DEG2RAD) * (fielderSpeed / 1.5f) * Time.deltaTime;
				fielder.transform.position = fielderPosition;
				// The run lasts timeBetweenBalls - 0.5 seconds. With timeBetweenBalls 3, the
				// switch to the umpire comes 2.5 s after the run starts. stayStartTime is stamped
				// again to time the next state.
				if ((stayStartTime - 0.5f) + timeBetweenBalls < Time.time) {
					ResetFielders ();
					stayStartTime = Time.time;
					activeFielderAction [fielderIndex] = "waitForResult";
					// Puts the umpire back at the start position, with y rotation 0 and x scale 1,
					// before the decision animation.
					mainUmpire.transform.position = mainUmpireInitPosition;
					Vector3 umpireAngles = mainUmpire.transform.eulerAngles;
					umpireAngles.y = 0;
					mainUmpire.transform.eulerAngles = umpireAngles;
					Vector3 umpireScale = mainUmpire.transform.localScale;
					umpireScale.x = 1;
					mainUmpire.transform.localScale = umpireScale;
					// Only umpireCamera is left enabled, so the view cuts to the umpire.
					rightSideCamera.enabled = false;
					leftSideCamera.enabled = false;
					mainCamera.enabled = false;
					previewCamera.enabled = false;
					umpireCamera.enabled = true;
					// The camera sits 2 units up and 3 units along +z from the umpire's start
					// position. It is turned to y 180, so it looks back along -z at the umpire,
					// and tilted 5 degrees on x.
					umpireCamera.transform.position = mainUmpireInitPosition;
					Vector3 cameraPosition = umpireCamera.transform.position;
					cameraPosition.y = 2;
					umpireCamera.transform.position = cameraPosition;
					cameraPosition = umpireCamera.transform.position;
					cameraPosition.z = cameraPosition.z + 3;
					umpireCamera.transform.position = cameraPosition;
					Vector3 cameraAngles = umpireCamera.transform.eulerAngles;
					cameraAngles.y = 180;
					umpireCamera.transform.eulerAngles = cameraAngles;
					cameraAngles = umpireCamera.transform.eulerAngles;
					cameraAngles.x = 5;
					umpireCamera.transform.eulerAngles = cameraAngles;
					// A catch off a no-ball or a free hit is signalled notOut. Any other catch is
					// signalled out2.
					if (noBall || freeHit) {
						mainUmpire.animation.Play ("notOut");
					}
					if (noBall == false && freeHit == false) {
						mainUmpire.animation.Play ("out2");
					}
					if (interfaceConnector != null) {
						interfaceConnector.PlayGameSound ("Cheer");
					}
				}
			} else if ((string)activeFielderAction [fielderIndex] == "waitForResult") {
				// After 2 + timeBetweenBalls seconds the result is sent. The state is cleared
				// first so the ball is reported only once. Only the out call passes 1 and 3 in the
				// sixth and seventh arguments, and it also passes 0 in the fourth.
				if (stayStartTime + 2 + timeBetweenBalls < Time.time) {
					activeFielderAction [fielderIndex] = "";
					if (interfaceConnector != null) {
						if (noBall == true) {
							interfaceConnector.UpdateCurrentBall (0, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, (int)activeFielderNumber [fielderIndex], CONTROLLER.StrikerIndex, false);
						} else if (freeHit == true) {
							interfaceConnector.UpdateCurrentBall (1, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, (int)activeFielderNumber [fielderIndex], CONTROLLER.StrikerIndex, false);
						} else if (noBall == false && freeHit == false) {
							interfaceConnector.UpdateCurrentBall (1, 1, 0, 0, CONTROLLER.StrikerIndex, 1, 3, CONTROLLER.CurrentBowlerIndex, (int)activeFielderNumber [fielderIndex], CONTROLLER.StrikerIndex, false);
						}
						//The third one is for Out
					}
				}
			} else if ((string)activeFielderAction [fielderIndex] == "goForChase") {
				// The chase ends when the ball is on the boundary or another fielder has the ball.
				// After a wicket, idle is skipped so the celebration animations are not cut off.
				if (ballOnboundaryLine || stopTheFielders) {
					if (ballResult != "wicket") {
						fielder.animation.Play ("idle");
					}
					activeFielderAction [fielderIndex] = "stopChasing";
				} else if (DistanceBetweenTwoGameObjects (ballTimingOrigin, ball) > DistanceBetweenTwoGameObjects (ballTimingOrigin, fielderChasePoint)) {
					turnangle = AngleBetweenTwoGameObjects (fielder, ball);
					fielderPosition = fielder.transform.position;
					fielderPosition.x = fielderPosition.x + Mathf.Cos (turnangle * DEG2RAD) * fielderSpeed * Time.deltaTime;
					fielderPosition.z = fielderPosition.z + Mathf.Sin (turnangle * DEG2RAD) * fielderSpeed * Time.deltaTime;
					fielder.transform.position = fielderPosition;
					fielder.transform.LookAt (new Vector3 (ball.transform.position.x, 0, ball.transform.position.z));
				} else if (DistanceBetweenTwoGameObjects (fielder, fielderChasePoint) > 0.17f) {
					// Compares how long the fielder and the ball each take to reach the chase
					// point. For example, 4 units at fielderSpeed 6 takes 0.67 s, and a ball 8
					// units away at horizontalSpeed 20 takes 0.4 s, so the ball gets there first.
					var currentDistance = DistanceBetweenTwoGameObjects (fielder, fielderChasePoint);
					var currentFielderTime = currentDistance / fielderSpeed;
					var currentBallDistance = DistanceBetweenTwoGameObjects (ball, fielderChasePoint);
					var currentBallTime = currentBallDistance / horizontalSpeed;
					var currentGroundDistance = DistanceBetweenTwoVector2 (groundCenterPoint, fielder);
					// A dive is considered only for a fielder other than fielderToCatchTheBall.
					// The fielder must be 2 to 5 units from the chase point, the ball must not
					// have reached that point yet, and the ball must be about to beat the fielder
					// there.
					if (fielderToCatchTheBall != fielder && currentDistance <= 5 && currentDistance >= 2 && DistanceBetweenTwoGameObjects (ballTimingOrigin, ball) < DistanceBetweenTwoGameObjects (ballTimingOrigin, fielderChasePoint) && currentBallTime < currentFielderTime) {
						// The dive needs a ball below 0.5 height and a fielder within 5 units of
						// the ground's edge, measured as distance from groundCenterPoint over
						// groundRadius - 5. Otherwise the fielder keeps running unless it is
						// within 3 units of the catching spot.
						if (ball.transform.position.y < 0.5f && currentGroundDistance > (groundRadius - 5)) {
							activeFielderAction [fielderIndex] = "diveToField";
							fielder.animation.Play ("diveStraight");
						} else if (fielderToCatchTheBall != fielder && DistanceBetweenTwoGameObjects (fielder, ballCatchingSpot) > 3) {
							turnangle = AngleBetweenTwoGameObjects (fielder, fielderChasePoint);
							fielderPosition = fielder.transform.position;
							fielderPosition.x = fielderPosition.x + Mathf.Cos (turnangle * DEG2RAD) * fielderSpeed * Time.deltaTime;
							fielderPosition.z = fielderPosition.z + Mathf.Sin (turnangle * DEG2RAD) * fielderSpeed * Time.deltaTime;
							fielder.transform.position = fielderPosition;
							fielder.transform.LookAt (fielderChasePoint.transform);
						} else {
							activeFielderAction [fielderIndex] = "waitAndSeeTheCatch";
							fielder.animation.Play ("idle");
						}
					} else if (fielderToCatchTheBall != fielder && DistanceBetweenTwoGameObjects (fielder, ballCatchingSpot) > 3) {
						turnangle = AngleBetweenTwoGameObjects (fielder, fielderChasePoint);
						fielderPosition = fielder.transform.position;
						fielderPosition.x = fielderPosition.x + Mathf.Cos (turnangle * DEG2RAD) * fielderSpeed * Time.deltaTime;
						fielderPosition.z = fielderPosition.z + Mathf.Sin (turnangle * DEG2RAD) * fielderSpeed * Time.deltaTime;
						fielder.transform.position = fielderPosition;
						fielder.transform.LookAt (fielderChasePoint.transform);
					} else {
						activeFielderAction [fielderIndex] = "waitAndSeeTheCatch";
						fielder.animation.Play ("idle");
					}
				} else {
					// Within 0.17 units of the chase point, the fielder stops, faces
					// ballTimingOrigin and waits for the ball to arrive.
					fielder.animation.Play ("idle");
					fielder.transform.LookAt (ballTimingOrigin.transform);
					activeFielderAction [fielderIndex] = "waitToPick";
				}
			} else if ((string)activeFielderAction [fielderIndex] == "diveToField") {
				// The fielder slides toward the chase point at two-thirds speed for the first 15
				// animation frames of diveStraight, which is 0.5 s at 30 fps. It then moves to
				// diveEnd, and does so at once if the clip has already stopped.
				var diveEndPoint = 15f;
				if (fielder.animation.IsPlaying ("diveStraight"))
				{
					if (fielder.animation ["diveStraight"].time < (diveEndPoint / animationFPS)) {
						turnangle = AngleBetweenTwoGameObjects (fielder, fielderChasePoint);
						fielderPosition = fielder.transform.position;
						fielderPosition.x = fielderPosition.x + Mathf.Cos (turnangle * DEG2RAD) * (fielderSpeed / 1.5f) * Time.deltaTime;
						fielderPosition.z = fielderPosition.z + Mathf.Sin (turnangle * DEG2RAD) * (fielderSpeed / 1.5f) * Time.deltaTime;
						fielder.transform.position = fielderPosition;
					} else {
						activeFielderAction [fielderIndex] = "diveEnd";
					}
				} else {
					activeFielderAction [fielderIndex] = "diveEnd";
				}
			} else if ((string)activeFielderAction [fielderIndex] == "waitToPick") {
				// The reaction window here is 2 frames, against 7 for a catch. With animationFPS
				// 30 and horizontalSpeed 15, it opens 1 unit from the ball.
				var reactionFrames = 2;
				
				var reactionDistance = (reactionFrames / animationFPS) * horizontalSpeed;
				
				var animationName = "";
				
				if (DistanceBetweenTwoVector2 (fielder, ball) < reactionDistance) {
					// The pose is chosen from the ball's real height at this moment. Unlike the
					// catch bands, anything from 2 upward gets highCatch.
					if (ball.transform.position.y < 0.33f)
						animationName = "runAndFieldForward";
					else if (ball.transform.position.y < 1.33f)
						animationName = "hipCatch";
					else if (ball.transform.position.y < 2)
						animationName = "sideCatch";
					else
						animationName = "highCatch";
					fielder.animation.Play (animationName);
					// The pose plays at 5 times speed so it is reached before the ball arrives.
					// All clips are set back to speed 1 when the pickup is judged.
					fielder.animation [animationName].speed = 5;
					fielder.transform.LookAt (ballTimingOrigin.transform);
					activeFielderAction [fielderIndex] = "pickupAttempt";
				}
			} else if ((string)activeFielderAction [fielderIndex] == "pickupAttempt") {
				if (DistanceBetweenTwoVector2 (fielder, ball) < 0.66f) {
					foreach (AnimationState state in fielder.animation) {
						state.speed = 1;
					}
					// misFieldRandom below 3 makes the pickup fail and the ball runs on. Setting
					// it to 10 once the ball has gone past makes the next attempt always succeed.
					if (ball.transform.position.y < 2.5f && misFieldRandom >= 3 && stopTheFielders == false) {
						ShowBall (false);
						fielderBall.renderer.enabled = true;
						// A fielder more than 20 units from the centre, or batsmen who are
						// running, means a throw. Otherwise the fielder keeps the ball, running is
						// closed, and the ball ends in the end state.
						if (DistanceBetweenTwoVector2 (groundCenterPoint, fielder) > 20 || takingRun) {
							fielder.animation.CrossFade ("throw", 0.30f);
							activeFielderAction [fielderIndex] = "pickedup";
						} else {
							canTakeRun = false;
							if (interfaceConnector != null) {
								interfaceConnector.EnableRun (false);
							}
							stayStartTime = Time.time;
							activeFielderAction [fielderIndex] = "end";
						}
						// Resets the timer that the pickedup state uses to time the release.
						fielderThrowElapsedTime = 0;
						pauseTheBall = true;
						stopTheFielders = true;
					}
				} else if (DistanceBetweenTwoVector2 (fielder, ball) > 10) {
					activeFielderAction [fielderIndex] = "goForChase";
					fielder.animation.Play ("run");
					misFieldRandom = 10;
				} else if (DistanceBetweenTwoVector2 (ballTimingOrigin, ball) > DistanceBetweenTwoVector2 (ballTimingOrigin, fielder))
					misFieldRandom = 10;
			} else if ((string)activeFielderAction [fielderIndex] == "pickedup") {
				// The ball is released at frame 15 of the throw clip. fielderThrowElapsedTime adds
				// up frame times until it reaches throwEndTime, which is 0.5 s at 30 fps.
				var throwEndPoint = 15f;
				
				var throwEndTime = throwEndPoint / animationFPS;
				if (fielder.animation.IsPlaying ("throw")) {
					// The throw goes to whichever of fielder10 and wicketKeeper is nearer on the
					// ground plane.
					if (DistanceBetweenTwoVector2 (fielder, fielder10) < DistanceBetweenTwoVector2 (fielder, wicketKeeper))
						fielder.transform.LookAt (fielder10.transform);
					
					fielderThrowElapsedTime += Time.deltaTime;
					if (fielderThrowElapsedTime >= throwEndTime) {
						fielderBall.renderer.enabled = false;
						ShowBall (true);
						// The ball is put at the fielder's x and z and at a release height of 2
						// units, which the arc below is set to start from.
						var ballProjectileEnd = 2f;
						Vector3 ballPosition = ball.transform.position;
						ballPosition.x = fielder.transform.position.x;
						ball.transform.position = ballPosition;
						ballPosition = ball.transform.position;
						ballPosition.y = ballProjectileEnd;
						ball.transform.position = ballPosition;
						ballPosition = ball.transform.position;
						ballPosition.z = fielder.transform.position.z;
						ball.transform.position = ballPosition;
						
						GameObject stumping = null;
						var throwingMaximumDistance = 0.0f;
						// The target stumping object is chosen by
						// postBattingStumpFielderDirection, while the receiver waits to collect
						// and the other one idles. Here the throw distance gets 1 extra unit.
						if (DistanceBetweenTwoVector2 (fielder, fielder10) < DistanceBetweenTwoVector2 (fielder, wicketKeeper)) {
							if (postBattingStumpFielderDirection == "straight") {
								stumping = fielderStraightBallStumping;
							} else if (postBattingStumpFielderDirection == "straightDown") {
								stumping = stump2Crease;
							} else if (postBattingStumpFielderDirection == "offSide") {
								stumping = fielderOffSideBallStumping;
							} else if (postBattingStumpFielderDirection == "legSide") {
								stumping = fielderLegSideBallStumping;
							}
							fielder10Action = "waitToCollect";
							fielder10.transform.LookAt (fielder.transform);
							wicketKeeper.animation.CrossFade ("idle");
							throwingMaximumDistance = DistanceBetweenTwoGameObjects (fielder, stumping) + 1;
							
							// Integer Random.Range(1, 10) gives 1 to 9, so a throw longer than 15
							// units bounces 5 times in 9. For example, a distance of 25 gives a
							// first bounce of 5 to 12.5. If it is 8, the flight part is 17.
							if (throwingMaximumDistance > 15 && (UnityEngine.Random.Range (1, 10) <= 5)) {
								throwingFirstBounceDistance = UnityEngine.Random.Range ((5f), (throwingMaximumDistance / 2));
								throwingMaximumDistance = throwingMaximumDistance - throwingFirstBounceDistance;
							}
						} else {
							if (postBattingWicketKeeperDirection == "straight") {
								stumping = wicketKeeperStraightBallStumping;
							} else if (postBattingWicketKeeperDirection == "offSide") {
								stumping = wicketKeeperOffSideBallStumping;
							} else if (postBattingWicketKeeperDirection == "legSide") {
								stumping = wicketKeeperLegSideBallStumping;
							}
							wicketKeeperStatus = "waitToCollect";
							wicketKeeper.transform.LookAt (fielder.transform);
							fielder10.animation.CrossFade ("idle");
							throwingMaximumDistance = DistanceBetweenTwoGameObjects (fielder, stumping);
							
							if (throwingMaximumDistance > 15 && (UnityEngine.Random.Range (1, 10) <= 5)) {
								throwingFirstBounceDistance = UnityEngine.Random.Range ((5f), (throwingMaximumDistance / 2));
								throwingMaximumDistance = throwingMaximumDistance - throwingFirstBounceDistance;
							}
						}
						// The throw flies at horizontalSpeed 24 and peaks at a sixth of its flight
						// distance.
						ballAngle = AngleBetweenTwoGameObjects (fielder, stumping);
						horizontalSpeed = 24;
						ballProjectileHeight = throwingMaximumDistance / 6;
						
						// projectileAngle is chosen so the arc starts at the release height:
						// height * |sin(180 + angle)| = 2. When the peak would not be above 2,
						// asin's argument reaches 1 or more, so the angle is fixed at 90 and the
						// peak at 2.
						var projectileAngle = Mathf.Asin (ballProjectileEnd / ballProjectileHeight) * RAD2DEG;
						if (ballProjectileEnd >= ballProjectileHeight) {
							projectileAngle = 90.0f;
							ballProjectileHeight = ballProjectileEnd;
						}
						// The arc angle sweeps from 180 + projectileAngle to 360 over the flight
						// distance. For a distance of 18, the peak is 3, the angle is 41.8, the
						// start is 221.8, and the sweep is (138.2 / 18) * 24 ≈ 184.3 degrees per
						// second. The ball rises to 3 at 270 and lands at 360.
						ballProjectileAngle = 180 + projectileAngle;
						ballProjectileAnglePerSecond = ((180 - (projectileAngle)) / throwingMaximumDistance) * horizontalSpeed;
						// Unpausing the ball and setting ballStatus to throw hands the ball's
						// flight back to the ball code. The fielder's throw state does nothing
						// more here.
						pauseTheBall = false;
						ballStatus = "throw";
						activeFielderAction [fielderIndex] = "throw";
					}
				}
			} else if ((string)activeFielderAction [fielderIndex] == "throw") {
			} else if ((string)activeFielderAction [fielderIndex] == "end") {
				// After 1 + timeBetweenBalls seconds, the ball is reported with
				// currentBallNoOfRuns. The state is cleared first so the report is sent once.
				if ((stayStartTime + 1 + timeBetweenBalls) < Time.time) {
					activeFielderAction [fielderIndex] = "";
					if (interfaceConnector != null) {
						if (noBall == true) {
							interfaceConnector.UpdateCurrentBall (0, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
						} else if (freeHit == true) {
							interfaceConnector.UpdateCurrentBall (1, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
						} else if (freeHit == false && noBall == false) {
							interfaceConnector.UpdateCurrentBall (1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Distance in the x-z plane only, so ball height does not count in reach checks. For example,
	/// points (0, 5, 0) and (3, 0, 4) are 5 apart.
	/// </summary>
	public virtual  float DistanceBetweenTwoVector2 (GameObject first , GameObject second)
	{
		var dx = first.transform.position.x - second.transform.position.x;
		var dz = first.transform.position.z - second.transform.position.z;
		return Mathf.Sqrt ((dx * dx) + (dz * dz));
	}
	
	/// <summary>
	/// Full 3D distance, height included.
	/// </summary>
	public virtual  float DistanceBetweenTwoGameObjects (GameObject first , GameObject second)
	{
		return Vector3.Distance (first.transform.position, second.transform.position);
	}
	
	/// <summary>
	/// Returns a ground-plane heading in degrees, from 0 up to but not including 360, from origin
	/// toward target, for use with Cos on x and Sin on z.
	/// </summary>
	public virtual  float AngleBetweenTwoGameObjects (GameObject origin , GameObject target)
	{
		var dx = origin.transform.position.x - target.transform.position.x;
		var dz = origin.transform.position.z - target.transform.position.z;
		float turnangle = Mathf.Atan2 (dx, dz) * RAD2DEG;
		// Maps Atan2 output to a heading that the movement code feeds into Cos for x and Sin for
		// z, so a fielder steps toward target. Adding 360 before the modulo keeps the result in
		// 0..360; for example, target directly +x of origin gives Atan2 = -90 and (270 + 90 + 360) % 360
		// = 0, so Cos moves along +x.
		turnangle = (270 - turnangle + 360) % 360;
		return turnangle;
	}
	
	/// <summary>
	/// Same heading formula as AngleBetweenTwoGameObjects, applied to two points instead of two
	/// objects.
	/// </summary>
	public virtual  float AngleBetweenTwoVector3 (Vector3 v1 , Vector3 v2)
	{
		var dx = v1.x - v2.x;
		var dz = v1.z - v2.z;
		float turnangle = Mathf.Atan2 (dx, dz) * RAD2DEG;
		turnangle = (270 - turnangle + 360) % 360;
		return turnangle;
	}
	
	/// <summary>
	/// Shows the bowling marker, then moves it to a random x and z between two limit objects,
	/// leaving y as it is. A computer bowler uses the right-handed or left-handed limits. If
	/// neither bowlingBy nor the batsman's hand matches, the marker stays where it was.
	/// </summary>
	public virtual  void  FindNewBowlingSpot ()
	{
		bowlingSpotScript.ShowBowlingSpot ();
		float suggestedPosX;
		float suggestedPosZ;
		Vector3 spotPosition;
		if (bowlingBy == "computer") {
			if (currentBatsmanHand == "right") {
				suggestedPosX = UnityEngine.Random.Range (RHBatsmanMaxBowlLimitGO.transform.position.x, RHBatsmanMinBowlLimitGO.transform.position.x);
				spotPosition = bowlingSpotGO.transform.position;
				spotPosition.x = suggestedPosX;
				bowlingSpotGO.transform.position = spotPosition;
				suggestedPosZ = UnityEngine.Random.Range (RHBatsmanMaxBowlLimitGO.transform.position.z, RHBatsmanMinBowlLimitGO.transform.position.z);
				spotPosition = bowlingSpotGO.transform.position;
				spotPosition.z = suggestedPosZ;
				bowlingSpotGO.transform.position = spotPosition;
			} else if (currentBatsmanHand == "left") {
				suggestedPosX = UnityEngine.Random.Range (LHBatsmanMaxBowlLimitGO.transform.position.x, LHBatsmanMinBowlLimitGO.transform.position.x);
				spotPosition = bowlingSpotGO.transform.position;
				spotPosition.x = suggestedPosX;
				bowlingSpotGO.transform.position = spotPosition;
				suggestedPosZ = UnityEngine.Random.Range (LHBatsmanMaxBowlLimitGO.transform.position.z, LHBatsmanMinBowlLimitGO.transform.position.z);
				spotPosition = bowlingSpotGO.transform.position;
				spotPosition.z = suggestedPosZ;
				bowlingSpotGO.transform.position = spotPosition;
			}
		} else if (bowlingBy == "user") {
			suggestedPosX = UnityEngine.Random.Range (userBowlingMinLimit.transform.position.x, userBowlingMaxLimit.transform.position.x);
			spotPosition = bowlingSpotGO.transform.position;
			spotPosition.x = suggestedPosX;
			bowlingSpotGO.transform.position = spotPosition;
			suggestedPosZ = UnityEngine.Random.Range (userBowlingMaxLimit.transform.position.z, userBowlingMinLimit.transform.position.z);
			spotPosition = bowlingSpotGO.transform.position;
			spotPosition.z = suggestedPosZ;
			bowlingSpotGO.transform.position = spotPosition;
			// Only a user bowler has the new spot saved in suggestedBowlingSpot.
			suggestedBowlingSpot = bowlingSpotGO.transform.position;
		}
	}
}
