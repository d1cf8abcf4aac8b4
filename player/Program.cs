// The start: builds the scene, runs the player loop at a fixed frame time and reads commands from
// standard input, one a line:
//   wait SECONDS        run the game for that long
//   realwait SECONDS    the same, with the frames kept to the wall clock, as on a phone (server time
//                       moves with game time, so a long wait against the server needs this one)
//   tap X Y             press and release at a screen point (pixels, origin bottom left)
//   drag X1 Y1 X2 Y2 [S] press at one point, move over S seconds (default 0.5) to another, release
//   back                press the back key
//   click Class.Method  call a handler on the scene's instance, as a Unity button does
//   type Class.field TEXT  type the text into an input field (HuguaiHoukokuNet.inputField)
//   screen              print the texts that are on screen
//   quit                quit the application
// Lines starting with # are comments.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	public const float FrameTime = 1f / 30f;

	public static void Run(float seconds) { for (float t = 0; t < seconds; t += FrameTime) Engine.Frame(FrameTime); }

	public static void RunRealTime(float seconds)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		for (float t = 0; t < seconds; t += FrameTime)
		{
			Engine.Frame(FrameTime);
			int ahead = (int)((t + FrameTime) * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) System.Threading.Thread.Sleep(ahead);
		}
	}

	public static void Tap(float x, float y)
	{
		Input.MouseDown(new Vector3(x, y, 0));
		Engine.Frame(FrameTime);
		Input.MouseUp();
		Engine.Frame(FrameTime);
	}

	/// <summary>A finger drag; a press on an open list enters the list's canvas, as its pointer trigger does.</summary>
	public static void Drag(float x1, float y1, float x2, float y2, float seconds = 0.5f)
	{
		var start = new Vector3(x1, y1, 0);
		var lists = All.OfType<ExtendsListContentMane>().Where(m => m.isActiveAndEnabled && m.mainC.bottomUIKyoukai_List(start)).Select(m => m.uiScrollC.canvasBSEnter).ToList();
		Input.MouseDown(start);
		lists.ForEach(b => b.OnPointerEnter(null));
		int n = Math.Max(1, (int)(seconds / FrameTime));
		for (int i = 1; i <= n; i++)
		{
			Engine.Frame(FrameTime);
			Input.MouseMove(new Vector3(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n, 0));
		}
		Engine.Frame(FrameTime);
		Input.MouseUp();
		lists.ForEach(b => b.OnPointerExit(null));
		Engine.Frame(FrameTime);
	}

	/// <summary>Types into an input field, as a user does once it has the focus.</summary>
	public static void TypeInto(string path, string text)
	{
		((InputField)At(path)).text += text;
		Engine.Frame(FrameTime);
	}

	public static void Back()
	{
		Input.KeyUp(KeyCode.Escape);
		Engine.Frame(FrameTime);
	}

	public static object Click(string target, params string[] args)
	{
		string[] parts = target.Split('.');
		MonoBehaviour m = All.FirstOrDefault(b => b.GetType().Name == parts[0]) ?? throw new ArgumentException("No " + parts[0] + " in the scene");
		MethodInfo method = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.First(x => x.Name == parts[1] && x.GetParameters().Length == args.Length);
		object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		object r = method.Invoke(m, values);
		Engine.Frame(FrameTime);
		return r;
	}

	/// <summary>Every text on an active object, with the path of its object.</summary>
	public static string[] Texts()
	{
		return Engine.AllGameObjects().Where(g => g.activeInHierarchy)
			.Select(g => (g, t: g.GetComponent<Text>()?.text ?? g.GetComponent<TMP_Text>()?.text))
			.Where(x => !string.IsNullOrEmpty(x.t))
			.Select(x => PathOf(x.g.transform) + ": " + x.t.Replace("\n", " / ")).ToArray();
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
}

public static class Program
{
	public static int Main()
	{
		Scene.Build();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				switch (w[0])
				{
					case "wait": Scene.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
					case "realwait": Scene.RunRealTime(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
					case "tap": Scene.Tap(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
					case "drag": float[] d = w.Skip(1).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray(); Scene.Drag(d[0], d[1], d[2], d[3], d.Length > 4 ? d[4] : 0.5f); break;
					case "back": Scene.Back(); break;
					case "click": Scene.Click(w[1], w.Skip(2).ToArray()); break;
					case "type": Scene.TypeInto(w[1], string.Join(' ', w.Skip(2))); break;
					case "screen": foreach (string t in Scene.Texts()) Console.WriteLine(t); break;
					case "quit": Application.Quit(); break;
					default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		}
		if (!Engine.QuitRequested) Application.Quit();
		return 0;
	}
}
