/*
 * Runs one delivery frame by frame. Update reads batting input, then picks routines by the integer
 * action: -1 for the intro, 0 and 1 for waiting, 2 for choosing the bowling spot, 3 while the ball
 * is bowled and 4 after a shot. OnCustomTriggerEnter turns collider contacts into ball outcomes
 * (shot, bowled, rebound, pad hit with a possible LBW appeal); a played shot switches action to 4
 * and may allow running. RunnerActions moves both batsmen through a string state machine and
 * counts runs in currentBallNoOfRuns. BowlNextBall reads the next delivery's settings from
 * CONTROLLER and resets, going through FreeHitScenario after a no ball.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class GroundController : MonoBehaviour
{
	/// <summary>
	/// Called every frame in actions 3 and 4. The non-sticker and the sticker each have their own
	/// status string and speed, updated separately. Only the non-sticker's progress adds to the run
	/// count.
	/// </summary>
	public virtual void RunnerActions()
	{
		// Once the ball passes the striker's crease in z, or a shot has succeeded, both batsmen
		// leave "getReady" and walk back, which makes running possible.
		if (nonStickerStatus == "getReady")
			if (ball.transform.position.z > stump1Crease.transform.position.z || ballStatus == "shotSuccess")
			{
				stickerStatus = "backToCrease";
				nonStickerStatus = "backToCrease";
				runner.animation.Play("backToCrease");
			}
		// takeRun is cleared at once, so one request starts exactly one run. Running also needs
		// canTakeRun, which a non-defensive shot sets, and a non-sticker that has settled at a
		// crease.
		if (canTakeRun && takeRun && (nonStickerStatus == "backToCrease" || nonStickerStatus == "comeToHalt"))
		{
			takeRun = false;
			takingRun = true;
			runOut = true;
			nonStickerSpeed = 8;
			stickerSpeed = 8;
			stickerStatus = "run";
			nonStickerStatus = "run";
			Vector3 angles;
			// The parity of the runs so far decides who runs which way. With 0 or 2 runs the
			// batsman is the sticker and both face y=180. With 1 or 3 the roles swap, both face
			// y=0, and the other pair of running spots is used. The angles found here are in
			// degrees, and the movement code below converts them with DEG2RAD.
			if (currentBallNoOfRuns % 2 == 0)
			{
				sticker = batsman;
				nonSticker = runner;
				angles = sticker.transform.eulerAngles;
				angles.y = 180;
				sticker.transform.eulerAngles = angles;
				angles = nonSticker.transform.eulerAngles;
				angles.y = 180;
				nonSticker.transform.eulerAngles = angles;
				stickerRunningAngle = AngleBetweenTwoGameObjects(sticker, RHBStickerRunningSpot);
				nonStickerRunningAngle = AngleBetweenTwoGameObjects(nonSticker, runnerNonStickerRunningSpot);
			}
			else
			{
				sticker = runner;
				nonSticker = batsman;
				angles = sticker.transform.eulerAngles;
				angles.y = 0;
				sticker.transform.eulerAngles = angles;
				angles = nonSticker.transform.eulerAngles;
				angles.y = 0;
				nonSticker.transform.eulerAngles = angles;
				stickerRunningAngle = AngleBetweenTwoGameObjects(sticker, runnerStickerRunningSpot);
				nonStickerRunningAngle = AngleBetweenTwoGameObjects(nonSticker, RHBNonStickerRunningSpot);
			}
			sticker.animation.Play("run");
			nonSticker.animation.CrossFade("run");
			// Only on the first run does the umpire move. Setting localScale.x to
			// umpireRunDirection (+1 or -1) mirrors him toward the side the ball went, and his run
			// animation plays 1.5 times faster.
			if (currentBallNoOfRuns == 0)
			{
				previewCamera.enabled = true;
				Vector3 umpireScale = mainUmpire.transform.localScale;
				umpireScale.x = umpireRunDirection;
				mainUmpire.transform.localScale = umpireScale;
				mainUmpire.animation.Play("run");
				mainUmpire.animation["run"].speed = 1.5f;
			}
		}
		else if (nonStickerStatus == "run" || nonStickerStatus == "reachTheCrease")
		{
			// Steps along the running angle at speed times frame time. Example: angle 90, speed 8
			// and deltaTime 0.02 move z by 0.16 and x by about 0.
			Vector3 position = nonSticker.transform.position;
			position.x = position.x + Mathf.Cos(nonStickerRunningAngle * DEG2RAD) * nonStickerSpeed * Time.deltaTime;
			position.z = position.z + Mathf.Sin(nonStickerRunningAngle * DEG2RAD) * nonStickerSpeed * Time.deltaTime;
			nonSticker.transform.position = position;
			// The non-sticker runs toward +z. The status check makes ReachedCrease fire once per
			// run, on the first frame past the near-crease spot.
			if (!(nonSticker.transform.position.z <= nonStickerNearCreaseSpot.transform.position.z)
			   && nonStickerStatus == "run")
			{
				interfaceConnector.ReachedCrease();
				nonStickerStatus = "reachTheCrease";
				nonSticker.animation.CrossFade("reachTheCrease");
			}
			// Passing the reach spot ends the run. The status becomes "comeToHalt", so the count
			// is added only once per run. No run is added on a run out or when the ball is on the
			// boundary line.
			if (!(nonSticker.transform.position.z <= nonStickerReachSpot.transform.position.z))
			{
				runOut = false;
				if (!isRunOut && !ballOnboundaryLine)
					currentBallNoOfRuns += 1;
				nonStickerStatus = "comeToHalt";
			}
		}
		else if (nonStickerStatus == "comeToHalt")
		{
			Vector3 position = nonSticker.transform.position;
			position.x = position.x + Mathf.Cos(nonStickerRunningAngle * DEG2RAD) * nonStickerSpeed * Time.deltaTime;
			position.z = position.z + Mathf.Sin(nonStickerRunningAngle * DEG2RAD) * nonStickerSpeed * Time.deltaTime;
			nonSticker.transform.position = position;
			// Speed decays frame by frame. At deltaTime 0.02 the factor is 0.986, so a speed of 8
			// drops below 3 after about 70 frames (about 1.4 s). The speed is then snapped to 0,
			// and the != 0 check stops the idle crossfade from restarting every frame.
			nonStickerSpeed *= (100 - 70 * Time.deltaTime) / 100;
			if (!(nonStickerSpeed >= 3) && nonStickerSpeed != 0)
			{
				nonStickerSpeed = 0;
				nonSticker.animation.CrossFade("postRunIdle");
			}
		}
		// The sticker runs toward -z, so its crease tests are the mirror of the non-sticker's.
		// Reaching its halt spot never changes the run count.
		if (stickerStatus == "run" || stickerStatus == "reachTheCrease")
		{
			Vector3 position = sticker.transform.position;
			position.x = position.x + Mathf.Cos(stickerRunningAngle * DEG2RAD) * stickerSpeed * Time.deltaTime;
			position.z = position.z + Mathf.Sin(stickerRunningAngle * DEG2RAD) * stickerSpeed * Time.deltaTime;
			sticker.transform.position = position;
			if (!(sticker.transform.position.z >= stickerNearCreaseSpot.transform.position.z)
			   && stickerStatus == "run")
			{
				stickerStatus = "reachTheCrease";
				sticker.animation.CrossFade("reachTheCrease");
			}
			if (!(sticker.transform.position.z >= stickerReachSpot.transform.position.z))
				stickerStatus = "comeToHalt";
		}
		else if (stickerStatus == "comeToHalt")
		{
			Vector3 position = sticker.transform.position;
			position.x = position.x + Mathf.Cos(stickerRunningAngle * DEG2RAD) * stickerSpeed * Time.deltaTime;
			position.z = position.z + Mathf.Sin(stickerRunningAngle * DEG2RAD) * stickerSpeed * Time.deltaTime;
			sticker.transform.position = position;
			stickerSpeed *= (100 - 70 * Time.deltaTime) / 100;
			if (!(stickerSpeed >= 3) && stickerSpeed != 0)
			{
				stickerSpeed = 0;
				sticker.animation.CrossFade("postRunIdle");
			}
		}
	}

	public virtual void SkipIntro()
	{
		// Only clears the flag; action is not changed here.
		playIntro = false;
	}

	public virtual void ShowIntro()
	{
		// Passing Vector3.up scaled by frame time makes the pivot turn introRotationSpeed degrees
		// per second about its own up axis.
		introCameraPivot.transform.Rotate(Vector3.up * Time.deltaTime * introRotationSpeed);
	}

	public virtual void GetInputs()
	{
		GetBattingInput();
	}

	public virtual void UpdateShadowsAndPreview()
	{
		// The ball shadow and the preview update on every call; the player shadows update only
		// while showShadows is set.
		UpdateBallShadow();
		UpdatePreview();
		if (showShadows)
		{
			UpdateShadow();
		}
	}

	/// <summary>
	/// Input and batsman status are read before the action dispatch, so each frame's routines see
	/// the current input. Actions 10 and 20, and any value not listed, do nothing per frame.
	/// </summary>
	public virtual void Update()
	{
		GetInputs();
		UpdateBatsmanStatus();
		switch (action)
		{
			case -2:
				UpdateShadowsAndPreview();
				break;
			case -1:
				ShowIntro();
				break;
			case 0:
				BatsmanWaiting();
				break;
			case 1:
				BowlerWaiting();
				break;
			case 2:
				UserChangingBowlingSpot();
				UpdateShadowsAndPreview();
				break;
			// Before bat contact: keeper setup, ball flight, the shot check and execution, and
			// running.
			case 3:
				WicketKeeperPreBattingActions();
				BowlingBallMovement();
				FindBatsmanCanMakeShot();
				ExecuteTheShot();
				RunnerActions();
				ActivateBowler();
				LookForMainCameraTopDownView();
				ScanForBoundaryOrSix();
				UpdateShadowsAndPreview();
				break;
			// After a shot: ball travel, fielders, computer running decisions, throws and keeper
			// handling.
			case 4:
				BattingBallMovement();
				ActivateFielders();
				ActivateBowler();
				LookForRunByComputerBatsman();
				CommentaryForShotMade();
				ThrowingBallMovement();
				WicketKeeperPostBattingActions();
				RunnerActions();
				LookForMainCameraTopDownView();
				ScanForBoundaryOrSix();
				UpdateShadowsAndPreview();
				break;
			case 10:
				break;
			case 20:
				break;
		}
	}

	/// <summary>
	/// Every trigger contact first sets CanShowAd and asks AdIntegrate to show an ad. After that,
	/// the collider's name together with ballStatus chooses exactly one branch.
	/// </summary>
	public virtual void OnCustomTriggerEnter(Collider other)
	{
		CONTROLLER.CanShowAd = true;
		if (AdIntegrate.instance != null)
			AdIntegrate.instance.ShowAd();
		string colliderName = other.gameObject.name;
		// The bat counts only while the ball is still being bowled. A "leave" or an empty shot
		// name hides the bowling spot but changes nothing else.
		if (colliderName == "BatCollider" && ballStatus == "bowling" && ballStatus != "onPads")
		{
			bowlingSpotScript.HideBowlingSpot();
			if (shotPlayed != "leave" && shotPlayed != string.Empty)
			{
				ActivateColliders(false);
				ActivateStadiumAndSkybox(true);
				bowler.animation["BowlerRunupEdit"].speed = 3;
				// Moves the timing origin to the ball's contact x and z and keeps its own height.
				// The contact height and a reset bounce count are what BallTiming and the later
				// flight start from.
				Vector3 timingOrigin = ballTimingOrigin.transform.position;
				timingOrigin.x = ball.transform.position.x;
				timingOrigin.z = ball.transform.position.z;
				ballTimingOrigin.transform.position = timingOrigin;
				ballBatMeetingHeight = ball.transform.position.y;
				ballNoOfBounce = 0;
				ballStatus = "shotSuccess";
				ball.GetComponent<BallController>().contact = true;
				if (interfaceConnector != null)
					interfaceConnector.PlayGameSound("Bat");
				// The three defensive shots never enable running.
				if (shotPlayed != "defense" && shotPlayed != "backFootDefenseHighBall"
				   && shotPlayed != "frontFootOffSideDefense")
				{
					canTakeRun = true;
					if (interfaceConnector != null)
						interfaceConnector.EnableRun(true);
				}
				batsman.animation[batsmanAnimation].speed = 1;
				BallTiming();
				MoveWicketKeeperToStumps();
				GetFieldersAngle();
				GetFieldersDistance();
				SetActiveFielders();
				// A ballAngle from 90 to 270 sends the umpire one way (-1) and any other angle the
				// other way (1). Example: 180 gives -1 and 45 gives 1. RunnerActions later puts
				// this into the umpire's scale.
				if (!(ballAngle < 90) && !(ballAngle > 270))
					umpireRunDirection = -1;
				else
					umpireRunDirection = 1;
				if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
					action = 4;
				else
					action = 4;
			}
		}
		else if (colliderName == "Stump1Collider" && ballStatus == "bowling")
		{
			// A bowled ball switches off the colliders, so no further contacts are handled this
			// delivery. On a no ball or a free hit the umpire signals not out; otherwise he
			// signals out.
			ActivateColliders(false);
			ActivateStadiumAndSkybox(true);
			ballStatus = "bowled";
			StumpAnimation(stump1, ball.transform.position.x);
			if (interfaceConnector != null)
			{
				interfaceConnector.PlayGameSound("Bowled");
				interfaceConnector.PlayGameSound("Cheer");
			}
			batsman.animation[batsmanAnimation].speed = 1;
			bowler.animation["BowlerRunupEdit"].speed = 3;
			makeFieldersToCelebrate(null);
			if (noBall || freeHit)
				mainUmpire.animation.Play("notOut");
			if (!freeHit && !noBall)
				mainUmpire.animation.Play("out2");
			ZoomCameraToUmpire();
		}
		else if (colliderName == "Stump2Collider" && ballStatus == "shotSuccess")
		{
			StumpAnimation(stump2, ball.transform.position.x);
			if (interfaceConnector != null)
				interfaceConnector.PlayGameSound("Bowled");
		}
		else if (colliderName == "Board" && ballStatus == "shotSuccess")
			BallRebouncesFromBoundary();
		else if (ballStatus == "bowling")
			if (colliderName == "LeftLowerLeg" || colliderName == "RightLowerLeg"
			   || colliderName == "LeftUpperLeg" || colliderName == "RightUpperLeg"
			   || colliderName == "LeftShoe" || colliderName == "RightShoe"
			   || colliderName == "UpperBody")
			{
				// A hit on any body or pad collider during bowling. The ball is turned back
				// roughly the way it came and slowed hard.
				ballStatus = "onPads";
				if (CONTROLLER.isConfidenceLevel)
					DecreaseConfidenceLevel(ballStatus);
				ActivateColliders(false);
				ActivateStadiumAndSkybox(true);
				batsman.animation[batsmanAnimation].speed = 1;
				bowlingSpotScript.HideBowlingSpot();
				// Adds 180 degrees plus an integer from -20 to 19, because Random.Range with ints
				// excludes the upper bound. Example: 30 + 180 + 10 = 220. The modulo keeps the
				// angle below 360.
				ballAngle = ballAngle + 180 + UnityEngine.Random.Range(-20, 20);
				ballAngle %= 360;
				horizontalSpeed *= 0.05f;
				ballProjectileAnglePerSecond *= 1.5f;
				ballProjectileHeight *= 0.5f;
				applyBallFriction = true;
				// An appeal needs the ball below 0.7 at the pad and the stump spot within 0.2 of
				// the middle. LBW is given only under the tighter limits of 0.6 and 0.1. Example:
				// height 0.65 and x 0.05 bring an appeal but no LBW. The return skips the keeper
				// animation below.
				if (!(ball.transform.position.y >= 0.7f))
					if (!(Mathf.Abs(ballSpotAtStump.transform.position.x) >= 0.2f))
					{
						lbwAppeal = true;
						fielder10Action = "lbwAppeal";
						stayStartTime = Time.time;
						bowler.animation["BowlerRunupEdit"].speed = 3;
						if (currentBowlerType == "fast")
							wicketKeeper.animation.Play("appealFast");
						else if (currentBowlerType == "spin")
							wicketKeeper.animation.Play("appealSpin");
						makeFieldersToCelebrate(null);
						if (interfaceConnector != null)
							interfaceConnector.PlayGameSound("Cheer");
						if (!(ball.transform.position.y >= 0.6f))
							if (!(Mathf.Abs(ballSpotAtStump.transform.position.x) >= 0.1f))
								LBW = true;
						return;
					}
				// With no appeal, the keeper plays waitForBall backwards from its end.
				wicketKeeper.animation.Play("waitForBall");
				wicketKeeper.animation["waitForBall"].time = wicketKeeper.animation["waitForBall"].length;
				wicketKeeper.animation["waitForBall"].speed = -1;
			}
	}

	/// <summary>
	/// Picks the stump animation from the ball's x at contact. Below -0.06 plays the off-stump clip
	/// and above 0.06 the leg-stump clip, both prefixed with the bowler type. Within ±0.03 plays
	/// the middle-stump clip. The band from 0.03 to 0.06 on either side plays allThreeStumps.
	/// Example: 0.04 gives allThreeStumps.
	/// </summary>
	public virtual void StumpAnimation(GameObject stump, float contactPoint)
	{
		if (!(contactPoint >= -0.06f))
			stump.animation.Play(currentBowlerType + "OffStump");
		else if (!(contactPoint <= 0.06f))
			stump.animation.Play(currentBowlerType + "LegStump");
		else if (!(Mathf.Abs(contactPoint) >= 0.03f))
			stump.animation.Play(currentBowlerType + "MidStump");
		else
			stump.animation.Play("allThreeStumps");
	}

	/// <summary>
	/// Switches every contact collider at once, so trigger contacts can be stopped between
	/// deliveries or while paused.
	/// </summary>
	public virtual void ActivateColliders(bool activate)
	{
		batCollider.active = activate;
		leftLowerLegObject.active = activate;
		rightLowerLegObject.active = activate;
		leftUpperLegObject.active = activate;
		rightUpperLegObject.active = activate;
		leftShoeObject.active = activate;
		rightShoeObject.active = activate;
		upperBodyObject.active = activate;
		stump1Collider.active = activate;
		// When isIphone3G is set, the shoe and upper-body colliders stay off even if activation is
		// requested.
		if (isIphone3G)
		{
			leftShoeObject.active = false;
			rightShoeObject.active = false;
			upperBodyObject.active = false;
		}
	}

	/// <summary>
	/// A timeScale of 0 stops every routine that scales by deltaTime, and the colliders are
	/// switched off as well. Resuming restores a scale of 1 and switches all the colliders back on.
	/// </summary>
	public virtual void GameIsPaused(bool pauseStatus)
	{
		if (pauseStatus)
		{
			Time.timeScale = 0;
			ActivateColliders(false);
		}
		else
		{
			Time.timeScale = 1;
			ActivateColliders(true);
		}
	}

	/// <summary>
	/// Copies this delivery's settings from CONTROLLER into the controller's fields, then resets
	/// the ground.
	/// </summary>
	public virtual void BowlNextBall(string batting, string bowling)
	{
		battingBy = batting;
		bowlingBy = bowling;
		currentBatsmanHand = CONTROLLER.StrikerHand;
		currentBowlerHand = CONTROLLER.BowlerHand;
		fieldRestriction = CONTROLLER.PowerPlay;
		hattrickBall = CONTROLLER.HattrickBall;
		spinValue = 0;
		if (CONTROLLER.BowlerType == 0)
			currentBowlerType = "fast";
		else if (CONTROLLER.BowlerType == 1 || CONTROLLER.BowlerType == 2)
		{
			currentBowlerType = "spin";
			currentBowlerSpinType = CONTROLLER.BowlerType;
			// For a left-arm spinner the spin types 1 and 2 are swapped.
			if (currentBowlerHand == "left")
				if (currentBowlerSpinType == 1)
					currentBowlerSpinType = 2;
				else if (currentBowlerSpinType == 2)
					currentBowlerSpinType = 1;
		}
		// After a no ball, ResetAll runs 1.5 s later at the end of FreeHitScenario; otherwise it
		// runs at once. Either way, the fielder change below runs straight away.
		if (noBall)
			StartCoroutine(FreeHitScenario());
		else
			ResetAll();
		// When confidence applies to the user's batting side outside a power play, the striker's
		// confidence chooses a range of fielder-change indices. Above 7 gives 8 to 10, above 5
		// gives 6 or 7, and anything else gives 1 to 5 (int upper bounds are exclusive).
		if (CONTROLLER.isConfidenceLevel && CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex
		   && !fieldRestriction)
		{
			if (!(CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex]
				  .ConfidenceVal <= 7f))
				CONTROLLER.computerFielderChangeIndex = UnityEngine.Random.Range(8, 11);
			else if (!(CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex]
					   .ConfidenceVal <= 5f))
				CONTROLLER.computerFielderChangeIndex = UnityEngine.Random.Range(6, 8);
			else
				CONTROLLER.computerFielderChangeIndex = UnityEngine.Random.Range(1, 6);
			ResetFielders();
		}
	}

	public virtual IEnumerator FreeHitScenario()
	{
		stayStartTime = Time.time;
		previewCamera.enabled = false;
		mainCamera.enabled = false;
		rightSideCamera.enabled = false;
		leftSideCamera.enabled = false;
		closeUpCamera.enabled = false;
		umpireCamera.enabled = true;
		// With no runs on the ball, a direction of 0 selects the front view of the umpire below.
		if (currentBallNoOfRuns == 0)
			umpireRunDirection = 0;
		Vector3 cameraPosition;
		Vector3 cameraAngles;
		Vector3 umpireAngles;
		// For directions 1 and -1 the camera sits 1.5 high at the far crease, moves 1 unit
		// sideways, and faces the umpire, who stands at the matching side spot facing back.
		if (umpireRunDirection == 1)
		{
			umpireCamera.transform.position = stump2Crease.transform.position;
			cameraPosition = umpireCamera.transform.position;
			cameraPosition.y = 1.5f;
			umpireCamera.transform.position = cameraPosition;
			mainUmpire.transform.position = umpireLeftSideSpot.transform.position;
			umpireAngles = mainUmpire.transform.eulerAngles;
			umpireAngles.y = 90;
			mainUmpire.transform.eulerAngles = umpireAngles;
			cameraAngles = umpireCamera.transform.eulerAngles;
			cameraAngles.y = 270;
			umpireCamera.transform.eulerAngles = cameraAngles;
			cameraPosition = umpireCamera.transform.position;
			cameraPosition.x = cameraPosition.x - 1;
			umpireCamera.transform.position = cameraPosition;
		}
		else if (umpireRunDirection == -1)
		{
			umpireCamera.transform.position = stump2Crease.transform.position;
			cameraPosition = umpireCamera.transform.position;
			cameraPosition.y = 1.5f;
			umpireCamera.transform.position = cameraPosition;
			Vector3 umpireScale = mainUmpire.transform.localScale;
			umpireScale.x = 1;
			mainUmpire.transform.localScale = umpireScale;
			mainUmpire.transform.position = umpireRightSideSpot.transform.position;
			umpireAngles = mainUmpire.transform.eulerAngles;
			umpireAngles.y = 270;
			mainUmpire.transform.eulerAngles = umpireAngles;
			cameraAngles = umpireCamera.transform.eulerAngles;
			cameraAngles.y = 90;
			umpireCamera.transform.eulerAngles = cameraAngles;
			cameraPosition = umpireCamera.transform.position;
			cameraPosition.x = cameraPosition.x + 1;
			umpireCamera.transform.position = cameraPosition;
		}
		else
		{
			// The front view is taken from the umpire's starting position, 2 high and 3 further
			// along z. The camera faces y=180 and tilts down by 5 to 9 degrees.
			umpireCamera.transform.position = mainUmpireInitPosition;
			cameraPosition = umpireCamera.transform.position;
			cameraPosition.y = 2;
			umpireCamera.transform.position = cameraPosition;
			cameraPosition = umpireCamera.transform.position;
			cameraPosition.z = cameraPosition.z + 3;
			umpireCamera.transform.position = cameraPosition;
			cameraAngles = umpireCamera.transform.eulerAngles;
			cameraAngles.y = 180;
			umpireCamera.transform.eulerAngles = cameraAngles;
			cameraAngles = umpireCamera.transform.eulerAngles;
			cameraAngles.x = 5 + UnityEngine.Random.Range(0, 5);
			umpireCamera.transform.eulerAngles = cameraAngles;
		}
		Vector3 bowlerPosition;
		// Fast and spin bowlers are each moved to their own fixed z before the replayed delivery.
		if (currentBowlerType == "fast")
		{
			bowlerPosition = bowler.transform.position;
			bowlerPosition.z = -6.659925f;
			bowler.transform.position = bowlerPosition;
		}
		if (currentBowlerType == "spin")
		{
			bowlerPosition = bowler.transform.position;
			bowlerPosition.z = 0.66f;
			bowler.transform.position = bowlerPosition;
		}
		mainUmpire.animation.Play("freeHit");
		// The free-hit signal holds the view for 1.5 s of scaled time before ResetAll.
		yield return new WaitForSeconds(1.5f);
		ResetAll();
	}

	/// <summary>
	/// A new Hashtable is built on each call, so every key is added only once and Add cannot meet a
	/// duplicate. Fielders are read from indices 1 to 9, and the entries for indices 10 and 11 come
	/// from ShadowsArray only while shadows are shown.
	/// </summary>
	public virtual void UpdatePreview()
	{
		GameObject previewObject = null;
		Hashtable positions = new Hashtable();
		positions.Add("Striker", batsman.transform.position);
		positions.Add("NonStriker", runner.transform.position);
		previewObject = fielder[1] as GameObject;
		positions.Add("field_01", previewObject.transform.position);
		previewObject = fielder[2] as GameObject;
		positions.Add("field_02", previewObject.transform.position);
		previewObject = fielder[3] as GameObject;
		positions.Add("field_03", previewObject.transform.position);
		previewObject = fielder[4] as GameObject;
		positions.Add("field_04", previewObject.transform.position);
		previewObject = fielder[5] as GameObject;
		positions.Add("field_05", previewObject.transform.position);
		previewObject = fielder[6] as GameObject;
		positions.Add("field_06", previewObject.transform.position);
		previewObject = fielder[7] as GameObject;
		positions.Add("field_07", previewObject.transform.position);
		previewObject = fielder[8] as GameObject;
		positions.Add("field_08", previewObject.transform.position);
		previewObject = fielder[9] as GameObject;
		positions.Add("field_09", previewObject.transform.position);
		if (showShadows)
		{
			object shadow = ShadowsArray[9];
			if (!(shadow is GameObject))
				shadow = System.Convert.ChangeType(shadow, typeof(GameObject), System.Globalization.CultureInfo.InvariantCulture);
			previewObject = (GameObject) shadow;
			positions.Add("field_10", previewObject.transform.position);
		}
		// Once the ball is released, its own position is sent. Before that, a shadow entry stands
		// in for it when shadows are shown; otherwise the "Ball" key is left out.
		if (ballReleased)
			positions.Add("Ball", ball.transform.position);
		else if (showShadows)
		{
			object shadow = ShadowsArray[9];
			if (!(shadow is GameObject))
				shadow = System.Convert.ChangeType(shadow, typeof(GameObject), System.Globalization.CultureInfo.InvariantCulture);
			previewObject = (GameObject) shadow;
			positions.Add("Ball", previewObject.transform.position);
		}
		if (showShadows)
		{
			object shadow = ShadowsArray[10];
			if (!(shadow is GameObject))
				shadow = System.Convert.ChangeType(shadow, typeof(GameObject), System.Globalization.CultureInfo.InvariantCulture);
			previewObject = (GameObject) shadow;
			positions.Add("field_11", previewObject.transform.position);
		}
		if (interfaceConnector != null)
			interfaceConnector.UpdatePreview(positions);
	}

	public virtual void GroundPreview()
	{
	}
}
