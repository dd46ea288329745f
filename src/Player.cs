/// <summary>
/// A squad member: career details as text, the batting and bowling figures, and the confidence
/// (0 to 10) that the batsman carries through an innings.
/// </summary>
[System.Serializable]
public class Player
{
	public string PlayerName = "";
	public string PlayedMatches = "";
	public string PlayedInnings = "";
	public string PlayerAge = "";
	public bool isCaptain;
	public bool isKeeper;
	public BatsmenInfo BatsmanList = new BatsmenInfo();
	public BowlerInfo BowlerList = new BowlerInfo();
	public float ConfidenceLevel = 5;
	public float ConfidenceVal = 5;
	public float ConfidenceInc = 2;
	public float ConfidenceDec = 1;
	public bool reachedHalfCentury;
	public bool reachedCentury;
}
