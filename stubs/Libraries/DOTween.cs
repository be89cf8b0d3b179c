// Stand-in for the DOTween library (DG.Tweening, written from its callers): the three shortcuts
// the game calls, run over simulated time, and OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	/// <summary>
	/// OnComplete&lt;T&gt;(this T tween, TweenCallback action) where T : Tween {
	/// </summary>
	public delegate void TweenCallback();

	public class Tween {
		internal float duration, elapsed;
		internal Action<float> apply;
		internal TweenCallback onComplete;
		static readonly List<Tween> running = new List<Tween>();

		static Tween() {
			Host.OnFrame += Tick;
			Host.OnReset += running.Clear;
		}

		internal static Tweener Run(float duration, Action<float> apply) {
			var t = new Tweener { duration = duration, apply = apply };
			running.Add(t);
			return t;
		}

		static void Tick() {
			foreach (var t in running.ToArray()) {
				t.elapsed += Time.deltaTime;
				// Progress here is linear, while DOTween eases with OutQuad by default.
				float f = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
				t.apply(f);
				if (f < 1) continue;
				running.Remove(t);
				if (t.onComplete != null) t.onComplete();
			}
		}
	}

	public class Tweener : Tween { }

	public static class ShortcutExtensions {
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) {
			float start = target.color.a;
			return Tween.Run(duration, f => { if (target) target.color.a = start + (endValue - start) * f; });
		}
		/// <summary>
		/// The snapping argument is ignored here, while DOTween rounds the values to whole numbers
		/// when it is true.
		/// </summary>
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping) {
			Vector3 start = target.anchoredPosition, end = endValue;
			return Tween.Run(duration, f => { if (target) target.anchoredPosition = start + (end - start) * f; });
		}
		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping) {
			Vector3 start = target.sizeDelta, end = endValue;
			return Tween.Run(duration, f => { if (target) target.sizeDelta = start + (end - start) * f; });
		}
		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween {
			tween.onComplete = action;
			return tween;
		}
	}
}
