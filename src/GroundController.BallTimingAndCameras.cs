using UnityEngine;

public partial class GroundController : MonoBehaviour {

	//*******************************************************
	public virtual void BallTiming(){

		// we got neccessary parameters to calculate vertical/horizontal close of cricket bat and ball
		
		//decide where the ball to aim
		// Shot names map to a compass heading in degrees around the batting origin; the later
		// position code uses cos for x and sin for z. The integer Random.Range excludes its max,
		// so this gives 0 to 39 degrees.
		if(shotPlayed=="hookShot") ballAngle = 20 + Random.Range(-20,20);
		else if(shotPlayed=="legGlance" || shotPlayed=="legGlanceYorkerLength" || shotPlayed=="sweep" || shotPlayed=="paddleSweep" || shotPlayed=="powerfulSweepShot"){
			// && binds tighter than ||, so a powerful sweep always takes the fine leg angle
			// whatever squareLegGlance is; other glances only take it when squareLegGlance is set.
			if((shotPlayed=="legGlance" || shotPlayed=="legGlanceYorkerLength") && squareLegGlance || shotPlayed=="powerfulSweepShot")
				ballAngle = 15 + Random.Range(-15,15);
			else ballAngle = 55 + Random.Range(-15,15);
		}else if(shotPlayed=="lateCut" || shotPlayed=="reverseSweep" || shotPlayed=="lateCutLowHeight")
			ballAngle = 120 + Random.Range(-15,15);
		else if(shotPlayed=="squareCut")
			ballAngle = 150 + Random.Range(-15,15);
		else if(shotPlayed=="squareDrive" || shotPlayed=="lateSquareDrive" || shotPlayed=="frontFootOffDrive")
			ballAngle = 180 + Random.Range(-15,15);
		else if(shotPlayed=="coverDrive" || shotPlayed=="insideOutCoverDrive" || shotPlayed=="extraCoverDrive")
			ballAngle = 210 + Random.Range(-15,15);
		else if(shotPlayed=="offDrive" || shotPlayed=="backFootOffDrive" || shotPlayed=="loftOffSide")
			ballAngle = 240 + Random.Range(-15,15);
		else if(shotPlayed=="straightDrive" || shotPlayed=="backFootStraightDrive" || shotPlayed=="loftStraight" || shotPlayed=="defense" || shotPlayed=="backFootDefenseHighBall" || 
			shotPlayed=="frontFootOffSideDefense")
			ballAngle = 270 + Random.Range(-15,15);
		else if(shotPlayed=="pullShot" || shotPlayed=="lowPullShot")
			ballAngle = 341 + Random.Range(-19,19);
		else if(shotPlayed=="onDrive" || shotPlayed=="backFootOnDrive" || shotPlayed=="loftLegSide")
			ballAngle = 303 + Random.Range(-19,19);

		// Mirrors the heading across the pitch axis for left-handers and wraps it into 0 to 359.
		// For example, 20 becomes 180-20+360 = 520, and 520 % 360 = 160.
		if(currentBatsmanHand=="left") { ballAngle = 180-ballAngle+360; ballAngle %= 360; }
			
		//end

		//determine ball's vertical close/past and horizontal speed
		float tempAngle, factor;

		// helps to determine the time to cross the imaginary bottom and top border of line of the bat and ball(ball passes median point of that line) .
		if(shotPlayed=="defense" || shotPlayed=="backFootDefenseHighBall" || shotPlayed=="frontFootOffSideDefense") //block shot
		{
			// The integer Random.Range(-1,1) yields only -1 or 0, so a block travels at 4 or 5.
			horizontalSpeed = 5 + Random.Range(-1,1);
			ballProjectileAngle = 270;
			ballProjectileHeight = ballBatMeetingHeight;
			// A block lands close, three times the contact height. With a height of 1 it lands at
			// 3, and at a speed of 5 it turns (90/3)*5 = 150 degrees per second.
			ballTimingFirstBounceDistance = ballBatMeetingHeight*3;
			// This divides by ballBatMeetingHeight*3, so a contact height of zero would give an
			// infinite rate.
			ballProjectileAnglePerSecond = (90/ballTimingFirstBounceDistance)*horizontalSpeed;
		}else if(!powerShot) //beaten on other shots
		{
			if(interfaceConnector != null)
				interfaceConnector.PlayGameSound("Beaten");
			
			// A missed non-power shot runs on at 15 to 24 and lands ten contact heights away.
			horizontalSpeed = 15 + Random.Range(0,10);
			ballProjectileAngle = 270;
			ballProjectileHeight = ballBatMeetingHeight;
			ballTimingFirstBounceDistance = ballBatMeetingHeight*10;
			ballProjectileAnglePerSecond = (90/ballTimingFirstBounceDistance)*horizontalSpeed;
		} else if(powerShot) // when power shot were there
		{
			if(interfaceConnector != null)
				interfaceConnector.PlayGameSound("Beaten");
			
			if(CONTROLLER.isConfidenceLevel)
			{
				// Confidence scales both the carry and the pace of the striker's shot.
				// horizontalSpeed below reuses factor, so it depends on which branch set it.
				factor = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].
					PlayerList[CONTROLLER.StrikerIndex].ConfidenceVal;
				if(CONTROLLER.BattingTeamIndex==CONTROLLER.myTeamIndex)
					ballTimingFirstBounceDistance=(factor*4)+Random.Range(25,30);
				else if(CONTROLLER.SlogOvers){
					// In slog overs the computer side ignores confidence and uses a factor of 8 or
					// 9, so the carry is 65 to 74.
					factor=Random.Range(8,10);
					ballTimingFirstBounceDistance=(factor*5)+Random.Range(25,30);
				}else ballTimingFirstBounceDistance=(factor*5)+Random.Range(10,30);
				horizontalSpeed=factor+15 ;
			}else
			{
				// Without confidence levels the carry is 45 to 89 and the speed is 20 to 24.
				ballTimingFirstBounceDistance = 60 + Random.Range(-15,30);
				horizontalSpeed = 20 + Random.Range(0,5);
			}
			// the formula signifies vertical close/past pass of ball; the ball's passed imaginary line of groundpost easily vertically
			ballProjectileHeight = ballTimingFirstBounceDistance/(6+Random.Range(-1,2));
			// imaginary triangle is formulated between ball's vertical height/leg of triangle, ball position and the intesection point made at the ground
			// the angle formed is measured between ball's height and ball's vertical. but above formula calculate (180+measured angle in reverse)
			// can be added to determine the angle between ball's height and vertical
			tempAngle = Mathf.Asin(ballBatMeetingHeight/ballProjectileHeight)*RAD2DEG; // formula uses radiams the constant RAD2DEG is useful
			// The apex height is the carry divided by 5, 6 or 7. Mathf.Asin returns NaN unless
			// ballBatMeetingHeight is no larger than that height. For example, a carry of 60 gives
			// a height of 10, and a contact height of 1 gives asin(0.1), about 5.74 degrees. The
			// start angle is then 185.74 and the rate is (174.26/60)*horizontalSpeed degrees per
			// second.
			ballProjectileAngle = 180+tempAngle;
			// determine the no of degree elapsed before the ball reaches the imaginary halfway line horizontally ; (180-tempAngle)/ballTimingFirstBounceDistance calculates 
			// the no of degree per ballTimingFirstBounceDistance(meter) times horizontalSpeed(m/s) can calculate time
			ballProjectileAnglePerSecond=((180-tempAngle)/ballTimingFirstBounceDistance)*horizontalSpeed; // determine no of degrees crossed(for time) 
		}
		
		// applied above calculation by adjusting the position of ball and aiming point/bounce point
		float positionX = ballTimingOrigin.transform.position.x + ballTimingFirstBounceDistance*Mathf.Cos(ballAngle*DEG2RAD);
		// The landing marker is moved one axis at a time, x then z, so its y is kept.
		Vector3 ballTimingFirstBouncePosition = ballTimingFirstBounce.transform.position;
		ballTimingFirstBouncePosition.x = positionX;
		ballTimingFirstBounce.transform.position = ballTimingFirstBouncePosition;
		
		float positionZ = ballTimingOrigin.transform.position.z + ballTimingFirstBounceDistance*Mathf.Sin(ballAngle*DEG2RAD);
		ballTimingFirstBouncePosition = ballTimingFirstBounce.transform.position;
		ballTimingFirstBouncePosition.z = positionZ;
		ballTimingFirstBounce.transform.position = ballTimingFirstBouncePosition;
		
		// This must run after the landing marker is placed, because it uses the same ballAngle and
		// ballTimingFirstBounceDistance.
		FixBallCatchingSpot();
		
		// decide wicket keeper direction
		if(ballAngle>=90 && ballAngle<=210)
			postBattingWicketKeeperDirection = "offSide"; 
		else if(ballAngle>210 && ballAngle<330) 
			postBattingWicketKeeperDirection = "straight"; 
		else postBattingWicketKeeperDirection = "legSide";
	}
	// fix ball catching spot by aiming at ball's catching spot with decreased distance and aiming with change of in a decreased direction if not it is penting out of ground
	public virtual void FixBallCatchingSpot(){
		
		// The catch spot sits ballPreCatchingDistance short of the landing point, on the same
		// heading.
		float positionX = ballTimingOrigin.transform.position.x + (ballTimingFirstBounceDistance-ballPreCatchingDistance)
			*Mathf.Cos(ballAngle*DEG2RAD);
		Vector3 ballCatchingSpotPosition = ballCatchingSpot.transform.position;
		ballCatchingSpotPosition.x = positionX;
		ballCatchingSpot.transform.position = ballCatchingSpotPosition;
		
	    float positionZ = ballTimingOrigin.transform.position.z + (ballTimingFirstBounceDistance-ballPreCatchingDistance)
			*Mathf.Sin(ballAngle*DEG2RAD);
		ballCatchingSpotPosition = ballCatchingSpot.transform.position;
		ballCatchingSpotPosition.z = positionZ;
		ballCatchingSpot.transform.position = ballCatchingSpotPosition;
		
		// This pulls the spot one unit at a time toward the origin until it is within 2 of the
		// boundary radius. ballPreCatchingDistance keeps the added units, so the next delivery
		// starts from the larger value. The loop can only end if the origin itself lies inside
		// that circle.
		while(DistanceBetweenTwoVector2(groundCenterPoint, ballCatchingSpot) > groundRadius-2){ 
			ballPreCatchingDistance = ballPreCatchingDistance + 1;
			positionX = ballTimingOrigin.transform.position.x + (ballTimingFirstBounceDistance-ballPreCatchingDistance)
				*Mathf.Cos(ballAngle*DEG2RAD);
			ballCatchingSpotPosition = ballCatchingSpot.transform.position;
			ballCatchingSpotPosition.x = positionX;
			ballCatchingSpot.transform.position = ballCatchingSpotPosition;
			
		    positionZ = ballTimingOrigin.transform.position.z + (ballTimingFirstBounceDistance-ballPreCatchingDistance)
				*Mathf.Sin(ballAngle*DEG2RAD);
			ballCatchingSpotPosition = ballCatchingSpot.transform.position;
			ballCatchingSpotPosition.z = positionZ;
			ballCatchingSpot.transform.position = ballCatchingSpotPosition;
		}
	}
	// freeze the bowling spot since the spot enabled to move sl around the run up region when the ball is ideal
	public virtual void FreezeTheBowlingSpot(){
		// The runner's getReady state also marks that the bowling spot is frozen.
		runner.animation.CrossFade("getReady");
		runner.animation["getReady"].speed = 1.3f;
		nonStickerStatus = "getReady"; // indicated the runner that the spot is freezed else its in throwing ARM moving state
		
		batsmanCanMoveLeftRight = false;

		// The spot is frozen here only when the user has not already chosen it.
		if(!userBowlingSpotSelected)
		{
			userBowlerCanMoveBowlingSpot = false;
			bowlingSpotScript.FreezeBowlingSpot();
		}		
		if(interfaceConnector != null)
			interfaceConnector.EnableMovement(false);
	}
	//release the ball , begin with the ball animation
	public virtual void ReleaseTheBall(){
		ballReleased = true;
		ball.GetComponent<BallController>().spinningStat = currentBowlerType != "spin" || spinValue == 0 ? "" : spinValue > 0 ? "left" : "right";
		ballStatus = "bowling";
		ball.GetComponent<BallController>().contact = false;
		
		// The bowling parameters are found before the release time is stamped and the ball is
		// shown, so motion starts from a complete set.
		FindBowlingParameters(); // finc the perfpm=rfect parameters to reach the ball's perfect movement inorder at which the get differemt type of motion once it connects the bat
		ballReleasedTime = Time.time; // get time once it gets released
		ShowBall(true); // show ball
		ActivateColliders(true); // active collider to trigger motion based on the collision enter exit and all
		// The ball in the bowler's hand is hidden once the live ball is shown, so only one ball is
		// visible.
		bowlerBall.renderer.enabled = false; //stop ball show in the batsman hands
		

		ZoomCameraToBatsman();

		// The computer picks its shot at release, after the camera has started zooming to the
		// batsman.
		if(battingBy=="computer")
			GetComputerBattingKeyInput(); // to decice which shot to play
		
		if(CONTROLLER.BattingTeamIndex==CONTROLLER.myTeamIndex) action=3; //ballReleased
		else action=3;//ballReleased
		
		//no ball
		if(noBall) // checks for no ball patric show by umpire
		{
			if(currentBowlerType == "fast")
			{
				// On a no-ball the bowler is placed at a fixed z for each type: -6.25 for fast and
				// 0.9 for spin.
				float positionZ = -6.25f;
				Vector3 bowlerNewPosition = bowler.transform.position;
				bowlerNewPosition.z = positionZ;
				bowler.transform.position = bowlerNewPosition;
				
			}
			
			if(currentBowlerType == "spin")
			{
				float positionZ = 0.9f;
				Vector3 bowlerNewPosition = bowler.transform.position;
				bowlerNewPosition.z = positionZ;
				bowler.transform.position = bowlerNewPosition;
			}
			
			mainUmpire.animation.Play("noBall"); // animate the umpire
			
			
		}

		if(interfaceConnector != null)
			interfaceConnector.EnableShotSelection(true);	

	}
	//zoom camera towards pitch 
	public virtual void ZoomCameraToPitch(){
		GameObject go = null;
		
		// This is a five-second eased move toward the zoomed-in view.
		iTween.MoveTo(mainCamera.gameObject, iTween.Hash("position", mainCameraZoomInPosition , "time", 5, "easetype","easeInOutSine"));

				
		//switch slip fielders to ready stance
		if(!slipFielderWarmUpAction)
		{
			go = fielder[1] as GameObject;
			// The first slip's ready animation plays at a random speed from 1 to 1.5 unless its
			// warm-up action is set.
			go.animation.Play("getReadyInSlip");
			go.animation["getReadyInSlip"].speed = 1 
				+ Random.Range(0,0.5f);
			
		}

		//switch slip fielders to ready stance
		if(!slipFielder2WarmUpAction)
		{
			go = fielder[2] as GameObject;
			go.animation.Play("getReadyInSlip");
			go.animation["getReadyInSlip"].speed = 2 
				+ Random.Range(0f,1f);

		}
	}
	
	//Zoom camera towards bowling
	//after that let the bowler bowl it
	public virtual void ZoomCameraToBowler(){
		CONTROLLER.CanShowAd = false;
		
		if(AdIntegrate.instance != null)
			AdIntegrate.instance.HideAd();
		// When the move ends, iTween calls ZoomCameraToBowlerOnComplete on the ball object, not on
		// this component.
		iTween.MoveTo(mainCamera.gameObject, iTween.Hash("position", mainCameraZoomOutPosition , "time", 3, "easetype","easeInOutSine",
					                                 "oncomplete","ZoomCameraToBowlerOnComplete","oncompletetarget", ball));
	}
	
	//----- the following complete would called on bowling zoom------
	public virtual void ZoomCameraToBowlerOnComplete(){
		// The shot flags are cleared before the bowling interface reappears, so a stale shot
		// cannot carry into the next delivery.
		batsmanTriggeredShot = false;
		canMakeShot = false;
		
		if(interfaceConnector != null)
			interfaceConnector.ShowBowlingInterface(true);
	}
	//----- End of complete-----
	
	//now use ines get back to batsmen
	public virtual void ZoomCameraToBatsman(){
		
		Vector3 batsmanCameraPosition = mainCameraZoomInPosition;
		// The batsman view is the zoom-in position moved 2 units along z.
		batsmanCameraPosition.z = batsmanCameraPosition.z+2;

		iTween.MoveTo(mainCamera.gameObject, iTween.Hash("position", batsmanCameraPosition , "time", 0.3f, "easetype","easeInOutSine"));
	}
	
	public virtual void ZoomCameraToUmpire(){
		
		Vector3 umpireCameraPosition = mainCameraZoomInPosition;
		umpireCameraPosition.y = umpireCameraPosition.y - 0.5f;
		
		iTween.MoveTo(mainCamera.gameObject, iTween.Hash("position", umpireCameraPosition , "time", 1,
					"easetype","easeInOutSine"));
	}
	
	//get back to keeper in the middle of play
	public virtual void ZoomCameraToWicketKeeper(){
		
		// The close-up camera is placed 2 units high and 8 units behind the keeper along z, facing
		// yaw 0.
		closeUpCamera.transform.position = wicketKeeper.transform.position;
		float position = 2;
		Vector3 cameraPostion = closeUpCamera.transform.position;
		cameraPostion.y = position;
		closeUpCamera.transform.position = cameraPostion;
			
		position = closeUpCamera.transform.position.z - 8;
		cameraPostion = closeUpCamera.transform.position;
		cameraPostion.z = position;
		closeUpCamera.transform.position = cameraPostion;
				
		position = 0;
		cameraPostion = closeUpCamera.transform.eulerAngles;
		cameraPostion.y = position;
		closeUpCamera.transform.eulerAngles = cameraPostion;
		
		closeUpCamera.enabled = true;
	}
	
	// initialize the camera to the initial position and rotation
	public virtual void InitCamera(){
	
		mainCamera.transform.position = mainCameraPitchPosition;
		mainCamera.transform.eulerAngles = mainCameraInitRotation;	
	}
	
	//idle state of batsmen
	public virtual void BatsmanWaiting(){
		// The idle animations start only after batsmanWaitSeconds have passed since the delivery
		// began.
		if(Time.time > currentBallStartTime + batsmanWaitSeconds)
		{
			batsman.animation.CrossFade("bt6PreIdle");
			batsman.animation.PlayQueued("bt6Idle");
			if(currentBowlerType == "fast")
				wicketKeeper.animation.Play("getReady");
			else wicketKeeper.animation.Play("getReadyForSpin");
			
			if(CONTROLLER.BattingTeamIndex==CONTROLLER.myTeamIndex) action = 1; //getReady
				else action = 1; //getReady
		}	
	}
	
	//idle state of bowler
	public virtual void BowlerWaiting(){
		// After bowlerWaitSeconds the run-up begins and the spot and the batsman may move.
		if(Time.time > currentBallStartTime + bowlerWaitSeconds)
		{

			bowler.animation.CrossFade("BowlerRunupEdit",3);
			bowler.animation["BowlerRunupEdit"].speed = 1;
			
			FindNewBowlingSpot(); // spot start moving
			batsmanCanMoveLeftRight = true;
			userBowlerCanMoveBowlingSpot = true;
			
			action = 2; //moveAndRotationBowlingSpot
			
			if(interfaceConnector != null)
				interfaceConnector.EnableMovement(true); // enable leftright movement button, leftright movement based on bowling spot						
		}
	}
	
	//- this method moved between between MainCamera, right/left side camera, batsman's respective hands
	//like wise the method passing through many if and else conditions
	public virtual void LookForMainCameraTopDownView(){
		//he just look up the ball and move main camera
		if(ball.transform.position.z > outOfPitch.transform.position.z && ballStatus == "bowling" && !cameraToKeeper)
		{
			cameraToKeeper = true;
			ActivateColliders(false);
			ActivateStadiumAndSkybox(true);
			
			batsman.animation[batsmanAnimation].speed = 1;
			// The keeper close-up is used only when wicketKeeperOppositeLength exceeds 1, and then
			// on about 4 of 10 integer rolls (6 to 9).
			if(wicketKeeperOppositeLength > 1 && Random.Range(0,10) > 5) // wickeet keeper camera movement support the check also wicketkeeper near batsman / ball at wicketkeeper region
				ZoomCameraToWicketKeeper();
			if(CONTROLLER.isConfidenceLevel)
				DecreaseConfidenceLevel(shotPlayed);
		}else if(ballStatus=="shotSuccess" && !mainCameraOnTopDownView && ballStatus!="bowled")
		{ // the camera moves in towards the to-view, fov- field of view is, 
			mainCameraOnTopDownView = true;
			topDownViewStartTime = Time.time;
		}
		
		//The view is sky cam mode like sky cam
		if(mainCameraOnTopDownView)
		{
			if(Time.time < topDownViewStartTime + topDownViewZoomingSecs)
			{
				float positionX = ball.transform.position.x;
				Vector3 nextCameraPosition = mainCamera.transform.position;
				nextCameraPosition.x = positionX;
				mainCamera.transform.position = nextCameraPosition;
				
				// For each second of the zoom the camera rises 3, moves forward 28, tilts 17
				// degrees and widens its field of view by 52 while following the ball on x.
				float positionY = mainCamera.transform.position.y + 3*Time.deltaTime;
				nextCameraPosition = mainCamera.transform.position;
				nextCameraPosition.y = positionY;
				mainCamera.transform.position = nextCameraPosition;
				
				float positionZ = mainCamera.transform.position.z + 28*Time.deltaTime;
				nextCameraPosition = mainCamera.transform.position;
				nextCameraPosition.z = positionZ;
				mainCamera.transform.position = nextCameraPosition;
				
				float positionEulerX = mainCamera.transform.eulerAngles.x + 17*Time.deltaTime;
				Vector3 nextCameraEulerPosition = mainCamera.transform.eulerAngles;
				nextCameraEulerPosition.x = positionEulerX;
				mainCamera.transform.eulerAngles = nextCameraEulerPosition;
				
				mainCamera.fieldOfView = mainCamera.fieldOfView + 52*Time.deltaTime;
				
				mainCamera.transform.LookAt(ball.transform);
				
			}else
			{
				if(ballStatus=="shotSuccess" && !sideCameraSelected)
				{
					// turn on side camera and turn off other camera
					if(ballAngle>=90 && ballAngle<=270)
					{
						rightSideCamera.enabled = true;
					}else
					{
						leftSideCamera.enabled = true;
					}
					sideCameraSelected = true;
					mainCamera.enabled = false;
				}
				
				// side camera zoom based on ball proximity provide better look only
				float rightCameraDistance = (ball.transform.position - rightSideCamera.transform.position).magnitude;
				if(rightCameraDistance > 25 && rightCameraDistance <90)
				{
					// Between distances of 25 and 90 the field of view narrows as the ball moves
					// away. For example, at 25 it is 47.5 and at 90 it is 15.
					rightSideCamera.fieldOfView = 50 - rightCameraDistance/2+10;
				}
				
				float leftCameraDistance = (ball.transform.position - leftSideCamera.transform.position).magnitude;
				if(leftCameraDistance > 25 && leftCameraDistance <90)
				{
					leftSideCamera.fieldOfView =  50 - leftCameraDistance/2+10;
				}
			}
		}
				
	}
		
	//since the ball start slowly disappearing , il meet boundary
	public virtual void ScanForBoundaryOrSix(){
		
		//is point inside a circle ? yes => boundary
		float dx = ball.transform.position.x-groundCenterPoint.transform.position.x;
		float dz = ball.transform.position.z-groundCenterPoint.transform.position.z;
		// This is the ball's distance from the ground centre in the xz plane, so height is
		// ignored.
		float distanceFromCenter = Mathf.Sqrt( (dx * dx) + (dz * dz) ); // distance from orign obtained by this method
		int commentaryIndex;
	
		// ballOnboundaryLine makes the scoring below happen once per delivery.
		if(distanceFromCenter > groundRadius && ballOnboundaryLine==false && ballStatus!="bowled") 
		{ // indicates ball has collided with the boundary a means ball
			ballOnboundaryLine = true;
			
			canTakeRun = false;
			if(interfaceConnector != null)
				interfaceConnector.EnableRun(false);
			
			stayStartTime = Time.time;
			ballBoundaryReflection = false;
			boundaryAction = "boundary";
			
			previewCamera.enabled = false;
			
			// Reaching the rope with no bounce counts as six. Otherwise it is four.
			if(ballNoOfBounce == 0) // ball doesnt hit ther ground directly
			{
				currentBallNoOfRuns = 6;
				ball.GetComponent<BallController>().contactStat = "sOut";
				
				if(interfaceConnector != null)
					interfaceConnector.PlayGameSound("Boundary");

				// Carries over 80 get the "huge" six line. Other sixes get one of two lines,
				// chosen on about 4 of 10 rolls.
				if(ballTimingFirstBounceDistance > 80  )				{
					if(interfaceConnector != null)
						interfaceConnector.PlayCommentarySound("Six/That was a huge");
				}else if (Random.Range(0,10) > 5 ){
					if(interfaceConnector != null)
						interfaceConnector.PlayCommentarySound("Six/And that's a SIX");
				}else{
					if(interfaceConnector != null)
						interfaceConnector.PlayCommentarySound("Six/That one's over");
				}
			}else{ // balls hit ground 
				currentBallNoOfRuns = 4;
				ball.GetComponent<BallController>().contactStat = "fOut";
				
				if(interfaceConnector != null)
					interfaceConnector.PlayGameSound("Boundary");

				if(ballStatus =="shotSuccess")
				{
					commentaryIndex = Random.Range(0,fourCommentary.length);
					if(interfaceConnector != null)
						interfaceConnector.PlayCommentarySound(fourCommentary[commentaryIndex] as string);
				}	
			}
			
			// A catch the keeper missed that runs to the boundary is scored as a wide plus four,
			// which overrides the runs set above.
			if(wicketKeeperStatus == "catchMissed")
			{
				if(interfaceConnector != null)
					interfaceConnector.PlayGameSound("Beaten");
				boundaryAction = "wideAndBoundary";
				currentBallNoOfRuns = 5; // wide, plus 4
			}
		}
		
		
		//-----Ball becomes stay for some sec-------
		if(boundaryAction == "boundary")
		{
			// The ball rests for 2 seconds plus the gap between balls before the result is
			// reported.
			if(stayStartTime + 2 + timeBetweenBalls < Time.time) 	
			{
				boundaryAction = string.Empty;
				if(interfaceConnector != null)
					if(noBall) 
						interfaceConnector.UpdateCurrentBall(0,1,currentBallNoOfRuns,1,CONTROLLER.StrikerIndex,0,0,CONTROLLER.CurrentBowlerIndex,0,0,true);
					else interfaceConnector.UpdateCurrentBall(1,1,currentBallNoOfRuns,0,CONTROLLER.StrikerIndex,0,0,CONTROLLER.CurrentBowlerIndex,0,0,true);
			}
		}



		// wide and boundary
		else if(boundaryAction == "wideAndBoundary")
		{

				
				
			// After a short pause the umpire camera is set up facing the umpire for the wide
			// signal. The state then moves to waitForWideSignal, which waits another 2 seconds
			// plus the gap.
			if(stayStartTime + 0.2f + timeBetweenBalls < Time.time)	
			{
				stayStartTime = Time.time;
				boundaryAction = "waitForWideSignal";
				

				umpireCamera.enabled = true;
				mainCamera.enabled = false;
				rightSideCamera.enabled = false;
				leftSideCamera.enabled = false;
				closeUpCamera.enabled = false;
				// The umpire camera is placed from the umpire's start position, 2 units high and 3
				// units along z, turned 180 degrees with a tilt of 5 to 9 degrees.
				umpireCamera.transform.position = mainUmpireInitPosition;
				
				float positionY = 2f;
				Vector3 umpireCameraNewPosition = umpireCamera.transform.position;
				umpireCameraNewPosition.y = positionY;
				umpireCamera.transform.position = umpireCameraNewPosition;
				
				float positionZ = umpireCamera.transform.position.z + 3;
				umpireCameraNewPosition = umpireCamera.transform.position;
				umpireCameraNewPosition.z = positionZ;
				umpireCamera.transform.position = umpireCameraNewPosition;
				
				float rotationY = 180;
				Vector3 umpireEulerPosition = umpireCamera.transform.eulerAngles;
				umpireEulerPosition.y = rotationY;
				umpireCamera.transform.eulerAngles = umpireEulerPosition;
				
				float rotationX = 5 + Random.Range(0,5);
				Vector3 umpireNewEulerPosition = umpireCamera.transform.eulerAngles;
				umpireNewEulerPosition.x = rotationX;
				umpireCamera.transform.eulerAngles = umpireNewEulerPosition;
				
				mainUmpire.animation.Play("wide");
				
				if(interfaceConnector != null)
					interfaceConnector.PlayGameSound("Beaten");
			}
		}else if(boundaryAction == "waitForWideSignal"){
			if(stayStartTime + 2 + timeBetweenBalls < Time.time) 	

			{
				boundaryAction = string.Empty;
				
				if(interfaceConnector != null)
					interfaceConnector.UpdateCurrentBall(0,0,0,5,CONTROLLER.StrikerIndex,0,0,CONTROLLER.CurrentBowlerIndex,0,0,false);
			}
		}
		
		//-------Check if ball clears the fence
		if(distanceFromCenter > groundRadius+4 && ballBoundaryReflection == false && ballOverTheFence == false)
		{
			if(ball.transform.position.y > boundaryFenceHeight)
			{
				ballOverTheFence = true;
			}else
			{ // ball reflect from the boundary
				BallRebouncesFromBoundary();
			}
		}
		
		// A ball that has cleared the fence is slowed to a fifth once it is 15 units past the
		// rope. ballBoundaryReflection stops this from repeating.
		if(distanceFromCenter > groundRadius+15 && ballBoundaryReflection == false && ballOverTheFence)
		{
			horizontalSpeed = horizontalSpeed*0.2f;
			applyBallFriction = true;
			ballBoundaryReflection = true;
		}
	}
	
	//functionality loosesly related with angle
	public virtual void BallRebouncesFromBoundary()
	{		
		// The ball turns back on itself with up to 20 degrees of spread (the integer range gives
		// -20 to 19), wraps into 0 to 359, and keeps a fifth of its speed.
		ballAngle = ballAngle + 180 + Random.Range(-20,20);
		ballAngle %= 360;
		horizontalSpeed = horizontalSpeed*0.2f;
		applyBallFriction = true;
		ballBoundaryReflection = true;

	}
	
}
