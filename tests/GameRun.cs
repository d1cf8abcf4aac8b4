using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the start program does (player/Scene), each time as a new process would
// start it: the game's static state back to its first values, then the scene built anew.
static class GameRun
{
	/// <summary>A new install: an empty save folder of its own.</summary>
	public static void NewGame()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Restart();
	}

	/// <summary>The program started again on the same save folder.</summary>
	public static void Restart()
	{
		Assembly game = typeof(MainGame).Assembly;
		var types = game.GetTypes().Where(t => !t.ContainsGenericParameters)
			.Concat(game.GetTypes().Select(t => t.BaseType).Where(b => b != null && b.IsGenericType && !b.ContainsGenericParameters && b.Assembly == game))
			.Distinct();
		foreach (Type t in types)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
			t.TypeInitializer?.Invoke(null, null);
		}
		Scene.Build();
	}

	/// <summary>From the start to the running game: wait for the title, tap it, let the game start.</summary>
	public static void ToGame()
	{
		Scene.Run(3);
		Scene.Tap(360, 640);
		Scene.Run(1);
	}
}
