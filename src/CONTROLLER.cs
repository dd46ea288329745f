/*
 * Holds the game's shared state in static fields. The first use of CONTROLLER runs the field
 * initializers in text order, including loading TeamList through LoadPlayerPrefs.GetTeamList, and
 * then the static constructor reads the saved values over these defaults. Panels across the game
 * hide and show by moving to HIDEPOS or SHOWPOS.
 */
using UnityEngine;

/// <summary>
/// The game's shared state: the team list, the match in play, the tournament and the settings.
/// </summary>
public class CONTROLLER
{
	public static Vector3 SHOWPOS = new Vector3(0, 0, 0);
	/// <summary>
	/// Panels are hidden by moving them 10000 units up, out of view, rather than by disabling them.
	/// </summary>
	public static Vector3 HIDEPOS = new Vector3(0, 10000, 0);
	public static bool isFreeVersion = true;
	public static bool CanShowAd = true;
	public static float xOffSet = 0;
	public static string CurrentMenu = "MainMenu";
	public static int currentPageIndex = 1;
	public static SoundController sndController;

	/// <summary>
	/// Filled during type initialization, before the static constructor runs.
	/// </summary>
	public static Team[] TeamList = LoadPlayerPrefs.GetTeamList();
	public static int myTeamIndex = 0;
	public static int opponentTeamIndex = 1;
	public static int EditTeamIndex;
	public static int EditPlayerIndex;

	//match setup
	public static int[] Overs = {1, 2, 5, 10, 20};
	/// <summary>
	/// Index 0 of Overs is 1, which matches the default totalOvers of 1.
	/// </summary>
	public static int oversSelectedIndex = 0;
	public static int totalOvers = 1;
	public static int totalWickets = 10;
	public static int PlayModeSelected;
	public static int meFirstBatting;
	public static int currentInnings;
	public static int TargetToChase;
	public static int gameWonBy;

	//match in play
	public static int BattingTeamIndex;
	public static int BowlingTeamIndex;
	public static string BattingTeamName = "";
	public static string BowlingTeamName = "";
	public static int StrikerIndex;
	/// <summary>
	/// With these defaults, squad members 0 and 1 are the striker and non-striker until the match
	/// sets them.
	/// </summary>
	public static int NonStrikerIndex = 1;
	public static int CurrentBowlerIndex;
	public static int wicketKeeperIndex;
	/// <summary>
	/// One slot for each of the eleven players on a side.
	/// </summary>
	public static int[] FieldersArray = new int[11];
	public static int fielderChangeIndex;
	public static int computerFielderChangeIndex;
	public static string StrikerHand = "right";
	public static string BowlerHand = "right";
	public static int BowlerType;
	public static int BowlingSpeed;
	public static float BowlingAngle;
	public static float RunRate;
	public static float ReqRunRate;
	public static int DotInAOver;
	public static int WideInAOver;
	public static int RunsInAOver;
	public static bool HattrickBall;
	public static bool NewOver;
	public static bool PowerPlay;
	public static bool SlogOvers;

	//tournament: six group matches, three wins go through to the quarter-finals
	public static int TournamentStage;
	public static int GroupMatchID;
	public static int previousWinCount;
	/// <summary>
	/// Three group wins are needed to go through.
	/// </summary>
	public static int NextRoundQualification = 3;
	public static string storedLeagueResult = "";
	public static string QuarterFinalList = "";
	public static string SemiFinalList = "";
	public static string FinalList = "";
	public static int myTeamPosition;
	public static int oppTeamPosition;

	//settings: 1 on, 0 off
	public static int BGMusicVal = 1;
	public static int CommentaryVal = 1;
	public static int ConfidenceVal = 1;
	public static int FacebookVal = 0;
	public static bool isConfidenceLevel = true;
	public static bool postToFB = false;
	public static string username = "";

	//at launch, once every field above has its default, reads back what was saved.
	static CONTROLLER()
	{
		LoadPlayerPrefs.GetSavedLists();
	}
}
