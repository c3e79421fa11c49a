// Stand-in for DOTween (DG.Tweening): the chained settings and sequence building calls.
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.m_Ease = ease;
			t.m_Curve = null;
			return t;
		}

		public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween
		{
			t.m_Curve = curve;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.m_Delay = delay;
			return t;
		}

		/// <summary>
		/// There is no range check here. Loops of 0 set the end value and complete as soon as the
		/// delay ends, while DOTween takes 0 loops as 1.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.m_Loops = loops;
			t.m_LoopType = loopType;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnStart = action;
			return t;
		}

		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnPlay = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnComplete = action;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (t.m_Active && !t.m_Complete) t.m_Playing = true;
			return t;
		}

		public static float Delay(this Tween t)
		{
			return t.m_Delay;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			s.Append(t);
			return s;
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			s.Join(t);
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.AppendCallback(callback);
			return s;
		}

		public static Sequence PrependInterval(this Sequence s, float interval)
		{
			s.PrependInterval(interval);
			return s;
		}

		internal static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.m_Target = target;
			return t;
		}
	}
}
