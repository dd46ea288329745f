using System.Xml;
using UnityEngine;
/// <summary>
/// Reads back what SavePlayerPrefs sets.
/// </summary>
public class LoadPlayerPrefs
{
	//reads the team list that SetTeamList saves, or the shipped one when none is saved yet.
	public static Team[] GetTeamList()
	{
		string teamXml = PlayerPrefs.GetString("teamlist", "");
		if (teamXml == "")
			teamXml = ((TextAsset)Resources.Load("teamlist")).text;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(teamXml);
		XmlNodeList teamNodes = doc.GetElementsByTagName("team");
		Team[] teams = new Team[teamNodes.Count];
		for (int t = 0; t < teams.Length; t++)
		{
			XmlElement teamNode = (XmlElement)teamNodes[t];
			Team team = teams[t] = new Team();
			team.teamName = teamNode.GetAttribute("name");
			team.teamGroup = teamNode.GetAttribute("group");
			team.abbrevation = teamNode.GetAttribute("abbrevation");
			team.rank = teamNode.GetAttribute("ranking");
			XmlNodeList matchNodes = teamNode.GetElementsByTagName("match");
			team.MatchList = new Match[matchNodes.Count];
			for (int m = 0; m < matchNodes.Count; m++)
			{
				team.MatchList[m] = new Match();
				team.MatchList[m].teamID = int.Parse(matchNodes[m].InnerText);
			}
			XmlNodeList playerNodes = teamNode.GetElementsByTagName("player");
			team.PlayerList = new Player[playerNodes.Count];
			for (int i = 0; i < playerNodes.Count; i++)
			{
				XmlElement p = (XmlElement)playerNodes[i];
				Player player = team.PlayerList[i] = new Player();
				player.PlayerName = p.GetAttribute("name");
				player.PlayedMatches = p.GetAttribute("matches");
				player.PlayedInnings = p.GetAttribute("innings");
				player.PlayerAge = p.GetAttribute("age");
				player.BatsmanList.BattingHand = p.GetAttribute("battingHand");
				player.BatsmanList.Style = p.GetAttribute("battingStyle");
				player.BatsmanList.Runs = p.GetAttribute("runs");
				player.BatsmanList.Average = p.GetAttribute("battingAverage");
				player.BatsmanList.Hundreds = p.GetAttribute("hundreds");
				player.BatsmanList.Fifties = p.GetAttribute("fifties");
				player.BatsmanList.SRate = p.GetAttribute("strikeRate");
				player.BatsmanList.Best = p.GetAttribute("battingBest");
				player.BowlerList.BowlingHand = p.GetAttribute("bowlingHand");
				player.BowlerList.Style = p.GetAttribute("bowlingStyle");
				player.BowlerList.Wickets = p.GetAttribute("wickets");
				player.BowlerList.Average = p.GetAttribute("bowlingAverage");
				player.BowlerList.Economy = p.GetAttribute("econ");
				player.BowlerList.Best = p.GetAttribute("bowlingBest");
				player.BowlerList.bowlingType = p.GetAttribute("bowlingType");
				player.BowlerList.bowlingOrder = int.Parse(p.GetAttribute("bowlingOrder"));
				// Only the keeper and the captain carry these marks, as "1".
				player.isKeeper = p.GetAttribute("isKeeper") == "1";
				player.isCaptain = p.GetAttribute("isCaptain") == "1";
				if (player.isKeeper) team.KeeperIndex = i;
				if (player.isCaptain) team.CaptainIndex = i;
			}
		}
		return teams;
	}

	//reads back every list but the team's; the tournament's team is read after the quick play's, so it is the one
	//kept, and before the tournament's progress, whose results are its.
	public static void GetSavedLists()
	{
		GetAchievementList();
		GetProfileList();
		GetSettingsList();
		GetQuickPlayList();
		GetTournamentList();
		GetTournamentStageList();
	}

	//reads back the feats and the streaks that SetAchievementList saves, field by field in its order.
	public static void GetAchievementList()
	{
		string[] list = PlayerPrefs.GetString("Achievements", "").Split('|');
		if (list.Length == 27)
		{
			AchievementList.RunMargin = int.Parse(list[0]);
			AchievementList.HatrickFours = int.Parse(list[1]);
			AchievementList.MaidenOverWicket = int.Parse(list[2]);
			AchievementList.GoodRunRate = int.Parse(list[3]);
			AchievementList.Century = int.Parse(list[4]);
			AchievementList.StrikeRate = int.Parse(list[5]);
			AchievementList.OverMargin = int.Parse(list[6]);
			AchievementList.HalfCentury = int.Parse(list[7]);
			AchievementList.HatrickSixes = int.Parse(list[8]);
			AchievementList.WonOneMatch = int.Parse(list[9]);
			AchievementList.SixWickets = int.Parse(list[10]);
			AchievementList.HatrickWickets = int.Parse(list[11]);
			AchievementList.MaxSixes = int.Parse(list[12]);
			AchievementList.SixFours = int.Parse(list[13]);
			AchievementList.SixSixes = int.Parse(list[14]);
			AchievementList.NoLossWin = int.Parse(list[15]);
			AchievementList.WonInARow = int.Parse(list[16]);
			AchievementList.LostOneMatch = int.Parse(list[17]);
			AchievementList.MaidenOver = int.Parse(list[18]);
			AchievementList.GoldenDuck = int.Parse(list[19]);
			AchievementList.MaxRunsInAOver = int.Parse(list[20]);
			AchievementList.GivenHatrickSixes = int.Parse(list[21]);
			AchievementList.WithoutBoundary = int.Parse(list[22]);
			AchievementList.MaxNoball = int.Parse(list[23]);
			AchievementList.MaxWides = int.Parse(list[24]);
			AchievementList.AllOut = int.Parse(list[25]);
			AchievementList.LoseInARow = int.Parse(list[26]);
		}
		list = PlayerPrefs.GetString("AchievementsVar", "").Split('|');
		if (list.Length < 2) return;
		AchievementList.NoOfWinInRow = int.Parse(list[0]);
		AchievementList.NoOfLoseInRow = int.Parse(list[1]);
	}

	//reads back the profile that SetProfileList saves, field by field in its order.
	public static void GetProfileList()
	{
		string[] list = PlayerPrefs.GetString("Profiles", "").Split('|');
		if (list.Length < 12) return;
		UserProfileList.MatchesPlayed = int.Parse(list[0]);
		UserProfileList.TimeInGame = int.Parse(list[1]);
		UserProfileList.MatchesWon = int.Parse(list[2]);
		UserProfileList.MatchesLost = int.Parse(list[3]);
		UserProfileList.RunsScored = int.Parse(list[4]);
		UserProfileList.BallsFaced = int.Parse(list[5]);
		UserProfileList.Sixes = int.Parse(list[6]);
		UserProfileList.Fours = int.Parse(list[7]);
		UserProfileList.RunsGiven = int.Parse(list[8]);
		UserProfileList.BallsBowled = int.Parse(list[9]);
		UserProfileList.WicketsTaken = int.Parse(list[10]);
		UserProfileList.ExtrasBowled = int.Parse(list[11]);
	}

	//reads back the settings that SetSettingsList saves, and sets its flags as it does: only a 1 turns one on.
	public static void GetSettingsList()
	{
		string[] list = PlayerPrefs.GetString("Settings", "").Split('|');
		if (list.Length < 4) return;
		CONTROLLER.BGMusicVal = int.Parse(list[0]);
		CONTROLLER.CommentaryVal = int.Parse(list[1]);
		CONTROLLER.ConfidenceVal = int.Parse(list[2]);
		CONTROLLER.FacebookVal = int.Parse(list[3]);
		CONTROLLER.isConfidenceLevel = CONTROLLER.ConfidenceVal == 1;
		CONTROLLER.postToFB = CONTROLLER.FacebookVal == 1;
	}

	//reads back the quick play's teams and overs that SetQuickPlayList saves.
	public static void GetQuickPlayList()
	{
		string[] list = PlayerPrefs.GetString("QuickPlayTeams", "").Split('|');
		if (list.Length < 3) return;
		CONTROLLER.myTeamIndex = int.Parse(list[0]);
		CONTROLLER.opponentTeamIndex = int.Parse(list[1]);
		CONTROLLER.oversSelectedIndex = int.Parse(list[2]);
	}

	//reads back the tournament's team and overs that SetTournamentList saves, when a tournament was set up.
	public static void GetTournamentList()
	{
		string[] list = PlayerPrefs.GetString("TournamentPlay", "").Split('|');
		if (list.Length < 2) return;
		CONTROLLER.myTeamIndex = int.Parse(list[0]);
		CONTROLLER.oversSelectedIndex = int.Parse(list[1]);
	}

	//reads back the tournament's progress that GameOverScreen saves: in the group "0|wins|nextMatch|r1&r2&...&", the
	//results of the matches played so far, each also kept on its match; in a knockout "stage|myPos|oppPos|draw".
	public static void GetTournamentStageList()
	{
		string[] list = PlayerPrefs.GetString("TournamentStageList", "").Split('|');
		if (list.Length < 4) return;
		CONTROLLER.TournamentStage = int.Parse(list[0]);
		if (CONTROLLER.TournamentStage == 0)
		{
			CONTROLLER.previousWinCount = int.Parse(list[1]);
			CONTROLLER.GroupMatchID = int.Parse(list[2]);
			CONTROLLER.storedLeagueResult = list[3];
			string[] results = list[3].Split('&');
			for (int m = 0; m < CONTROLLER.GroupMatchID; m++)
				CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList[m].resultStr = results[m];
			return;
		}
		CONTROLLER.myTeamPosition = int.Parse(list[1]);
		CONTROLLER.oppTeamPosition = int.Parse(list[2]);
		if (CONTROLLER.TournamentStage == 1)
			CONTROLLER.QuarterFinalList = list[3];
		else if (CONTROLLER.TournamentStage == 2)
			CONTROLLER.SemiFinalList = list[3];
		else
			CONTROLLER.FinalList = list[3];
	}
}
