/*
 * Serializable holder of one bowler row's scorecard texts, highlight toggle and click button.
 */
using UnityEngine;

[System.Serializable]
public class BowlerDetails {
	public SpriteText Name;
	public SpriteText Type;
	public SpriteText Overs;
	public SpriteText Maiden;
	public SpriteText Runs;
	public SpriteText Wickets;
	public SpriteText ERate;
	public UIStateToggleBtn Highlight;
	public UIButton ClickBtn;
}
