using UnityEngine;

[System.Serializable]
public class BowlingScoreCard : MonoBehaviour {
	public static BowlingScoreCard instance;

	public SpriteText TeamName;
	public SpriteText InfoTxt;
	// One row per ranked bowler of the bowling side, in squad order.
	public BowlerDetails[] Bowlers;
	public UIButton ContinueBtn;

	private int[] rowPlayer;
	// The bowler of the over just bowled, who may not bowl the next; -1 at the start of an innings.
	private int lastBowler = -1;
	private bool selecting;

	protected void Awake() {
		instance = this;
		Hide(true);
	}

	protected void Start() {
		rowPlayer = new int[Bowlers.Length];
	}

	public void addEventListener() {
		ContinueBtn.SetValueChangedDelegate(this.ContinueClicked);
		for (int i = 0; i < Bowlers.Length; i++) {
			Bowlers[i].ClickBtn.Data = i;
			Bowlers[i].ClickBtn.SetValueChangedDelegate(this.BowlerClicked);
			Bowlers[i].Highlight.controlIsEnabled = false;
		}
	}

	// As the S key: on to the next ball, or back to the pause screen it was opened from.
	public void ContinueClicked(IUIObject Control) {
		Hide(true);
		if (GameModel.isGamePaused) PauseGameScreen.instance.Hide(false);
		else GameModel.instance.ShowScoreCard();
	}

	public void BowlerClicked(IUIObject Control) {
		CONTROLLER.CurrentBowlerIndex = rowPlayer[(int)Control.Data];
		UpdateScoreCard();
		ShowNextBowler();
	}

	private void ShowNextBowler() {
		string bowlerName = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].PlayerName.ToUpper();
		if (selecting) InfoTxt.Text = "Select the bowler: " + bowlerName;
		else InfoTxt.Text = "Next bowler: " + bowlerName;
	}

	public void UpdateScoreCard() {
		Team team = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex];
		TeamName.Text = team.teamName.ToUpper();
		int row = 0;
		for (int i = 0; i < team.PlayerList.Length && row < Bowlers.Length; i++) {
			BowlerInfo info = team.PlayerList[i].BowlerList;
			if (info.bowlingType == string.Empty) continue;
			BowlerDetails details = Bowlers[row];
			rowPlayer[row] = i;
			row++;
			details.Name.Text = team.PlayerList[i].PlayerName.ToUpper();
			if (info.bowlingType == "0") details.Type.Text = "Fast";
			else details.Type.Text = "Spin";
			details.Overs.Text = info.BallsBowled / 6 + "." + info.BallsBowled % 6;
			details.Maiden.Text = string.Empty + info.Maiden;
			details.Runs.Text = string.Empty + info.RunsGiven;
			details.Wickets.Text = string.Empty + info.Wicket;
			if (info.BallsBowled > 0) details.ERate.Text = (info.RunsGiven * 6f / info.BallsBowled).ToString("0.00");
			else details.ERate.Text = "0.00";
			if (i == CONTROLLER.CurrentBowlerIndex) details.Highlight.SetToggleState("State 1");
			else details.Highlight.SetToggleState("State 0");
			details.ClickBtn.Hide(!selecting || i == lastBowler);
		}
		for (; row < Bowlers.Length; row++) {
			rowPlayer[row] = -1;
			Clear(Bowlers[row]);
		}
	}

	private void Clear(BowlerDetails details) {
		details.Name.Text = details.Type.Text = details.Overs.Text = details.Maiden.Text = string.Empty;
		details.Runs.Text = details.Wickets.Text = details.ERate.Text = string.Empty;
		details.Highlight.SetToggleState("State 0");
		details.ClickBtn.Hide(true);
	}

	public void ResetBowlingCard() {
		lastBowler = -1;
		selecting = false;
		InfoTxt.Text = string.Empty;
		for (int i = 0; i < Bowlers.Length; i++)
			Clear(Bowlers[i]);
	}

	// The next bowler goes into CurrentBowlerIndex: the next ranked one by bowlingOrder after the
	// last bowler. When the player's side bowls, the player may pick another by its ClickBtn.
	public void OverCompleted() {
		Team team = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex];
		int lastOrder = 0;
		if (lastBowler >= 0) lastOrder = team.PlayerList[lastBowler].BowlerList.bowlingOrder;
		int first = -1;
		int next = -1;
		for (int i = 0; i < team.PlayerList.Length; i++) {
			BowlerInfo info = team.PlayerList[i].BowlerList;
			if (info.bowlingType == string.Empty || i == lastBowler) continue;
			if (first < 0 || info.bowlingOrder < team.PlayerList[first].BowlerList.bowlingOrder) first = i;
			if (info.bowlingOrder > lastOrder && (next < 0 || info.bowlingOrder < team.PlayerList[next].BowlerList.bowlingOrder)) next = i;
		}
		if (next >= 0) CONTROLLER.CurrentBowlerIndex = next;
		else CONTROLLER.CurrentBowlerIndex = first;
		selecting = CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex;
		UpdateScoreCard();
		ShowNextBowler();
	}

	// The chosen bowler bowls this over; the choice is closed until the over ends.
	public void ContinueSelected() {
		lastBowler = CONTROLLER.CurrentBowlerIndex;
		selecting = false;
		InfoTxt.Text = string.Empty;
		UpdateScoreCard();
	}

	public void InningsCompleted() {
		selecting = false;
		InfoTxt.Text = string.Empty;
		UpdateScoreCard();
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else {
			UpdateScoreCard();
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		}
	}
}
