// Stand-in for DOTween (DG.Tweening): the easing functions, as the usual textbook formulas.
using System;

namespace DG.Tweening
{
	internal static class EaseCurves
	{
		const float Back = 1.70158f;

		public static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
				case Ease.OutBack: t -= 1f; return t * t * ((Back + 1f) * t + Back) + 1f;
				case Ease.InOutQuart:
					if (t < 0.5f) return 8f * t * t * t * t;
					t -= 1f; return 1f - 8f * t * t * t * t;
				case Ease.InOutElastic: return InOutElastic(t);
				case Ease.OutBounce: return OutBounce(t);
				// Eases not listed here run as OutQuad in this stub; DOTween gives each its own
				// curve.
				default: return -t * (t - 2f); // OutQuad
			}
		}

		static float InOutElastic(float t)
		{
			if (t <= 0f || t >= 1f) return t;
			const float p = 0.45f, s = p / 4f;
			t = t * 2f - 1f;
			float wave = (float)Math.Sin((t - s) * (2f * Math.PI) / p);
			if (t < 0f) return -0.5f * (float)Math.Pow(2, 10f * t) * wave;
			return 0.5f * (float)Math.Pow(2, -10f * t) * wave + 1f;
		}

		static float OutBounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		}
	}
}
