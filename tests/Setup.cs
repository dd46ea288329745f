using UnityEngine;
using Xunit;

// The game keeps static state (CONTROLLER, the engine's scene), so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// What a player reads and taps, by object path; each test class takes these with `using static Ui;`.
public static class Ui
{
	public static bool Shown(string path) { return GameObject.Find(path) != null && Program.Shown(GameObject.Find(path)); }
	public static string Text(string path) { return GameObject.Find(path).GetComponent<SpriteText>().Text; }
	public static string State(string path) { return GameObject.Find(path).GetComponent<UIStateToggleBtn>().StateName; }

	public static void Tap(string path, int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			Assert.True(Shown(path), path);
			Assert.True(GameObject.Find(path).GetComponent<UIControl>().Tap(), path);
			Engine.Step();
		}
	}
}
