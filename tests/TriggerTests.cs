/*
 * Tests the Ground scene's trigger scripts by placing the ball directly and stepping one frame,
 * then checking the speed, spin state, score, log and camera the triggers leave behind. Each test
 * restarts the scene through StartGround, which must run before MoveBall because it fills ball and
 * state.
 */
using UnityEngine;
using Xunit;

// The ground's trigger scripts in the Ground scene: the ball's BallController state is set as GroundController
// sets it, and the ball is moved a frame at a time as GroundController moves it.
[Collection("Game")]
public class TriggerTests
{
	GameObject ball;
	BallController state;

	void StartGround()
	{
		Scenes.Start("Ground");
		// Past the new innings' reset, which puts the ball back in the bowler's hand.
		Engine.Run(2);
		ball = GroundController.instance.gameObject;
		state = ball.GetComponent<BallController>();
	}

	/// <summary>
	/// Teleports rather than simulating flight, so leaving a trigger and coming back is what makes
	/// a second contact.
	/// </summary>
	void MoveBall(float x, float y, float z)
	{
		ball.transform.position = new Vector3(x, y, z);
		Engine.Step();
	}

	[Fact]
	public void PitchSpinsTheBallOnItsFirstContact()
	{
		StartGround();
		state.spinningStat = "left";
		ball.rigidbody.velocity = new Vector3(3, 0, 0);
		// At y 0.036 and z 15 the ball touches the pitch, and left spin takes x from 3 to 5 and
		// marks the spin settled.
		MoveBall(0, 0.036f, 15);
		Assert.Equal(5, ball.rigidbody.velocity.x, 3);
		Assert.Equal("settled", state.spinningStat);
		// Lifting to y 1 and dropping back gives a fresh contact, but a settled ball keeps x at 5.
		MoveBall(0, 1, 15);
		MoveBall(0, 0.036f, 15);
		Assert.Equal(5, ball.rigidbody.velocity.x, 3);
		// Right spin takes x from 5 back to 3.
		state.spinningStat = "right";
		MoveBall(0, 1, 15);
		MoveBall(0, 0.036f, 15);
		Assert.Equal(3, ball.rigidbody.velocity.x, 3);
	}

	[Fact]
	public void StumpsHandOverToTheUmpiresView()
	{
		StartGround();
		// Two steps, at z 19.8 then 20.12, carry the ball into the stumps.
		MoveBall(0, 0.3f, 19.8f);
		MoveBall(0, 0.3f, 20.12f);
		Assert.Contains(Engine.Log, l => l.StartsWith("BOWLED!"));
		Engine.Run(1.5f);
		Assert.Equal(new Vector3(0, 2, 2), GroundController.instance.mainCamera.transform.position);
	}

	[Fact]
	public void BoundaryScoresFourAndSixAndItsCaptionClicksAwayAfterFourSeconds()
	{
		StartGround();
		ScoreManager score = GameObject.Find("scoreManager").GetComponent<ScoreManager>();
		BoundaryController boundary = GameObject.Find("Boundary0").GetComponent<BoundaryController>();
		state.contact = true;
		state.contactStat = "fOut";
		// At z 74 the ball is still inside the rope, so no runs are scored yet.
		MoveBall(0, 0.5f, 74);
		Assert.Equal(0, score.runs);
		MoveBall(0, 0.5f, 76);
		Assert.Equal(new[] { 4, 1, 0 }, new[] { score.runs, score.fours, score.sixes });
		Assert.NotNull(GameObject.Find("appCaption"));
		// Past the rope, the ball's z speed drops from 10 to 1.
		ball.rigidbody.velocity = new Vector3(0, 0, 10);
		MoveBall(0, 0.5f, 90);
		Assert.Equal(1, ball.rigidbody.velocity.z, 3);

		// A click at 3.5 seconds leaves the caption, and one at 4 seconds removes it.
		Engine.Run(3.5f);
		boundary.SendMessage("OnClick");
		Engine.Step();
		Assert.NotNull(GameObject.Find("appCaption"));
		Engine.Run(0.5f);
		boundary.SendMessage("OnClick");
		Engine.Step();
		Assert.Null(GameObject.Find("appCaption"));
		Assert.Contains("CLICKED", Engine.Log);

		// With sOut and a height of 20, crossing the rope scores six, taking runs from 4 to 10.
		state.contactStat = "sOut";
		MoveBall(0, 0.5f, -54);
		MoveBall(0, 20, -56);
		Assert.Equal(new[] { 10, 1, 1 }, new[] { score.runs, score.fours, score.sixes });
		Assert.NotNull(GameObject.Find("appCaption"));
		MoveBall(0, 20, -70);
		Assert.Equal(0.2f, ball.rigidbody.velocity.z, 3);
	}
}
