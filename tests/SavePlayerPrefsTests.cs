/*
 * Writes the static state of CONTROLLER, AchievementList and UserProfileList with the
 * SavePlayerPrefs methods. It then checks the PlayerPrefs strings either field by field or by
 * reading them back through LoadPlayerPrefs. Saved writes every list and joins all keys into one
 * string, so a save, a relaunch and a second save can be compared whole. Dispose must put back
 * every static these tests touch, since the "Game" collection shares them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;

// Each SavePlayerPrefs job, read back from PlayerPrefs.
[Collection("Game")]
public class SavePlayerPrefsTests : IDisposable
{
	/// <summary>
	/// These are all public fields of both counter classes, so Dispose and the round trip cover
	/// them without naming each one.
	/// </summary>
	static readonly FieldInfo[] Counters = typeof(AchievementList).GetFields().Concat(typeof(UserProfileList).GetFields()).ToArray();

	// The statics the tests here change, back as a launch with nothing saved leaves them.
	public void Dispose()
	{
		foreach (FieldInfo f in Counters) f.SetValue(null, 0);
		CONTROLLER.TeamList = LoadPlayerPrefs.GetTeamList();
		CONTROLLER.BGMusicVal = CONTROLLER.CommentaryVal = CONTROLLER.ConfidenceVal = 1;
		CONTROLLER.FacebookVal = 0;
		CONTROLLER.isConfidenceLevel = true;
		CONTROLLER.postToFB = false;
		CONTROLLER.myTeamIndex = CONTROLLER.oversSelectedIndex = CONTROLLER.PlayModeSelected = CONTROLLER.meFirstBatting = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.TournamentStage = CONTROLLER.previousWinCount = CONTROLLER.GroupMatchID = 0;
		CONTROLLER.myTeamPosition = CONTROLLER.oppTeamPosition = 0;
		CONTROLLER.storedLeagueResult = CONTROLLER.QuarterFinalList = "";
	}

	// A new launch: the defaults, then what CONTROLLER's static initialisation reads back.
	void Relaunch()
	{
		Dispose();
		LoadPlayerPrefs.GetSavedLists();
	}

	// A tournament match won, as the game over screen shows it in a tournament.
	static void TournamentWin()
	{
		CONTROLLER.PlayModeSelected = CONTROLLER.meFirstBatting = 1;
		CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores = 40;
		CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores = 30;
		GameOverScreen.instance.Hide(false);
	}

	static string Saved()
	{
		SavePlayerPrefs.SetAchievementList();
		SavePlayerPrefs.SetProfileList();
		SavePlayerPrefs.SetSettingsList();
		SavePlayerPrefs.SetQuickPlayList();
		SavePlayerPrefs.SetTournamentList();
		return string.Join("\n", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value));
	}

	// Every key as the game saves it, in the group and then in the quarter-final, is read back into the same state.
	[Fact]
	public void SavedStateIsReadBackAtLaunch()
	{
		Scenes.Start("Ground");
		TournamentWin();
		int n = 0;
		// Each counter gets a different value (1, 2, 3 and so on), so a field saved or read into
		// the wrong place changes the joined string.
		foreach (FieldInfo f in Counters) f.SetValue(null, ++n);
		CONTROLLER.CommentaryVal = CONTROLLER.ConfidenceVal = 0;
		CONTROLLER.FacebookVal = 1;
		CONTROLLER.oversSelectedIndex = 2;
		string saved = Saved();
		Relaunch();
		// ConfidenceVal 0 reads back as isConfidenceLevel false and FacebookVal 1 as postToFB
		// true. The group win leaves stage 0 with one win, match 1 next, and its stored result.
		Assert.Equal(new object[] { false, true, 0, 1, 1, "You won by 10 runs&", "You won by 10 runs" }, new object[] { CONTROLLER.isConfidenceLevel,
			CONTROLLER.postToFB, CONTROLLER.TournamentStage, CONTROLLER.previousWinCount, CONTROLLER.GroupMatchID, CONTROLLER.storedLeagueResult,
			CONTROLLER.TeamList[0].MatchList[0].resultStr });
		// A second save after the reload must match the first exactly.
		Assert.Equal(saved, Saved());

		// Fixture 5 after two wins: this win qualifies, so the save holds the quarter-final draw
		// with my team in slot 6 against slot 1.
		CONTROLLER.GroupMatchID = 5;
		CONTROLLER.previousWinCount = 2;
		TournamentWin();
		string draw = CONTROLLER.QuarterFinalList;
		Relaunch();
		Assert.Equal(new object[] { 1, 6, 1, draw }, new object[] { CONTROLLER.TournamentStage, CONTROLLER.myTeamPosition, CONTROLLER.oppTeamPosition,
			CONTROLLER.QuarterFinalList });
	}

	[Fact]
	public void AchievementsAndStreaks()
	{
		Engine.Reset();
		AchievementList.RunMargin = 3;
		AchievementList.MaidenOver = 2;
		AchievementList.LoseInARow = 1;
		AchievementList.NoOfWinInRow = 4;
		AchievementList.NoOfLoseInRow = 0;
		SavePlayerPrefs.SetAchievementList();
		string[] fields = PlayerPrefs.GetString("Achievements").Split('|');
		Assert.Equal(27, fields.Length);
		// There are twenty-seven fields: RunMargin is field 0, MaidenOver 18 and LoseInARow 26,
		// while the two streak counters go to a key of their own.
		Assert.Equal(new[] { "3", "2", "1" }, new[] { fields[0], fields[18], fields[26] });
		Assert.Equal("4|0", PlayerPrefs.GetString("AchievementsVar"));
	}

	[Fact]
	public void TeamListIsXmlAndReadsBack()
	{
		Engine.Reset();
		CONTROLLER.TeamList = LoadPlayerPrefs.GetTeamList();
		SavePlayerPrefs.SetTeamList();
		string saved = PlayerPrefs.GetString("teamlist");
		string shipped = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "teamlist.xml"));
		// The saved XML equals the shipped teamlist.xml with its newlines removed and holds eight
		// League teams. Loading and saving again gives the same string.
		Assert.Equal(shipped.Replace("\n", ""), saved);
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(saved);
		Assert.Equal(8, doc.SelectNodes("/cricket/schedule/League/team").Count);
		CONTROLLER.TeamList = LoadPlayerPrefs.GetTeamList();
		SavePlayerPrefs.SetTeamList();
		Assert.Equal(saved, PlayerPrefs.GetString("teamlist"));
	}

	[Fact]
	public void SettingsAndTheirFlags()
	{
		Engine.Reset();
		CONTROLLER.BGMusicVal = 1;
		CONTROLLER.CommentaryVal = 0;
		CONTROLLER.ConfidenceVal = 0;
		CONTROLLER.FacebookVal = 1;
		SavePlayerPrefs.SetSettingsList();
		Assert.Equal("1|0|0|1", PlayerPrefs.GetString("Settings"));
		// The flags follow the values: ConfidenceVal 0 turns isConfidenceLevel off and FacebookVal
		// 1 turns postToFB on, and the second save reverses both.
		Assert.False(CONTROLLER.isConfidenceLevel);
		Assert.True(CONTROLLER.postToFB);

		CONTROLLER.CommentaryVal = CONTROLLER.ConfidenceVal = 1;
		CONTROLLER.FacebookVal = 0;
		SavePlayerPrefs.SetSettingsList();
		Assert.Equal("1|1|1|0", PlayerPrefs.GetString("Settings"));
		Assert.True(CONTROLLER.isConfidenceLevel);
		Assert.False(CONTROLLER.postToFB);
	}
}
