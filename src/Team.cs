/// <summary>
/// One side of the team list: its squad, its group schedule and its current match totals.
/// </summary>
[System.Serializable]
public class Team
{
	public string teamName = "";
	public string abbrevation = "";
	public string rank = "";
	public string teamGroup = "";
	public Match[] MatchList = new Match[0];
	public Player[] PlayerList = new Player[0];
	public int CaptainIndex;
	public int KeeperIndex;
	public string[] ballUpdate = new string[6];
	public int currentMatchScores;
	public int currentMatchWickets;
	public int currentMatchBalls;
	public int currentMatchExtras;
}
