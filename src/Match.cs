/// <summary>
/// A group match of a team's schedule: the opponent's index in the team list and how it ended.
/// </summary>
[System.Serializable]
public class Match
{
	public int teamID;
	public string resultStr = "";
}
