/*
 * Plays whole matches in the Ground scene by reporting balls straight to
 * GameModel.UpdateCurrentBall and presetting team scores and ball counts, so an innings can be
 * brought to its last ball in one step. The helpers build on each other. StartGround loads the
 * scene and waits out the 13-second intro, and ThroughCards taps Continue on the batting card and
 * then the bowling card. LastBall leaves five balls bowled, so the next reported ball closes a
 * one-over innings. Tournament and Result skip play and drive GameOverScreen straight to its
 * result handling, which the tests read back from CONTROLLER and the TournamentStageList key.
 */
using System;
using UnityEngine;
using Xunit;
using static Ui;

// A whole match in the Ground scene: over and innings end, game over, pause and quit, tournament progress.
// Balls are reported to GameModel as GroundController reports them, at a point where no delivery is under way.
[Collection("Game")]
public class MatchTests : IDisposable
{
	public void Dispose()
	{
		CONTROLLER.TeamList = LoadPlayerPrefs.GetTeamList();
		CONTROLLER.PlayModeSelected = 0;
		CONTROLLER.TournamentStage = 0;
		CONTROLLER.GroupMatchID = 0;
		CONTROLLER.previousWinCount = 0;
		CONTROLLER.storedLeagueResult = "";
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.oversSelectedIndex = 0;
		CONTROLLER.currentPageIndex = 1;
	}

	// Starts a match and runs the intro to the batting card.
	static void StartGround(int meFirstBatting, int oversIndex = 0)
	{
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.meFirstBatting = meFirstBatting;
		CONTROLLER.oversSelectedIndex = oversIndex;
		CONTROLLER.PlayModeSelected = 0;
		GameModel.isGamePaused = false;
		Scenes.Start("Ground");
		Engine.Run(13);
	}

	static void Ball(int runs, bool boundary = false)
	{
		// Reports one delivery off the current bowler with the given runs to the current striker;
		// boundary marks those runs as a boundary.
		GameModel.instance.UpdateCurrentBall(1, 1, runs, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, boundary);
	}

	// The innings' last ball: the batting side stands at runs off five balls, the sixth adds last.
	static void LastBall(int runs, int last)
	{
		// With overs index 0 the innings is one over, so after five balls the one reported here
		// ends it. For example, LastBall(38, 4) leaves 42 and a target of 43.
		CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores = runs;
		CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls = 5;
		Ball(last);
	}

	static void ThroughCards()
	{
		Tap("GUIContainer/BattingScoreCard/Continue");
		Tap("GUIContainer/BowlingScoreCard/Continue");
	}

	static void NoExceptions()
	{
		// Checks that no line in Engine.Log starts with "Exception", including lines written while
		// a ball was handled or a card was shown.
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void OverEndSwapsEndsAndNamesNextBowler()
	{
		// Overs index 1 gives a two-over innings, so six balls end the over but not the innings,
		// and the next over needs another bowler.
		StartGround(0, 1);
		ThroughCards();
		int bowler = CONTROLLER.CurrentBowlerIndex;
		for (int i = 0; i < 6; i++)
		{
			Engine.Run(4);
			Ball(0);
		}
		Assert.True(Shown("GUIContainer/BattingScoreCard"));
		// Six dot balls never move the batsmen, so only the end-of-over change of ends takes
		// striker 0 to the non-striker's end.
		Assert.Equal(1, CONTROLLER.StrikerIndex);
		Assert.Equal(0, CONTROLLER.NonStrikerIndex);
		// Six balls without a run count as a maiden for the bowler who bowled them.
		Assert.Equal(1, CONTROLLER.TeamList[0].PlayerList[bowler].BowlerList.Maiden);
		Tap("GUIContainer/BattingScoreCard/Continue");
		// The bowling card for the new over opens with a different bowler already selected.
		Assert.NotEqual(bowler, CONTROLLER.CurrentBowlerIndex);
		Assert.Equal("Select the bowler: " + CONTROLLER.TeamList[0].PlayerList[CONTROLLER.CurrentBowlerIndex].PlayerName.ToUpper(), Text("GUIContainer/BowlingScoreCard/Info"));
		NoExceptions();
	}

	[Fact]
	public void AllOutEndsInnings()
	{
		StartGround(1);
		// Five bowled, then five run out off wides at the striker's end.
		for (int i = 0; i < 10; i++)
		{
			int striker = CONTROLLER.StrikerIndex;
			// Each call passes the striker as the player out. The wides add a run apiece, so ten
			// wickets fall for 5 runs.
			if (i < 5) GameModel.instance.UpdateCurrentBall(1, 1, 0, 0, striker, 1, 1, CONTROLLER.CurrentBowlerIndex, 0, striker, false);
			else GameModel.instance.UpdateCurrentBall(0, 0, 0, 1, striker, 1, 4, CONTROLLER.CurrentBowlerIndex, 0, striker, false);
		}
		// Fifteen seconds lets the all-out end of the innings play through to the batting card.
		Engine.Run(15);
		NoExceptions();
		Assert.True(Shown("GUIContainer/BattingScoreCard"));
		Assert.Equal("5/10", Text("GUIContainer/BattingScoreCard/Score"));
		// Every wicket fell at the striker's end, so the opener in row 1 was never out, while row
		// 10, the last man dismissed, was run out.
		Assert.Equal("not out", Text("GUIContainer/BattingScoreCard/Row1/Status"));
		Assert.Equal("run out", Text("GUIContainer/BattingScoreCard/Row10/Status"));
		ThroughCards();
		Assert.True(Shown("GUIContainer/TargetScreen"));
		// All out for 5 sets team 1, REDHAVEN, a target of 6.
		Assert.StartsWith("REDHAVEN need 6 runs", Text("GUIContainer/TargetScreen/Target"));
	}

	[Fact]
	public void ChaseReachingTargetEndsMatch()
	{
		StartGround(1);
		// Team 0 makes 30 off the over, so the target is 31. Team 1 starts the chase on 28, and
		// one boundary four takes it to 32 off one ball with no wicket lost. That gives "32/0 in
		// 0.1 Overs" and a win by 10 wickets.
		LastBall(30, 0);
		ThroughCards();
		Tap("GUIContainer/TargetScreen/Continue");
		Engine.Run(13);
		CONTROLLER.TeamList[1].currentMatchScores = 28;
		Ball(4, true);
		Engine.Run(3);
		Assert.True(Shown("GUIContainer/BattingScoreCard"));
		ThroughCards();
		Assert.True(Shown("GUIContainer/GameOverScreen"));
		Assert.Equal("REDHAVEN", Text("GUIContainer/GameOverScreen/OppTeamName"));
		Assert.Equal("32/0\t in 0.1 Overs", Text("GUIContainer/GameOverScreen/OppTeamScore"));
		Assert.Equal("Redhaven WON the match\n by 10 wicket", Text("GUIContainer/GameOverScreen/MatchResult"));
		Assert.Equal(1, CONTROLLER.gameWonBy);
	}

	[Fact]
	public void GameOverShowsResultSavesProfileAndContinuesToMenu()
	{
		// The profile counters are zeroed so the saved Profiles string reflects this match alone.
		UserProfileList.MatchesPlayed = UserProfileList.TimeInGame = UserProfileList.MatchesWon = UserProfileList.MatchesLost = 0;
		StartGround(0);
		// With meFirstBatting 0, REDHAVEN bats first: 38 plus 4 is 42. NORTHMERE then ends on 20
		// off the full over and loses by 42 minus 20, which is 22 runs.
		LastBall(38, 4);
		ThroughCards();
		Tap("GUIContainer/TargetScreen/Continue");
		Engine.Run(13);
		LastBall(20, 0);
		// The first S leaves the batting card and the second leaves the bowling card. With the
		// match decided, the game over screen follows instead of a target screen.
		Input.PressKey(KeyCode.S);
		Engine.Run(0.2f);
		Input.PressKey(KeyCode.S);
		Engine.Run(0.2f);
		Assert.True(Shown("GUIContainer/GameOverScreen"));
		Assert.Equal("NORTHMERE", Text("GUIContainer/GameOverScreen/MyTeamName"));
		Assert.Equal("20/0\t in 1.0 Overs", Text("GUIContainer/GameOverScreen/MyTeamScore"));
		Assert.Equal("42/0\t in 1.0 Overs", Text("GUIContainer/GameOverScreen/OppTeamScore"));
		Assert.Equal("Redhaven WON the match\n by 22 runs", Text("GUIContainer/GameOverScreen/MatchResult"));
		Assert.Equal(1, CONTROLLER.gameWonBy);
		// Another S finds no card to leave: the match is counted once.
		Input.PressKey(KeyCode.S);
		Engine.Run(0.2f);
		Assert.StartsWith("1|0|0|1|", PlayerPrefs.GetString("Profiles"));
		GameOverScreen.instance.ContinueBtn.Tap();
		// Continue first puts up the 19_Preload object. The MainMenu scene is loaded one step
		// later, on page 1.
		Assert.NotNull(GameObject.Find("19_Preload"));
		Engine.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, CONTROLLER.currentPageIndex);
	}

	// Bowling, the controls are up: Escape pauses.
	static void Pause()
	{
		StartGround(0);
		ThroughCards();
		// Four seconds past the cards, the bowling controls are up, which is when Escape opens the
		// pause screen.
		Engine.Run(4);
		Assert.True(Shown("GUIContainer/BowlingControls"));
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.2f);
		Assert.True(Shown("GUIContainer/PauseGameScreen"));
	}

	[Fact]
	public void PauseShowsMatchAndResumeBringsControlsBack()
	{
		Pause();
		Assert.False(Shown("GUIContainer/BowlingControls"));
		// Pausing stops the clock with timeScale 0 and shows AdIntegrate's ad. Resume later sets
		// timeScale back to 1 and clears isGamePaused.
		Assert.Equal(0, Time.timeScale);
		Assert.True(AdIntegrate.instance.Shown);
		Assert.Equal("State 1", GameObject.Find("GUIContainer/PauseGameScreen/OppTeamFlag").GetComponent<UIStateToggleBtn>().StateName);
		Assert.Equal("NORTHMERE", Text("GUIContainer/PauseGameScreen/MyTeamName"));
		Assert.Equal("REDHAVEN", Text("GUIContainer/PauseGameScreen/TeamName"));
		// Nothing has been bowled yet. The bracketed 1 is the one-over length that overs index 0
		// gives.
		Assert.Equal("0/0 in Overs 0.0(1)", Text("GUIContainer/PauseGameScreen/Score"));
		// Each card opened from the pause screen returns to it on Continue.
		Tap("GUIContainer/PauseGameScreen/BattingCard");
		Tap("GUIContainer/BattingScoreCard/Continue");
		Tap("GUIContainer/PauseGameScreen/BowlingCard");
		Assert.True(Shown("GUIContainer/BowlingScoreCard"));
		Tap("GUIContainer/BowlingScoreCard/Continue");
		Tap("GUIContainer/PauseGameScreen/Resume");
		Assert.False(Shown("GUIContainer/PauseGameScreen"));
		Assert.True(Shown("GUIContainer/BowlingControls"));
		Assert.True(Shown("GUIContainer/Scoreboard"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameModel.isGamePaused);
	}

	[Fact]
	public void PauseQuitLoadsMenu()
	{
		Pause();
		GameObject.Find("GUIContainer/PauseGameScreen/Quit").GetComponent<UIControl>().Tap();
		Assert.NotNull(GameObject.Find("19_Preload"));
		// Quitting restores timeScale and the pause flag before the menu scene loads, so the menu
		// does not start frozen.
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameModel.isGamePaused);
		Engine.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	// A tournament match as the menu starts it.
	static void Tournament(int stage)
	{
		Scenes.Start("Ground");
		Engine.Run(2);
		// Random is seeded with 3 so the knockout draw and the slots asserted below come out the
		// same on every run.
		UnityEngine.Random.InitState(3);
		CONTROLLER.PlayModeSelected = 1;
		CONTROLLER.TournamentStage = stage;
		CONTROLLER.meFirstBatting = 1;
	}

	// The match ends, my score to the opponent's: the game over screen shows, as GameModel shows it.
	static void Result(int myScore, int oppScore)
	{
		CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores = myScore;
		CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores = oppScore;
		GameOverScreen.instance.Hide(false);
	}

	[Fact]
	public void GroupMatchSavesResult()
	{
		// This is group match 1, with one earlier win and one stored result. The win appends "You
		// won by 10 runs&" to the stored results and moves both counters from 1 to 2, giving
		// "0|2|2|...". The opponent is taken from fixture 1, so the result string lands on that
		// match.
		CONTROLLER.GroupMatchID = 1;
		CONTROLLER.previousWinCount = 1;
		CONTROLLER.storedLeagueResult = "RED won by 5 runs&";
		CONTROLLER.opponentTeamIndex = CONTROLLER.TeamList[0].MatchList[1].teamID;
		Tournament(0);
		Result(40, 30);
		Assert.Equal("You won by 10 runs", CONTROLLER.TeamList[0].MatchList[1].resultStr);
		Assert.Equal("0|2|2|RED won by 5 runs&You won by 10 runs&", PlayerPrefs.GetString("TournamentStageList"));
		Assert.Equal("League", CONTROLLER.CurrentMenu);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(7)]
	public void LastGroupWinDrawsQuarterFinal(int me)
	{
		CONTROLLER.myTeamIndex = me;
		CONTROLLER.GroupMatchID = 5;
		CONTROLLER.previousWinCount = 2;
		CONTROLLER.opponentTeamIndex = CONTROLLER.TeamList[me].MatchList[5].teamID;
		Tournament(0);
		Result(40, 30);
		NoExceptions();
		// Two earlier wins plus this one qualify my team. TournamentStage moves to 1, and an
		// eight-slot quarter-final draw is made with no team in it twice.
		Assert.Equal(1, CONTROLLER.TournamentStage);
		string[] draw = CONTROLLER.QuarterFinalList.Split('&');
		Assert.Equal(8, draw.Length);
		Assert.Equal(8, new System.Collections.Generic.HashSet<string>(draw).Count);
		// With the seed fixed, my team lands in slot 6 whether its index is 0 or 7. The opponent
		// is the mirrored slot, 8 - 1 - 6 = 1. The saved key holds stage, my slot, the opponent's
		// slot and then the draw.
		Assert.Equal(6, CONTROLLER.myTeamPosition);
		Assert.Equal(me.ToString(), draw[6]);
		Assert.Equal(1, CONTROLLER.oppTeamPosition);
		Assert.Equal("1|6|1|" + CONTROLLER.QuarterFinalList, PlayerPrefs.GetString("TournamentStageList"));
	}

	[Theory]
	[InlineData(1, "2&0&3&6&4&7&5&1", 2, "Semi")]
	[InlineData(2, "4&0&2&6", 1, "Final")]
	public void KnockoutWinPicksNextRound(int stage, string list, int count, string menu)
	{
		// Both lists get the same value so either stage finds its current round. A win writes the
		// next round's list with half as many slots. In a four-slot semi-final list, slot p faces
		// slot 3 - p, so slot 1 plays slot 2.
		CONTROLLER.QuarterFinalList = CONTROLLER.SemiFinalList = list;
		CONTROLLER.opponentTeamIndex = 7;
		Tournament(stage);
		Result(40, 30);
		Assert.Equal(stage + 1, CONTROLLER.TournamentStage);
		Assert.Equal(menu, CONTROLLER.CurrentMenu);
		string next = stage == 1 ? CONTROLLER.SemiFinalList : CONTROLLER.FinalList;
		Assert.Equal(count * 2, next.Split('&').Length);
		Assert.Equal("0", next.Split('&')[CONTROLLER.myTeamPosition]);
		Assert.Equal(count * 2 - 1 - CONTROLLER.myTeamPosition, CONTROLLER.oppTeamPosition);
		Assert.StartsWith((stage + 1) + "|" + CONTROLLER.myTeamPosition + "|", PlayerPrefs.GetString("TournamentStageList"));
	}

	[Theory]
	[InlineData(0, 30, "Redhaven WON the match\n by 10 wicket")]
	[InlineData(1, 30, "Redhaven WON the match\n by 10 wicket")]
	[InlineData(3, 50, "CONGRAGULATIONS!\nYOU HAVE WON \nTHE TOURNAMENT")]
	public void LossOrFinalEndsTournament(int stage, int myScore, string text)
	{
		CONTROLLER.GroupMatchID = 5;
		CONTROLLER.previousWinCount = 2;
		Tournament(stage);
		// The key is written here so its removal by the result handling can be checked.
		PlayerPrefs.SetString("TournamentStageList", "saved");
		// Stages 0 and 1 are losses, 30 against 40 with my side batting first. Stage 3 is a final
		// won 50 to 40. Every case clears the tournament statics and the saved key.
		Result(myScore, 40);
		Assert.Equal(text, Text("GUIContainer/GameOverScreen/MatchResult"));
		Assert.False(PlayerPrefs.HasKey("TournamentStageList"));
		Assert.Equal(0, CONTROLLER.TournamentStage);
		Assert.Equal(0, CONTROLLER.previousWinCount);
		Assert.Equal(0, CONTROLLER.GroupMatchID);
		Assert.Equal("MainMenu", CONTROLLER.CurrentMenu);
		// Continue opens the main menu, not the ended tournament's page.
		GameOverScreen.instance.ContinueBtn.Tap();
		Engine.Step();
		Engine.Step();
		Assert.True(Shown("MainMenu/Tournament"));
	}
}
