// Stand-in for Unity's player loop: the one small driver that the player and the tests share.
// It holds the scene's objects, sends the MonoBehaviour messages (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit), steps
// coroutines and Invoke, and runs the frame hooks of the tween stand-ins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<GameObject> known = new HashSet<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>While a scene is being built, Awake and OnEnable wait for EndLoad.</summary>
		public static bool Loading { get; private set; }
		/// <summary>Runs once a frame after Update and the coroutines (the tween stand-ins hook in here).</summary>
		public static event Action Ticked;
		/// <summary>Runs in Reset, so that the stand-ins that keep their own timers forget them too.</summary>
		public static event Action Resetting;
		/// <summary>Exceptions thrown by scripts; Unity logs them and goes on with the frame.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested { get; internal set; }

		internal sealed class Pending
		{
			internal readonly MonoBehaviour owner; internal readonly string method; internal float time;
			internal Pending(MonoBehaviour o, string m, float t) { owner = o; method = m; time = t; }
		}

		internal static void Register(GameObject g)
		{
			if (known.Add(g)) objects.Add(g);
			foreach (var c in g.transform.children) Register(c.gameObject);
		}

		public static IEnumerable<GameObject> AllGameObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		public static void BeginLoad() { Loading = true; }
		public static void EndLoad()
		{
			Loading = false;
			foreach (var g in objects.ToList()) if (g.transform.parent == null) g.Activated();
		}

		/// <summary>Forgets every object, coroutine and timer (a fresh process).</summary>
		public static void Reset()
		{
			objects.Clear(); known.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); Errors.Clear();
			QuitRequested = false; Loading = false;
			Time.Reset(); Input.EndFrame();
			Resetting?.Invoke();
		}

		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			foreach (var b in Live()) if (!b.started) { b.started = true; object r = Send(b, "Start"); if (r is IEnumerator e) ((MonoBehaviour)b).StartCoroutine(e); }
			foreach (var b in Live()) if (b.started) Send(b, "FixedUpdate");
			foreach (var b in Live()) if (b.started) Send(b, "Update");
			foreach (var p in invokes.ToList())
			{
				if ((p.time -= deltaTime) > 0) continue;
				invokes.Remove(p);
				if (p.owner != null && p.owner.isActiveAndEnabled) Send(p.owner, p.method);
			}
			foreach (var c in coroutines.ToList()) Guard(c.Step);
			coroutines.RemoveAll(c => c.done);
			if (Ticked != null) foreach (Action a in Ticked.GetInvocationList()) Guard(a);
			foreach (var b in Live()) if (b.started) Send(b, "LateUpdate");
			foreach (var o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			Input.EndFrame();
		}

		public static void ApplicationQuit() { foreach (var b in Live()) Send(b, "OnApplicationQuit"); QuitRequested = true; }

		static List<Behaviour> Live()
		{
			var list = new List<Behaviour>();
			foreach (var g in objects.ToList())
			{
				if (!g.activeInHierarchy) continue;
				foreach (var c in g.components.ToList())
					if (c is Behaviour b && b.enabled && b.awoken && !b.destroyed) list.Add(b);
			}
			return list;
		}

		internal static void QueueDestroy(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				g.Deactivated();
				foreach (var c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				foreach (var c in g.components) { if (c is Behaviour b && b.awoken) Send(b, "OnDestroy"); c.destroyed = true; }
				g.transform.parentT?.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g); known.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b) { b.Disabled(); if (b.awoken) Send(b, "OnDestroy"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Errors.Add(e); Debug.LogError(e); }
		}

		// Calls a message method by name, as Unity does, wherever it is declared in the class chain.
		internal static object Send(Behaviour b, string message, params object[] args)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = b.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				messages[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Errors.Add(e.InnerException); Debug.LogError(e.InnerException); return null; }
		}
	}
}
