/// <summary>
/// A player's bowling: bowlingType "" for no bowler, "0" fast, "1" finger spin, "2" wrist spin;
/// career details as text, then this match's figures.
/// </summary>
[System.Serializable]
public class BowlerInfo
{
	public string BowlingHand = "R";
	public string Style = "";
	public string Wickets = "";
	public string Average = "";
	public string Economy = "";
	public string Best = "";
	public string bowlingType = "";
	public int bowlingOrder;
	public int BallsBowled;
	public int Maiden;
	public int RunsGiven;
	public int Wicket;
	public int WicketsInBallCount;
	public int maxBallInMatch;
}
