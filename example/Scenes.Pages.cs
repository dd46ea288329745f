// The pages over the paused match (help, settings) and those from the stats page (profile, hall of fame).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each prefab is registered as a factory that builds a fresh page on request.
	/// </summary>
	static void RegisterPagePrefabs()
	{
		Resources.RegisterPrefab("Prefabs/12_Help", () =>
		{
			HelpPage help = Add<HelpPage>("12_Help");
			GameObject p = help.gameObject;
			// The help texts are indexed in this order: bowling, batting, running, pausing.
			help.HelpTxt = new SpriteText[] { Text("Bowling", p), Text("Batting", p), Text("Running", p), Text("Pausing", p) };
			help.MenuBtns = new UIButton[] { Button("Back", p) };
			return p;
		});
		Resources.RegisterPrefab("Prefabs/11_Settings", () =>
		{
			SettingsPage settings = Add<SettingsPage>("11_Settings");
			GameObject p = settings.gameObject;
			// The four setting toggles each have the states Off then On, indexed Music,
			// Commentary, Confidence, Facebook.
			settings.SettingBtns = new UIStateToggleBtn[] { Toggle("Music", p, "Off", "On"), Toggle("Commentary", p, "Off", "On"), Toggle("Confidence", p, "Off", "On"), Toggle("Facebook", p, "Off", "On") };
			settings.MenuBtns = new UIButton[] { Button("Back", p) };
			return p;
		});
		Resources.RegisterPrefab("Prefabs/16_Profile", () =>
		{
			ProfilePage profile = Add<ProfilePage>("16_Profile");
			GameObject p = profile.gameObject;
			// ProfileTxt[i] is the text named figures[i], so the eleven indices follow this list.
			string[] figures = { "Played", "Won", "Lost", "Runs", "BallsFaced", "Sixes", "Fours", "RunsGiven", "BallsBowled", "Wickets", "Extras" };
			profile.ProfileTxt = new SpriteText[figures.Length];
			for (int i = 0; i < figures.Length; i++) profile.ProfileTxt[i] = Text(figures[i], p);
			profile.MenuBtns = new UIButton[] { Button("Stats", p) };
			return p;
		});
		Resources.RegisterPrefab("Prefabs/17_Fame", BuildFamePage);
	}

	// The hall of fame: six scroller pages of three trophies (the last holds two), a dot for each page.
	static GameObject BuildFamePage()
	{
		FamePage fame = Add<FamePage>("17_Fame");
		GameObject p = fame.gameObject;
		fame.DescTxt = Text("DescTxt", p);
		fame.MenuBtns = new UIButton[] { Button("Shame", p), Button("Stats", p) };
		// Seventeen trophies with six dots make five items of three, and item 5 holds trophies 15
		// and 16.
		fame.Tropies = new UIStateToggleBtn[17];
		fame.countTxt = new SpriteText[17];
		fame.Dots = new UIStateToggleBtn[6];
		fame.UIScroller = TrophyScroller(p, fame.Tropies, fame.countTxt, fame.Dots);
		return p;
	}
}
