/// <summary>
/// A player's batting: career details as text, then this match's figures.
/// </summary>
[System.Serializable]
public class BatsmenInfo
{
	public string BattingHand = "R";
	public string Style = "";
	public string Runs = "";
	public string Average = "";
	public string Hundreds = "";
	public string Fifties = "";
	public string SRate = "";
	public string Best = "";
	public string Status = "";
	public int RunsScored;
	public int BallsPlayed;
	public int Fours;
	public int Sixes;
	public int FOW;
}
