/// <summary>
/// Achievement counters: the 27 saved under "Achievements" in SavePlayerPrefs' order, the win and
/// loss streaks saved under "AchievementsVar", and the per-match counts they are worked out from.
/// </summary>
public class AchievementList
{
	public static int RunMargin;
	public static int HatrickFours;
	public static int MaidenOverWicket;
	public static int GoodRunRate;
	public static int Century;
	public static int StrikeRate;
	public static int OverMargin;
	public static int HalfCentury;
	public static int HatrickSixes;
	public static int WonOneMatch;
	public static int SixWickets;
	public static int HatrickWickets;
	public static int MaxSixes;
	public static int SixFours;
	public static int SixSixes;
	public static int NoLossWin;
	public static int WonInARow;
	public static int LostOneMatch;
	public static int MaidenOver;
	public static int GoldenDuck;
	public static int MaxRunsInAOver;
	public static int GivenHatrickSixes;
	public static int WithoutBoundary;
	public static int MaxNoball;
	public static int MaxWides;
	public static int AllOut;
	public static int LoseInARow;

	public static int NoOfWinInRow;
	public static int NoOfLoseInRow;

	public static int totalFours;
	public static int totalSixes;
	public static int continousFours;
	public static int continousSixes;
	public static int continousWickets;
	public static int noBalls;
	public static int wideBalls;
}
