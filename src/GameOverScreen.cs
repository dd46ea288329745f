/*
 * Shows the end-of-match summary: both flags and names, each side's runs, wickets and overs, and a
 * result line worked out from the two teams' totals in CONTROLLER.TeamList. Hide(false) drives the
 * whole path. It calls UpdateGameOver, which fills the labels and then calls DisplayResult.
 * DisplayResult sets CONTROLLER.gameWonBy, advances tournament state when PlayModeSelected is 1,
 * and finally updates profile and achievement counters. Tournament progress runs through stages 0
 * (league) to 3 (final): each pick method writes the next bracket into CONTROLLER, moves the stage
 * on and saves a pipe-separated record through SavePlayerPrefs.SetTournamentStage, while
 * TournamentCompleted clears the saved key and the counters. The screen is shown and hidden by
 * moving its transform between CONTROLLER.SHOWPOS and HIDEPOS.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameOverScreen : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the last GameOverScreen to wake is the one other code reaches through this
	/// field.
	/// </summary>
	public static GameOverScreen instance;
	
	public UIButton ContinueBtn;
	public UIStateToggleBtn MyTeamFlag;
	public SpriteText MyTeamName;
	public SpriteText MyTeamScore;
	public UIStateToggleBtn OppTeamFlag;
	public SpriteText OppTeamTxt;
	public SpriteText OppTeamScore;
	public SpriteText MatchResultTxt;
	
	/// <summary>
	/// Registers the singleton and parks the screen off-view; Hide(true) only moves the transform,
	/// so no match data is read at this point.
	/// </summary>
	protected void Awake() {
		instance = this;
		Hide(true);
	}
	
	/// <summary>
	/// Until this runs, Continue has no GameQuit handler from this class. The two flags are made
	/// non-interactive so they only display the state that UpdateGameOver chooses.
	/// </summary>
	public void addEventListener() {
		ContinueBtn.SetValueChangedDelegate(this.GameQuit);
		MyTeamFlag.controlIsEnabled = false;
		OppTeamFlag.controlIsEnabled = false;
	}
	
	/// <summary>
	/// Flag states are picked by name from the team index, e.g. team 3 selects "State 3", so each
	/// toggle's states must follow TeamList order. DisplayResult runs last because it may overwrite
	/// MatchResultTxt and it changes tournament and profile state.
	/// </summary>
	public void UpdateGameOver() {
		MyTeamFlag.SetToggleState("State " + CONTROLLER.myTeamIndex);
		OppTeamFlag.SetToggleState("State " + CONTROLLER.opponentTeamIndex);
		MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		OppTeamTxt.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();
		MyTeamScore.Text = this.GetScore(CONTROLLER.myTeamIndex);
		OppTeamScore.Text = this.GetScore(CONTROLLER.opponentTeamIndex);
		this.DisplayResult();
	}
	
	/// <summary>
	/// Formats one team's innings from its current match totals.
	/// </summary>
	private string GetScore(int TeamID) {
		int scores = CONTROLLER.TeamList[TeamID].currentMatchScores;
		int wickets = CONTROLLER.TeamList[TeamID].currentMatchWickets;
		int overs = (CONTROLLER.TeamList[TeamID].currentMatchBalls / 6);
		int balls = (CONTROLLER.TeamList[TeamID].currentMatchBalls % 6);
		// Balls are split into overs by integer division and remainder: 142 runs, 5 wickets and 45
		// balls give "142/5\t in 7.3 Overs", with both the tab and the space kept.
		return (((((scores + "/") + wickets) + "\t") + " in ") + overs) + (("." + balls) + " Overs");
	}
	
	/// <summary>
	/// Decides the match on runs alone, then picks the margin from who batted first. The side that
	/// batted first wins by runs, and the chasing side wins by wickets left, counted as
	/// totalWickets minus wickets lost. MatchResultTxt gets the long text with the full opponent
	/// name, while result keeps a short line with the opponent abbreviation for the league record.
	/// </summary>
	private void DisplayResult() {
		string result = null;
		int score = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores;
		int OppScore = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores;
		int wickets = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets;
		int OppWickets = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchWickets;
		string name = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName;
		string Abrevation = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].abbrevation;
		if (score > OppScore) {
			// gameWonBy 0 means the player won. TournamentUpdates and UpdateGameOverResult both
			// read it, so it must be set before they run.
			CONTROLLER.gameWonBy = 0;
			if (CONTROLLER.meFirstBatting == 1) {
				MatchResultTxt.Text = ((("You WON the match" + "\n") + " by ") + (score - OppScore)) + " runs";
				result = "You won by " + (score - OppScore) + " runs";
			} else {
				// Chasing win: with totalWickets 10 and 4 wickets lost, this reads "by 6 wicket".
				MatchResultTxt.Text = ((("You WON the match" + "\n") + " by ") + (CONTROLLER.totalWickets - wickets)) + " wicket";
				result = "You won by " + (CONTROLLER.totalWickets - wickets) + " wicket";
			}
		} else if (score < OppScore) {
			CONTROLLER.gameWonBy = 1;
			// meFirstBatting 0 means the opponent batted first, so a loss in this branch is by
			// runs.
			if (CONTROLLER.meFirstBatting == 0) {
				MatchResultTxt.Text = (((((name + " WON the match") + "\n") + " by ") + (OppScore - score))) + " runs";
				result = (Abrevation + " won by ") + (OppScore - score) + " runs";
			} else {
				MatchResultTxt.Text = (((((name + " WON the match") + "\n") + " by ") + (CONTROLLER.totalWickets - OppWickets))) + " wicket";
				result = (Abrevation + " won by ") + (CONTROLLER.totalWickets - OppWickets) + " wicket";
			}
		} else {
			// A tie sets gameWonBy to 1, so tournament progress and profile counters treat it as a
			// loss.
			CONTROLLER.gameWonBy = 1;
			MatchResultTxt.Text = "\n" + "Match was tie";
			result = "Match was tie";
		}
		// Only PlayModeSelected 1 advances tournament state; profile and achievement counters
		// update in every mode.
		if (CONTROLLER.PlayModeSelected == 1) this.TournamentUpdates(result);
		this.UpdateGameOverResult();
	}
	
	/// <summary>
	/// Stage 0 is the league. Each result is written to the player's current group match, appended
	/// to storedLeagueResult with a trailing "&amp;", and moves GroupMatchID on. Knockout stages go
	/// straight to the qualification check.
	/// </summary>
	public void TournamentUpdates(string result) {
		string storeResult = null;
		if (CONTROLLER.TournamentStage == 0) {
			storeResult = string.Empty + CONTROLLER.TournamentStage + "|";
			CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList[CONTROLLER.GroupMatchID].resultStr = result;
			if (CONTROLLER.gameWonBy == 0) {
				CONTROLLER.previousWinCount++;
				storeResult = storeResult + (CONTROLLER.previousWinCount + "|");
			} else {
				storeResult = storeResult + (CONTROLLER.previousWinCount + "|");
			}
			CONTROLLER.storedLeagueResult = CONTROLLER.storedLeagueResult + (result + "&");
			CONTROLLER.GroupMatchID++;
			// While league matches remain, the save record becomes stage|wins|next match|results,
			// e.g. "0|2|3|You won by 12 runs&...", and the menu returns to the league page, index
			// 10. After the last match, the qualification check decides what follows.
			if (CONTROLLER.GroupMatchID < CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList.Length) {
				storeResult = storeResult + (CONTROLLER.GroupMatchID + "|");
				storeResult = storeResult + CONTROLLER.storedLeagueResult;
				SavePlayerPrefs.SetTournamentStage(storeResult);
				CONTROLLER.currentPageIndex = 10;
				CONTROLLER.CurrentMenu = "League";
			} else {
				this.CheckQualificationForNextRound();
			}
		} else {
			this.CheckQualificationForNextRound();
		}
	}
	
	/// <summary>
	/// The league stage qualifies once total wins reach NextRoundQualification, while stages 1 and
	/// 2 are knockouts that advance only on a win. Stage 3 is the final, which ends the tournament
	/// whatever the outcome; when the player won, it first replaces the result text with a winner's
	/// message. Any other stage value changes nothing.
	/// </summary>
	private void CheckQualificationForNextRound() {
		if (CONTROLLER.TournamentStage == 0) {
			if (CONTROLLER.previousWinCount >= CONTROLLER.NextRoundQualification) {
				this.PickNextRoundTeamList();
			} else {
				this.TournamentCompleted();
			}
		} else if (CONTROLLER.TournamentStage == 1) {
			if (CONTROLLER.gameWonBy == 0) {
				this.PickNextRoundTeamList();
			} else {
				this.TournamentCompleted();
			}
		} else if (CONTROLLER.TournamentStage == 2) {
			if (CONTROLLER.gameWonBy == 0) {
				this.PickNextRoundTeamList();
			} else {
				this.TournamentCompleted();
			}
		} else if (CONTROLLER.TournamentStage == 3) {
			if (CONTROLLER.gameWonBy == 0) {
				MatchResultTxt.Text = (("CONGRAGULATIONS!" + "\n") + "YOU HAVE WON ") + "\n" + "THE TOURNAMENT";
			}
			this.TournamentCompleted();
		}
	}
	
	/// <summary>
	/// Deletes the "TournamentStageList" PlayerPrefs key and clears the in-memory counters so the
	/// next tournament starts from stage 0, then routes to the main menu page, index 1.
	/// </summary>
	private void TournamentCompleted() {
		PlayerPrefs.DeleteKey("TournamentStageList");
		CONTROLLER.CurrentMenu = "MainMenu";
		CONTROLLER.currentPageIndex = 1;
		CONTROLLER.TournamentStage = 0;
		CONTROLLER.previousWinCount = 0;
		CONTROLLER.GroupMatchID = 0;
		CONTROLLER.storedLeagueResult = string.Empty;
	}
	
	/// <summary>
	/// Each pick method both builds the next bracket and moves TournamentStage on by one, so this
	/// dispatch uses the stage the finished match belonged to.
	/// </summary>
	private void PickNextRoundTeamList() {
		if (CONTROLLER.TournamentStage == 0) {
			this.PickQuarterFinalist();
		} else if (CONTROLLER.TournamentStage == 1) {
			this.PickSemiFinalist();
		} else if (CONTROLLER.TournamentStage == 2) {
			this.PickFinalist();
		}
	}
	
	/// <summary>
	/// Builds the quarter-final draw from teams ranked 8 or better, split into group "A" and every
	/// other group value as B. Four pairings are drawn with one team from each group per slot. In
	/// slot myGroupID, the player takes their own group's place and faces a random team from the
	/// other group. More league wins give a lower slot, 6 - previousWinCount, so 5 wins give slot
	/// 1.
	/// </summary>
	private void PickQuarterFinalist() {
		int i;
		int myGroupID = 6 - CONTROLLER.previousWinCount;
		int rank;
		int myRank;
		string myTeamGroupID;
		string groupID;
		List<int> A = new List<int>();
		List<int> B = new List<int>();
		i = 0;
		while (i < CONTROLLER.TeamList.Length) {
			rank = int.Parse(CONTROLLER.TeamList[i].rank);
			groupID = CONTROLLER.TeamList[i].teamGroup;
			// The player is left out here and placed in their own slot during the draw.
			if ((rank <= 8) && (i != CONTROLLER.myTeamIndex)) {
				if (groupID == "A") A.Add(i); else B.Add(i);
			}
			i++;
		}
		int randomID = 0;
		myTeamGroupID = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamGroup;
		myRank = int.Parse(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].rank);
		if (myTeamGroupID == "A") {
			// A player ranked past 8 takes the place of one random team from their own group,
			// so that group still gives four teams.
			if (myRank > 8) {
				randomID = Random.Range(0, A.Count);
				A.RemoveAt(randomID);
			}
		} else if (myRank > 8) {
			randomID = Random.Range(0, B.Count);
			B.RemoveAt(randomID);
		}
		List<int> groupASlots = new List<int>();
		List<int> groupBSlots = new List<int>();
		int drawnTeam;
		string pair;
		string joinStr;
		i = 0;
		// Each pass removes the drawn teams from A and B, so no team appears twice in the draw.
		while (i < 4) {
			if (i == myGroupID) {
				if (myTeamGroupID == "A") {
					groupASlots.Add(CONTROLLER.myTeamIndex);
					randomID = Random.Range(0, B.Count);
					drawnTeam = B[randomID];
					B.RemoveAt(randomID);
					groupBSlots.Add(drawnTeam);
				} else {
					groupBSlots.Add(CONTROLLER.myTeamIndex);
					randomID = Random.Range(0, A.Count);
					drawnTeam = A[randomID];
					A.RemoveAt(randomID);
					groupASlots.Add(drawnTeam);
				}
			} else {
				randomID = Random.Range(0, A.Count);
				drawnTeam = A[randomID];
				A.RemoveAt(randomID);
				groupASlots.Add(drawnTeam);
				randomID = Random.Range(0, B.Count);
				drawnTeam = B[randomID];
				B.RemoveAt(randomID);
				groupBSlots.Add(drawnTeam);
			}
			i++;
		}
		A = groupASlots;
		joinStr = "";
		B = groupBSlots;
		i = 0;
		// Pairs are interleaved as A0&B0&A1&B1..., e.g. A=[4,7,1,9] and B=[2,5,8,3] give
		// "4&2&7&5&1&8&9&3"; group A teams sit at even positions and group B teams at odd ones.
		while (i < B.Count) {
			pair = A[i] + "&" + B[i];
			joinStr = joinStr + pair;
			if (i < (B.Count - 1)) joinStr = joinStr + "&";
			i++;
		}
		CONTROLLER.QuarterFinalList = joinStr;
		int myTeamPos;
		int oppTeamPos;
		string storeResult;
		// Positions index that eight-entry list, so slot 1 in group A gives myTeamPos 2.
		// oppTeamPos is the mirrored entry, 8 - 2 - 1 = 5.
		if (myTeamGroupID == "A") myTeamPos = 2 * myGroupID; else myTeamPos = 2 * myGroupID + 1;
		oppTeamPos = 8 - myTeamPos - 1;
		CONTROLLER.CurrentMenu = "Quater";
		CONTROLLER.currentPageIndex = 11;
		// Stage 1 is saved as stage|myPos|oppPos|list, e.g. "1|2|5|4&2&7&5&1&8&9&3".
		CONTROLLER.TournamentStage = 1;
		CONTROLLER.myTeamPosition = myTeamPos;
		CONTROLLER.oppTeamPosition = oppTeamPos;
		storeResult = "";
		storeResult = storeResult + CONTROLLER.TournamentStage + "|";
		storeResult = storeResult + myTeamPos + "|";
		storeResult = storeResult + oppTeamPos + "|";
		storeResult = storeResult + CONTROLLER.QuarterFinalList;
		SavePlayerPrefs.SetTournamentStage(storeResult);
	}
	
	/// <summary>
	/// Splits QuarterFinalList into even entries A and odd entries B, then reverses B, so tie i
	/// matches list position 2i with position 7 - 2i. For
	/// "4&amp;2&amp;7&amp;5&amp;1&amp;8&amp;9&amp;3" the ties are 4 v 3, 7 v 8, 1 v 5 and 9 v 2.
	/// The player's tie keeps the player, since this runs only after a win. Every other tie is a
	/// coin flip, because Random.Range with int bounds excludes the upper bound and yields 0 or 1.
	/// </summary>
	private void PickSemiFinalist() {
		string result = CONTROLLER.QuarterFinalList;
		int i;
		int j;
		int myId = 0;
		string[] resultArray = result.Split('&');
		List<int> A = new List<int>();
		List<int> B = new List<int>();
		i = 0;
		while (i < (resultArray.Length / 2)) {
			j = i * 2;
			A.Add(int.Parse(resultArray[j]));
			B.Add(int.Parse(resultArray[j + 1]));
			i++;
		}
		B.Reverse();
		List<int> C = new List<int>();
		i = 0;
		while (i < 4) {
			if (A[i] == CONTROLLER.myTeamIndex) {
				myId = i;
				C.Add(A[i]);
			} else if (B[i] == CONTROLLER.myTeamIndex) {
				myId = i;
				C.Add(B[i]);
			} else {
				if (Random.Range(0, 2) == 0) C.Add(A[i]); else C.Add(B[i]);
			}
			i++;
		}
		CONTROLLER.SemiFinalList = string.Join("&", C.ConvertAll(id => id.ToString()).ToArray());
		int myTeamPos;
		int oppTeamPos;
		string storeResult;
		myTeamPos = myId;
		// The four winners form the semi-final list. The player's position is their tie index and
		// the opponent is the mirrored entry, so positions 0 and 3 meet, as do 1 and 2; the record
		// is saved as stage 2.
		oppTeamPos = 4 - myTeamPos - 1;
		CONTROLLER.CurrentMenu = "Semi";
		CONTROLLER.currentPageIndex = 12;
		CONTROLLER.TournamentStage = 2;
		CONTROLLER.myTeamPosition = myTeamPos;
		CONTROLLER.oppTeamPosition = oppTeamPos;
		storeResult = "";
		storeResult = storeResult + CONTROLLER.TournamentStage + "|";
		storeResult = storeResult + myTeamPos + "|";
		storeResult = storeResult + oppTeamPos + "|";
		storeResult = storeResult + CONTROLLER.SemiFinalList;
		SavePlayerPrefs.SetTournamentStage(storeResult);
	}
	
	/// <summary>
	/// Applies the same reduction as the semi-final step to a four-entry list. A holds positions 0
	/// and 2 and reversed B holds 3 and 1, so the ties are 0 against 3 and 2 against 1, leaving two
	/// finalists.
	/// </summary>
	private void PickFinalist() {
		string result = CONTROLLER.SemiFinalList;
		int i;
		int j;
		int myId = 0;
		string[] resultArray = result.Split('&');
		List<int> A = new List<int>();
		List<int> B = new List<int>();
		i = 0;
		while (i < (resultArray.Length / 2)) {
			j = i * 2;
			A.Add(int.Parse(resultArray[j]));
			B.Add(int.Parse(resultArray[j + 1]));
			i++;
		}
		B.Reverse();
		List<int> C = new List<int>();
		i = 0;
		while (i < 2) {
			if (A[i] == CONTROLLER.myTeamIndex) {
				myId = i;
				C.Add(A[i]);
			} else if (B[i] == CONTROLLER.myTeamIndex) {
				myId = i;
				C.Add(B[i]);
			} else {
				if (Random.Range(0, 2) == 0) C.Add(A[i]); else C.Add(B[i]);
			}
			i++;
		}
		CONTROLLER.FinalList = string.Join("&", C.ConvertAll(id => id.ToString()).ToArray());
		int myTeamPos;
		int oppTeamPos;
		string storeResult;
		myTeamPos = myId;
		// With two finalists the opponent is the other entry, 1 - myTeamPos; the record is saved
		// as stage 3, the final.
		oppTeamPos = 2 - myTeamPos - 1;
		CONTROLLER.CurrentMenu = "Final";
		CONTROLLER.currentPageIndex = 13;
		CONTROLLER.TournamentStage = 3;
		CONTROLLER.myTeamPosition = myTeamPos;
		CONTROLLER.oppTeamPosition = oppTeamPos;
		storeResult = "";
		storeResult = storeResult + CONTROLLER.TournamentStage + "|";
		storeResult = storeResult + myTeamPos + "|";
		storeResult = storeResult + oppTeamPos + "|";
		storeResult = storeResult + CONTROLLER.FinalList;
		SavePlayerPrefs.SetTournamentStage(storeResult);
	}
	
	/// <summary>
	/// Continue handler, which hands control back to GameModel to leave the match.
	/// </summary>
	public void GameQuit(IUIObject Control) {
		GameModel.instance.GameQuitted();
	}
	
	/// <summary>
	/// On every call with false, showing reruns UpdateGameOver and, through it, the result,
	/// tournament and profile updates along with their saves.
	/// </summary>
	public void Hide(bool hide) {
		if (hide) {
			gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		} else {
			this.UpdateGameOver();
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		}
	}
	
	/// <summary>
	/// Records the finished match in the profile and achievement counters, then saves them.
	/// Counters behind !isFreeVersion stay unchanged in the free version, but the achievement ids
	/// are still pushed whenever an AchivementHolder instance exists.
	/// </summary>
	private void UpdateGameOverResult() {
		int type;
		UserProfileList.MatchesPlayed = UserProfileList.MatchesPlayed + 1;
		if (CONTROLLER.gameWonBy == 0) {
			UserProfileList.MatchesWon = UserProfileList.MatchesWon + 1;
			AchievementList.NoOfLoseInRow = 0;
			if (!CONTROLLER.isFreeVersion) AchievementList.WonOneMatch = AchievementList.WonOneMatch + 1;
			type = 9;
			if ((AchivementHolder.instance != null) && (type >= 0)) AchivementHolder.instance.PushId(type);
			int myWickets = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets;
			// Chasing win with no wickets lost.
			if ((CONTROLLER.meFirstBatting == 0) && (myWickets == 0)) {
				if (!CONTROLLER.isFreeVersion) AchievementList.NoLossWin = AchievementList.NoLossWin + 1;
				type = 15;
				if ((AchivementHolder.instance != null) && (type >= 0)) AchivementHolder.instance.PushId(type);
			}
			int myScore = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores;
			int oppScore = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores;
			// Batting-first win by a margin of 50 runs or more.
			if ((CONTROLLER.meFirstBatting == 1) && ((myScore - oppScore) >= 50)) {
				if (!CONTROLLER.isFreeVersion) AchievementList.RunMargin = AchievementList.RunMargin + 1;
				type = 0;
				if ((AchivementHolder.instance != null) && (type >= 0)) AchivementHolder.instance.PushId(type);
			}
			int myBalls = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchBalls;
			// Chasing win with at least half the innings' balls unused: 20 overs give 120 balls,
			// so finishing in 55 balls leaves 65, which is at least 60.
			int totalBalls = CONTROLLER.totalOvers * 6;
			int deltaBalls = totalBalls - myBalls;
			if ((CONTROLLER.meFirstBatting == 0) && (deltaBalls >= (totalBalls / 2))) {
				if (!CONTROLLER.isFreeVersion) AchievementList.OverMargin = AchievementList.OverMargin + 1;
				type = 6;
				if ((AchivementHolder.instance != null) && (type >= 0)) AchivementHolder.instance.PushId(type);
			}
			// The win streak resets on reaching 10, so it counts one step per ten consecutive
			// wins; the loss streak was already reset above.
			AchievementList.NoOfWinInRow = AchievementList.NoOfWinInRow + 1;
			if (AchievementList.NoOfWinInRow >= 10) {
				AchievementList.NoOfWinInRow = 0;
				if (!CONTROLLER.isFreeVersion) AchievementList.WonInARow = AchievementList.WonInARow + 1;
				type = 16;
				if ((AchivementHolder.instance != null) && (type >= 0)) AchivementHolder.instance.PushId(type);
			}
		} else {
			// Any non-win, ties included, resets the win streak. Three losses in a row count once
			// and restart the loss streak.
			UserProfileList.MatchesLost = UserProfileList.MatchesLost + 1;
			AchievementList.NoOfWinInRow = 0;
			if (!CONTROLLER.isFreeVersion) AchievementList.LostOneMatch = AchievementList.LostOneMatch + 1;
			type = 17;
			if ((AchivementHolder.instance != null) && (type >= 0)) AchivementHolder.instance.PushId(type);
			AchievementList.NoOfLoseInRow = AchievementList.NoOfLoseInRow + 1;
			if (AchievementList.NoOfLoseInRow >= 3) {
				AchievementList.NoOfLoseInRow = 0;
				if (!CONTROLLER.isFreeVersion) AchievementList.LoseInARow = AchievementList.LoseInARow + 1;
				type = 25;
				if ((AchivementHolder.instance != null) && (type >= 0)) AchivementHolder.instance.PushId(type);
			}
		}
		SavePlayerPrefs.SetProfileList();
	}
}
