// The start: plays Unity's part for the game on the stand-in engine. Boots scene 0, runs the frame loop and
// reads typed commands (tap, hold, key escape, wait, screen, quit), printing the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	public const float Frame = 1f / 30f;
	static bool ended;

	/// <summary>A fresh player on the data folder (null: the default one): scenes and prefabs registered, scene 0 loaded.</summary>
	public static void Boot(string dataDir)
	{
		foreach (GameObject root in Engine.Roots.ToList()) UnityEngine.Object.DestroyImmediate(root);
		Engine.Reset();
		ended = false;
		if (dataDir != null) Application.SetPersistentDataPath(dataDir);
		PlayerPrefs.Reload();
		UnityEngine.Screen.width = 1280;
		UnityEngine.Screen.height = 720;
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Step(Frame);
	}

	/// <summary>Runs one typed command and returns the screen after it.</summary>
	public static string Run(string command)
	{
		string[] words = command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return Screen();
		string arg = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "tap":
			{
				GameObject go = Find(arg);
				if (go == null) return "no active object " + arg + "\n" + Screen();
				Engine.Press(go);
				Engine.Step(Frame);
				Engine.Release();
				Frames(5);
				break;
			}
			case "hold":
			{
				string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
				GameObject go = Find(name);
				if (go == null || words.Length < 3) return "no active object " + name + "\n" + Screen();
				Engine.Press(go);
				Wait(float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture));
				Engine.Release();
				Frames(1);
				break;
			}
			case "key":
				if (arg != "escape") return "unknown key " + arg + "\n" + Screen();
				Engine.PressKey(KeyCode.Escape);
				Frames(5);
				break;
			case "wait":
				Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "screen":
				break;
			case "quit":
				Quit();
				break;
			default:
				return "unknown command " + words[0] + "\n" + Screen();
		}
		return Screen();
	}

	/// <summary>The loaded scene, then every shown TextMesh / GUIText / UI Text as "path: text", in hierarchy order.</summary>
	public static string Screen()
	{
		StringBuilder s = new StringBuilder("[" + Application.loadedLevelName + "]\n");
		foreach (GameObject root in Engine.Roots.ToList()) Texts(root.transform, root.name, s);
		return s.ToString();
	}

	/// <summary>Leaving as Unity does: OnApplicationPause(true) and OnApplicationQuit (the game saves), then every object is destroyed.</summary>
	public static void Quit()
	{
		if (ended) return;
		ended = true;
		foreach (GameObject root in Engine.Roots.ToList()) root.BroadcastMessage("OnApplicationPause", true, SendMessageOptions.DontRequireReceiver);
		foreach (GameObject root in Engine.Roots.ToList()) root.BroadcastMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
		foreach (GameObject root in Engine.Roots.ToList()) UnityEngine.Object.DestroyImmediate(root);
		Engine.QuitRequested = true;
	}

	static GameObject Find(string nameOrPath) { return nameOrPath.Length == 0 ? null : GameObject.Find(nameOrPath); }

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Step(Frame);
	}

	// Frames of 1/30 s; beyond 10 s, 0.25 s frames so long waits (fuel refills every 5 minutes) stay quick.
	static void Wait(float seconds)
	{
		float t = 0f;
		while (t < seconds - 0.0001f && !Engine.QuitRequested)
		{
			float dt = Math.Min(t < 10f ? Frame : 0.25f, seconds - t);
			Engine.Step(dt);
			t += dt;
		}
	}

	static void Texts(Transform t, string path, StringBuilder s)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) return;
		TextMesh mesh = go.GetComponent<TextMesh>();
		GUIText gui = go.GetComponent<GUIText>();
		UnityEngine.UI.Text ui = go.GetComponent<UnityEngine.UI.Text>();
		Renderer r = go.GetComponent<Renderer>();
		string text = mesh != null && (r == null || r.enabled) ? mesh.text : gui != null && gui.enabled ? gui.text : ui != null && ui.enabled ? ui.text : null;
		if (!string.IsNullOrEmpty(text)) s.Append(path).Append(": ").Append(text.Replace("\n", "\\n")).Append('\n');
		foreach (Transform c in t) Texts(c, path + "/" + c.name, s);
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--data");
		Host.Boot(i >= 0 && i + 1 < args.Length ? args[i + 1] : null);
		Console.WriteLine(Host.Screen());
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Console.WriteLine(Host.Run(line));
		}
		Host.Quit();
	}
}
