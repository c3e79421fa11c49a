// Stand-in for DOTween (DG.Tweening): DOTween.To / ToArray / Sequence and the DOVirtual helpers.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static bool defaultTimeScaleIndependent;

		internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			T start = default(T);
			return new Tweener(duration, () => start = getter(), (f, time) => setter(lerp(start, endValue, f)));
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		// Moves through each end value in turn, each over its own duration.
		public static Tweener ToArray(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] endValues, float[] durations)
		{
			float total = 0f;
			foreach (float d in durations) total += d;
			Vector3 start = Vector3.zero;
			// The eased fraction f is never read here. Each leg moves linearly by its own time, so
			// SetEase has no effect on this tween in this stub, unlike DOTween, which eases each
			// leg.
			return new Tweener(total, () => start = getter(), (f, time) =>
			{
				Vector3 from = start;
				for (int i = 0; i < endValues.Length; ++i)
				{
					if (time <= durations[i] || i == endValues.Length - 1)
					{
						float part = durations[i] > 0f ? Mathf.Clamp01(time / durations[i]) : 1f;
						setter(from + (endValues[i] - from) * part);
						return;
					}
					time -= durations[i];
					from = endValues[i];
				}
			});
		}

		public static Sequence Sequence()
		{
			return new Sequence();
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Sequence s = DOTween.Sequence();
			s.m_IgnoreTimeScale = ignoreTimeScale;
			s.AppendInterval(delay);
			if (callback != null) s.AppendCallback(callback);
			return s;
		}

		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			float value = from;
			return DOTween.To(() => value, x => { value = x; onVirtualUpdate(x); }, to, duration);
		}
	}
}
