// The host's part: starts the game as the engine would and plays it from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	static readonly Dictionary<SpriteText, string> seen = new Dictionary<SpriteText, string>();
	// PlayerPrefs kept between launches, as the engine keeps them on the device: "key=value" a line.
	static readonly string prefsFile = Environment.GetEnvironmentVariable("CRICKET_PREFS") ?? "playerprefs.txt";

	public static void Main(string[] args)
	{
		Scenes.Start(args.Length > 0 ? args[0] : "MainMenu", LoadPrefs);
		Report();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			try { Command(w); }
			catch (Exception e) { Console.WriteLine("! " + e.GetType().Name + ": " + e.Message); }
			Report();
		}
		// On quit the prefs are written for the next launch.
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, object> p in PlayerPrefs.All) lines.Add(p.Key + "=" + p.Value);
		File.WriteAllLines(prefsFile, lines);
	}

	static void LoadPrefs()
	{
		if (!File.Exists(prefsFile)) return;
		foreach (string line in File.ReadAllLines(prefsFile))
			PlayerPrefs.SetString(line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1));
	}

	static void Command(string[] w)
	{
		switch (w[0])
		{
			case "key": Input.PressKey(Key(w[1])); Engine.Step(); Engine.Step(); break;
			case "down": Input.HoldKey(Key(w[1])); Engine.Step(); break;
			case "up": Input.ReleaseKey(Key(w[1])); Engine.Step(); break;
			case "tap":
				GameObject go = GameObject.Find(w[1]);
				UIControl control = go == null ? null : go.GetComponent<UIControl>();
				// A shown object with no UI control gets the engine's click message, as a tapped collider does.
				if (go != null && control == null && Shown(go)) go.SendMessage("OnClick");
				else if (control == null || !Shown(go) || !control.Tap()) Console.WriteLine("! nothing to tap at " + w[1]);
				Engine.Step();
				break;
			case "swipe":
				Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
				Vector2 d = new Vector2(Number(w[1]), Number(w[2]));
				Input.QueueTouches(new Touch(TouchPhase.Began, start, Vector2.zero));
				Input.QueueTouches(new Touch(TouchPhase.Moved, start + d, d));
				Input.QueueTouches(new Touch(TouchPhase.Ended, start + d, Vector2.zero));
				for (int i = 0; i < 3; i++) Engine.Step();
				break;
			case "posts":
				foreach (Dictionary<string, string> post in FacebookAndroid.Posts) Console.WriteLine("post: " + string.Join(" | ", post.Values));
				break;
			case "wait": Engine.Run(Number(w[1])); break;
			case "show":
				foreach (SpriteText t in Texts()) if (Shown(t.gameObject) && t.Text != "") Console.WriteLine(Path(t.gameObject) + ": " + t.Text);
				break;
			case "prefs":
				foreach (KeyValuePair<string, object> p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value);
				break;
			default: Console.WriteLine("! commands: key down up NAME, tap PATH, swipe DX DY, wait SECONDS, show, prefs, posts, quit"); break;
		}
	}

	// Prints the game's log lines and each shown SpriteText whose text a player has not read yet.
	static void Report()
	{
		foreach (string l in Engine.Log) Console.WriteLine("log: " + l);
		Engine.Log.Clear();
		foreach (SpriteText t in Texts())
		{
			if (!Shown(t.gameObject)) continue;
			string old;
			if (seen.TryGetValue(t, out old) ? old != t.Text : t.Text != "") Console.WriteLine(Path(t.gameObject) + ": " + t.Text);
			seen[t] = t.Text;
		}
	}

	static IEnumerable<SpriteText> Texts()
	{
		foreach (GameObject go in new List<GameObject>(Engine.SceneObjects))
		{
			SpriteText t = go.GetComponent<SpriteText>();
			if (t != null) yield return t;
		}
	}

	// A page is shown when it is active and no object above it is parked at CONTROLLER.HIDEPOS.
	public static bool Shown(GameObject go)
	{
		if (!go.active) return false;
		SpriteText text = go.GetComponent<SpriteText>();
		UIControl control = go.GetComponent<UIControl>();
		if ((text != null && text.IsHidden()) || (control != null && control.IsHidden())) return false;
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.localPosition == CONTROLLER.HIDEPOS) return false;
		return true;
	}

	static string Path(GameObject go)
	{
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
		return p;
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
