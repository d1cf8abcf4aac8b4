// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
// It keeps the state the game reads back (hierarchy, active flags, components) and runs the
// MonoBehaviour messages through Engine, the player loop beside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name ?? GetType().Name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.QueueDestroy(obj); }
		/// <summary>
		/// An empty body: nothing happens here, unlike Unity, which keeps the object alive through
		/// the next scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object FindObjectOfType(Type type)
		{
			// Only components are searched, so asking for typeof(GameObject) gives null here,
			// while Unity can return an active GameObject.
			return Engine.AllGameObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original, null);
			GameObject go = copy as GameObject ?? (copy as Component).gameObject;
			go.transform.position = position;
			go.transform.localRotation = rotation;
			return copy;
		}
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, map);
			foreach (var pair in map)
			{
				if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
			}
			clone.name = src.name + "(Clone)";
			// SetParent keeps the clone's world position, so the local position copied from the
			// source becomes its world position; Unity's Instantiate(original, parent) instead
			// keeps that local position relative to the new parent.
			if (parent != null) clone.transform.SetParent(parent);
			Engine.Register(clone);
			clone.Activated();
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.activeSelf = src.activeSelf;
			map[src] = go;
			foreach (var c in src.components)
			{
				if (c is Transform t)
				{
					Transform nt = go.transform;
					if (t is RectTransform rt) { nt = go.SwapTransform(rt.CopyRect()); }
					nt.localPosition = t.localPosition; nt.localScale = t.localScale; nt.localRotation = t.localRotation;
					map[t] = nt;
					continue;
				}
				// A new object (its field initialisers run), then what Unity serializes is copied over.
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				CopySerialized(c, copy);
				if (c is Behaviour b) ((Behaviour)copy).enabledState = b.enabledState;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children.ToList())
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParent(go.transform);
			}
			return go;
		}

		static void CopySerialized(Component from, Component to)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
					object v = f.GetValue(from);
					// Only arrays and generic lists get a new container; any other reference, such
					// as an instance of a serializable class, stays shared with the source,
					// whereas Unity gives the clone its own copy.
					if (v is Array a) v = a.Clone();
					else if (v is System.Collections.IList l && v.GetType().IsGenericType) v = Activator.CreateInstance(v.GetType(), l);
					f.SetValue(to, v);
				}
			}
		}

		// Unity copies serialized references that point inside the copied hierarchy to the copies.
		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is System.Collections.IList list && !list.IsFixedSize || v is Array)
					{
						var items = (System.Collections.IList)v;
						for (int i = 0; i < items.Count; i++)
							if (items[i] is Object e && map.TryGetValue(e, out Object ne)) items[i] = ne;
					}
				}
			}
		}

		public override bool Equals(object other) { return other is Object o ? this == o : IsNull(this) && other == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; } = true;
		public GameObject gameObject { get { return this; } }
		public string tag = "Untagged";

		public GameObject() : this("GameObject") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (register) Engine.Register(this);
		}

		internal Transform SwapTransform(Transform t)
		{
			components[components.IndexOf(transform)] = t;
			t.gameObject = this;
			foreach (var child in transform.children) child.parentT = t;
			t.children.AddRange(transform.children);
			t.parentT = transform.parentT;
			if (t.parentT != null) t.parentT.children[t.parentT.children.IndexOf(transform)] = t;
			transform = t;
			return t;
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Activated();
			else if (was && !activeInHierarchy) Deactivated();
		}

		// Awake and OnEnable for this object and its children that are now active.
		internal void Activated()
		{
			if (!activeInHierarchy || Engine.Loading) return;
			foreach (var c in components.ToList()) (c as Behaviour)?.Wake();
			foreach (var child in transform.children.ToList()) child.gameObject.Activated();
		}

		internal void Deactivated()
		{
			foreach (var c in components.ToList()) (c as Behaviour)?.Disabled();
			foreach (var child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Deactivated();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform)) return SwapTransform(new RectTransform());
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !Engine.Loading) (c as Behaviour)?.Wake();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (var g in Engine.AllGameObjects())
			{
				if (!g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
				Transform t = g.transform; int i = path.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == path[i - 1]) { t = t.parent; i--; }
				if (i == 0) return g;
			}
			return null;
		}
	}

	public class Component : Object
	{
		GameObject _go;
		public GameObject gameObject { get { return _go; } internal set { _go = value; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }

	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			// Only the position is kept; localRotation and localScale stay as they are, unlike
			// Unity, which also keeps the world rotation and scale.
			if (worldPositionStays) position = world;
			if (!was && gameObject.activeInHierarchy) gameObject.Activated();
			else if (was && !gameObject.activeInHierarchy) gameObject.Deactivated();
		}
		public void SetAsLastSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); } }

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}
		public Vector3 position
		{
			// Rotation is left out: the parent's position plus its lossy scale times the local
			// position, so a parent at (1,0,0) with scale 2 and local (1,1,0) gives (3,2,0) at any
			// parent rotation, whereas Unity also turns the offset by the parents' rotation.
			get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 s = parentT.lossyScale, d = value - parentT.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Matches direct children by exact name only; Unity's Transform.Find also takes a path
		/// with '/' through several levels.
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started, onEnabled;
		internal bool enabledState { get { return _enabled; } set { _enabled = value; } }
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (value && gameObject.activeInHierarchy) Wake();
				else if (!value) Disabled();
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy && awoken; } }

		internal void Wake()
		{
			if (!awoken) { awoken = true; Engine.Send(this, "Awake"); }
			if (_enabled && !onEnabled && gameObject.activeInHierarchy && !destroyed) { onEnabled = true; Engine.Send(this, "OnEnable"); }
		}
		internal void Disabled()
		{
			if (onEnabled) { onEnabled = false; Engine.Send(this, "OnDisable"); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			co.Step();
			if (!co.done) Engine.coroutines.Add(co);
			return co;
		}
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending(this, methodName, time)); }
	}

	public class YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float wait;
		object waitingOn;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		// Runs the routine up to its next yield; the engine calls it once a frame.
		internal void Step()
		{
			if (done) return;
			if (owner == null || !owner.gameObject.activeInHierarchy) { done = true; return; }
			if (wait > 0) { wait -= Time.deltaTime; if (wait > 0) return; }
			if (waitingOn is Coroutine c && !c.done) return;
			if (waitingOn is CustomYieldInstruction y && y.keepWaiting) return;
			waitingOn = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is WaitForSeconds ws) { wait = ws.seconds; return; }
				if (cur is Coroutine || cur is CustomYieldInstruction) { waitingOn = cur; return; }
				if (cur is IEnumerator nested) { stack.Push(nested); continue; }
				// Any other value, null and WaitForEndOfFrame included, resumes on the next Step,
				// so WaitForEndOfFrame waits a whole frame, unlike Unity, which resumes it later
				// in the same frame.
				return;
			}
			done = true;
		}
	}
}
