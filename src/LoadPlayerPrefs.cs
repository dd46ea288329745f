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
		string teamFromFile = PlayerPrefs.GetString("teamlist", "");
		if (teamFromFile == "")
			teamFromFile = ((TextAsset)Resources.Load("teamlist")).text;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(teamFromFile);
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
			for (int count = 0; count < playerNodes.Count; count++)
			{
				XmlElement p = (XmlElement)playerNodes[count];
				Player player = team.PlayerList[count] = new Player();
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
				player.BowlerList.bowlingRank = p.GetAttribute("bowlingType");
				player.BowlerList.bowlingOrder = int.Parse(p.GetAttribute("bowlingOrder"));
				// Only the keeper and the captain carry these marks, as "1".
				player.isKeeper = p.GetAttribute("isKeeper") == "1";
				player.isCaptain = p.GetAttribute("isCaptain") == "1";
				if (player.isKeeper) team.KeeperIndex = count;
				if (player.isCaptain) team.CaptainIndex = count;
			}
		}
		return teams;
	}

	//reads back the tournament's team and overs that SetTournamentList saves, when a tournament was set up.
	public static void GetTournamentList()
	{
		string[] list = PlayerPrefs.GetString("TournamentPlay", "").Split('|');
		if (list.Length < 2) return;
		CONTROLLER.myTeamIndex = int.Parse(list[0]);
		CONTROLLER.oversSelectedIndex = int.Parse(list[1]);
	}
}
