/*
 * Fills a panel with one batsman's figures from this match, read from CONTROLLER.TeamList, and
 * shows or hides it by moving it between CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS.
 */
using UnityEngine;

// The outgoing batsman's innings.
[System.Serializable]
public class BatsmanInfo : MonoBehaviour {
	public static BatsmanInfo instance;

	public SpriteText Name;
	public SpriteText Status;
	public SpriteText Runs;
	public SpriteText Balls;
	public SpriteText Fours;
	public SpriteText Sixes;
	public SpriteText SR;

	/// <summary>
	/// The last panel to wake becomes the static instance, and it starts hidden.
	/// </summary>
	protected void Awake() {
		instance = this;
		Hide(true);
	}

	public void UpdateRecord(int teamIndex, int playerIndex) {
		Player player = CONTROLLER.TeamList[teamIndex].PlayerList[playerIndex];
		BatsmenInfo info = player.BatsmanList;
		Name.Text = player.PlayerName.ToUpper();
		Status.Text = info.Status;
		Runs.Text = string.Empty + info.RunsScored;
		Balls.Text = string.Empty + info.BallsPlayed;
		Fours.Text = string.Empty + info.Fours;
		Sixes.Text = string.Empty + info.Sixes;
		// Strike rate is integer runs per hundred balls: 7 off 3 gives 700 / 3 = 233. With no
		// balls faced it shows 0 instead of dividing by zero.
		SR.Text = string.Empty + (info.BallsPlayed > 0 ? info.RunsScored * 100 / info.BallsPlayed : 0);
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
}
