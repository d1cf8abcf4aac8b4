// Working replacement for DOTween's shortcut extensions and its UI, Sprite and Audio modules:
// DOFade, DOColor, DOMoveY, DOScale, DOScaleX and DOKill, built on the Tweener in Core.cs.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.volume;
				// Unlike DOTween, which clamps endValue for an AudioSource fade to the range 0 to
				// 1 before tweening, this stub interpolates toward endValue as given.
				return t => target.volume = Tweener.Lerp(from, endValue, t);
			});
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.position.y;
				return t =>
				{
					Vector3 p = target.position;
					p.y = Tweener.Lerp(from, endValue, t);
					if (snapping) p.y = (float)Math.Round(p.y);
					target.position = p;
				};
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return t => target.localScale = new Vector3(Tweener.Lerp(from.x, endValue.x, t), Tweener.Lerp(from.y, endValue.y, t), Tweener.Lerp(from.z, endValue.z, t));
			});
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.localScale.x;
				return t => target.localScale = new Vector3(Tweener.Lerp(from, endValue, t), target.localScale.y, target.localScale.z);
			});
		}

		/// <summary>Kills the running tweens whose target is this component and returns how many.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			var mine = DOTween.Running.Where(t => ReferenceEquals(t.target, target)).ToList();
			foreach (Tween t in mine) t.Stop(complete);
			return mine.Count;
		}

		internal static Color Lerp(Color from, Color to, float t)
		{
			return new Color(Tweener.Lerp(from.r, to.r, t), Tweener.Lerp(from.g, to.g, t), Tweener.Lerp(from.b, to.b, t), Tweener.Lerp(from.a, to.a, t));
		}
	}

	public static class DOTweenModuleUI
	{
		public static Tweener DOColor(this Image target, Color endValue, float duration) { return ColorTo(target, endValue, duration); }
		public static Tweener DOFade(this Image target, float endValue, float duration) { return FadeTo(target, endValue, duration); }
		public static Tweener DOFade(this Text target, float endValue, float duration) { return FadeTo(target, endValue, duration); }

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.alpha;
				return t => target.alpha = Tweener.Lerp(from, endValue, t);
			});
		}

		static Tweener ColorTo(Graphic target, Color endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Color from = target.color;
				return t => target.color = ShortcutExtensions.Lerp(from, endValue, t);
			});
		}

		static Tweener FadeTo(Graphic target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.color.a;
				return t => { Color c = target.color; c.a = Tweener.Lerp(from, endValue, t); target.color = c; };
			});
		}
	}

	public static class DOTweenModuleSprite
	{
		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Color from = target.color;
				return t => target.color = ShortcutExtensions.Lerp(from, endValue, t);
			});
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.color.a;
				return t => { Color c = target.color; c.a = Tweener.Lerp(from, endValue, t); target.color = c; };
			});
		}
	}
}
