/*
 * Fills a career card for one player from the text fields of his BatsmenInfo and his match count,
 * then shows, hides or fades it. Hiding moves the card to CONTROLLER.HIDEPOS; the object stays
 * active.
 */
using UnityEngine;

// The incoming batsman's career card.
[System.Serializable]
public class BatsmanRecord : MonoBehaviour {
	public static BatsmanRecord instance;

	public SpriteText Name;
	public SpriteText Style;
	public SpriteText Matches;
	public SpriteText Runs;
	public SpriteText Average;
	public SpriteText SR;
	public SpriteText Hundreds;
	public SpriteText Fifties;
	public SpriteText Best;

	protected void Awake() {
		instance = this;
		Hide(true);
	}

	/// <summary>
	/// Nothing is computed here. Runs, Average, SRate, Hundreds, Fifties and Best are already
	/// strings, so they are shown exactly as stored.
	/// </summary>
	public void UpdateRecord(int teamIndex, int playerIndex) {
		Player player = CONTROLLER.TeamList[teamIndex].PlayerList[playerIndex];
		BatsmenInfo info = player.BatsmanList;
		Name.Text = player.PlayerName.ToUpper();
		Style.Text = string.Empty + info.Style;
		Matches.Text = string.Empty + player.PlayedMatches;
		Runs.Text = string.Empty + info.Runs;
		Average.Text = string.Empty + info.Average;
		SR.Text = string.Empty + info.SRate;
		Hundreds.Text = string.Empty + info.Hundreds;
		Fifties.Text = string.Empty + info.Fifties;
		Best.Text = string.Empty + info.Best;
	}

	public void FadeRecord(float alpha, float time) {
		// Only the alpha changes. A fade to 0 leaves the card where it is, so Hide is still needed
		// to move it away.
		iTween.FadeTo(gameObject, alpha, time);
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
}
