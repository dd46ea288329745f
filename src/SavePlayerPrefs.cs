/*
 * Turns static game state from AchievementList, UserProfileList and CONTROLLER into strings stored
 * under fixed PlayerPrefs keys, each call overwriting its key. Most lists are joined with "|" in a
 * fixed field order, so any code that splits them back depends on that exact order. The team list
 * is built instead as an XML-style markup string holding teams, schedules and players.
 * SetSettingsList also updates two CONTROLLER flags from the values it saves.
 */
using System;
using UnityEngine;
/// <summary>
/// Sets all the lists to playerprefs.
/// </summary>

[System.Serializable()]
public class SavePlayerPrefs
{

public static void SetAchievementList()
{
	// The order below is the storage format: 27 fields, the last with no trailing "|", so a split
	// gives exactly 27 entries, and inserting or moving a field shifts the index of every later
	// one.
	var tempString = "";
	tempString +=AchievementList.RunMargin+"|";
	tempString +=AchievementList.HatrickFours+"|";
	tempString +=AchievementList.MaidenOverWicket+"|";
	tempString +=AchievementList.GoodRunRate+"|";
	tempString +=AchievementList.Century+"|";
	tempString +=AchievementList.StrikeRate+"|";
	tempString +=AchievementList.OverMargin+"|";
	tempString +=AchievementList.HalfCentury+"|";
	tempString +=AchievementList.HatrickSixes+"|";
	tempString +=AchievementList.WonOneMatch+"|";
	tempString +=AchievementList.SixWickets+"|";
	tempString +=AchievementList.HatrickWickets+"|";
	tempString +=AchievementList.MaxSixes+"|";
	tempString +=AchievementList.SixFours+"|";
	tempString +=AchievementList.SixSixes+"|";
	tempString +=AchievementList.NoLossWin+"|";
	tempString +=AchievementList.WonInARow+"|";
	tempString +=AchievementList.LostOneMatch+"|";
	tempString +=AchievementList.MaidenOver+"|";
	tempString +=AchievementList.GoldenDuck+"|";
	tempString +=AchievementList.MaxRunsInAOver+"|";
	tempString +=AchievementList.GivenHatrickSixes+"|";
	tempString +=AchievementList.WithoutBoundary+"|";
	tempString +=AchievementList.MaxNoball+"|";
	tempString +=AchievementList.MaxWides+"|";
	tempString +=AchievementList.AllOut+"|";
	tempString +=AchievementList.LoseInARow;
	PlayerPrefs.SetString("Achievements",tempString);
	
	// The win and lose streak counters go under their own key as two fields, for example "3|0".
	string fileString = "";
	fileString+=AchievementList.NoOfWinInRow+"|";
	fileString+=AchievementList.NoOfLoseInRow;
	PlayerPrefs.SetString("AchievementsVar",fileString);
}


public static void SetProfileList()
{
	// All 12 fields end with "|", including the last, so a split yields 13 pieces whose final
	// piece is empty, for example "5|120|...|2|".
	var tempString = "";
	tempString +=UserProfileList.MatchesPlayed+"|";
	tempString +=UserProfileList.TimeInGame+"|";
	tempString +=UserProfileList.MatchesWon+"|";
	tempString +=UserProfileList.MatchesLost+"|";
	tempString +=UserProfileList.RunsScored+"|";
	tempString +=UserProfileList.BallsFaced+"|";
	tempString +=UserProfileList.Sixes+"|";
	tempString +=UserProfileList.Fours+"|";
	tempString +=UserProfileList.RunsGiven+"|";
	tempString +=UserProfileList.BallsBowled+"|";
	tempString +=UserProfileList.WicketsTaken+"|";
	tempString +=UserProfileList.ExtrasBowled+"|";
	
	PlayerPrefs.SetString("Profiles",tempString);
}

	//sets the team list to the playerprefs.
	public static void SetTeamList()
	{
		// Nesting is cricket, then schedule, then League, then one team element per
		// CONTROLLER.TeamList entry, each holding match elements and a PlayerDetails block of
		// self-closing player elements.
		string teamToFile="";
		
		teamToFile+="<cricket>";//cricket starting tag
		
		teamToFile+="<schedule>";//schedule matches starting tag
		
		teamToFile+="<League>";//league matches starting tag
		

		for(int teams=0;teams<CONTROLLER.TeamList.Length;teams++)
			{
			
			// These attribute names, spelled as they stand, are the keys a loader of this markup
			// has to match exactly.
			teamToFile+="<team name=\""+CONTROLLER.TeamList[teams].teamName+"\" group=\""+CONTROLLER.TeamList[teams].teamGroup+
					"\" abbrevation=\""+CONTROLLER.TeamList[teams].abbrevation+"\" ranking=\""+CONTROLLER.TeamList[teams].rank+"\">";//Team's Starting Tag
			
			// Each match element holds only a teamID, in MatchList order, which makes it the
			// team's schedule.
			for(int match=0;match<CONTROLLER.TeamList[teams].MatchList.Length;match++)
				teamToFile+="<match>"+CONTROLLER.TeamList[teams].MatchList[match].teamID+"</match>";//Team's Schedule List
			
			teamToFile+="<PlayerDetails>";//players for the team starting tag
			
			for(int count=0;count<CONTROLLER.TeamList[teams].PlayerList.Length;count++)
				{
				teamToFile+="<player";
				//player details
				teamToFile+=" name=\""+CONTROLLER.TeamList[teams].PlayerList[count].PlayerName+"\"";
				teamToFile+=" matches=\""+CONTROLLER.TeamList[teams].PlayerList[count].PlayedMatches+"\"";
				teamToFile+=" innings=\""+CONTROLLER.TeamList[teams].PlayerList[count].PlayedInnings+"\"";
				teamToFile+=" age=\""+CONTROLLER.TeamList[teams].PlayerList[count].PlayerAge+"\"";
				teamToFile+=" battingHand=\""+CONTROLLER.TeamList[teams].PlayerList[count].BatsmanList.BattingHand+"\"";
				teamToFile+=" battingStyle=\""+CONTROLLER.TeamList[teams].PlayerList[count].BatsmanList.Style+"\"";
				teamToFile+=" runs=\""+CONTROLLER.TeamList[teams].PlayerList[count].BatsmanList.Runs+"\"";
				teamToFile+=" battingAverage=\""+CONTROLLER.TeamList[teams].PlayerList[count].BatsmanList.Average+"\"";
				teamToFile+=" hundreds=\""+CONTROLLER.TeamList[teams].PlayerList[count].BatsmanList.Hundreds+"\"";
				teamToFile+=" fifties=\""+CONTROLLER.TeamList[teams].PlayerList[count].BatsmanList.Fifties+"\"";
				teamToFile+=" strikeRate=\""+CONTROLLER.TeamList[teams].PlayerList[count].BatsmanList.SRate+"\"";
				teamToFile+=" battingBest=\""+CONTROLLER.TeamList[teams].PlayerList[count].BatsmanList.Best+"\"";
				teamToFile+=" bowlingHand=\""+CONTROLLER.TeamList[teams].PlayerList[count].BowlerList.BowlingHand+"\"";
				teamToFile+=" bowlingStyle=\""+CONTROLLER.TeamList[teams].PlayerList[count].BowlerList.Style+"\"";
				teamToFile+=" wickets=\""+CONTROLLER.TeamList[teams].PlayerList[count].BowlerList.Wickets+"\"";
				teamToFile+=" bowlingAverage=\""+CONTROLLER.TeamList[teams].PlayerList[count].BowlerList.Average+"\"";
				teamToFile+=" econ=\""+CONTROLLER.TeamList[teams].PlayerList[count].BowlerList.Economy+"\"";
				teamToFile+=" bowlingBest=\""+CONTROLLER.TeamList[teams].PlayerList[count].BowlerList.Best+"\"";
				teamToFile+=" bowlingType=\""+CONTROLLER.TeamList[teams].PlayerList[count].BowlerList.bowlingType+"\"";
				teamToFile+=" bowlingOrder=\""+CONTROLLER.TeamList[teams].PlayerList[count].BowlerList.bowlingOrder+"\"";
				// isKeeper and isCaptain are written only for the matching index and left out for
				// every other player rather than written as 0; with KeeperIndex 4 only the fifth
				// player gets isKeeper="1", and when both indexes point at one player, that player
				// gets both attributes.
				if(CONTROLLER.TeamList[teams].KeeperIndex==count)
					teamToFile+=" isKeeper=\""+1+"\"";
				if(CONTROLLER.TeamList[teams].CaptainIndex==count)
					teamToFile+=" isCaptain=\""+1+"\"";
				teamToFile+="/>";
				}
				teamToFile+="</PlayerDetails>";//players for the team ending tag
			
			teamToFile+="</team>";//Team's Ending Tag
			}
		
		teamToFile+="</League>";//league matches finishing tag
		
		teamToFile+="</schedule>";//schedule matches finishing tag
		
		teamToFile+="</cricket>";//cricket finishing tag
		
		// The whole markup document is stored as a single string.
		PlayerPrefs.SetString("teamlist",teamToFile);
	}
	
	//sets the quick play setup list to the playerprefs
	public static void SetQuickPlayList()
	{
		string tempString="";
		
		// Three fields with no trailing separator, for example "2|5|1".
		tempString+=CONTROLLER.myTeamIndex+"|";
		tempString+=CONTROLLER.opponentTeamIndex+"|";
		tempString+=CONTROLLER.oversSelectedIndex;
		PlayerPrefs.SetString("QuickPlayTeams",tempString);
	}
	
	//sets the tournament play list selected teams to the playerprefs
	public static void SetTournamentList()
	{
		string tempString="";
		
		// Both fields end with "|", so splitting gives a third, empty piece.
		tempString+=CONTROLLER.myTeamIndex+"|";
		tempString+=CONTROLLER.oversSelectedIndex+"|";
		
		PlayerPrefs.SetString("TournamentPlay",tempString);
	}
	
	/// <summary>
	/// The stage string is stored exactly as passed in, without formatting.
	/// </summary>
	public static void SetTournamentStage(string stage){PlayerPrefs.SetString("TournamentStageList",stage);}
	//sets the users settings to the playerprefs.	
	public static void SetSettingsList()
	{
		string tempString="";
		
		// Four fields in this order, with no trailing separator.
		tempString+=CONTROLLER.BGMusicVal+"|";
		tempString+=CONTROLLER.CommentaryVal+"|";
		tempString+=CONTROLLER.ConfidenceVal+"|";
		tempString+=CONTROLLER.FacebookVal;
		
		// Only a value of exactly 1 turns a flag on; 0, 2 or any other value sets it false, so the
		// in-memory flags match what is being saved.
		if(CONTROLLER.ConfidenceVal==1)
			CONTROLLER.isConfidenceLevel=true;
		else
			CONTROLLER.isConfidenceLevel=false;
		if(CONTROLLER.FacebookVal==1)
			CONTROLLER.postToFB=true;
		else
			CONTROLLER.postToFB=false;
		
		PlayerPrefs.SetString("Settings",tempString);
	}
}
