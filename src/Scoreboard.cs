/*
 * Shows the batting side's live score card, built from CONTROLLER's team list and GameModel's
 * score, overs and extras strings. The single instance registers itself in Awake and starts
 * hidden. Hide moves the board between the show and hide positions. addEventListener hides the
 * confidence meter and the strip. The strip's text comes from either BowlerToBatsman or
 * TargetToWin, and NewOver clears the over's balls in both the team data and the display.
 */
using UnityEngine;

[System.Serializable]
public class Scoreboard : MonoBehaviour {
	public static Scoreboard instance;

	public SpriteText TeamName;
	public SpriteText ScoreTxt;
	public SpriteText OversTxt;
	public SpriteText ExtrasTxt;
	public SpriteText[] BallTxt;
	public SpriteText StrikerTxt;
	public SpriteText NonStrikerTxt;
	public SpriteText BowlerTxt;
	public SpriteText RunRateTxt;
	public SpriteText TargetTxt;
	public SpriteText ReqRateTxt;
	public SpriteText StripTxt;
	// States "State 0".."State 10": the striker's confidence, 0 to 10.
	public UIStateToggleBtn ConfidenceLevel;

	protected void Awake() {
		instance = this;
		Hide(true);
	}

	public void addEventListener() {
		// Turned off so that touches cannot change the meter; its state is set only through
		// HideConfidence.
		ConfidenceLevel.controlIsEnabled = false;
		HideConfidence(true);
		HideStrip(true);
	}

	public void UpdateScoreCard() {
		Team team = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		TeamName.Text = team.abbrevation.ToUpper();
		ScoreTxt.Text = GameModel.ScoreStr;
		OversTxt.Text = GameModel.OversStr;
		ExtrasTxt.Text = GameModel.ExtraStr;
		for (int i = 0; i < BallTxt.Length; i++)
			BallTxt[i].Text = string.Empty + team.ballUpdate[i];
		// Each batsman reads "NAME runs(balls)", and the striker is marked with an asterisk.
		StrikerTxt.Text = BatsmanText(CONTROLLER.StrikerIndex) + "*";
		NonStrikerTxt.Text = BatsmanText(CONTROLLER.NonStrikerIndex);
		Player bowler = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex];
		// Overs are shown as whole overs then balls, so 14 balls bowled shows as "2.2".
		BowlerTxt.Text = bowler.PlayerName.ToUpper() + " " + bowler.BowlerList.Wicket + "-" + bowler.BowlerList.RunsGiven + " (" + bowler.BowlerList.BallsBowled / 6 + "." + bowler.BowlerList.BallsBowled % 6 + ")";
		RunRateTxt.Text = "RR " + CONTROLLER.RunRate.ToString("0.00");
		TargetTxt.Text = "Target " + CONTROLLER.TargetToChase;
		ReqRateTxt.Text = "RRR " + CONTROLLER.ReqRunRate.ToString("0.00");
	}

	private string BatsmanText(int index) {
		Player player = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[index];
		return player.PlayerName.ToUpper() + " " + player.BatsmanList.RunsScored + "(" + player.BatsmanList.BallsPlayed + ")";
	}

	// The over's balls start blank again.
	public void NewOver() {
		Team team = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		for (int i = 0; i < team.ballUpdate.Length; i++)
			team.ballUpdate[i] = string.Empty;
		for (int i = 0; i < BallTxt.Length; i++)
			BallTxt[i].Text = string.Empty;
	}

	public void HideStrip(bool hide) {
		StripTxt.Hide(hide);
	}

	public void BowlerToBatsman() {
		StripTxt.Text = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].PlayerName.ToUpper() + " to " + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].PlayerName.ToUpper();
	}

	public void TargetToWin() {
		Team team = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		// With a target of 150, a score of 120, 5 overs and 24 balls faced, this reads "Need 30
		// runs from 6 balls".
		StripTxt.Text = "Need " + (CONTROLLER.TargetToChase - team.currentMatchScores) + " runs from " + (CONTROLLER.totalOvers * 6 - team.currentMatchBalls) + " balls";
	}

	// The target and the required rate are shown in the second innings only.
	public void ShowTargetScreen(bool show) {
		TargetTxt.Hide(!show);
		ReqRateTxt.Hide(!show);
	}

	public void HideConfidence(bool hide) {
		ConfidenceLevel.Hide(hide);
		// The state name uses the confidence truncated to an integer, so 7.6 picks "State 7".
		if (!hide)
			ConfidenceLevel.SetToggleState("State " + (int)CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceVal);
	}

	// pos is a screen point (origin bottom left); the scoreboard's origin is the screen's centre.
	public void PositionConfidenceLevel(Vector3 pos) {
		// On an 800 by 600 screen, the point (500, 400) becomes (100, 100), and the toggle keeps
		// its own z.
		ConfidenceLevel.transform.localPosition = new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, ConfidenceLevel.transform.localPosition.z);
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
}
