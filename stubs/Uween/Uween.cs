// Working replacement for Uween's TweenSXY and FluentSyntax.Delay: scales a GameObject's x and y
// once a frame on Engine.Ticked by Time.deltaTime, linearly, after its delay. No Tween or Easings
// types here: the game has its own global Easings and Linear, and DOTween has a Tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Uween
{
	public class TweenSXY
	{
		static readonly List<TweenSXY> running = new List<TweenSXY>();
		static readonly Action tick = Tick;

		readonly GameObject g;
		readonly float duration, to;
		float from, elapsed;
		bool hasFrom, started, over;
		internal float delay;

		TweenSXY(GameObject g, float duration, float to) { this.g = g; this.duration = duration; this.to = to; }

		/// <summary>Scales x and y to `to` in `duration` seconds; it replaces a TweenSXY still running on g.</summary>
		public static TweenSXY Add(GameObject g, float duration, float to)
		{
			foreach (TweenSXY t in running) if (t.g == g) t.over = true;
			running.RemoveAll(t => t.over);
			var tween = new TweenSXY(g, duration, to);
			running.Add(tween);
			return tween;
		}

		/// <summary>The scale to start from; without it the tween starts from the scale it finds.</summary>
		public TweenSXY From(float value) { from = value; hasFrom = true; return this; }

		static TweenSXY() { Engine.Ticked += tick; Engine.Resetting += running.Clear; }

		static void Tick()
		{
			foreach (TweenSXY t in running.ToArray()) if (t.Step(Time.deltaTime)) running.Remove(t);
		}

		// Returns true once finished, or stopped because the GameObject is gone.
		bool Step(float dt)
		{
			if (over || g == null) return true;
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f) return false;
				dt = -delay;
				delay = 0f;
			}
			if (!started) { started = true; if (!hasFrom) from = g.transform.localScale.x; }
			elapsed += dt;
			float p = elapsed >= duration ? 1f : elapsed / duration;
			float s = from + (to - from) * p;
			g.transform.localScale = new Vector3(s, s, g.transform.localScale.z);
			over = p >= 1f;
			return over;
		}
	}

	public static class FluentSyntax
	{
		/// <summary>Waits delay seconds before the tween starts.</summary>
		public static T Delay<T>(this T tween, float delay) where T : TweenSXY { tween.delay = delay; return tween; }
	}
}
