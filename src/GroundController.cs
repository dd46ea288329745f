/*
 * Sets up each delivery and arranges the fielding side before it. StartBowling reads speed and
 * angle from the shared CONTROLLER state, turns a pending no ball into a free hit, sets the spin,
 * places the ball for the bowler's hand and records when the delivery starts. ResetFielders moves
 * every fielder in the 1-based fielder list to a numbered preset and mirrors it across x for a
 * left-handed batsman. It then may override where fielders 1 and 2 stand, depending on bowler
 * type. FielderExtraActions randomly plays warm-up clips on those same two fielders.
 * GetFieldersAngle and GetFieldersDistance record each fielder's bearing and distance from
 * ballTimingOrigin, so their results match whatever placement was applied before they are called.
 */
using UnityEngine;

public partial class GroundController {
	
	public virtual void StartBowling() {
		// Ads are switched off for the delivery; the instance check lets this run when no
		// AdIntegrate object exists in the scene.
		CONTROLLER.CanShowAd = false;
		if(AdIntegrate.instance != null)
			AdIntegrate.instance.HideAd();
		
		// Only the size of the bowling angle is kept, since the sign is dropped and spin direction
		// comes from currentBowlerSpinType below. For example an angle of -20 gives 2 here and a
		// spinValue of 8.
		float angleTenths = Mathf.Abs(CONTROLLER.BowlingAngle)/10;
		
		bowlingSpeed = CONTROLLER.BowlingSpeed;
		// A no ball on the previous delivery makes this one a free hit. This test has to run
		// before the speed test below, or a no ball set for this delivery would be turned into a
		// free hit straight away.
		if(noBall == true) {
			freeHit = true;
			noBall = false;
		}
		// A speed of 10 or more marks this delivery itself as a no ball; the flag stays set so the
		// next call to StartBowling grants the free hit.
		if(bowlingSpeed >= 10)
			noBall = true;
		
		// Spin type 1 flips the sign so the same angle spins the other way; every other type keeps
		// the value positive.
		spinValue = 4 * angleTenths;
		if(currentBowlerSpinType == 1)
			spinValue = spinValue * -1;
		
		// The ball is first reset to its starting point and then only x is replaced, with a fixed
		// value for a right or a left hand; any other hand string keeps the start position's x.
		ball.transform.position = ballInitPosition;
		if(currentBowlerHand == "right") {
			Vector3 tempBallPosition = ball.transform.position;
			tempBallPosition.x = -0.6f;
			ball.transform.position = tempBallPosition;
		} else if(currentBowlerHand == "left") {
			Vector3 tempBallPosition = ball.transform.position;
			tempBallPosition.x = -0.84f;
			ball.transform.position = tempBallPosition;
		}
		// Rotation is assigned outright, so whatever rotation the ball had from the previous
		// delivery is overwritten.
		ball.transform.eulerAngles = new Vector3(0,2,90);
		ActivateStadiumAndSkybox(false);
		
		// The start time is taken after the ball is placed, and action goes back to 0 for the new
		// delivery.
		currentBallStartTime = Time.time;
		action = 0;
	}
	
	/// <summary>
	/// Fielders are indexed from 1 to noOfFielders, so fielder, fielderBall and every preset array
	/// it reads need at least noOfFielders + 1 entries. The loop places everyone from a preset, and
	/// the part after it may then move fielders 1 and 2 to slip spots.
	/// </summary>
	public virtual void ResetFielders() {
		int i;
		GameObject fielderObject = null;
		for(i=1; i<=noOfFielders; i++) {
			fielderObject = fielder[i] as GameObject;
			// When the player's team is bowling, the player's fielderChangeIndex picks the preset:
			// 1 to 5 under a field restriction, 1 to 10 without one. An index outside the allowed
			// range matches no branch, so the fielder keeps its current position and is not
			// mirrored either.
			if(CONTROLLER.myTeamIndex == CONTROLLER.BowlingTeamIndex) {
				//For Player
				if(fieldRestriction == true) {
					//Based on Field Restriction
					if(CONTROLLER.fielderChangeIndex == 1) {
						fielderObject.transform.position = fieldRestriction1FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 2) {
						fielderObject.transform.position = fieldRestriction2FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 3) {
						fielderObject.transform.position = fieldRestriction3FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 4) {
						fielderObject.transform.position = fieldRestriction4FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 5) {
						fielderObject.transform.position = fieldRestriction5FielderPosition[i];
					}
					
					// For a left-handed batsman the chosen preset is reflected across x = 0. The y
					// and z values come from the position just set, and x is the preset's x
					// negated, so a preset at (12, 0, 30) becomes (-12, 0, 30). Each branch here
					// must read the same preset as the matching branch above.
					if(currentBatsmanHand == "left") {
						//if batsman is left hander
						if(CONTROLLER.fielderChangeIndex == 1) {
							float tempX = fieldRestriction1FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 2) {
							float tempX = fieldRestriction2FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 3) {
							float tempX = fieldRestriction3FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 4) {
							float tempX = fieldRestriction4FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 5) {
							float tempX = fieldRestriction5FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						}
					}
				} else if(fieldRestriction == false) {
					//According to System(Different Fields)
					if(CONTROLLER.fielderChangeIndex == 1) {
						fielderObject.transform.position = fieldRestriction1FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 2) {
						fielderObject.transform.position = fieldRestriction2FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 3) {
						fielderObject.transform.position = fieldRestriction3FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 4) {
						fielderObject.transform.position = fieldRestriction4FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 5) {
						fielderObject.transform.position = fieldRestriction5FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 6) {
						fielderObject.transform.position = fieldRestriction6FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 7) {
						fielderObject.transform.position = fieldRestriction7FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 8) {
						fielderObject.transform.position = fieldRestriction8FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 9) {
						fielderObject.transform.position = fieldRestriction9FielderPosition[i];
					} else if(CONTROLLER.fielderChangeIndex == 10) {
						fielderObject.transform.position = fieldRestriction10FielderPosition[i];
					}
					
					// Same mirroring as under the field restriction, now covering all ten presets.
					if(currentBatsmanHand == "left") {
						//if batsman is left hander
						if(CONTROLLER.fielderChangeIndex == 1) {
							float tempX = fieldRestriction1FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 2) {
							float tempX = fieldRestriction2FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 3) {
							float tempX = fieldRestriction3FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 4) {
							float tempX = fieldRestriction4FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 5) {
							float tempX = fieldRestriction5FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 6) {
							float tempX = fieldRestriction6FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 7) {
							float tempX = fieldRestriction7FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 8) {
							float tempX = fieldRestriction8FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 9) {
							float tempX = fieldRestriction9FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						} else if(CONTROLLER.fielderChangeIndex == 10) {
							float tempX = fieldRestriction10FielderPosition[i].x * -1;
							Vector3 tempPlayerPosition = fielderObject.transform.position;
							tempPlayerPosition.x = tempX;
							fielderObject.transform.position = tempPlayerPosition;
						}
					}
				}
			} else if(CONTROLLER.myTeamIndex == CONTROLLER.BattingTeamIndex) {
				//For Computer
				if(CONTROLLER.computerFielderChangeIndex == 1 || CONTROLLER.computerFielderChangeIndex == 0) {
					// When the player's team is batting, the computer's index picks among all ten
					// presets, and an index of 0 uses the first preset, the same as 1.
					fielderObject.transform.position = fieldRestriction1FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 2) {
					fielderObject.transform.position = fieldRestriction2FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 3) {
					fielderObject.transform.position = fieldRestriction3FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 4) {
					fielderObject.transform.position = fieldRestriction4FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 5) {
					fielderObject.transform.position = fieldRestriction5FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 6) {
					fielderObject.transform.position = fieldRestriction6FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 7) {
					fielderObject.transform.position = fieldRestriction7FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 8) {
					fielderObject.transform.position = fieldRestriction8FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 9) {
					fielderObject.transform.position = fieldRestriction9FielderPosition[i];
				} else if(CONTROLLER.computerFielderChangeIndex == 10) {
					fielderObject.transform.position = fieldRestriction10FielderPosition[i];
				}
				
				// Mirrors the computer's choice for a left-handed batsman, with 0 again sharing
				// preset 1.
				if(currentBatsmanHand == "left") {
					//if batsman is left hander
					if(CONTROLLER.computerFielderChangeIndex == 1 || CONTROLLER.computerFielderChangeIndex == 0) {
						float tempX = fieldRestriction1FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 2) {
						float tempX = fieldRestriction2FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 3) {
						float tempX = fieldRestriction3FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 4) {
						float tempX = fieldRestriction4FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 5) {
						float tempX = fieldRestriction5FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 6) {
						float tempX = fieldRestriction6FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 7) {
						float tempX = fieldRestriction7FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 8) {
						float tempX = fieldRestriction8FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 9) {
						float tempX = fieldRestriction9FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					} else if(CONTROLLER.computerFielderChangeIndex == 10) {
						float tempX = fieldRestriction10FielderPosition[i].x * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
					}
				}
			}
			// After placement each fielder goes back to the idle clip and its own entry in
			// fielderBall is hidden. It is then turned toward stump1Crease; any fielder the slip
			// overrides below move is turned toward groundCenterPoint instead.
			fielderObject.animation.Play("idle");
			GameObject fielderBallObject = fielderBall[i] as GameObject;
			fielderBallObject.renderer.enabled = false;
			fielderObject.transform.LookAt(stump1Crease.transform);
		}
		// The overrides run after the loop so they replace the preset for fielders 1 and 2, and
		// only when fieldRestriction is true. Both index fields are tested with OR, whichever side
		// is bowling, and branches are tried in order. So a player index of 2 with a computer
		// index of 1 still takes the first branch.
		if(currentBowlerType == "spin") {
			if(currentBatsmanHand == "right") {
				// Index 1 sends fielders 1 and 2 to the two spin slip spots, index 2 sends only
				// fielder 1 to the first spot, and 3 or more sends fielder 1 to the second spot.
				// Every other fielder keeps its preset.
				if(fieldRestriction == true) {
					//Based on field Restriction
					if((CONTROLLER.fielderChangeIndex == 1) || ( CONTROLLER.computerFielderChangeIndex == 1)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = slipFielderSpotForRHBSpin.transform.position;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
						fielderObject = fielder[2] as GameObject;
						fielderObject.transform.position = slipFielder2SpotForRHBSpin.transform.position;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					} else if((CONTROLLER.fielderChangeIndex == 2) || ( CONTROLLER.computerFielderChangeIndex == 2)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = slipFielderSpotForRHBSpin.transform.position;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					} else if((CONTROLLER.fielderChangeIndex >= 3) || ( CONTROLLER.computerFielderChangeIndex >= 3)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = slipFielder2SpotForRHBSpin.transform.position;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					}
				}
			} else if(currentBatsmanHand == "left") {
				// Uses the same choice of spots as for the right-hander, but negates each spot's x
				// so the slips stand on the mirrored side.
				if(fieldRestriction == true) {
					//Based on field Restriction
					if((CONTROLLER.fielderChangeIndex == 1) || ( CONTROLLER.computerFielderChangeIndex == 1)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = slipFielderSpotForRHBSpin.transform.position;
						float tempX = (slipFielderSpotForRHBSpin.transform.position.x) * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
						fielderObject = fielder[2] as GameObject;
						fielderObject.transform.position = slipFielder2SpotForRHBSpin.transform.position;
						tempX = (slipFielder2SpotForRHBSpin.transform.position.x) * -1;
						tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					} else if((CONTROLLER.fielderChangeIndex == 2) || ( CONTROLLER.computerFielderChangeIndex == 2)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = slipFielderSpotForRHBSpin.transform.position;
						float tempX = (slipFielderSpotForRHBSpin.transform.position.x) * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					} else if((CONTROLLER.fielderChangeIndex >= 3) || ( CONTROLLER.computerFielderChangeIndex >= 3)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = slipFielder2SpotForRHBSpin.transform.position;
						float tempX = (slipFielder2SpotForRHBSpin.transform.position.x) * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					}
				}
			}
		
		} else if(currentBowlerType == "fast") {
			if(currentBatsmanHand == "right") {
				// For a fast bowler the slip places come from the preset arrays rather than scene
				// spots. Index 1 puts fielders 1 and 2 back at preset 1's first two places, index
				// 2 does this for fielder 1 only, and 3 or more puts fielder 1 at preset 2's first
				// place. Any bowler type other than spin or fast keeps the loop's placement.
				if(fieldRestriction == true) {
					//Based on field Restriction
					if((CONTROLLER.fielderChangeIndex == 1) || ( CONTROLLER.computerFielderChangeIndex == 1)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = fieldRestriction1FielderPosition[1];
						fielderObject.transform.LookAt(groundCenterPoint.transform);
						fielderObject = fielder[2] as GameObject;
						fielderObject.transform.position = fieldRestriction1FielderPosition[2];
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					} else if((CONTROLLER.fielderChangeIndex == 2) || ( CONTROLLER.computerFielderChangeIndex == 2)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = fieldRestriction1FielderPosition[1];
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					} else if((CONTROLLER.fielderChangeIndex >= 3) || ( CONTROLLER.computerFielderChangeIndex >= 3)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = fieldRestriction2FielderPosition[1];
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					}
				}
			} else if(currentBatsmanHand == "left") {
				// For a left-handed batsman the same preset entries are used with x negated,
				// matching how the loop mirrors them.
				if(fieldRestriction == true) {
					//Based on field Restriction
					if((CONTROLLER.fielderChangeIndex == 1) || ( CONTROLLER.computerFielderChangeIndex == 1)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = fieldRestriction1FielderPosition[1];
						float tempX = (fieldRestriction1FielderPosition[1].x) * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
						fielderObject = fielder[2] as GameObject;
						fielderObject.transform.position = fieldRestriction1FielderPosition[2];
						tempX = (fieldRestriction1FielderPosition[2].x) * -1;
						tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					} else if((CONTROLLER.fielderChangeIndex == 2) || ( CONTROLLER.computerFielderChangeIndex == 2)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = fieldRestriction1FielderPosition[1];
						float tempX = (fieldRestriction1FielderPosition[1].x) * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					} else if((CONTROLLER.fielderChangeIndex >= 3) || ( CONTROLLER.computerFielderChangeIndex >= 3)) {
						fielderObject = fielder[1] as GameObject;
						fielderObject.transform.position = fieldRestriction2FielderPosition[1];
						float tempX = (fieldRestriction2FielderPosition[1].x) * -1;
						Vector3 tempPlayerPosition = fielderObject.transform.position;
						tempPlayerPosition.x = tempX;
						fielderObject.transform.position = tempPlayerPosition;
						fielderObject.transform.LookAt(groundCenterPoint.transform);
					}
				}
			}
		
		}
	}
	
	/// <summary>
	/// Gives fielders 1 and 2 a random chance of a warm-up clip followed by getReadyInSlip. A flag
	/// is raised for each fielder that starts one.
	/// </summary>
	public virtual void FielderExtraActions() {
		int roll;
		GameObject fielderObject = null;
		int randomSlipWarmUp = 0;
		// Random.Range with ints excludes the maximum, so roll is -5..4, and roll > 0 happens 4 times in
		// 10, giving clip numbers 1 to 4.
		roll = UnityEngine.Random.Range(-5,5);
		if(roll > 0) {
			randomSlipWarmUp = roll;
			if(randomSlipWarmUp >= 1 && randomSlipWarmUp <= 5) {
				fielderObject = fielder[1] as GameObject;
				// The clip name is built from the roll, so a roll of 3 plays warmUp3 with a
				// cross-fade from whatever the fielder was playing.
				fielderObject.animation.CrossFade("warmUp"+randomSlipWarmUp);
				// getReadyInSlip is queued with a 0.3 fade so it starts only once the other clips
				// have finished, and for fielder 1 it plays at double speed.
				fielderObject.animation.CrossFadeQueued("getReadyInSlip",0.3f,QueueMode.CompleteOthers);
				fielderObject.animation["getReadyInSlip"].speed = 2;
				slipFielderWarmUpAction = true;
			}
		}
		// The second roll covers -10 to 4, so before the repeat check fielder 2 gets a clip in
		// only 4 calls out of 15.
		roll = UnityEngine.Random.Range(-10,5);
		if(roll > 0) {
			// oldSlipWarmUp is still 0 when fielder 1 played nothing, so then any clip is allowed.
			// Otherwise fielder 2 is skipped when it would repeat fielder 1's clip, for example
			// when both rolls come out as 2.
			int oldSlipWarmUp = randomSlipWarmUp;
			randomSlipWarmUp = roll;
			if(randomSlipWarmUp >= 1 && randomSlipWarmUp <= 5 && oldSlipWarmUp != randomSlipWarmUp) {
				fielderObject = fielder[2] as GameObject;
				fielderObject.animation.CrossFade("warmUp"+randomSlipWarmUp);
				fielderObject.animation.CrossFadeQueued("getReadyInSlip",0.3f,QueueMode.CompleteOthers);
				// Fielder 2's getReadyInSlip runs at normal speed, half the rate used for fielder
				// 1.
				fielderObject.animation["getReadyInSlip"].speed = 1;
				slipFielder2WarmUpAction = true;
			}
		}			
	} 
	
	/// <summary>
	/// Fills fielderAngle[i] for each 1-based fielder with its direction from ballTimingOrigin,
	/// using current transforms. It must run after fielders are placed for the angles to match the
	/// new layout.
	/// </summary>
	public virtual void GetFieldersAngle() {
		float offsetX;
		float offsetZ;
		float angle;
		int i;
		GameObject fielderObject = null;
		for(i=1; i<=noOfFielders; i++) {
			fielderObject = fielder[i] as GameObject;
			// Both offsets point from the fielder toward the origin, so Atan2(offsetX, offsetZ)
			// measures that vector from +z toward +x. Adding 360 before the modulo turns negative
			// results into the 0 to 360 range.
			offsetX = ballTimingOrigin.transform.position.x - fielderObject.transform.position.x;
			offsetZ = ballTimingOrigin.transform.position.z - fielderObject.transform.position.z;
			angle = (Mathf.Atan2 (offsetX, offsetZ) * RAD2DEG + 360) % 360;
			// This remaps the bearing. For example, a fielder one unit along +x gives offsetX = -1
			// and offsetZ = 0, so the bearing is 270 and the result is 0. A fielder along +z gives a
			// bearing of 180 and a result of 90.
			angle = (270 - angle +360) % 360;
			// A fielder exactly on the origin has zero offsets, and Atan2 of (0, 0) returns 0, so
			// that fielder is stored as 270.
			fielderAngle[i] = angle;
		}
	}

	/// <summary>
	/// Fills fielderDistance with the same 1-based indexing as fielderAngle, so entry i of both
	/// describes fielder i. Both compare each fielder's current position against ballTimingOrigin.
	/// </summary>
	public virtual void GetFieldersDistance() {
		int i;
		GameObject fielderObject = null;
		for(i=1; i<=noOfFielders; i++) {
			fielderObject = fielder[i] as GameObject;
			// DistanceBetweenTwoVector2 receives the two GameObjects themselves, and its result is
			// stored unchanged, so fielders must already be placed when this is called.
			fielderDistance[i] = DistanceBetweenTwoVector2(ballTimingOrigin, fielderObject);
		}
	}
}
