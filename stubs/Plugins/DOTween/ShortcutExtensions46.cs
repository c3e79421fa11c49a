// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on UI components (CanvasGroup, RectTransform; Graphic in
// ShortcutExtensions46.Graphic.cs).
using UnityEngine;

namespace DG.Tweening
{
	public static partial class ShortcutExtensions46
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.anchoredPosition, v => target.anchoredPosition = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v, endValue, duration).SetTarget(target);
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.anchoredPosition.x, x => { Vector2 p = target.anchoredPosition; p.x = ShortcutExtensions.Snap(x, snapping); target.anchoredPosition = p; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.anchoredPosition.y, y => { Vector2 p = target.anchoredPosition; p.y = ShortcutExtensions.Snap(y, snapping); target.anchoredPosition = p; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.sizeDelta, v => target.sizeDelta = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v, endValue, duration).SetTarget(target);
		}
	}
}
