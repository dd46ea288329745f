/*
 * Drives the Ground scene's opening by setting CONTROLLER's statics, loading the scene, advancing
 * engine time, and then reading UI text and visibility by path. StartGround's meFirstBatting
 * argument decides who opens. With 1, team 0 bats first. With 0, team 0 bowls, so only those tests
 * reach the bowler choice. The batsman record appears about 5 seconds in, and the batting card 8
 * seconds after that.
 */
using UnityEngine;
using Xunit;
using static Ui;

// The match start in the Ground scene: the intro, the two cards, the bowler's choice, the target screen, the skip.
[Collection("Game")]
public class MatchStartTests
{
	/// <summary>
	/// isGamePaused is static and shared across the "Game" collection, so it is cleared before each
	/// scene start.
	/// </summary>
	static void StartGround(int meFirstBatting)
	{
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.meFirstBatting = meFirstBatting;
		CONTROLLER.oversSelectedIndex = 0;
		GameModel.isGamePaused = false;
		Scenes.Start("Ground");
	}

	[Fact]
	public void IntroReachesBattingCard()
	{
		StartGround(1);
		Engine.Run(5);
		Assert.True(Shown("GUIContainer/BatsmanRecord"));
		// meFirstBatting 1 sends team 0 in first, so the record card shows its first player,
		// upper-cased.
		Assert.Equal(CONTROLLER.TeamList[0].PlayerList[0].PlayerName.ToUpper(), Text("GUIContainer/BatsmanRecord/Name"));
		Engine.Run(8);
		Assert.True(Shown("GUIContainer/BattingScoreCard"));
		Assert.False(Shown("GUIContainer/BatsmanRecord"));
		Assert.Equal(CONTROLLER.TeamList[0].teamName.ToUpper(), Text("GUIContainer/BattingScoreCard/TeamName"));
		// Only the two openers are at the crease, so rows 0 and 1 read "not out" and row 2 is
		// still blank.
		Assert.Equal("not out", Text("GUIContainer/BattingScoreCard/Row0/Status"));
		Assert.Equal("not out", Text("GUIContainer/BattingScoreCard/Row1/Status"));
		Assert.Equal("", Text("GUIContainer/BattingScoreCard/Row2/Status"));
	}

	[Fact]
	public void CardsLeadToFirstBallWithChosenBowler()
	{
		StartGround(0);
		Engine.Run(13);
		Tap("GUIContainer/BattingScoreCard/Continue");
		Assert.True(Shown("GUIContainer/BowlingScoreCard"));
		// Selecting row 2 makes that player CurrentBowlerIndex in team 0, which is the bowling
		// side in this test.
		Tap("GUIContainer/BowlingScoreCard/Row2/Select");
		string bowler = Text("GUIContainer/BowlingScoreCard/Row2/Name");
		Assert.Equal("Select the bowler: " + bowler, Text("GUIContainer/BowlingScoreCard/Info"));
		Assert.Equal(bowler, CONTROLLER.TeamList[0].PlayerList[CONTROLLER.CurrentBowlerIndex].PlayerName.ToUpper());
		// The S key leaves the bowling card, as its Continue button would.
		Input.PressKey(KeyCode.S);
		Engine.Run(10);
		Assert.False(Shown("GUIContainer/BowlingScoreCard"));
		Assert.True(Shown("GUIContainer/BowlingControls"));
		Assert.True(Shown("GUIContainer/Scoreboard"));
		Assert.StartsWith(bowler + " to ", Text("GUIContainer/Scoreboard/Strip"));
		Assert.Equal("0/0", Text("GUIContainer/Scoreboard/Score"));
	}

	[Fact]
	public void TargetScreenStartsSecondInnings()
	{
		StartGround(1);
		Engine.Run(13);
		// The innings' sixth legal ball, as GroundController reports it: 4 runs to the striker.
		CONTROLLER.TeamList[0].currentMatchScores = 38;
		CONTROLLER.TeamList[0].currentMatchBalls = 5;
		GameModel.instance.UpdateCurrentBall(1, 1, 4, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
		Tap("GUIContainer/BattingScoreCard/Continue");
		Tap("GUIContainer/BowlingScoreCard/Continue");
		Assert.True(Shown("GUIContainer/TargetScreen"));
		Assert.StartsWith(CONTROLLER.TeamList[1].teamName.ToUpper() + " need 43 runs", Text("GUIContainer/TargetScreen/Target"));
		Tap("GUIContainer/TargetScreen/Continue");
		// Continue on the target screen switches innings at once: innings index 1, team 1 batting,
		// team 0 bowling, and the score reset to 0/0.
		Assert.Equal(1, CONTROLLER.currentInnings);
		Assert.Equal(43, CONTROLLER.TargetToChase);
		Assert.Equal(1, CONTROLLER.BattingTeamIndex);
		Assert.Equal(0, CONTROLLER.BowlingTeamIndex);
		Assert.Equal("0/0", GameModel.ScoreStr);
		// The second innings plays the 13-second intro again before its batting card.
		Engine.Run(13);
		Assert.True(Shown("GUIContainer/BattingScoreCard"));
		Assert.Equal(CONTROLLER.TeamList[1].teamName.ToUpper(), Text("GUIContainer/BattingScoreCard/TeamName"));
	}

	[Fact]
	public void EscapeSkipsIntro()
	{
		StartGround(1);
		Engine.Run(5);
		Assert.Equal("Tap to continue", Text("GUIContainer/14_skiptext"));
		Input.PressKey(KeyCode.Escape);
		// After Escape, half a second is enough to reach the batting card, against 8 more seconds
		// without it.
		Engine.Run(0.5f);
		Assert.True(Shown("GUIContainer/BattingScoreCard"));
		Assert.Equal("", Text("GUIContainer/14_skiptext"));
	}
}
