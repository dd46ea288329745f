// The "Ground" scene: the pitch and field, the players and cameras that GroundController holds, and the
// batsman prefabs. The pitch runs along +z from the bowler's stumps (z 0) to the striker's (z 20.12);
// a right-hander's off side is -x. Art is blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The striker stands at z 19.4, 0.72 short of his stumps at 20.12 and 0.5 behind his crease at
	/// 18.9. Field measures every fielder's place from this z, and the batsman's forward and
	/// backward limits share it.
	/// </summary>
	const float StrikerZ = 19.4f;

	/// <summary>
	/// The match screens come first and BuildTriggers comes last. BuildTriggers reads the ball's
	/// GroundController and the positions of both sets of stumps and the ground centre, so all of
	/// these must already be placed when it runs.
	/// </summary>
	static void BuildGround()
	{
		BuildMatchScreens();
		// The ball starts at the release point (-0.6, 2.1, 1.5). BallOrigin shares its x and z,
		// and BowlerBall shares its x and height.
		GameObject ball = Obj("Ball", null, -0.6f, 2.1f, 1.5f);
		ball.AddComponent<Rigidbody>();
		// The box is 7.2 cm a side around the ball's centre. Box makes it a trigger, but
		// BuildTriggers later turns it solid.
		Box(ball, 0, 0, 0, 0.072f, 0.072f, 0.072f);
		// GroundController lives on the ball object itself. BuildTriggers finds it again with
		// ball.GetComponent.
		GroundController gc = ball.AddComponent<GroundController>();
		gc.ball = ball;
		// This is read straight after the ball is placed, so it holds the start point above.
		gc.ballInitPosition = ball.transform.position;

		// Stump2 stands at the bowler's end (z 0) and Stump1 at the striker's (z 20.12), 20.12
		// apart.
		gc.stump2 = Animated("Stump2", null, 0, 0, 0);
		gc.stump1 = Animated("Stump1", null, 0, 0, 20.12f);
		// Each collider is 0.23 wide and 0.72 tall with its centre 0.36 up, so it spans the ground
		// to 0.72. Only Stump1's collider object is kept on the controller.
		Box(Obj("Stump2Collider", gc.stump2), 0, 0.36f, 0, 0.23f, 0.72f, 0.05f);
		gc.stump1Collider = Obj("Stump1Collider", gc.stump1);
		Box(gc.stump1Collider, 0, 0.36f, 0, 0.23f, 0.72f, 0.05f);
		gc.stump2Spot = Obj("Stump2Spot", null, 0, 0, 0);
		gc.stump1Spot = Obj("Stump1Spot", null, 0, 0, 20.12f);
		// Each crease is 1.22 inside its stumps: 0 + 1.22 and 20.12 - 1.22 = 18.9.
		gc.stump2Crease = Obj("Stump2Crease", null, 0, 0, 1.22f);
		gc.stump1Crease = Obj("Stump1Crease", null, 0, 0, 18.9f);
		gc.groundCenterPoint = Obj("GroundCenter", null, 0, 0, 10);
		// There are four boards 67 from the ground centre at z 10. For i 0 and 1 they stand at x
		// ±67, z 10. For i 2 and 3 they stand at x 0 with z 77 (77 - 10 = 67) and z -57 (10 -
		// (-57) = 67).
		for (int i = 0; i < 4; i++)
		{
			float x = i == 0 ? 67 : i == 1 ? -67 : 0, z = i == 2 ? 77 : i == 3 ? -57 : 10;
			// The boards at x ±67 are thin in x and 40 long in z; those at x 0 are the other way
			// round. Each is 1 tall, centred 0.5 up, so it stands on the ground.
			Box(Obj("Board", null, x, 0, z), 0, 0.5f, 0, x == 0 ? 40 : 0.3f, 1, x == 0 ? 0.3f : 40);
		}

		// The delivery's markers and limits.
		gc.ballOriginGO = Obj("BallOrigin", null, -0.6f, 0, 1.5f);
		// The bowling spot starts 5.12 short of the striker's stumps.
		gc.bowlingSpotGO = Obj("BowlingSpot", null, 0, 0, 15);
		gc.bowlingSpotGO.AddComponent<BowlingSpot>();
		gc.ballSpotAtCreaseLine = Obj("BallSpotAtCreaseLine", null, 0, 0, 18.9f);
		gc.ballSpotAtStump = Obj("BallSpotAtStump", null, 0, 0, 20.12f);
		gc.ballTimingOrigin = Obj("BallTimingOrigin");
		gc.ballTimingFirstBounce = Obj("BallTimingFirstBounce");
		gc.ballCatchingSpot = Obj("BallCatchingSpot");
		gc.ballRayCastReferenceGOTransform = Obj("BallRayCastReference").transform;
		gc.hideBowlingInterfaceSpot = Obj("HideBowlingInterfaceSpot", null, 0, 0, 5);
		// A shot can be started only while the ball is between z 9 and z 18.3, just short of the
		// striker's crease.
		gc.shotActivationMinLimit = Obj("ShotActivationMinLimit", null, 0, 0, 9);
		gc.shotActivationMaxLimit = Obj("ShotActivationMaxLimit", null, 0, 0, 18.3f);
		gc.outOfPitch = Obj("OutOfPitch", null, 0, 0, 21);
		// The wide limits lie on the striker's crease. The right-hander's run from -0.9 (off side)
		// to 0.7, and the left-hander's mirror them across x 0.
		gc.RHBMinWideLimit = Obj("RHBMinWideLimit", null, -0.9f, 0, 18.9f);
		gc.RHBMaxWideLimit = Obj("RHBMaxWideLimit", null, 0.7f, 0, 18.9f);
		gc.LHBMinWideLimit = Obj("LHBMinWideLimit", null, -0.7f, 0, 18.9f);
		gc.LHBMaxWideLimit = Obj("LHBMaxWideLimit", null, 0.9f, 0, 18.9f);
		// Each pair mirrors the other by the sign of x. The "max" spot is nearer the bowler (z 12)
		// and the "min" spot nearer the striker (z 18.5).
		gc.RHBatsmanMaxBowlLimitGO = Obj("RHBatsmanMaxBowlLimit", null, -0.5f, 0, 12);
		gc.RHBatsmanMinBowlLimitGO = Obj("RHBatsmanMinBowlLimit", null, 0.15f, 0, 18.5f);
		gc.LHBatsmanMaxBowlLimitGO = Obj("LHBatsmanMaxBowlLimit", null, 0.5f, 0, 12);
		gc.LHBatsmanMinBowlLimitGO = Obj("LHBatsmanMinBowlLimit", null, -0.15f, 0, 18.5f);
		// The user's bowling area spans x -1 to 0.6 and z 9 to 19.5.
		gc.userBowlingMinLimit = Obj("UserBowlingMinLimit", null, -1, 0, 19.5f);
		gc.userBowlingMaxLimit = Obj("UserBowlingMaxLimit", null, 0.6f, 0, 9);
		// These are 0.6 either side of the striker at his z, with the right-hander's forward side
		// at -x and the left-hander's at +x.
		gc.RHBatsmanForwardLimit = Obj("RHBatsmanForwardLimit", null, -0.6f, 0, StrikerZ);
		gc.RHBatsmanBackwardLimit = Obj("RHBatsmanBackwardLimit", null, 0.6f, 0, StrikerZ);
		gc.LHBatsmanForwardLimit = Obj("LHBatsmanForwardLimit", null, 0.6f, 0, StrikerZ);
		gc.LHBatsmanBackwardLimit = Obj("LHBatsmanBackwardLimit", null, -0.6f, 0, StrikerZ);

		// Running between the wickets: the batsman's lane at x 0.4, the runner's at x 1.
		gc.RHBStickerRunningSpot = Obj("RHBStickerRunningSpot", null, 0.4f, 0, -6);
		// The running targets lie about 6 beyond each set of stumps (0 → -6, 20.12 → 26), so they
		// sit well past both creases at 1.22 and 18.9.
		gc.RHBNonStickerRunningSpot = Obj("RHBNonStickerRunningSpot", null, 0.4f, 0, 26);
		gc.runnerStickerRunningSpot = Obj("RunnerStickerRunningSpot", null, 1, 0, -6);
		gc.runnerNonStickerRunningSpot = Obj("RunnerNonStickerRunningSpot", null, 1, 0, 26);
		// The near-crease spots are about 1.5 inside each crease (2.7 - 1.22, 18.9 - 17.4). The
		// reach spots lie on the creases themselves.
		gc.stickerNearCreaseSpot = Obj("StickerNearCreaseSpot", null, 0, 0, 2.7f);
		gc.stickerReachSpot = Obj("StickerReachSpot", null, 0, 0, 1.22f);
		gc.nonStickerNearCreaseSpot = Obj("NonStickerNearCreaseSpot", null, 0, 0, 17.4f);
		gc.nonStickerReachSpot = Obj("NonStickerReachSpot", null, 0, 0, 18.9f);
		// The keeper's stumping spots are behind the striker's stumps and the fielder's behind the
		// bowler's. The off-side spots are at x -0.8 and the leg-side spots at +0.8, by the
		// right-hander's convention.
		gc.wicketKeeperStraightBallStumping = Obj("KeeperStraightStumping", null, 0, 0, 20.6f);
		gc.wicketKeeperOffSideBallStumping = Obj("KeeperOffSideStumping", null, -0.8f, 0, 20.3f);
		gc.wicketKeeperLegSideBallStumping = Obj("KeeperLegSideStumping", null, 0.8f, 0, 20.3f);
		gc.fielderStraightBallStumping = Obj("FielderStraightStumping", null, 0, 0, -0.5f);
		gc.fielderOffSideBallStumping = Obj("FielderOffSideStumping", null, -0.8f, 0, -0.2f);
		gc.fielderLegSideBallStumping = Obj("FielderLegSideStumping", null, 0.8f, 0, -0.2f);
		gc.slipFielderSpotForRHBSpin = Obj("SlipSpotForSpin", null, -1, 0, 21.5f);
		gc.slipFielder2SpotForRHBSpin = Obj("Slip2SpotForSpin", null, 1.5f, 0, 17.5f);
		// The umpire spots stand 4 either side of the pitch, level with the bowler's crease.
		gc.umpireLeftSideSpot = Obj("UmpireLeftSideSpot", null, -4, 0, 1.22f);
		gc.umpireRightSideSpot = Obj("UmpireRightSideSpot", null, 4, 0, 1.22f);
		// This spot is level with the striker's crease, 10 nearer the pitch than the side umpire
		// at x 25.
		gc.sideUmpireCameraSpot = Obj("SideUmpireCameraSpot", null, 15, 0, 18.9f);
		gc.introCameraPivot = Obj("IntroCameraPivot", null, 0, 0, 10);
		gc.crowdsGO = Obj("Crowds");
		gc.exteriorGO = Obj("Exterior");
		gc.fenceGO = Obj("Fence");
		gc.stadiumGO = Obj("Stadium");
		gc.skyboxGO = Obj("Skybox");

		// The players. The batsman faces the bowler; his bat and body are the boxes the ball's ray finds,
		// with a gap between bat and pads in line with the stumps.
		gc.batsman = Animated("Batsman", null, 0, 0, StrikerZ);
		// A yaw of 180 turns him to face -z, towards the bowler. His local +x then points to world
		// -x.
		gc.batsman.transform.eulerAngles = new Vector3(0, 180, 0);
		gc.batsmanSkin = Obj("BatsmanSkin", gc.batsman);
		gc.batsmanRefPoint = Obj("RefPoint", gc.batsman, 0, 1.8f, 0).transform;
		// With the 180 yaw, the bat's centre at local x 0.275 lands at world -0.275, the off side,
		// and spans -0.5 to -0.05. The legs at local -0.09 land at world 0.09 and span 0.02 to
		// 0.16, which leaves the gap over x 0. The bat is 0.7 in front of him (z 18.7) and the
		// pads 0.15 in front (z 19.25).
		gc.batCollider = Part("BatCollider", gc.batsman, 0.275f, 0.5f, 0.7f, 0.45f, 1, 0.1f);
		gc.leftShoeObject = Part("LeftShoe", gc.batsman, -0.09f, 0.05f, 0.15f, 0.14f, 0.1f, 0.2f);
		gc.rightShoeObject = Part("RightShoe", gc.batsman, -0.25f, 0.05f, 0.15f, 0.14f, 0.1f, 0.2f);
		gc.leftLowerLegObject = Part("LeftLowerLeg", gc.batsman, -0.09f, 0.3f, 0.15f, 0.14f, 0.4f, 0.2f);
		gc.rightLowerLegObject = Part("RightLowerLeg", gc.batsman, -0.25f, 0.3f, 0.15f, 0.14f, 0.4f, 0.2f);
		gc.leftUpperLegObject = Part("LeftUpperLeg", gc.batsman, -0.09f, 0.7f, 0.15f, 0.14f, 0.4f, 0.2f);
		gc.rightUpperLegObject = Part("RightUpperLeg", gc.batsman, -0.25f, 0.7f, 0.15f, 0.14f, 0.4f, 0.2f);
		gc.upperBodyObject = Part("UpperBody", gc.batsman, -0.2f, 1.2f, 0.15f, 0.4f, 0.6f, 0.25f);
		// The runner starts in his lane at x 1, on the bowler's crease.
		gc.runner = Animated("Runner", null, 1, 0, 1.22f);
		gc.runnerSkin = Obj("RunnerSkin", gc.runner);
		// The keeper stands at z 32, 11.88 behind the striker's stumps. He and fielder10 each
		// carry a child named Ball 1 above their feet.
		gc.wicketKeeper = Animated("WicketKeeper", null, 0, 0, 32);
		gc.wicketKeeperBall = Obj("Ball", gc.wicketKeeper, 0, 1, 0);
		gc.fielder10 = Animated("Fielder10", null, 0.5f, 0, 4);
		gc.fielder10Skin = Obj("Skin", gc.fielder10);
		gc.fielder10Ball = Obj("Ball", gc.fielder10, 0, 1, 0);
		gc.mainUmpireInitPosition = new Vector3(0, 0, -1.5f);
		// This matches mainUmpireInitPosition above: 1.5 behind the bowler's stumps.
		gc.mainUmpire = Animated("MainUmpire", null, 0, 0, -1.5f);
		gc.sideUmpire = Animated("SideUmpire", null, 25, 0, 18.9f);
		// A yaw of 270 turns the side umpire to face -x, towards the pitch.
		gc.sideUmpire.transform.eulerAngles = new Vector3(0, 270, 0);
		// The ten field settings, the fielders standing in the first; 1 to 5 keep all but two inside the circle.
		gc.fieldRestriction1FielderPosition = Field(100, 14, 104, 14, 180, 27, 215, 27, 250, 27, 290, 27, 330, 27, 0, 27, 60, 55);
		gc.fieldRestriction2FielderPosition = Field(100, 14, 150, 27, 180, 27, 215, 27, 250, 27, 290, 27, 330, 27, 10, 27, 120, 55);
		gc.fieldRestriction3FielderPosition = Field(100, 14, 150, 27, 190, 27, 225, 27, 250, 27, 290, 27, 320, 27, 355, 57, 60, 55);
		gc.fieldRestriction4FielderPosition = Field(100, 14, 160, 27, 200, 27, 235, 27, 260, 27, 285, 27, 330, 27, 10, 27, 125, 55);
		gc.fieldRestriction5FielderPosition = Field(100, 14, 140, 27, 180, 27, 215, 27, 250, 27, 290, 27, 340, 58, 10, 27, 45, 27);
		gc.fieldRestriction6FielderPosition = Field(105, 16, 180, 27, 215, 58, 250, 60, 290, 60, 330, 27, 0, 58, 60, 55, 120, 55);
		gc.fieldRestriction7FielderPosition = Field(105, 16, 170, 58, 210, 27, 245, 27, 295, 60, 330, 58, 10, 27, 60, 55, 125, 55);
		gc.fieldRestriction8FielderPosition = Field(105, 16, 180, 58, 220, 58, 250, 27, 290, 27, 335, 58, 5, 58, 55, 55, 130, 55);
		gc.fieldRestriction9FielderPosition = Field(105, 16, 160, 27, 200, 58, 250, 60, 290, 27, 320, 27, 350, 58, 40, 27, 120, 55);
		gc.fieldRestriction10FielderPosition = Field(105, 16, 175, 58, 215, 58, 255, 60, 285, 60, 330, 58, 5, 58, 60, 55, 120, 55);

		// Fielders 1 to 9 are spawned at the places of the first setting, and index 0 of that
		// array is skipped. Each fielder gets a Ball child 1 up and an unparented ChasePoint.
		for (int i = 1; i <= 9; i++)
		{
			Vector3 p = gc.fieldRestriction1FielderPosition[i];
			Obj("Ball", Animated("Fielder" + i, null, p.x, 0, p.z), 0, 1, 0);
			Obj("ChasePoint" + i);
		}
		// Sixteen Shadow objects are made at the default place with no parent.
		for (int i = 0; i < 16; i++) Obj("Shadow" + i);
		// Only the fast bowler's rig is stored on the controller. The fast run-up starts at z
		// -6.66 and lasts 3.2, with release at 2.6. The spin run-up starts at z 0.66 and lasts 2,
		// with release at 1.5.
		gc.bowler = BowlerRig("FastBowler", -6.659925f, 3.2f, 0.2f, 2, 2.6f, 3);
		BowlerRig("SpinBowler", 0.66f, 2, 0.2f, 1, 1.5f, 1.9f);
		// BowlerBall sits at the ball's release height and x, on the bowler's stumps.
		gc.bowlerBall = Obj("BowlerBall", null, -0.6f, 2.1f, 0);

		// The cameras.
		gc.mainCameraPitchPosition = new Vector3(0, 4, -14);
		gc.mainCameraInitRotation = new Vector3(10, 0, 0);
		gc.mainCameraZoomInPosition = new Vector3(0, 2.5f, 2);
		gc.mainCameraZoomOutPosition = new Vector3(0, 4, -14);
		gc.mainCamera = Add<Camera>("MainCamera", null, 0, 4, -14);
		// The preview camera hangs 90 above the ground centre, pitched 90 so that it looks
		// straight down.
		gc.previewCamera = Add<Camera>("PreviewCamera", null, 0, 90, 10);
		gc.previewCamera.transform.eulerAngles = new Vector3(90, 0, 0);
		// The side cameras sit 45 either side of the ground centre, pitched 10 down. Yaw 90 at x
		// -45 faces +x, and yaw 270 at x +45 faces -x, so both look at the pitch.
		gc.rightSideCamera = Add<Camera>("RightSideCamera", null, -45, 10, 10);
		gc.rightSideCamera.transform.eulerAngles = new Vector3(10, 90, 0);
		gc.leftSideCamera = Add<Camera>("LeftSideCamera", null, 45, 10, 10);
		gc.leftSideCamera.transform.eulerAngles = new Vector3(10, 270, 0);
		gc.umpireCamera = Add<Camera>("UmpireCamera");
		gc.closeUpCamera = Add<Camera>("CloseUpCamera", null, 0, 2, 14);
		gc.introCamera = Add<Camera>("IntroCamera");
		// Only the main camera is left enabled.
		foreach (Camera c in new Camera[] { gc.previewCamera, gc.rightSideCamera, gc.leftSideCamera, gc.umpireCamera, gc.closeUpCamera, gc.introCamera })
			c.enabled = false;

		BuildTriggers(ball);
	}

	/// <summary>
	/// Each prefab is registered as a factory that builds a fresh object. The uniform texture key
	/// is built from each team's abbrevation in CONTROLLER.TeamList.
	/// </summary>
	static void RegisterGroundPrefabs()
	{
		Resources.RegisterPrefab("BatsmanEntry", () =>
		{
			GameObject entry = new GameObject("BatsmanEntry");
			Animation a = entry.AddComponent<Animation>();
			// This adds three looping clips, Entry0 to Entry2, of lengths 4, 5 and 6.
			for (int i = 0; i < 3; i++) a.AddClip("Entry" + i, 4 + i, WrapMode.Loop);
			Obj("batsman", Obj("Armature", entry));
			return entry;
		});
		Resources.RegisterPrefab("BatsmanExit", () =>
		{
			GameObject exit = new GameObject("BatsmanExit");
			exit.AddComponent<Animation>();
			Obj("Bone", Obj("Armature", exit));
			return exit;
		});
		foreach (Team team in CONTROLLER.TeamList)
			Resources.Register("Uniform/" + team.abbrevation + "/rightBatsman", new Texture());
	}

	/// <summary>
	/// This gives an object an Animation component, so that callers such as BowlerRig can add clips
	/// to it.
	/// </summary>
	static GameObject Animated(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<Animation>();
		return go;
	}

	/// <summary>
	/// Every box is made a trigger. Callers that need a solid one clear isTrigger afterwards, as
	/// BuildTriggers does for the ball and stumps. The centre is a local offset, so a centre of
	/// 0.36 with height 0.72 spans 0 to 0.72.
	/// </summary>
	static void Box(GameObject go, float x, float y, float z, float sx, float sy, float sz)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(x, y, z);
		box.size = new Vector3(sx, sy, sz);
	}

	// A part of the batsman's body, as a box at its place in his own space.
	static GameObject Part(string name, GameObject batsman, float x, float y, float z, float sx, float sy, float sz)
	{
		// The box has no offset, so it is centred on the part's own position.
		GameObject part = Obj(name, batsman, x, y, z);
		Box(part, 0, 0, 0, sx, sy, sz);
		return part;
	}

	// A bowler's rig whose run-up clip zooms the camera, fixes the spot, releases the ball and hands over to his fielding double.
	static GameObject BowlerRig(string name, float z, float length, float zoom, float freeze, float release, float hide)
	{
		GameObject rig = Animated(name, null, 0, 0, z);
		// The inner calls run first, so the chain is built as
		// rig/Armature/Bone/hip/spin/ShadowRef.
		Obj("ShadowRef", Obj("spin", Obj("hip", Obj("Bone", Obj("Armature", rig)))));
		rig.AddComponent<BowlerController>();
		// Both rigs give the event times in the order zoom < freeze < release < hide, all within
		// the clip's length. WrapMode.Once plays the run-up a single time.
		rig.animation.AddClip("BowlerRunupEdit", length, WrapMode.Once, new AnimationEvent(zoom, "TriggerCameraZoom"),
			new AnimationEvent(freeze, "FreezeTheBowlingSpot"), new AnimationEvent(release, "ReleaseTheBall"), new AnimationEvent(hide, "HideBowler"));
		return rig;
	}

	// Fielders 1..9 for a right-hander, each at (angle, distance) from the striker: 0 square on the leg
	// side, 90 behind him, 180 square on the off side, 270 straight back past the bowler.
	static Vector3[] Field(params float[] places)
	{
		// Index 0 stays Vector3.zero, so fielders are read from 1 to 9.
		Vector3[] field = new Vector3[10];
		for (int i = 1; i <= 9; i++)
		{
			// Fielder i takes places[2i-2] as the angle and places[2i-1] as the distance, so a
			// call needs 18 values. For example, (100, 14) gives x = 14·cos 100° ≈ -2.43 and z =
			// 19.4 + 14·sin 100° ≈ 33.19, which is behind the striker and a little to the off
			// side.
			float a = places[2 * i - 2] * Mathf.Deg2Rad, d = places[2 * i - 1];
			field[i] = new Vector3(d * Mathf.Cos(a), 0, StrikerZ + d * Mathf.Sin(a));
		}
		return field;
	}
}
