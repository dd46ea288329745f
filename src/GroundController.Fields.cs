/*
 * Holds the ground scene's objects, settings and per-delivery state, and puts them back in place.
 * Start gathers fielders, shadows and commentary by name after every Awake has run. NewInnings
 * loads the batting side's uniform and resets the ground, leaving action idle at 10. ResetAll runs
 * between deliveries: ResetPlayers returns every flag, the ball, batsmen, bowler, keeper, umpires
 * and cameras to their start, then fielder extra actions run and the camera zooms out. Fielder
 * lists are 1-based, with slot 0 empty.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class GroundController : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so the last ground to wake becomes the instance.
	/// </summary>
	public static GroundController instance;
	
	// Scene objects, set in the scene as the inspector holds them.
	public GameObject ball, bowler, bowlerBall, batsman, batsmanSkin, runner, runnerSkin, wicketKeeper, wicketKeeperBall;
	public GameObject fielder10, fielder10Ball, fielder10Skin, mainUmpire, sideUmpire;
	public GameObject stump1, stump2, stump1Crease, stump2Crease, stump1Spot, stump2Spot, stump1Collider;
	public GameObject batCollider, leftLowerLegObject, rightLowerLegObject, leftUpperLegObject, rightUpperLegObject;
	public GameObject leftShoeObject, rightShoeObject, upperBodyObject;
	public GameObject ballOriginGO, bowlingSpotGO, ballSpotAtCreaseLine, ballSpotAtStump, ballTimingOrigin, ballTimingFirstBounce, ballCatchingSpot;
	public GameObject groundCenterPoint, outOfPitch, hideBowlingInterfaceSpot, shotActivationMinLimit, shotActivationMaxLimit;
	public GameObject RHBMaxWideLimit, RHBMinWideLimit, LHBMaxWideLimit, LHBMinWideLimit;
	public GameObject RHBatsmanMaxBowlLimitGO, RHBatsmanMinBowlLimitGO, LHBatsmanMaxBowlLimitGO, LHBatsmanMinBowlLimitGO;
	public GameObject userBowlingMinLimit, userBowlingMaxLimit;
	public GameObject RHBatsmanForwardLimit, RHBatsmanBackwardLimit, LHBatsmanForwardLimit, LHBatsmanBackwardLimit;
	public GameObject RHBStickerRunningSpot, RHBNonStickerRunningSpot, runnerStickerRunningSpot, runnerNonStickerRunningSpot;
	public GameObject stickerNearCreaseSpot, stickerReachSpot, nonStickerNearCreaseSpot, nonStickerReachSpot;
	public GameObject wicketKeeperStraightBallStumping, wicketKeeperOffSideBallStumping, wicketKeeperLegSideBallStumping;
	public GameObject fielderStraightBallStumping, fielderOffSideBallStumping, fielderLegSideBallStumping;
	public GameObject slipFielderSpotForRHBSpin, slipFielder2SpotForRHBSpin;
	public GameObject umpireLeftSideSpot, umpireRightSideSpot, sideUmpireCameraSpot, introCameraPivot;
	public GameObject crowdsGO, exteriorGO, fenceGO, stadiumGO, skyboxGO;
	public Transform ballRayCastReferenceGOTransform, batsmanRefPoint;
	public Camera mainCamera, previewCamera, rightSideCamera, leftSideCamera, umpireCamera, closeUpCamera, introCamera;
	public Vector3 ballInitPosition, mainUmpireInitPosition, mainCameraPitchPosition, mainCameraInitRotation;
	public Vector3 mainCameraZoomInPosition, mainCameraZoomOutPosition;
	// The ten field settings, slots 1..noOfFielders (slot 0 unused), laid out for a right-hander.
	public Vector3[] fieldRestriction1FielderPosition, fieldRestriction2FielderPosition, fieldRestriction3FielderPosition;
	public Vector3[] fieldRestriction4FielderPosition, fieldRestriction5FielderPosition, fieldRestriction6FielderPosition;
	public Vector3[] fieldRestriction7FielderPosition, fieldRestriction8FielderPosition, fieldRestriction9FielderPosition;
	public Vector3[] fieldRestriction10FielderPosition;
	public bool fieldRestriction;
	
	// Settings.
	float DEG2RAD = Mathf.Deg2Rad, RAD2DEG = Mathf.Rad2Deg;
	float animationFPS = 30, fielderSpeed = 7, groundRadius = 65, boundaryFenceHeight = 1, ballRadius = 0.036f;
	float ballPreCatchingDistance = 2, timeBetweenBalls = 1, batsmanWaitSeconds = 0.5f, bowlerWaitSeconds = 1;
	float topDownViewZoomingSecs = 1, shotCompletionDuration = 1, wicketKeeperMaxCatchingDistance = 3;
	float introRotationSpeed = 20, batsmanInitXPos = 0, ballSpinningSpeedInX = 1800;
	bool showShadows = true, isIphone3G = false, canActivateBowler = true;
	/// <summary>
	/// Start looks up Fielder1 to Fielder9 by this count. The shadow loop maps its first nine slots
	/// to those same fielders.
	/// </summary>
	int noOfFielders = 9;
	
	// Filled in Start.
	GameModel interfaceConnector;
	BowlingSpot bowlingSpotScript;
	Transform ballTransform;
	/// <summary>
	/// These lists stay null until Start runs. ResetPlayers clears activeFielderNumber and
	/// activeFielderAction, so NewInnings and ResetAll must not be called before Start.
	/// </summary>
	Array fielder, fielderBall, fielderChasePoint, fielderAngle, fielderDistance, fielderBallDiffInAngle;
	Array activeFielderNumber, activeFielderAction, ShadowsArray, ShadowRefArray;
	Array catchCommentary, coverDriveCommentary, fourCommentary, squareCommentary;
	string[] bowledCommentary;
	
	// State of the match and of the delivery; action stays idle (10) until a delivery starts.
	int action = 10, ballNoOfBounce, currentBallNoOfRuns, currentBowlerSpinType, misFieldRandom, umpireRunDirection, bowlingSpeed;
	string battingTeam = "", battingBy, bowlingBy, currentBatsmanHand, currentBowlerHand, currentBowlerType;
	string fielder10Action = "idle", ballStatus = "", ballResult = "", shotPlayed = "", batsmanAnimation = "", boundaryAction = "";
	string stickerStatus = "", nonStickerStatus = "", wicketKeeperStatus = "", wicketKeeperAnimationClip = "";
	string postBattingStumpFielderDirection = "", postBattingWicketKeeperDirection = "";
	GameObject Striker, NonStriker, batsmanExit, sticker, nonSticker, fielderToCatchTheBall;
	Vector3 suggestedBowlingSpot;
	float ballAngle, ballBatMeetingHeight, ballProjectileAngle, ballProjectileAnglePerSecond, ballProjectileHeight;
	float ballReleasedTime, ballSpinningSpeedInZ, ballSpotLength, ballTimingFirstBounceDistance, throwingFirstBounceDistance;
	float horizontalSpeed, spinValue, shortestBallPickupDistance, currentBallStartTime, stayStartTime, topDownViewStartTime;
	float optimalShotTime, optimalShotActivationTime, batReachingTimeForOptimalShotLength, shotExecutionTime;
	float stickerSpeed, nonStickerSpeed, stickerRunningAngle, nonStickerRunningAngle, fielderThrowElapsedTime;
	float wicketKeeperAdjacentLength, wicketKeeperHypotenuse, wicketKeeperOppositeLength, wicketKeeperThetaBtwAdjAndHyp, wicketKeeperCatchingFrame;
	bool noBall, freeHit, hattrickBall, wideBall, wideBallChecked, LBW, lbwAppeal, runOut, isRunOut;
	bool ballReleased, pauseTheBall, applyBallFriction, ballOnboundaryLine, ballBoundaryReflection, ballOverTheFence, hideBowlingInterface;
	bool upArrowKeyDown, downArrowKeyDown, leftArrowKeyDown, rightArrowKeyDown, powerKeyDown, powerShot, touchDeviceShotInput;
	bool canMakeShot, batsmanTriggeredShot, batsmanMadeShot, squareLegGlance, playShotCommentary, computerBatsmanNewRunAttempt;
	bool batsmanCanMoveLeftRight, batsmanOnLeftRightMovement, userBowlerCanMoveBowlingSpot, userBowlingSpotSelected;
	bool canTakeRun, takeRun, takingRun, stopTheFielders, waitForCommentary, slipFielderWarmUpAction, slipFielder2WarmUpAction;
	bool wicketKeeperIsActive, wicketKeeperCatchingAnimationSelected, cameraToKeeper, mainCameraOnTopDownView, sideCameraSelected;
	bool playIntro, isIntro, moveCamera, isBatsmanEntry, isBatsmanExit, StrikerOnFocus;
	
	void Awake() {
		instance = this;
	}
	
	void Start() {
		// Read in Start instead of Awake, because Unity runs every Awake in a loaded scene before
		// any Start. This picks up GameModel.instance after GameModel has had its Awake.
		interfaceConnector = GameModel.instance;
		bowlingSpotScript = bowlingSpotGO.GetComponent<BowlingSpot>();
		ballTransform = ball.transform;
		// Fielder slots are 1-based: slot 0 stays empty.
		fielder = new Array(); fielderBall = new Array(); fielderChasePoint = new Array();
		fielderAngle = new Array(); fielderDistance = new Array(); fielderBallDiffInAngle = new Array();
		// The bound is inclusive, giving slots 0 to 9, with slot 0 null.
		for(int i=0; i<=noOfFielders; i++) {
			fielder[i] = i == 0 ? null : GameObject.Find("Fielder"+i);
			// The fielder's ball is found by path, as a child named Ball under each FielderN
			// object.
			fielderBall[i] = i == 0 ? null : GameObject.Find("Fielder"+i+"/Ball");
			fielderChasePoint[i] = i == 0 ? null : GameObject.Find("ChasePoint"+i);
			fielderAngle[i] = 0f;
			fielderDistance[i] = 0f;
			fielderBallDiffInAngle[i] = 0f;
		}
		activeFielderNumber = new Array();
		activeFielderAction = new Array();
		// Shadow slots: 0..8 the fielders, 9 the bowler, 10 the keeper, 11 and 12 the batsmen, 13 and 14 the umpires, 15 the ball.
		GameObject[] shadowRefs = {fielder10, wicketKeeper, batsman, runner, mainUmpire, sideUmpire, ball};
		ShadowsArray = new Array();
		ShadowRefArray = new Array();
		for(int i=0; i<16; i++) {
			ShadowsArray[i] = GameObject.Find("Shadow"+i);
			// For example, Shadow0 follows fielder[1], and Shadow11 follows shadowRefs[2], the
			// batsman.
			ShadowRefArray[i] = i < 9 ? fielder[i+1] : shadowRefs[i-9];
		}
		// Each entry is a folder name and a caption joined by a slash.
		catchCommentary = new Array("Catch/Taken high", "Catch/Safe hands", "Catch/Straight to the fielder", "Catch/Good catch", "Catch/Well taken");
		coverDriveCommentary = new Array("CoverDrive/Lovely cover drive", "CoverDrive/Through the covers", "CoverDrive/Timed to perfection");
		fourCommentary = new Array("Four/That's four", "Four/Races to the fence", "Four/Finds the gap");
		squareCommentary = new Array("Square/Cut hard", "Square/Square of the wicket");
		bowledCommentary = new string[] {"Bowled/Right in the blockhole", "Bowled/Clean bowled", "Bowled/Through the gate"};
		// Colliders start off, and the bowler's fielding double starts hidden and reset, before
		// the first delivery.
		ActivateColliders(false);
		ShowFielder10(false, true);
		InitCamera();
	}
	
	/// <summary>
	/// Sets up the ground for a new batting side: its uniforms, no extra carried over and every
	/// player back in place.
	/// </summary>
	public virtual void NewInnings() {
		// The batting side's abbrevation names the resource folder
		// "Uniform/<abbrevation>/rightBatsman". The same texture is used for the batsman and the
		// runner.
		battingTeam = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].abbrevation;
		Texture uniform = Resources.Load("Uniform/"+battingTeam+"/rightBatsman") as Texture;
		batsmanSkin.renderer.material.mainTexture = uniform;
		runnerSkin.renderer.material.mainTexture = uniform;
		// ResetPlayers does not clear noBall, so a value set on one delivery carries over within
		// the innings and is cleared only here.
		noBall = false;
		ResetPlayers();
		// Overrides the -2 that ResetPlayers leaves, so a new innings waits idle while ResetAll
		// leaves -2.
		action = 10;
	}
	
	/// <summary>
	/// The reset between deliveries: everything a delivery moves or sets goes back, then the
	/// camera zooms out to the bowler, which brings up the bowling controls.
	/// </summary>
	public virtual void ResetAll() {
		// The order matters: the reset comes first, so that fielder actions and the camera zoom
		// start from the reset positions.
		ResetPlayers();
		FielderExtraActions();
		ZoomCameraToBowler();
	}
	
	void ResetPlayers() {
		// Set to -2 to mark the just-reset state. NewInnings changes it to idle afterwards.
		action = -2;
		// Ball, shot, run, keeper and fielding state of the delivery.
		pauseTheBall = false; ballReleased = false; ballStatus = ""; ballResult = ""; boundaryAction = "";
		ballNoOfBounce = 0; ballAngle = 90; horizontalSpeed = 0; ballSpinningSpeedInZ = 0;
		// Starts at the ball's lowest point, its centre height minus its radius.
		ballProjectileAngle = 270; ballProjectileHeight = ballInitPosition.y - ballRadius; ballProjectileAnglePerSecond = 0;
		// The pickup distance starts at 1000, so any real distance measured later is smaller.
		ballBatMeetingHeight = 0; ballTimingFirstBounceDistance = 0; throwingFirstBounceDistance = 0; shortestBallPickupDistance = 1000;
		applyBallFriction = false; ballOnboundaryLine = false; ballBoundaryReflection = false; ballOverTheFence = false;
		hideBowlingInterface = false; wideBall = false; wideBallChecked = false; freeHit = false;
		lbwAppeal = false; LBW = false; runOut = false; isRunOut = false; waitForCommentary = false;
		shotPlayed = ""; batsmanAnimation = ""; powerShot = false; powerKeyDown = false; touchDeviceShotInput = false;
		upArrowKeyDown = false; downArrowKeyDown = false; leftArrowKeyDown = false; rightArrowKeyDown = false;
		canMakeShot = false; batsmanTriggeredShot = false; batsmanMadeShot = false; squareLegGlance = false;
		playShotCommentary = false; computerBatsmanNewRunAttempt = false;
		batsmanCanMoveLeftRight = false; batsmanOnLeftRightMovement = false;
		userBowlerCanMoveBowlingSpot = false; userBowlingSpotSelected = false;
		canTakeRun = false; takeRun = false; takingRun = false; currentBallNoOfRuns = 0;
		stickerStatus = ""; nonStickerStatus = ""; stickerSpeed = 0; nonStickerSpeed = 0;
		wicketKeeperStatus = ""; wicketKeeperAnimationClip = ""; wicketKeeperIsActive = false;
		wicketKeeperCatchingAnimationSelected = false; wicketKeeperOppositeLength = 0;
		postBattingStumpFielderDirection = ""; postBattingWicketKeeperDirection = "";
		stopTheFielders = false; fielderToCatchTheBall = null; fielderThrowElapsedTime = 0;
		// The integer Random.Range excludes its upper bound, so this draws 0 to 9, once per
		// delivery.
		misFieldRandom = Random.Range(0, 10);
		slipFielderWarmUpAction = false; slipFielder2WarmUpAction = false;
		// Emptied so that no fielder stays active from the previous delivery.
		activeFielderNumber.Clear();
		activeFielderAction.Clear();
		cameraToKeeper = false; mainCameraOnTopDownView = false; sideCameraSelected = false;
		
		// The ball waits in the bowler's hand; its line is reckoned from where StartBowling releases it.
		ball.transform.position = ballInitPosition;
		// The release line sits at x -0.84 for a left-arm bowler and -0.6 otherwise. It reads
		// currentBowlerHand as last set, so that value must already be updated for the new bowler.
		ballOriginGO.transform.position = new Vector3(currentBowlerHand == "left" ? -0.84f : -0.6f, 0, ballInitPosition.z);
		ShowBall(false);
		bowlerBall.renderer.enabled = true;
		ActivateColliders(false);
		ActivateStadiumAndSkybox(true);
		bowlingSpotScript.HideBowlingSpot();
		
		// The striker at his crease, the runner backing up; a left-hander is the right-hander's mirror image.
		float hand = currentBatsmanHand == "left" ? -1 : 1;
		// The batsman stands 0.5 beyond stump1Crease in z, facing back along the pitch.
		batsman.transform.position = new Vector3(batsmanInitXPos, 0, stump1Crease.transform.position.z + 0.5f);
		batsman.transform.eulerAngles = new Vector3(0, 180, 0);
		batsman.transform.localScale = new Vector3(hand, 1, 1);
		batsman.animation.Play("bt6Idle");
		runner.transform.position = new Vector3(runnerStickerRunningSpot.transform.position.x, 0, stump2Crease.transform.position.z + 1);
		runner.transform.eulerAngles = new Vector3(0, 0, 0);
		runner.animation.Play("idle");
		// Sticker and nonSticker go back to batsman and runner on every reset, whoever ended the
		// last delivery at which end.
		sticker = batsman;
		nonSticker = runner;
		
		// The bowler of this type at his mark, the other rig hidden; the bowler's fielding double waits unseen.
		bowler = GameObject.Find(currentBowlerType == "spin" ? "FastBowler" : "SpinBowler");
		ShowBowler(false);
		bowler = GameObject.Find(currentBowlerType == "spin" ? "SpinBowler" : "FastBowler");
		// The spin rig starts at z 0.66 and the fast rig at z -6.659925.
		bowler.transform.position = new Vector3(0, 0, currentBowlerType == "spin" ? 0.66f : -6.659925f);
		bowler.animation.Play("idle");
		ShowBowler(true);
		ShowFielder10(false, true);
		
		// The keeper stands further back to pace than to spin.
		wicketKeeper.transform.position = stump1Spot.transform.position + new Vector3(0, 0, currentBowlerType == "spin" ? 7 : 9);
		wicketKeeper.transform.LookAt(stump2Spot.transform);
		wicketKeeper.animation.Play("idle");
		wicketKeeperBall.renderer.enabled = false;
		stump1.animation.Play("idle");
		stump2.animation.Play("idle");
		ResetFielders();
		
		mainUmpire.transform.position = mainUmpireInitPosition;
		mainUmpire.transform.eulerAngles = Vector3.zero;
		mainUmpire.transform.localScale = Vector3.one;
		mainUmpire.animation.Play("idle");
		sideUmpire.animation.Play("idle");
		umpireRunDirection = 0;
		
		// InitCamera runs first. The field of view and the camera switches then override it,
		// leaving only the main camera on.
		InitCamera();
		mainCamera.fieldOfView = 60;
		mainCamera.enabled = true;
		previewCamera.enabled = false;
		rightSideCamera.enabled = false;
		leftSideCamera.enabled = false;
		umpireCamera.enabled = false;
		closeUpCamera.enabled = false;
	}
	
	/// <summary>
	/// Shows or hides the bowler's fielding double; reset puts it idle at its place in the
	/// bowler's follow-through, ready for a new delivery.
	/// </summary>
	public virtual void ShowFielder10(bool status, bool reset) {
		// status only changes whether the skin is drawn. Only reset moves the object or changes
		// its animation.
		fielder10Skin.renderer.enabled = status;
		if(reset) {
			// Stopping the tween first keeps a move still running from pulling the double away
			// from its reset spot.
			iTween.Stop(fielder10);
			// The reset spot is 0.5 across and 4 along z from stump2Spot, facing stump1Spot.
			fielder10.transform.position = stump2Spot.transform.position + new Vector3(0.5f, 0, 4);
			fielder10.transform.LookAt(stump1Spot.transform);
			fielder10.animation.Play("idle");
			fielder10Ball.renderer.enabled = false;
			fielder10Action = "idle";
		}
	}
	
	public virtual void ShowBowler(bool status) {
		// Every child renderer is set, so the whole rig shows or hides while its object stays
		// active.
		foreach(Renderer r in bowler.GetComponentsInChildren<Renderer>())
			r.enabled = status;
	}
	
	/// <summary>
	/// A boundary's caption goes up on the stadium's big screen, and the main camera turns to it.
	/// </summary>
	public virtual void ZoomToJumbotron() {
		// Looked up by name on each call. If appCaption is absent, the camera is left as it is.
		GameObject caption = GameObject.Find("appCaption");
		if(caption != null)
			mainCamera.transform.LookAt(caption.transform);
	}
}
