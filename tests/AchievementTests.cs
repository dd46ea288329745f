using System;
using UnityEngine;
using Xunit;
using static Ui;

// The trophy banner, the four/six/wicket animation, the social login and the posts.
[Collection("Game")]
public class AchievementTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance per test, so this clears the login and posting state left by any
	/// earlier test before it starts.
	/// </summary>
	public AchievementTests()
	{
		FacebookAndroid.Reset();
		CONTROLLER.FacebookVal = 0;
		CONTROLLER.postToFB = false;
		CONTROLLER.username = "";
	}

	/// <summary>
	/// Restores the free build because several tests switch to the paid build, which changes
	/// whether the banner shows.
	/// </summary>
	public void Dispose()
	{
		CONTROLLER.isFreeVersion = true;
		CONTROLLER.FacebookVal = 0;
		CONTROLLER.postToFB = false;
		FacebookAndroid.Reset();
	}

	// The menu (with the integrator, logged in when asked), then the match, as the game goes.
	static void StartGround(int meFirstBatting, bool login)
	{
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.meFirstBatting = meFirstBatting;
		CONTROLLER.oversSelectedIndex = 0;
		GameModel.isGamePaused = false;
		Scenes.Start("MainMenu");
		if (login) FacebookIntegrator.instance.login();
		Application.LoadLevel("Ground");
		Engine.Run(13);
	}

	/// <summary>
	/// The tests read 300 as the banner on screen and 1100 as the banner parked off screen.
	/// </summary>
	static float BannerY() { return AchivementHolder.instance.transform.localPosition.y; }
	/// <summary>
	/// Reads one field of the most recent post, so it needs at least one post to have been
	/// recorded.
	/// </summary>
	static string LastPost(string field) { return FacebookAndroid.Posts[FacebookAndroid.Posts.Count - 1][field]; }

	[Fact]
	public void PaidBuildBannerShowsQueuedIdsInTurn()
	{
		StartGround(1, false);
		CONTROLLER.isFreeVersion = false;
		AchivementHolder.instance.PushId(7);
		AchivementHolder.instance.PushId(12);
		Assert.True(PlayerPrefs.HasKey("Achievements"));
		// About a second brings in the first queued id (7); each further 6 seconds moves to the
		// next, and after both the banner is parked again.
		Engine.Run(1.1f);
		Assert.Equal(300, BannerY());
		Assert.Equal("07", State("GUIContainer/AchivementHolder/Trophy"));
		Assert.Equal("Half century", Text("GUIContainer/AchivementHolder/Desc"));
		Engine.Run(6);
		Assert.Equal("12", State("GUIContainer/AchivementHolder/Trophy"));
		Assert.Equal("12 sixes", Text("GUIContainer/AchivementHolder/Desc"));
		Engine.Run(6);
		Assert.Equal(1100, BannerY());
	}

	[Fact]
	public void FreeBuildPostsTheFeatWithoutBanner()
	{
		StartGround(1, true);
		AchivementHolder.instance.PushId(7);
		Engine.Run(2);
		Assert.Equal(1100, BannerY());
		Assert.Equal("", Text("GUIContainer/AchivementHolder/Desc"));
		Assert.Equal("Player had scored a zesty half century in WCC.", LastPost("name"));
	}

	[Fact]
	public void WicketAnimationEndsInBatsmanInfo()
	{
		StartGround(1, false);
		int striker = CONTROLLER.StrikerIndex;
		// Bowled first ball, as GroundController reports it.
		GameModel.instance.UpdateCurrentBall(1, 1, 0, 0, striker, 1, 1, CONTROLLER.CurrentBowlerIndex, 0, striker, false);
		Engine.Run(0.2f);
		Assert.True(Shown("GUIContainer/AnimationScreen"));
		Assert.Equal("State 4", State("GUIContainer/AnimationScreen/animObj"));
		Engine.Run(2.5f);
		Assert.False(Shown("GUIContainer/AnimationScreen"));
		Assert.True(Shown("GUIContainer/BatsmanInfo"));
	}

	// Wickets on the bowler's successive balls: after two, his next ball is a hat-trick ball, and the third
	// plays the hat-trick (each batsman out has a run, so it is no duck).
	[Fact]
	public void ThirdWicketInARowIsAHatTrick()
	{
		StartGround(1, false);
		Wicket();
		Wicket();
		// Steps frame by frame for up to 20 simulated seconds, because the hat-trick flag is set
		// some time after the second wicket rather than at once.
		for (float t = 0; t < 20 && !CONTROLLER.HattrickBall; t += Engine.FrameStep) Engine.Step();
		Assert.True(CONTROLLER.HattrickBall);
		Wicket();
		Engine.Run(0.2f);
		Assert.Equal("State 3", State("GUIContainer/AnimationScreen/animObj"));
	}

	static void Wicket()
	{
		int striker = CONTROLLER.StrikerIndex;
		CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[striker].BatsmanList.RunsScored = 1;
		GameModel.instance.UpdateCurrentBall(1, 1, 0, 0, striker, 1, 1, CONTROLLER.CurrentBowlerIndex, 0, striker, false);
	}

	[Fact]
	public void LoginAsksTheNameAndLogoutStopsPosting()
	{
		Scenes.Start("MainMenu");
		FacebookAndroid.AccountName = "Asha";
		FacebookIntegrator.instance.login();
		Assert.Equal(1, CONTROLLER.FacebookVal);
		Assert.True(CONTROLLER.postToFB);
		// The saved settings end in "|1" while logged in and "|0" after logout.
		Assert.EndsWith("|1", PlayerPrefs.GetString("Settings"));
		Assert.Equal("Asha", CONTROLLER.username);
		FacebookIntegrator.instance.LogOutFB();
		Assert.False(CONTROLLER.postToFB);
		Assert.EndsWith("|0", PlayerPrefs.GetString("Settings"));
	}

	[Fact]
	public void FailedLoginShowsTheError()
	{
		Scenes.Start("MainMenu");
		FacebookAndroid.LoginError = "The user denied the app";
		FacebookIntegrator.instance.login();
		// The error text is checked only after one more frame has run.
		Engine.Step();
		Assert.Equal("The user denied the app", Text("ErrorPopup/ErrorTxt"));
		Assert.False(CONTROLLER.postToFB);
	}

	[Fact]
	public void ReceivedUserNameNamesThePosts()
	{
		StartGround(1, true);
		GameObject.Find("FacebookIntegrator").SendMessage("ReceivedUserName", "Ravi");
		FacebookIntegrator.instance.PostToFacebook(9);
		Assert.Equal("Ravi had won a match in WCC.", LastPost("name"));
	}

	[Fact]
	public void PaidPostCarriesTrophyCaptionPictureAndLink()
	{
		StartGround(1, true);
		CONTROLLER.isFreeVersion = false;
		GameModel.ScoreStr = "40/2";
		// 20 balls give the "3.2 overs" in the caption: 20 / 6 is 3 overs with 2 balls left.
		CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls = 20;
		FacebookIntegrator.instance.PostToFacebook(13);
		Assert.Equal("Player had received a trophy in Hall of Fame for hitting 6 fours in a row in WCC.", LastPost("name"));
		Assert.StartsWith("The score is 40/2 in 3.2 overs. ", LastPost("caption"));
		Assert.EndsWith("/13.png", LastPost("picture"));
		Assert.StartsWith("http://www.facebook.com/", LastPost("link"));
		FacebookIntegrator.instance.PostToFacebook(14);
		Assert.Contains("6 sixes in a row", LastPost("name"));
		// With posting off, the post for id 9 is not recorded, so the count stays at the 2 posts
		// for ids 13 and 14.
		CONTROLLER.postToFB = false;
		FacebookIntegrator.instance.PostToFacebook(9);
		Assert.Equal(2, FacebookAndroid.Posts.Count);
	}

	[Fact]
	public void AllOutPostsAllOut()
	{
		StartGround(1, true);
		// One wicket short of all out, so the single wicket below ends the innings; the 8 seconds
		// give the all-out post time to be made.
		CONTROLLER.TeamList[0].currentMatchWickets = CONTROLLER.totalWickets - 1;
		int striker = CONTROLLER.StrikerIndex;
		GameModel.instance.UpdateCurrentBall(1, 1, 0, 0, striker, 1, 1, CONTROLLER.CurrentBowlerIndex, 0, striker, false);
		Engine.Run(8);
		Assert.Contains(FacebookAndroid.Posts, p => p["name"] == "Player has got allout in an innings in WCC.");
	}

	[Fact]
	public void ThreeWidesPostTheWidesTrophy()
	{
		// The player bowls here, and three balls reported this way are enough to post the trophy
		// that names six wides.
		StartGround(0, true);
		for (int i = 0; i < 3; i++)
			GameModel.instance.UpdateCurrentBall(0, 0, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
		Assert.Equal("Player has bowled six wides in a game in WCC.", LastPost("name"));
	}
}
