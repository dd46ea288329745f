/*
 * Opens the pages reached from a paused bowling match and from the stats page, taps their
 * controls, and checks what each leaves behind. Each page is an object found by its own name, such
 * as 11_Settings or 12_Help. Back, or a link to another page, destroys it and brings back the page
 * it came from. Dispose resets the settings, team list and counters these tests change.
 */
using System;
using UnityEngine;
using Xunit;
using static Ui;

// The pages over the paused match (help, settings) and from the stats page (profile, hall of fame).
[Collection("Game")]
public class PageTests : IDisposable
{
	public void Dispose()
	{
		CONTROLLER.TeamList = LoadPlayerPrefs.GetTeamList();
		CONTROLLER.ConfidenceVal = 1;
		CONTROLLER.isConfidenceLevel = true;
		PlayerPrefs.DeleteKey("Settings");
		UserProfileList.MatchesWon = 0;
		AchievementList.Century = 0;
	}

	// Bowling, past the cards: Escape pauses.
	static void Pause()
	{
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.meFirstBatting = 0;
		CONTROLLER.oversSelectedIndex = 0;
		GameModel.isGamePaused = false;
		Scenes.Start("Ground");
		Engine.Run(13);
		Tap("GUIContainer/BattingScoreCard/Continue");
		Tap("GUIContainer/BowlingScoreCard/Continue");
		// Four seconds past the cards, the bowling controls are up, so Escape opens the pause
		// screen.
		Engine.Run(4);
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.2f);
	}

	static void Stats()
	{
		Scenes.Start("MainMenu");
		Engine.Step();
		Tap("MainMenu/Stats");
	}

	[Fact]
	public void HelpOverPauseAndBack()
	{
		Pause();
		Tap("GUIContainer/PauseGameScreen/Help");
		Assert.False(Shown("GUIContainer/PauseGameScreen"));
		Assert.StartsWith("Running: D", Text("12_Help/Running"));
		Tap("12_Help/Back");
		Assert.Null(GameObject.Find("12_Help"));
		Assert.True(Shown("GUIContainer/PauseGameScreen/Resume"));
	}

	[Fact]
	public void SettingsConfidenceOffAndBack()
	{
		Pause();
		Tap("GUIContainer/PauseGameScreen/Settings");
		Assert.Equal("On", State("11_Settings/Confidence"));
		Tap("11_Settings/Confidence");
		Assert.False(CONTROLLER.isConfidenceLevel);
		// The Settings fields are ordered BGMusicVal, CommentaryVal, ConfidenceVal, FacebookVal,
		// as SettingsAndTheirFlags shows. Turning confidence off makes the third field 0.
		Assert.Equal("1|1|0|0", PlayerPrefs.GetString("Settings"));
		Tap("11_Settings/Back");
		Assert.Null(GameObject.Find("11_Settings"));
		Assert.True(Shown("GUIContainer/PauseGameScreen/Resume"));
	}

	[Fact]
	public void ProfileFromStatsAndBack()
	{
		UserProfileList.MatchesWon = 3;
		Stats();
		Tap("15_Stats/Profile");
		Assert.Equal("3", Text("16_Profile/Won"));
		Tap("16_Profile/Stats");
		Assert.Null(GameObject.Find("16_Profile"));
		Assert.True(Shown("15_Stats/Profile"));
	}

	[Fact]
	public void FameFromStatsToShameAndBack()
	{
		AchievementList.Century = 2;
		Stats();
		Tap("15_Stats/Fame");
		// Century 2 unlocks trophy 4 with a count of 2. Trophy 16 stays locked, and tapping it
		// only shows its description.
		Assert.Equal("unlocked", State("17_Fame/Scroller/Item1/Trophy4"));
		Assert.Equal("2", Text("17_Fame/Scroller/Item1/Trophy4/Count"));
		Tap("17_Fame/Scroller/Item5/Trophy16");
		Assert.Equal("locked", State("17_Fame/Scroller/Item5/Trophy16"));
		Assert.Equal("Won 10 Matches: win 10 matches in a row", Text("17_Fame/DescTxt"));
		// SnapTo(5) moves the active dot to page 5.
		GameObject.Find("17_Fame/Scroller").GetComponent<UIScrollList>().SnapTo(5);
		Assert.Equal("Active", State("17_Fame/Dot5"));
		Assert.Equal("Normal", State("17_Fame/Dot0"));
		// Fame and Shame link to each other, each destroying itself, and Stats returns to
		// 15_Stats.
		Tap("17_Fame/Shame");
		Assert.Null(GameObject.Find("17_Fame"));
		Tap("18_Shame/Fame");
		Tap("17_Fame/Stats");
		Assert.Null(GameObject.Find("17_Fame"));
		Assert.True(Shown("15_Stats/Fame"));
	}
}
