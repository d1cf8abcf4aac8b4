// Working replacement for DOTween's core: tweens, sequences and delayed calls that advance once a
// frame on Engine.Ticked by Time.deltaTime, apply an eased value and then fire OnComplete.
// A tween whose target has been destroyed stops silently; DOTween.Sequence and DOVirtual.DelayedCall
// are the entry points, the shortcut extensions (DOFade, DOScale, ...) are in Shortcuts.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, InCirc, InExpo, InOutExpo, InOutSine, OutBack, OutSine }

	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();
		static readonly Action tick = Tick;

		public static Sequence Sequence() { return new Sequence(); }

		internal static void Add(Tween t) { running.Add(t); }
		internal static void Remove(Tween t) { running.Remove(t); }
		internal static List<Tween> Running { get { return running; } }

		static DOTween() { Engine.Ticked += tick; Engine.Resetting += running.Clear; }

		// Tweens made during this step (in a callback) start on the next frame.
		static void Tick()
		{
			foreach (Tween t in running.ToArray())
			{
				float dt = Time.deltaTime;
				bool done;
				try { done = t.Step(ref dt); }
				catch (Exception e) { done = true; t.over = true; Engine.Errors.Add(e); Debug.LogError(e); }
				if (done) running.Remove(t);
			}
		}
	}

	public static class DOVirtual
	{
		/// <summary>There is no time scale here, so ignoreTimeScale changes nothing.</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return new Interval(delay) { onComplete = callback };
		}
	}

	public abstract class Tween
	{
		internal readonly object target;
		internal readonly float duration;
		internal float elapsed;
		internal bool started, over;
		internal Ease ease = Ease.Linear;
		internal TweenCallback onComplete;

		internal Tween(object target, float duration)
		{
			this.target = target;
			this.duration = duration;
			DOTween.Add(this);
		}

		internal virtual void Startup() { }
		internal virtual void Apply(float progress) { }

		// Moves the tween on by dt seconds and leaves in dt the time it did not use.
		// Returns true once it has finished or stopped.
		internal virtual bool Step(ref float dt)
		{
			if (over) return true;
			if (target is UnityEngine.Object o && o == null) { over = true; return true; }
			if (!started) { started = true; Startup(); }
			if (dt < duration - elapsed)
			{
				elapsed += dt;
				dt = 0;
				Apply(elapsed / duration);
				return false;
			}
			dt -= duration - elapsed;
			elapsed = duration;
			Apply(1f);
			over = true;
			if (onComplete != null) onComplete();
			return true;
		}

		internal void Stop(bool complete)
		{
			if (over) return;
			if (complete) { float all = float.PositiveInfinity; Step(ref all); }
			over = true;
			DOTween.Remove(this);
		}
	}

	/// <summary>A tween that only waits: delayed calls, sequence intervals and callbacks (no wait).</summary>
	sealed class Interval : Tween
	{
		internal Interval(float duration) : base(null, duration) { }
	}

	/// <summary>Changes one value of its target. The start value is read when the tween starts.</summary>
	public sealed class Tweener : Tween
	{
		readonly Func<Action<float>> startup;
		Action<float> set;

		// startup reads the start value and returns what sets the value for an eased progress.
		internal Tweener(object target, float duration, Func<Action<float>> startup) : base(target, duration)
		{
			this.startup = startup;
		}

		internal override void Startup() { set = startup(); }
		internal override void Apply(float progress) { set(Eased(ease, progress)); }

		internal static float Lerp(float from, float to, float t) { return from + (to - from) * t; }

		static float Eased(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
				case Ease.InExpo: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
				case Ease.InOutExpo:
					if (t == 0f || t == 1f) return t;
					return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, 10 - 20 * t)) / 2f;
				case Ease.InOutSine: return (1f - (float)Math.Cos(Math.PI * t)) / 2f;
				case Ease.OutBack:
					const float s = 1.70158f;
					float u = t - 1f;
					return 1f + (s + 1f) * u * u * u + s * u * u;
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				default: return t;
			}
		}
	}

	/// <summary>Runs its parts one after another; a part's leftover time goes to the next part.</summary>
	public sealed class Sequence : Tween
	{
		readonly List<Tween> parts = new List<Tween>();
		int current;

		internal Sequence() : base(null, 0f) { }

		internal void Add(Tween t)
		{
			DOTween.Remove(t);
			parts.Add(t);
		}

		internal override bool Step(ref float dt)
		{
			if (over) return true;
			for (; current < parts.Count; current++)
			{
				if (!parts[current].Step(ref dt)) return false;
			}
			over = true;
			if (onComplete != null) onComplete();
			return true;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		public static Sequence Append(this Sequence s, Tween t) { s.Add(t); return s; }
		public static Sequence AppendInterval(this Sequence s, float interval) { s.Add(new Interval(interval)); return s; }
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.Add(new Interval(0f) { onComplete = callback });
			return s;
		}
	}

	public static class TweenExtensions
	{
		/// <summary>Stops the tween; with complete it first jumps to the end and fires OnComplete.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t != null) t.Stop(complete);
		}
	}
}
