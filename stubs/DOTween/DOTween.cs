// Stand-in for the DOTween plugin (DG.Tweening): the tweens the game starts move their values over
// the frames of Engine's player loop, linearly, and fire OnComplete at the end. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tween
	{
		internal Object target;
		internal float duration, delay, elapsed;
		internal bool unscaled, started, killed;
		internal Action begin;
		internal Action<float> apply;
		internal TweenCallback onComplete;

		public bool IsActive() { return !killed; }

		/// <summary>
		/// With complete set this only jumps to the end value; DOTween's Kill(true) completes the
		/// tween, which also fires its OnComplete.
		/// </summary>
		public void Kill(bool complete = false)
		{
			if (complete && !killed) apply?.Invoke(1f);
			killed = true;
		}
	}

	public class Tweener : Tween { }

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		/// <summary>
		/// The ease is dropped, so every tween here stays linear; DOTween applies it.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

		/// <summary>
		/// Loops are dropped and the tween plays once; DOTween repeats it that many times.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween { return t; }
	}

	public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, OutBack }

	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();

		static DOTween() { Engine.Ticked += Update; }

		internal static Tweener To(Object target, float duration, Action begin, Action<float> apply)
		{
			var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
			running.Add(t);
			return t;
		}

		static void Update()
		{
			foreach (Tween t in running.ToArray())
			{
				if (t.killed || t.target == null)
				{
					running.Remove(t);
					continue;
				}
				float dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.delay > 0f)
				{
					t.delay -= dt;
					if (t.delay > 0f) continue;
					dt = -t.delay;
				}
				if (!t.started)
				{
					t.started = true;
					t.begin?.Invoke();
				}
				t.elapsed += dt;
				float p = t.duration <= 0f ? 1f : Mathf.Clamp01(t.elapsed / t.duration);
				t.apply(p);
				if (p >= 1f)
				{
					running.Remove(t);
					t.killed = true;
					t.onComplete?.Invoke();
				}
			}
		}

		public static int KillAll() { int n = running.Count; running.Clear(); return n; }
	}

	public static class ShortcutExtensions
	{
		static Tweener Fade(Object target, Func<float> get, Action<float> set, float endValue, float duration)
		{
			float from = 0f;
			return DOTween.To(target, duration, () => from = get(), p => set(Mathf.Lerp(from, endValue, p)));
		}

		static Tweener Move(Object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return DOTween.To(target, duration, () => from = get(), p => set(Vector3.Lerp(from, endValue, p)));
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return Fade(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Fade(target, () => target.alpha, a => target.alpha = a, endValue, duration);
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Fade(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Move(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Move(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Move(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		// Shakes round the start and comes back to it at the end.
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false)
		{
			Vector3 from = Vector3.zero;
			return DOTween.To(target, duration, () => from = target.localPosition, p =>
			{
				float left = 1f - p;
				target.localPosition = from + new Vector3(strength.x * Random.Range(-1f, 1f) * left, strength.y * Random.Range(-1f, 1f) * left, strength.z * Random.Range(-1f, 1f) * left);
			});
		}
	}

	// A tween set up in a scene; the settings it had are not here, so it only keeps whether it plays.
	public class DOTweenAnimation : MonoBehaviour
	{
		public float duration = 1f;
		public bool isPlaying { get; private set; }

		public void DOPlay() { isPlaying = true; }

		public void DORestart() { isPlaying = true; }

		public void DOPause() { isPlaying = false; }

		public void DOKill() { isPlaying = false; }
	}
}

namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener { }
}
