using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// One engine and one game state per process: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the program for each test: the game's static state as a new process has it, a new
/// data folder (or a given one, for a second run), and the host booted on it.
/// </summary>
public static class Player
{
	public static string Start(string dataDir = null)
	{
		dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Engine.Reset();
		foreach (Assembly a in new[] { typeof(BellariaUtils).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				ResetStatics(t);
		foreach (Type t in typeof(BellariaUtils).Assembly.GetTypes())
			for (Type b = t.BaseType; b != null; b = b.BaseType)
				if (b.IsConstructedGenericType && b.Assembly == t.Assembly) ResetStatics(b);
		Host.Boot(dataDir);
		return dataDir;
	}

	static void ResetStatics(Type t)
	{
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		// A type initializer runs once per process; reflection won't run it again, its code pointer does.
		if (t.TypeInitializer != null) unsafe { ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
	}

	/// <summary>Runs typed commands as a player would; returns the last screen.</summary>
	public static string Do(params string[] commands)
	{
		string screen = Host.Screen();
		foreach (string c in commands) screen = Host.Run(c);
		return screen;
	}

	/// <summary>The prologue and the menu tutorials as done (their prefabs are not set up yet).</summary>
	public static void TutorialsDone()
	{
		PlayerProgression.TutorialCompleted = PlayerProgression.CharacterTutorialCompleted = true;
		PlayerProgression.AchievementTutorialCompleted = PlayerProgression.ShopTutorialCompleted = true;
	}
}
