using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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

	static string TempFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// The game's server is looked for on a free port, where nothing answers until a test starts it.
	static GameRun()
	{
		if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + FreePort() + "/");
	}

	/// <summary>A new install: an empty save folder for the starts that follow.</summary>
	public static string NewFolder()
	{
		string dir = TempFolder();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		return dir;
	}

	/// <summary>Starts the game server stand-in where the game looks for it, its settings changed by
	/// the "key=value" lines given.</summary>
	public static GameServer Server(params string[] settings)
	{
		string dir = TempFolder();
		File.WriteAllLines(Path.Combine(dir, "Info181.txt"), File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Info181.txt"))
			.Select(l => settings.FirstOrDefault(s => s.Split('=')[0] == l.Split('=')[0]) ?? l));
		return GameServer.Start(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port, dir);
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

	// Frames until done, for at most that much game time; each frame also lets a millisecond of
	// real time pass, so that requests to the server can be answered or fail as they would in a game.
	public static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Scene.FrameTime)
		{
			UnityEngine.Engine.Frame(Scene.FrameTime);
			System.Threading.Thread.Sleep(1);
		}
	}

	/// <summary>From the start to the running game: wait for the title, tap it, let the game start.</summary>
	public static void ToGame()
	{
		Scene.Run(3);
		Scene.Tap(360, 640);
		Scene.Run(1);
	}
}
