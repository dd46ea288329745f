/*
 * Drives the MainMenu scene by tapping UI paths and reading their text and states, stepping the
 * engine where a scene is loaded or a page is built on a later frame. Most tests follow the same
 * chain: main menu, setup page, toss page, squad page, then Play. Play either raises the error
 * popup or loads Ground. The tournament tests instead write CONTROLLER's tournament statics and
 * the TournamentStageList key, then reload the scene with a page index so it opens on the group or
 * knockout page.
 */
using System;
using UnityEngine;
using Xunit;
using static Ui;

// The MainMenu scene: main menu, match setup, tournament page, toss, squad page and its checks, player editor, error popup, stats and hall of shame.
[Collection("Game")]
public class MenuTests : IDisposable
{
	// The edits and the tournament state stay in the statics: put the shipped ones back for the next test.
	public void Dispose()
	{
		// PassingSquadsSaveAndLoadGround writes this key when it taps Play.
		PlayerPrefs.DeleteKey("teamlist");
		CONTROLLER.TeamList = LoadPlayerPrefs.GetTeamList();
		CONTROLLER.PlayModeSelected = 0;
		CONTROLLER.TournamentStage = 0;
		CONTROLLER.GroupMatchID = 0;
		CONTROLLER.previousWinCount = 0;
		CONTROLLER.currentPageIndex = 1;
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.oversSelectedIndex = 0;
		AchievementList.LostOneMatch = 0;
	}

	static void StartMenu()
	{
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.TournamentStage = 0;
		CONTROLLER.GroupMatchID = 0;
		Scenes.Start("MainMenu");
		Engine.Step();
		// The team list is reloaded after the scene's first frame, so each test starts from the
		// shipped squads.
		CONTROLLER.TeamList = LoadPlayerPrefs.GetTeamList();
	}

	static GameObject Find(string path) { return GameObject.Find(path); }
	/// <summary>
	/// The toss is not seeded here. Bat is tapped only when it is offered, which is when the toss
	/// was won; either way, Next reaches the squad page.
	/// </summary>
	static void ToSquadPage()
	{
		Tap("MainMenu/QuickPlay");
		Tap("SetupPage/Next");
		Tap("TossPage/Heads");
		if (Shown("TossPage/Bat")) Tap("TossPage/Bat");
		Tap("TossPage/Next");
	}

	[Fact]
	public void SetupPicksTeamsAndOversForQuickPlay()
	{
		StartMenu();
		// PlayModeSelected is set to 1 to show that Quick Play's Next puts it back to 0.
		CONTROLLER.PlayModeSelected = 1;
		Tap("MainMenu/QuickPlay");
		Assert.Equal("VS REDHAVEN", Text("SetupPage/OppTeamName"));
		// Two taps on MyTeam, one on OppTeam and one on Overs lead to the saved "3|2|1". That is
		// Silverholm (team 3 in the knockout draw test), Eastcombe (team 2 in the tournament test)
		// and overs index 1, which makes two overs once Ground loads.
		Tap("SetupPage/MyTeam", 2);
		Tap("SetupPage/OppTeam");
		Tap("SetupPage/Overs");
		Assert.Equal("SILVERHOLM", Text("SetupPage/MyTeamName"));
		Assert.Equal("VS EASTCOMBE", Text("SetupPage/OppTeamName"));
		Assert.Equal("2 OVERS", Text("SetupPage/OversTxt"));
		Tap("SetupPage/Next");
		Assert.Equal("3|2|1", PlayerPrefs.GetString("QuickPlayTeams"));
		Assert.Equal(0, CONTROLLER.PlayModeSelected);
		Assert.Equal("CALL THE TOSS", Text("TossPage/TossTxt"));
		Tap("TossPage/Heads");
		if (Shown("TossPage/Bat")) Tap("TossPage/Bat");
		Tap("TossPage/Next");
		Assert.Equal("EASTCOMBE", Text("SquadPage/OppTeamName"));
		Tap("SquadPage/Play");
		Engine.Run(1.1f);
		Assert.Equal(2, CONTROLLER.totalOvers);
	}

	[Fact]
	public void NewTournamentSetupOpensTheSchedule()
	{
		StartMenu();
		Tap("MainMenu/Tournament");
		// A tournament has no opponent choice. The OppTeam control is hidden, and the first
		// fixture, Eastcombe (team 2), becomes the opponent on Play.
		Assert.False(Shown("SetupPage/OppTeam"));
		Tap("SetupPage/MyTeam");
		Tap("SetupPage/Next");
		Assert.Equal("1|0|", PlayerPrefs.GetString("TournamentPlay"));
		Assert.Equal("VS EASTCOMBE", Text("TournamentPage/Row0"));
		Tap("TournamentPage/Play");
		Assert.Equal(2, CONTROLLER.opponentTeamIndex);
		Assert.True(Shown("TossPage/Heads"));
	}

	// A group match won and left as GameOverScreen and GameQuitted leave it: the menu scene opens on the group, the saved team's.
	[Fact]
	public void GroupPageShowsTheResultAndPlaysTheNext()
	{
		StartMenu();
		SavePlayerPrefs.SetTournamentList();
		PlayerPrefs.SetString("TournamentStageList", "0|1|1|You won by 10 runs&");
		CONTROLLER.myTeamIndex = 5;
		CONTROLLER.PlayModeSelected = 1;
		CONTROLLER.GroupMatchID = 1;
		CONTROLLER.previousWinCount = 1;
		CONTROLLER.TeamList[0].MatchList[0].resultStr = "You won by 10 runs";
		// currentPageIndex 10 makes the reload open on the group page, so the main menu's
		// Tournament button is hidden.
		CONTROLLER.currentPageIndex = 10;
		Application.LoadLevel("MainMenu");
		Engine.Step();
		Engine.Step();
		Assert.False(Shown("MainMenu/Tournament"));
		Assert.Equal("VS SILVERHOLM: You won by 10 runs", Text("TournamentPage/Row0"));
		Assert.Equal("VS HIGHWOLD", Text("TournamentPage/Row1"));
		// One win is recorded of the three needed, and the next fixture is row 1, Highwold, which
		// Play later turns into opponent 4.
		Assert.Equal("WINS 1 OF 3 TO QUALIFY", Text("TournamentPage/WinsTxt"));
		Tap("TournamentPage/Menu");
		Tap("MainMenu/Tournament");
		Tap("TournamentPage/Play");
		Assert.Equal(4, CONTROLLER.opponentTeamIndex);
		Assert.Equal("CALL THE TOSS", Text("TossPage/TossTxt"));
	}

	[Fact]
	public void KnockoutPageShowsTheDrawAndPlaysTheSavedOpponent()
	{
		CONTROLLER.TournamentStage = 2;
		CONTROLLER.oppTeamPosition = 2;
		CONTROLLER.SemiFinalList = "3&5&6&7";
		// Stage 2 is the semi-finals, and page index 12 opens the knockout page. Its rows pair the
		// list's slots in twos: teams 3 and 5, then teams 6 and 7.
		CONTROLLER.currentPageIndex = 12;
		Scenes.Start("MainMenu");
		PlayerPrefs.SetString("TournamentStageList", "2|1|2|3&5&6&7");
		Application.LoadLevel("MainMenu");
		Engine.Step();
		Engine.Step();
		Assert.Equal("SEMI-FINALS", Text("TournamentPage/StageTxt"));
		Assert.Equal("SILVERHOLM VS LAKEMOOR", Text("TournamentPage/Row0"));
		Assert.Equal("WESTMARSH VS STONECLIFF", Text("TournamentPage/Row1"));
		Tap("TournamentPage/Play");
		// Play takes the opponent from slot 2 of the saved list, which is team 6.
		Assert.Equal(6, CONTROLLER.opponentTeamIndex);
		Assert.True(Shown("TossPage/Heads"));
	}

	[Theory]
	[InlineData("TossPage/Heads")]
	[InlineData("TossPage/Tails")]
	public void TossDecidesWhoBatsThenSquadPage(string call)
	{
		StartMenu();
		Tap("MainMenu/QuickPlay");
		Tap("SetupPage/Next");
		// Seeding with 7 just before the call makes each call's toss come out the same on every
		// run.
		UnityEngine.Random.InitState(7);
		Tap(call);
		// On a win the player picks, and Bowl records meFirstBatting 0. On a loss, REDHAVEN's
		// announced choice is the opposite of what meFirstBatting records for my side.
		if (Text("TossPage/TossTxt") == "YOU WON THE TOSS")
		{
			Tap("TossPage/Bowl");
			Assert.Equal(0, CONTROLLER.meFirstBatting);
		}
		else Assert.Equal("REDHAVEN WON THE TOSS AND CHOSE TO " + (CONTROLLER.meFirstBatting == 1 ? "BOWL" : "BAT"), Text("TossPage/TossTxt"));
		Tap("TossPage/Next");
		// My squad's captain is row 2, shown with the (C) suffix, and rows 4 and 5 carry the
		// Keeper and Allround tags.
		Assert.Equal("S. CALTON (C)", Text("SquadPage/MyTeam2"));
		Assert.Equal("REDHAVEN", Text("SquadPage/OppTeamName"));
		Assert.Equal("State 1", State("SquadPage/OppTeamFlag"));
		Assert.Equal("Keeper", State("SquadPage/MyTeamProp4"));
		Assert.Equal("Allround", State("SquadPage/MyTeamProp5"));
		Tap("SquadPage/Back");
		Assert.True(Shown("TossPage/Heads"));
	}

	[Fact]
	public void EditorChangesThePlayer()
	{
		StartMenu();
		ToSquadPage();
		Tap("SquadPage/OppTeamBtn10");
		Assert.Equal("D. WYNWICK", Text("EditPlayer/PlayerName"));
		Assert.Equal("LegSpin", State("EditPlayer/Bowling"));
		// One tap on Bowling, starting from LegSpin, clears bowlingType, and the squad row then
		// shows the Bat role. The Captain tap adds the (C) suffix.
		Tap("EditPlayer/Bowling");
		Tap("EditPlayer/Captain");
		Player p = CONTROLLER.TeamList[1].PlayerList[10];
		Assert.Equal("", p.BowlerList.bowlingType);
		Assert.True(p.isCaptain);
		Tap("EditPlayer/Back");
		Assert.Equal("D. WYNWICK (C)", Text("SquadPage/OppTeam10"));
		Assert.Equal("Bat", State("SquadPage/OppTeamProp10"));
		Tap("SquadPage/MyTeamBtn0");
		Tap("EditPlayer/Keeper");
		Tap("EditPlayer/Back");
		Assert.Equal("Keeper", State("SquadPage/MyTeamProp0"));
	}

	[Theory]
	[InlineData("MyTeamBtn0:Captain:1", "There should be only one captain in your team")]
	[InlineData("MyTeamBtn2:Captain:1", "Please choose your team captain")]
	[InlineData("OppTeamBtn1:Captain:1", "There should be only one captain in opponent team")]
	[InlineData("OppTeamBtn0:Captain:1", "Please choose opponenet team captain")]
	[InlineData("MyTeamBtn0:Keeper:1", "There should be only one wicket keeper in your team")]
	[InlineData("MyTeamBtn4:Keeper:1", "Please choose your team wicket keeper")]
	[InlineData("OppTeamBtn0:Keeper:1", "There should be only one wicket keeper in opponent team")]
	[InlineData("OppTeamBtn4:Keeper:1", "Please choose opponent team wicket keeper")]
	[InlineData("MyTeamBtn9:Bowling:3,MyTeamBtn10:Bowling:2", "There should be minimum 5 and maximum 8 bowlers in your team")]
	[InlineData("OppTeamBtn0:Bowling:1,OppTeamBtn1:Bowling:1", "There should be minimum 5 and maximum 8 bowlers in opponent team")]
	public void SquadCheckShowsEachError(string edits, string message)
	{
		StartMenu();
		ToSquadPage();
		// Each edit reads button:control:taps. "MyTeamBtn9:Bowling:3" taps MyTeamBtn9, then
		// Bowling three times in the editor, then Back. My captain is row 2 and the opponent's is
		// row 0; both keepers are row 4. One tap on another row adds a second captain or keeper,
		// while a tap on those rows leaves none.
		foreach (string edit in edits.Split(','))
		{
			string[] parts = edit.Split(':');
			Tap("SquadPage/" + parts[0]);
			Tap("EditPlayer/" + parts[1], int.Parse(parts[2]));
			Tap("EditPlayer/Back");
		}
		Tap("SquadPage/Play");
		// Play shows the check's message in the error popup and stays in MainMenu. Ok destroys the
		// popup.
		Assert.Equal(message, Text("ErrorPopup/ErrorTxt"));
		Tap("ErrorPopup/Ok");
		Assert.Null(Find("ErrorPopup"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PassingSquadsSaveAndLoadGround()
	{
		StartMenu();
		ToSquadPage();
		// The shipped squads pass the checks. Play saves the team list XML, which names Northmere,
		// records captain 2 and keeper 4, and loads Ground.
		Tap("SquadPage/Play");
		Assert.Equal("Ground", Application.loadedLevelName);
		Assert.Contains("Northmere", PlayerPrefs.GetString("teamlist"));
		Assert.Equal(2, CONTROLLER.TeamList[0].CaptainIndex);
		Assert.Equal(4, CONTROLLER.TeamList[0].KeeperIndex);
	}

	[Fact]
	public void StatsPageButtons()
	{
		StartMenu();
		Tap("MainMenu/Stats");
		Tap("15_Stats/Profile");
		Assert.Null(Find("15_Stats"));
		Assert.NotNull(Find("16_Profile"));
		// Profile and Fame destroy 15_Stats, so a fresh copy is made from its prefab with the name
		// the paths expect, and a frame is stepped before it is tapped.
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/15_Stats")).name = "15_Stats";
		Engine.Step();
		Tap("15_Stats/Fame");
		Assert.NotNull(Find("17_Fame"));
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/15_Stats")).name = "15_Stats";
		Engine.Step();
		Tap("15_Stats/Menu");
		Assert.Null(Find("15_Stats"));
		Assert.True(Shown("MainMenu/Stats"));
	}

	[Fact]
	public void HallOfShame()
	{
		StartMenu();
		// LostOneMatch 2 unlocks the first trophy with a count of 2. MaidenOver 0 leaves the
		// second trophy locked, and tapping it still shows its description without unlocking it.
		AchievementList.LostOneMatch = 2;
		AchievementList.MaidenOver = 0;
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/18_Shame")).name = "18_Shame";
		Engine.Run(0.1f);
		Assert.Equal("unlocked", State("18_Shame/Scroller/Item0/Trophy0"));
		Assert.Equal("2", Text("18_Shame/Scroller/Item0/Trophy0/Count"));
		Assert.Equal("locked", State("18_Shame/Scroller/Item0/Trophy1"));
		Tap("18_Shame/Scroller/Item0/Trophy0");
		Assert.Equal("Loser! You had lose a match", Text("18_Shame/DescTxt"));
		Tap("18_Shame/Scroller/Item0/Trophy1");
		Assert.Equal("Not scoring a run in a over", Text("18_Shame/DescTxt"));
		Assert.Equal("locked", State("18_Shame/Scroller/Item0/Trophy1"));
		// Snapping the scroll list to page 2 moves the active dot from 0 to 2.
		Find("18_Shame/Scroller").GetComponent<UIScrollList>().SnapTo(2);
		Assert.Equal("Active", State("18_Shame/Dot2"));
		Assert.Equal("Normal", State("18_Shame/Dot0"));
		Tap("18_Shame/Stats");
		Assert.Null(Find("18_Shame"));
		Assert.NotNull(Find("15_Stats"));
	}
}
