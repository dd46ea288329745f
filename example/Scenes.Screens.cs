// The Ground scene's match screens: GameModel, the GUI container and every screen with its widgets.
using UnityEngine;

public static partial class Scenes
{
	// "State 0" .. "State <count-1>", or two-digit names ("00" ..) as the trophies use.
	static string[] NumberedStates(int count, bool twoDigits = false)
	{
		string[] states = new string[count];
		// The "00" format pads to two digits, so 7 gives "07". A count of 26 gives "00" to "25".
		for (int i = 0; i < count; i++) states[i] = twoDigits ? i.ToString("00") : "State " + i;
		return states;
	}

	static void BuildMatchScreens()
	{
		Add<AdIntegrate>("AdIntegrate");
		GameObject sound = Obj("SoundController");
		SoundController snd = sound.AddComponent<SoundController>();
		// Commentary and game sound are two AudioSource children of the one SoundController.
		snd.Commentary = Add<AudioSource>("Commentary", sound);
		snd.Game = Add<AudioSource>("Game", sound);

		GameObject gui = Obj("GUIContainer");
		Text("14_skiptext", gui);
		// The number of teams sets the flag states on the pause and game-over screens, one state
		// for each team.
		int teams = CONTROLLER.TeamList.Length;

		Scoreboard sb = Add<Scoreboard>("Scoreboard", gui);
		GameObject g = sb.gameObject;
		sb.TeamName = Text("TeamName", g);
		sb.ScoreTxt = Text("Score", g);
		sb.OversTxt = Text("Overs", g);
		sb.ExtrasTxt = Text("Extras", g);
		// This makes six ball texts, Ball0 to Ball5.
		sb.BallTxt = Texts("Ball", g, 6);
		sb.StrikerTxt = Text("Striker", g);
		sb.NonStrikerTxt = Text("NonStriker", g);
		sb.BowlerTxt = Text("Bowler", g);
		sb.RunRateTxt = Text("RunRate", g);
		sb.TargetTxt = Text("Target", g);
		sb.ReqRateTxt = Text("ReqRate", g);
		sb.StripTxt = Text("Strip", g);
		// The confidence meter has eleven states, "State 0" to "State 10".
		sb.ConfidenceLevel = Toggle("ConfidenceLevel", g, NumberedStates(11));

		BattingScoreCard bat = Add<BattingScoreCard>("BattingScoreCard", gui);
		g = bat.gameObject;
		bat.TeamName = Text("TeamName", g);
		bat.ScoreTxt = Text("Score", g);
		bat.OversTxt = Text("Overs", g);
		bat.ExtrasTxt = Text("Extras", g);
		bat.Batsmen = new BatsmanDetails[SquadSize];
		// Each of the eleven rows repeats the same child names, so only the row parent (Row0 to
		// Row10) tells them apart in a path.
		for (int i = 0; i < SquadSize; i++)
		{
			GameObject row = Obj("Row" + i, g);
			BatsmanDetails d = bat.Batsmen[i] = new BatsmanDetails();
			d.Highlight = Toggle("Highlight", row);
			d.Name = Text("Name", row);
			d.Status = Text("Status", row);
			d.Runs = Text("Runs", row);
			d.Balls = Text("Balls", row);
			d.SR = Text("SR", row);
			d.Fours = Text("Fours", row);
			d.Sixes = Text("Sixes", row);
			d.FOW = Text("FOW", row);
		}
		bat.ContinueBtn = Button("Continue", g);

		BowlingScoreCard bowl = Add<BowlingScoreCard>("BowlingScoreCard", gui);
		g = bowl.gameObject;
		bowl.TeamName = Text("TeamName", g);
		bowl.InfoTxt = Text("Info", g);
		bowl.Bowlers = new BowlerDetails[8];
		// This makes eight bowler rows, each with its own Select button.
		for (int i = 0; i < 8; i++)
		{
			GameObject row = Obj("Row" + i, g);
			BowlerDetails d = bowl.Bowlers[i] = new BowlerDetails();
			d.Highlight = Toggle("Highlight", row);
			d.Name = Text("Name", row);
			d.Type = Text("Type", row);
			d.Overs = Text("Overs", row);
			d.Maiden = Text("Maiden", row);
			d.Runs = Text("Runs", row);
			d.Wickets = Text("Wickets", row);
			d.ERate = Text("ERate", row);
			d.ClickBtn = Button("Select", row);
		}
		bowl.ContinueBtn = Button("Continue", g);

		PreviewScreen preview = Add<PreviewScreen>("PreviewScreen", gui);
		g = preview.gameObject;
		// The map in the top right corner, its centre the ground's (z 10), 0.6 a metre.
		preview.MapScale = 0.6f;
		GameObject map = Obj("Map", g, 190, 94);
		// There are fourteen markers: the two batsmen, the ball and eleven fielders.
		string[] markers = { "Striker", "NonStriker", "Ball", "field_01", "field_02", "field_03", "field_04", "field_05",
			"field_06", "field_07", "field_08", "field_09", "field_10", "field_11" };
		preview.Markers = new GameObject[markers.Length];
		for (int i = 0; i < markers.Length; i++) preview.Markers[i] = Obj(markers[i], map);
		preview.PauseBtn = Button("Pause", g);

		BattingControls batting = Add<BattingControls>("BattingControls", gui);
		batting.ShotBtn = Toggle("Shot", batting.gameObject);
		batting.RunBtn = Button("Run", batting.gameObject);

		BowlingControls bc = Add<BowlingControls>("BowlingControls", gui);
		g = bc.gameObject;
		bc.ArrowHolder = Obj("ArrowHolder", g);
		bc.Arrow = Toggle("Arrow", bc.ArrowHolder);
		bc.blocker = Toggle("blocker", g);
		// This makes three base objects and ten speed-meter toggles, SpeedMeter0 to SpeedMeter9.
		bc.BaseObject = new GameObject[3];
		for (int i = 0; i < 3; i++) bc.BaseObject[i] = Obj("BaseObject" + i, g);
		bc.SpeedMeter = new UIStateToggleBtn[10];
		for (int i = 0; i < 10; i++) bc.SpeedMeter[i] = Toggle("SpeedMeter" + i, g);

		TargetScreen target = Add<TargetScreen>("TargetScreen", gui);
		target.ScoreTxt = Text("Score", target.gameObject);
		target.TargetTxt = Text("Target", target.gameObject);
		target.ContinueBtn = Button("Continue", target.gameObject);

		BatsmanRecord record = Add<BatsmanRecord>("BatsmanRecord", gui);
		g = record.gameObject;
		record.Name = Text("Name", g);
		record.Style = Text("Style", g);
		record.Matches = Text("Matches", g);
		record.Runs = Text("Runs", g);
		record.Average = Text("Average", g);
		record.SR = Text("SR", g);
		record.Hundreds = Text("Hundreds", g);
		record.Fifties = Text("Fifties", g);
		record.Best = Text("Best", g);

		BatsmanInfo info = Add<BatsmanInfo>("BatsmanInfo", gui);
		g = info.gameObject;
		info.Name = Text("Name", g);
		info.Status = Text("Status", g);
		info.Runs = Text("Runs", g);
		info.Balls = Text("Balls", g);
		info.Fours = Text("Fours", g);
		info.Sixes = Text("Sixes", g);
		info.SR = Text("SR", g);

		Add<FadeView>("FadeView", gui);

		AnimationScreen anim = Add<AnimationScreen>("AnimationScreen", gui);
		// The animation toggle has five states, "State 0" to "State 4".
		anim.animObj = Toggle("animObj", anim.gameObject, NumberedStates(5));

		PauseGameScreen pause = Add<PauseGameScreen>("PauseGameScreen", gui);
		g = pause.gameObject;
		pause.MyTeamFlag = Toggle("MyTeamFlag", g, NumberedStates(teams));
		pause.MyTeamName = Text("MyTeamName", g);
		pause.OppTeamFlag = Toggle("OppTeamFlag", g, NumberedStates(teams));
		pause.OppTeamTxt = Text("OppTeamName", g);
		pause.TeamName = Text("TeamName", g);
		pause.ScoreTxt = Text("Score", g);
		// NavigationBtns[i] follows this list, from Resume at 0 to Quit at 5.
		string[] navigation = { "Resume", "BattingCard", "BowlingCard", "Help", "Settings", "Quit" };
		pause.NavigationBtns = new UIButton[navigation.Length];
		for (int i = 0; i < navigation.Length; i++) pause.NavigationBtns[i] = Button(navigation[i], g);

		GameOverScreen over = Add<GameOverScreen>("GameOverScreen", gui);
		g = over.gameObject;
		over.MyTeamFlag = Toggle("MyTeamFlag", g, NumberedStates(teams));
		over.MyTeamName = Text("MyTeamName", g);
		over.MyTeamScore = Text("MyTeamScore", g);
		over.OppTeamFlag = Toggle("OppTeamFlag", g, NumberedStates(teams));
		over.OppTeamTxt = Text("OppTeamName", g);
		over.OppTeamScore = Text("OppTeamScore", g);
		over.MatchResultTxt = Text("MatchResult", g);
		over.ContinueBtn = Button("Continue", g);

		AchivementHolder holder = Add<AchivementHolder>("AchivementHolder", gui, 0, 1100, 0.1f);
		// The trophy toggle has 26 two-digit states, "00" to "25".
		holder.Trophy = Toggle("Trophy", holder.gameObject, NumberedStates(26, true));
		holder.DescText = Text("Desc", holder.gameObject);

		// Last, as in the scene: its Awake finds the skip text, its Start registers the screens' listeners.
		Add<GameModel>("GameModel");
	}
}
