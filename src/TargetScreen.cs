/*
 * Shows the target between the innings and, on Continue, starts the second innings. The side that
 * fielded must pass the first side's score, and then GameModel.ResetVariables is called. Continue
 * answers only after addEventListener has been called.
 */
using UnityEngine;

[System.Serializable]
public class TargetScreen : MonoBehaviour {
	public static TargetScreen instance;

	public SpriteText ScoreTxt;
	public SpriteText TargetTxt;
	public UIButton ContinueBtn;

	protected void Awake() {
		instance = this;
		Hide(true);
	}

	public void addEventListener() {
		ContinueBtn.SetValueChangedDelegate(this.ContinueClicked);
	}

	// The side that bowled chases the first innings' score plus one.
	public void ContinueClicked(IUIObject Control) {
		Hide(true);
		CONTROLLER.currentInnings = 1;
		CONTROLLER.TargetToChase = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores + 1;
		GameModel.instance.ResetVariables();
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else {
			int target = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores + 1;
			ScoreTxt.Text = CONTROLLER.BattingTeamName.ToUpper() + " " + GameModel.ScoreStr + " in " + GameModel.OversStr;
			// For example, 150 scored in 20 overs gives a target of 151 from 120 balls.
			TargetTxt.Text = CONTROLLER.BowlingTeamName.ToUpper() + " need " + target + " runs to win from " + CONTROLLER.totalOvers * 6 + " balls";
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		}
	}
}
