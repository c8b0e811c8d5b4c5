// Stand-in for the tween library (namespace DG.Tweening): local moves on one axis, a path through
// several values, ease, completion callbacks, pause, play and kill by target. Tweens advance once a
// frame by scaled time and end with their scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { OutQuad, Linear }

	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	public class Tweener
	{
		internal object target;
		internal bool paused;
		private Ease ease = Ease.OutQuad;
		private TweenCallback onComplete;
		private readonly Action<Vector3> setter;
		private readonly Vector3[] ends;
		private readonly float[] durations;
		private int segment;
		private float elapsed;
		private Vector3 start;

		internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3[] ends, float[] durations)
		{
			this.target = target;
			this.setter = setter;
			this.ends = ends;
			this.durations = durations;
			start = getter();
			DOTween.tweens.Add(this);
		}

		public Tweener SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		public Tweener OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		/// <summary>Moves on by dt seconds; true once the last value is set.</summary>
		internal bool Advance(float dt)
		{
			elapsed += dt;
			while (segment < ends.Length)
			{
				float duration = durations[segment];
				float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
				float eased = ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t);
				setter(start + (ends[segment] - start) * eased);
				if (t < 1) return false;
				elapsed -= duration;
				start = ends[segment++];
			}
			onComplete?.Invoke();
			return true;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		static DOTween()
		{
			Engine.Stepped += Update;
			Engine.Unloaded += tweens.Clear;
		}

		public static Tweener ToArray(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] endValues, float[] durations)
		{
			return new Tweener(null, () => getter(), v => setter(v), endValues, durations);
		}

		public static int Pause(object target) { return Set(target, true); }
		public static int Play(object target) { return Set(target, false); }

		internal static int Set(object target, bool paused)
		{
			Tweener[] found = tweens.Where(t => t.target == target).ToArray();
			foreach (Tweener tween in found) tween.paused = paused;
			return found.Length;
		}

		private static void Update()
		{
			foreach (Tweener tween in tweens.ToArray())
			{
				if (!tweens.Contains(tween) || tween.paused) continue;
				try
				{
					if (tween.Advance(Time.deltaTime)) tweens.Remove(tween);
				}
				catch (Exception e)
				{
					tweens.Remove(tween);
					Engine.Report(e);
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Move(target, 0, endValue, duration, snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Move(target, 1, endValue, duration, snapping);
		}

		/// <summary>Moves one coordinate of localPosition; the tween keeps the value of the others.</summary>
		private static Tweener Move(Transform target, int axis, float endValue, float duration, bool snapping)
		{
			Func<float, float> snap = v => snapping ? (float)Math.Round(v) : v;
			return new Tweener(target, () => new Vector3(axis == 0 ? target.localPosition.x : target.localPosition.y, 0, 0), v =>
			{
				Vector3 p = target.localPosition;
				if (axis == 0) p.x = snap(v.x); else p.y = snap(v.x);
				target.localPosition = p;
			}, new[] { new Vector3(endValue, 0, 0) }, new[] { duration });
		}

		public static int DOPause(this Transform target) { return DOTween.Set(target, true); }
		public static int DOPlay(this Transform target) { return DOTween.Set(target, false); }

		/// <summary>Ends every tween of the target where it stands, without its OnComplete.</summary>
		public static int DOKill(this Transform target) { return DOTween.tweens.RemoveAll(t => t.target == target); }
	}
}
