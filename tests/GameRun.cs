using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a step of a test the way a new start of the program would run it: the game's code loaded
// afresh (so its static state starts from its first values), on the save folder of the test.
static class GameRun
{
	sealed class Process : AssemblyLoadContext
	{
		public Process() : base(isCollectible: true) { }
		protected override Assembly Load(AssemblyName name)
		{
			string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return name.Name is "Game" or "Stubs" or "Player" or "Tests" ? LoadFromAssemblyPath(file) : null;
		}
	}

	/// <summary>A new install: an empty save folder for the starts that follow.</summary>
	public static void NewFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
	}

	/// <summary>Starts the program (Scene.Build) in a fresh load of the game and runs the step in it.
	/// The step may not capture locals: what passes from one start to the next is the save folder.</summary>
	public static void Start(Action step)
	{
		var process = new Process();
		Assembly tests = process.LoadFromAssemblyPath(typeof(GameRun).Assembly.Location);
		var method = (MethodInfo)tests.ManifestModule.ResolveMethod(step.Method.MetadataToken);
		object target = method.IsStatic ? null : method.DeclaringType.GetField("<>9", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
		tests.GetType(typeof(GameRun).FullName).GetMethod(nameof(Build), BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		try { method.Invoke(target, null); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		finally { process.Unload(); }
	}

	static void Build() { Scene.Build(); }

	/// <summary>From the start to the running game: wait for the title, tap it, let the game start.</summary>
	public static void ToGame()
	{
		Scene.Run(3);
		Scene.Tap(360, 640);
		Scene.Run(1);
	}
}
