/// <summary>
/// The player's career totals, saved under "Profiles" in this order.
/// </summary>
public class UserProfileList
{
	public static int MatchesPlayed;
	public static int TimeInGame;
	public static int MatchesWon;
	public static int MatchesLost;
	public static int RunsScored;
	public static int BallsFaced;
	public static int Sixes;
	public static int Fours;
	public static int RunsGiven;
	public static int BallsBowled;
	public static int WicketsTaken;
	public static int ExtrasBowled;
}
