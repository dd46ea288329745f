using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// A delivery plays out in the Ground scene to each kind of result, with the player batting
// (the computer bowls) or bowling (the computer bats). Random is seeded as the first ball is set up.
[Collection("Game")]
public class DeliveryTests
{
	GroundController gc;
	Team batting;

	// A one-over match with the first two teams and the given field setting, played through the intro and
	// both cards to the first ball.
	void StartMatch(bool playerBats, int seed, int field = 1)
	{
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.meFirstBatting = playerBats ? 1 : 0;
		CONTROLLER.oversSelectedIndex = 0;
		CONTROLLER.isConfidenceLevel = false;
		CONTROLLER.fielderChangeIndex = field;
		CONTROLLER.computerFielderChangeIndex = field;
		GameModel.isGamePaused = false;
		Scenes.Start("Ground");
		Engine.Run(12);
		Key(KeyCode.S);
		UnityEngine.Random.InitState(seed);
		Key(KeyCode.S);
		gc = GroundController.instance;
		batting = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
	}

	static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Run(0.1f);
	}

	static void Until(Func<bool> done)
	{
		for (float t = 0; t < 20 && !done(); t += Engine.FrameStep) Engine.Step();
	}

	// The player bowling: locks the speed meter once it shows the given bar.
	static void LockSpeed(int bar)
	{
		Transform controls = BowlingControls.instance.transform;
		Until(() => controls.localPosition != CONTROLLER.HIDEPOS && !BowlingControls.instance.SpeedMeter[bar].IsHidden());
		Key(KeyCode.S);
	}

	// Once the run-up starts, puts the bowling spot at spotZ on the line from the release that crosses x at z.
	void Aim(float spotZ, float x, float z)
	{
		Until(() => gc.bowlingSpotGO.renderer.enabled);
		Vector3 origin = gc.ballOriginGO.transform.position;
		float k = (z - spotZ) / (spotZ - origin.z);
		gc.bowlingSpotGO.transform.position = new Vector3((x + origin.x * k) / (1 + k), 0, spotZ);
	}

	// The player batting: plays a shot in the arrow's direction, with power if asked, once the ball passes z.
	void Shot(KeyCode arrow, bool power, float z = 10)
	{
		Aim(15, -0.27f, 18.7f);
		Until(() => gc.ball.transform.position.z > z);
		Input.HoldKey(arrow);
		if (power) Input.HoldKey(KeyCode.A);
		Key(KeyCode.S);
		Input.ReleaseKey(arrow);
		Input.ReleaseKey(KeyCode.A);
	}

	string Status()
	{
		return batting.PlayerList[0].BatsmanList.Status;
	}

	[Fact]
	public void ShotAndRunScoresRuns()
	{
		StartMatch(true, 5);
		Shot(KeyCode.LeftArrow, false);
		// The computer's first bowler, a right-arm off-spinner, draws his angle between 0 and -60: the ball turns.
		Assert.True(CONTROLLER.BowlingAngle > 0);
		Engine.Run(0.6f);
		Key(KeyCode.D);
		Engine.Run(12);
		Assert.Equal("1/0", batting.currentMatchScores + "/" + batting.currentMatchWickets);
	}

	// A drive played as the ball passes the crease: the swing is sped up to its cap, not run backwards.
	[Fact]
	public void LateDriveSwingsForward()
	{
		StartMatch(true, 5);
		Shot(KeyCode.DownArrow, false, 18.2f);
		Assert.True(gc.batsman.animation["bt6StraightDrive"].time > 0);
	}

	// The fielder's roll on this ball is a misfield: the ball runs on past him to the rope.
	[Fact]
	public void MisfieldRunsOnToTheRope()
	{
		StartMatch(true, 16);
		Shot(KeyCode.DownArrow, false);
		Engine.Run(12);
		Assert.Equal(4, batting.currentMatchScores);
	}

	[Fact]
	public void LoftedShotClearsTheBoundary()
	{
		StartMatch(true, 7);
		Shot(KeyCode.RightArrow, true);
		Engine.Run(10);
		Assert.Equal(6, batting.currentMatchScores);
		Assert.Equal(1, batting.PlayerList[0].BatsmanList.Sixes);
	}

	[Fact]
	public void LoftedShotIsCaught()
	{
		StartMatch(true, 1, 6);
		Shot(KeyCode.DownArrow, true);
		Engine.Run(12);
		Assert.Equal(1, batting.currentMatchWickets);
		Assert.StartsWith("ct", Status());
	}

	// A late single: the non-striker is run out at the keeper's end. The computer's meter never reaches a
	// no-ball, so the ball is marked a no-ball or a free hit as it is played.
	[Theory]
	[InlineData(null, "0/1 in 1")]
	[InlineData("noBall", "1/1 in 0")]
	[InlineData("freeHit", "0/1 in 1")]
	public void LateSingleIsRunOut(string extra, string score)
	{
		StartMatch(true, 4);
		Shot(KeyCode.RightArrow, false);
		if (extra != null) Private(extra).SetValue(gc, true);
		Engine.Run(1.2f);
		Key(KeyCode.D);
		Engine.Run(12);
		Assert.Equal(score, batting.currentMatchScores + "/" + batting.currentMatchWickets + " in " + batting.currentMatchBalls);
		Assert.Equal("run out", batting.PlayerList[1].BatsmanList.Status);
	}

	// A second fielder beside the one going for the pickup: the first to pick the ball up stops the
	// other, and the ball is scored once.
	[Fact]
	public void BallTwoFieldersReachIsScoredOnce()
	{
		StartMatch(true, 5);
		Shot(KeyCode.LeftArrow, false);
		UnityScript.Lang.Array number = (UnityScript.Lang.Array)Private("activeFielderNumber").GetValue(gc);
		UnityScript.Lang.Array action = (UnityScript.Lang.Array)Private("activeFielderAction").GetValue(gc);
		int first = -1;
		Until(() => (first = Enumerable.Range(0, action.length).FirstOrDefault(i => (string)action[i] == "pickupAttempt", -1)) >= 0);
		int other = (int)number[first] % 9 + 1;
		GameObject.Find("Fielder" + other).transform.position = GameObject.Find("Fielder" + number[first]).transform.position;
		number.Push(other);
		action.Push("pickupAttempt");
		Engine.Run(12);
		Assert.Equal(1, batting.currentMatchBalls);
	}

	// GroundController's private field of that name.
	static FieldInfo Private(string name)
	{
		return typeof(GroundController).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
	}

	[Fact]
	public void BallWideOfOffStumpIsAWide()
	{
		StartMatch(false, 1);
		LockSpeed(4);
		Aim(15, -1.3f, 18.9f);
		Key(KeyCode.S);
		Engine.Run(12);
		Assert.Equal(1, batting.currentMatchExtras);
		Assert.Equal(0, batting.currentMatchBalls);
	}

	[Fact]
	public void FullSpeedIsANoBallAndTheNextBallAFreeHit()
	{
		StartMatch(false, 41, 6);
		LockSpeed(9);
		// On the spot where it lies: the shot is caught, not out, and the fielder throws it in; a run and the extra.
		Until(() => gc.bowlingSpotGO.renderer.enabled);
		Key(KeyCode.S);
		Engine.Run(12);
		Assert.Equal("2/0 in 0", batting.currentMatchScores + "/" + batting.currentMatchWickets + " in " + batting.currentMatchBalls);
		// The free hit: through the gate onto the stumps, and not out.
		LockSpeed(4);
		Aim(17, -0.02f, 18.7f);
		Key(KeyCode.S);
		Engine.Run(12);
		Assert.Equal("2/0 in 1", batting.currentMatchScores + "/" + batting.currentMatchWickets + " in " + batting.currentMatchBalls);
	}

	[Fact]
	public void BallThroughTheGateIsBowled()
	{
		StartMatch(false, 1);
		LockSpeed(4);
		Aim(17, -0.02f, 18.7f);
		Key(KeyCode.S);
		Engine.Run(12);
		Assert.Equal(1, batting.currentMatchWickets);
		Assert.StartsWith("b ", Status());
	}

	[Fact]
	public void BallOnThePadsInLineIsLbw()
	{
		StartMatch(false, 1);
		LockSpeed(4);
		Aim(17, 0.04f, 19.15f);
		Key(KeyCode.S);
		Engine.Run(14);
		Assert.Equal(1, batting.currentMatchWickets);
		Assert.StartsWith("lbw ", Status());
	}

	// The last wicket: no next ball resets the ground, and the ball off the pads must not roll on to
	// the rope and be scored again.
	[Fact]
	public void LastWicketLbwIsCountedOnce()
	{
		StartMatch(false, 1);
		batting.currentMatchWickets = CONTROLLER.totalWickets - 1;
		LockSpeed(4);
		Aim(17, 0.04f, 19.15f);
		Key(KeyCode.S);
		Engine.Run(100);
		Assert.Equal("0/10 in 1", batting.currentMatchScores + "/" + batting.currentMatchWickets + " in " + batting.currentMatchBalls);
	}
}
