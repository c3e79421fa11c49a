// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on UI graphics (Image, Text and the other Graphic types).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static partial class ShortcutExtensions46
	{
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			Color start = Color.white;
			return new Tweener(duration, () => start = target.color, (f, time) => target.color = new Color(
				start.r + (endValue.r - start.r) * f, start.g + (endValue.g - start.g) * f, start.b + (endValue.b - start.b) * f, start.a + (endValue.a - start.a) * f)).SetTarget(target);
		}
	}
}
