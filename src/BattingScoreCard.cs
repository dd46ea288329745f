/*
 * Shows the batting side's card: the score, overs and extras strings from GameModel, then one row
 * per squad member from CONTROLLER.TeamList. ResetBattingCard blanks every row between innings,
 * UpdateScoreCard refills them, and UpdateWicket adds a fallen batsman's score. Continue leads to
 * the bowling card, or back to the pause screen.
 */
using UnityEngine;

[System.Serializable]
public class BattingScoreCard : MonoBehaviour {
	public static BattingScoreCard instance;

	public SpriteText TeamName;
	public SpriteText ScoreTxt;
	public SpriteText OversTxt;
	public SpriteText ExtrasTxt;
	public BatsmanDetails[] Batsmen;
	public UIButton ContinueBtn;

	protected void Awake() {
		instance = this;
		Hide(true);
	}

	public void addEventListener() {
		ContinueBtn.SetValueChangedDelegate(this.ContinueClicked);
		// Highlights are set only from code, so taps on them are switched off.
		for (int i = 0; i < Batsmen.Length; i++)
			Batsmen[i].Highlight.controlIsEnabled = false;
	}

	// As the S key: on to the bowling card, or back to the pause screen it was opened from.
	public void ContinueClicked(IUIObject Control) {
		Hide(true);
		// Hiding first keeps the card from staying on screen behind the next panel.
		if (GameModel.isGamePaused) PauseGameScreen.instance.Hide(false);
		else GameModel.instance.ShowBowlingScoreCard();
	}

	// Batsmen who have not batted keep a blank row; the striker's row is "State 1".
	public void UpdateScoreCard() {
		Team team = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		TeamName.Text = team.teamName.ToUpper();
		ScoreTxt.Text = GameModel.ScoreStr;
		OversTxt.Text = GameModel.OversStr;
		ExtrasTxt.Text = GameModel.ExtraStr;
		// The loop is bounded by both the row count and the squad, so rows beyond the smaller of
		// the two are left untouched.
		for (int i = 0; i < Batsmen.Length && i < team.PlayerList.Length; i++) {
			BatsmenInfo info = team.PlayerList[i].BatsmanList;
			BatsmanDetails row = Batsmen[i];
			row.Name.Text = team.PlayerList[i].PlayerName.ToUpper();
			row.Status.Text = info.Status;
			// A batsman who has not batted gets only his name and blank status. His figures and
			// highlight keep whatever was written last, so ResetBattingCard must run first to
			// blank them.
			if (info.Status == string.Empty) continue;
			row.Runs.Text = string.Empty + info.RunsScored;
			row.Balls.Text = string.Empty + info.BallsPlayed;
			// Integer strike rate: 45 runs off 30 balls gives 4500 / 30 = 150.
			row.SR.Text = string.Empty + (info.BallsPlayed > 0 ? info.RunsScored * 100 / info.BallsPlayed : 0);
			row.Fours.Text = string.Empty + info.Fours;
			row.Sixes.Text = string.Empty + info.Sixes;
			if (i == CONTROLLER.StrikerIndex) row.Highlight.SetToggleState("State 1");
			else row.Highlight.SetToggleState("State 0");
		}
	}

	public void ResetBattingCard() {
		for (int i = 0; i < Batsmen.Length; i++) {
			BatsmanDetails row = Batsmen[i];
			// Chained assignment blanks every text in the row at once.
			row.Name.Text = row.Status.Text = row.Runs.Text = row.Balls.Text = row.SR.Text = string.Empty;
			row.Fours.Text = row.Sixes.Text = row.FOW.Text = string.Empty;
			row.Highlight.SetToggleState("State 0");
		}
	}

	// The score at which the batsman fell.
	public void UpdateWicket(int batsmanOut) {
		// batsmanOut indexes both the card rows and PlayerList, so row order must match squad
		// order.
		Batsmen[batsmanOut].FOW.Text = string.Empty + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[batsmanOut].BatsmanList.FOW;
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
}
