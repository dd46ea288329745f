// The "MainMenu" scene and the menu prefabs, as the scene file and the prefabs would hold them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// FlagCount sets the number of flag states on the squad page. SquadSize sets the number of
	/// rows, buttons and role toggles for each team.
	/// </summary>
	const int FlagCount = 8, SquadSize = 11;

	static void BuildMainMenu()
	{
		// The integrator is added only when none is found, so rebuilding the menu while one exists
		// adds no second.
		if (GameObject.Find("FacebookIntegrator") == null) Obj("FacebookIntegrator").AddComponent<FacebookIntegrator>();

		MainMenu menu = Add<MainMenu>("MainMenu");
		menu.MenuBtns = new UIButton[] { Button("QuickPlay", menu.gameObject), Button("Tournament", menu.gameObject), Button("Stats", menu.gameObject) };

		SetupPage setup = Add<SetupPage>("SetupPage");
		GameObject u = setup.gameObject;
		setup.MyTeamName = Text("MyTeamName", u);
		setup.OppTeamName = Text("OppTeamName", u);
		setup.OversTxt = Text("OversTxt", u);
		setup.MenuBtns = new UIButton[] { Button("MyTeam", u), Button("OppTeam", u), Button("Overs", u), Button("Next", u) };

		TournamentPage tour = Add<TournamentPage>("TournamentPage");
		GameObject p = tour.gameObject;
		tour.StageTxt = Text("StageTxt", p);
		tour.WinsTxt = Text("WinsTxt", p);
		// This makes six row texts for the tournament table.
		tour.Rows = Texts("Row", p, 6);
		tour.MenuBtns = new UIButton[] { Button("Play", p), Button("Menu", p) };

		TossPage toss = Add<TossPage>("TossPage");
		GameObject t = toss.gameObject;
		toss.TossTxt = Text("TossTxt", t);
		toss.MenuBtns = new UIButton[] { Button("Heads", t), Button("Tails", t), Button("Bat", t), Button("Bowl", t), Button("Next", t) };

		SquadPage squad = Add<SquadPage>("SquadPage");
		GameObject s = squad.gameObject;
		squad.MyTeamName = Text("MyTeamName", s);
		squad.OppTeamName = Text("OppTeamName", s);
		// Each flag toggle gets its own array of states, "State 0" to "State 7".
		squad.MyTeamFlag = Toggle("MyTeamFlag", s, Flags());
		squad.OppTeamFlag = Toggle("OppTeamFlag", s, Flags());
		squad.MenuBtns = new UIButton[] { Button("Back", s), Button("Play", s) };
		squad.MyTeam = Texts("MyTeam", s, SquadSize);
		squad.OppTeam = Texts("OppTeam", s, SquadSize);
		squad.MyTeamBtns = Buttons("MyTeamBtn", s);
		squad.OppTeamBtns = Buttons("OppTeamBtn", s);
		squad.MyTeamProp = Props("MyTeamProp", s);
		squad.OppTeamProp = Props("OppTeamProp", s);

		EditPlayer edit = Add<EditPlayer>("EditPlayer");
		GameObject e = edit.gameObject;
		edit.TeamName = Text("TeamName", e);
		edit.PlayerName = Text("PlayerName", e);
		// The state names give each toggle's states in order.
		edit.CaptainBtn = Toggle("Captain", e, "No", "Yes");
		edit.KeeperBtn = Toggle("Keeper", e, "No", "Yes");
		edit.BowlingBtn = Toggle("Bowling", e, "None", "Fast", "OffSpin", "LegSpin");
		edit.MenuBtns = new UIButton[] { Button("Back", e) };
	}

	/// <summary>
	/// The prefabs are registered in this order: error popup, stats, preload, the pages from
	/// RegisterPagePrefabs, then the hall of shame.
	/// </summary>
	static void RegisterMenuPrefabs()
	{
		Resources.RegisterPrefab("Prefabs/ErrorPopup", () =>
		{
			ErrorMsg msg = Add<ErrorMsg>("ErrorPopup");
			msg.ErrorTxt = Text("ErrorTxt", msg.gameObject);
			msg.OkBtn = Button("Ok", msg.gameObject);
			return msg.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/15_Stats", () =>
		{
			StatsPage stats = Add<StatsPage>("15_Stats");
			GameObject p = stats.gameObject;
			stats.MenuBtns = new UIButton[] { Button("Menu", p), Button("Profile", p), Button("Fame", p) };
			return p;
		});
		Resources.RegisterPrefab("Prefabs/19_Preload", () => Obj("19_Preload"));
		RegisterPagePrefabs();
		Resources.RegisterPrefab("Prefabs/18_Shame", BuildShamePage);
	}

	// The hall of shame: three scroller pages of three trophies each, a dot for each page.
	static GameObject BuildShamePage()
	{
		ShamePage shame = Add<ShamePage>("18_Shame");
		GameObject p = shame.gameObject;
		shame.DescTxt = Text("DescTxt", p);
		shame.MenuBtns = new UIButton[] { Button("Fame", p), Button("Stats", p) };
		// Nine trophies with three dots make TrophyScroller build three full items of three.
		shame.Tropies = new UIStateToggleBtn[9];
		shame.countTxt = new SpriteText[9];
		shame.Dots = new UIStateToggleBtn[3];
		shame.UIScroller = TrophyScroller(p, shame.Tropies, shame.countTxt, shame.Dots);
		return p;
	}

	// A scroller of pages of three trophies (the last may hold fewer), each with its count, and a dot for each page.
	static UIScrollList TrophyScroller(GameObject p, UIStateToggleBtn[] tropies, SpriteText[] counts, UIStateToggleBtn[] dots)
	{
		// The caller's arrays are filled in place, and item i takes trophies 3i to 3i+2, cut short
		// at the array's end. For 17 trophies and 6 dots, item 5 holds 15 and 16 only. Each count
		// text is named "Count" under its trophy. The dots hang from the page, not from the
		// scroller.
		UIScrollList scroller = Add<UIScrollList>("Scroller", p);
		for (int i = 0; i < dots.Length; i++)
		{
			UIListItemContainer item = Add<UIListItemContainer>("Item" + i, scroller.gameObject);
			scroller.AddItem(item);
			for (int j = 3 * i; j < 3 * i + 3 && j < tropies.Length; j++)
			{
				tropies[j] = Toggle("Trophy" + j, item.gameObject, "locked", "unlocked");
				counts[j] = Text("Count", tropies[j].gameObject);
			}
			dots[i] = Toggle("Dot" + i, p, "Normal", "Active");
		}
		return scroller;
	}

	static string[] Flags()
	{
		// This builds a new array on each call, so the two flag toggles never share one.
		string[] a = new string[FlagCount];
		for (int i = 0; i < FlagCount; i++) a[i] = "State " + i;
		return a;
	}

	/// <summary>
	/// The buttons are named name0 to name10 under the parent.
	/// </summary>
	static UIButton[] Buttons(string name, GameObject parent)
	{
		UIButton[] a = new UIButton[SquadSize];
		for (int i = 0; i < SquadSize; i++) a[i] = Button(name + i, parent);
		return a;
	}

	/// <summary>
	/// Each toggle has four role states: Bat, Allround, Bowl and Keeper.
	/// </summary>
	static UIStateToggleBtn[] Props(string name, GameObject parent)
	{
		UIStateToggleBtn[] a = new UIStateToggleBtn[SquadSize];
		for (int i = 0; i < SquadSize; i++) a[i] = Toggle(name + i, parent, "Bat", "Allround", "Bowl", "Keeper");
		return a;
	}
}
