// The host's part: builds each scene's objects as the scene files would hold them, and registers the prefabs.
using System;
using UnityEngine;

public static partial class Scenes
{
	// Hooks the scene builder into the engine and registers the prefabs; call once after Engine.Reset().
	public static void Install()
	{
		Engine.SceneBuilder = Build;
		RegisterMenuPrefabs();
		RegisterGroundPrefabs();
		RegisterTriggerPrefabs();
	}

	public static void Build(string scene)
	{
		if (scene == "MainMenu") BuildMainMenu();
		else if (scene == "Ground") BuildGround();
	}

	// Starts the game in a scene, as the engine does on launch; loadPrefs puts back the prefs kept since the last launch.
	public static void Start(string scene, Action loadPrefs = null)
	{
		Engine.Reset();
		if (loadPrefs != null) loadPrefs();
		Install();
		Application.LoadLevel(scene);
		// The scene is built at the end of the first frame; its behaviours start in the second.
		Engine.Step();
		Engine.Step();
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	public static SpriteText Text(string name, GameObject parent)
	{
		return Add<SpriteText>(name, parent);
	}

	public static UIButton Button(string name, GameObject parent)
	{
		return Add<UIButton>(name, parent);
	}

	public static UIStateToggleBtn Toggle(string name, GameObject parent, params string[] states)
	{
		UIStateToggleBtn t = Add<UIStateToggleBtn>(name, parent);
		if (states.Length > 0) t.States = states;
		return t;
	}

	public static SpriteText[] Texts(string name, GameObject parent, int count)
	{
		SpriteText[] a = new SpriteText[count];
		for (int i = 0; i < count; i++) a[i] = Text(name + i, parent);
		return a;
	}
}
