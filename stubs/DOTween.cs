// Stand-in for DOTween (DG.Tweening): the transform tweens that the scripts of src/ call, all on linear curves. A
// tween starts from the value it finds when its delay ends, reaches its end value at delay + duration, then calls
// OnComplete once; it dies with its target or DOKill. The engine stand-in steps the tweens once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InBounce, OutBack, OutBounce }

	public enum RotateMode { Fast, LocalAxisAdd }

	public delegate void TweenCallback();

	public class Tweener
	{
		static readonly List<Tweener> running = new List<Tweener>();
		internal readonly Transform target;
		internal bool killed;
		readonly float duration;
		readonly Func<Action<float>> begin;
		Action<float> apply;
		float delay, time;
		TweenCallback complete;

		// begin reads the start value and gives what sets the value at a progress from 0 to 1.
		internal Tweener(Transform target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			running.Add(this);
		}

		public Tweener SetEase(Ease ease) { return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener OnComplete(TweenCallback action) { complete = action; return this; }

		internal static void StepAll()
		{
			foreach (var tween in running.ToArray())
				if (tween.Step())
					running.Remove(tween);
		}

		internal static void Kill(Transform target) { running.ForEach(tween => tween.killed |= tween.target == target); }

		bool Step()
		{
			if (killed || target.gone)
				return true;
			time += Time.deltaTime;
			if (time < delay - 1e-4f)
				return false;
			apply = apply ?? begin();
			float p = time - delay >= duration - 1e-4f ? 1 : (time - delay) / duration;
			apply(p);
			if (p < 1)
				return false;
			complete?.Invoke();
			return true;
		}
	}

	public static class ShortcutExtensions
	{
		static float Lerp(float from, float to, float p) { return from * (1 - p) + to * p; }
		static Vector3 Lerp(Vector3 from, Vector3 to, float p) { return from * (1 - p) + to * p; }

		public static Tweener DOMove(this Transform t, Vector3 end, float duration)
		{
			return new Tweener(t, duration, () => { Vector3 s = t.position; return p => t.position = Lerp(s, end, p); });
		}

		public static Tweener DOMoveY(this Transform t, float end, float duration)
		{
			return new Tweener(t, duration, () => { float s = t.position.y; return p => t.position = new Vector3(t.position.x, Lerp(s, end, p), t.position.z); });
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
		{
			return new Tweener(t, duration, () => { Vector3 s = t.localPosition; return p => t.localPosition = Lerp(s, end, p); });
		}

		public static Tweener DOLocalMoveX(this Transform t, float end, float duration)
		{
			return new Tweener(t, duration, () => { float s = t.localPosition.x; return p => t.localPosition.x = Lerp(s, end, p); });
		}

		public static Tweener DOLocalMoveY(this Transform t, float end, float duration)
		{
			return new Tweener(t, duration, () => { float s = t.localPosition.y; return p => t.localPosition.y = Lerp(s, end, p); });
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			return new Tweener(t, duration, () => { Vector3 s = t.localScale; return p => t.localScale = Lerp(s, end, p); });
		}

		// LocalAxisAdd adds its share of the change each step, so tweens running at once add up.
		public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener(t, duration, () =>
			{
				Vector3 s = t.eulerAngles;
				float done = 0;
				if (mode == RotateMode.LocalAxisAdd)
					return p => { t.Rotate(end * (p - done)); done = p; };
				return p => t.eulerAngles = Lerp(s, end, p);
			});
		}

		// Swings about z, fading out, and ends where it started.
		public static Tweener DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut)
		{
			return new Tweener(t, duration, () =>
			{
				Vector3 s = t.eulerAngles;
				return p => t.eulerAngles = s + new Vector3(0, 0, strength * (1 - p) * (float)Math.Sin(p * vibrato * Math.PI));
			});
		}

		public static void DOKill(this Transform t) { Tweener.Kill(t); }
	}
}
