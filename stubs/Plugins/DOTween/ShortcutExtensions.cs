// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on engine components (Transform, Camera, AudioSource,
// SpriteRenderer) and DOKill / DOComplete for every tween whose target is a component.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		internal static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }

		internal static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v; }

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localScale.x, x => { Vector3 s = target.localScale; s.x = x; target.localScale = s; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.position, v => target.position = Snap(v, snapping), endValue, duration).SetTarget(target);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration).SetTarget(target);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = Snap(x, snapping); target.localPosition = p; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = Snap(y, snapping); target.localPosition = p; }, endValue, duration).SetTarget(target);
		}

		// Fast turns each angle the short way; FastBeyond360 goes to the angles as given, whole turns included.
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Vector3 start = Vector3.zero, end = endValue;
			return new Tweener(duration, () =>
			{
				start = target.eulerAngles;
				if (mode == RotateMode.Fast)
					end = start + new Vector3(Mathf.DeltaAngle(start.x, endValue.x), Mathf.DeltaAngle(start.y, endValue.y), Mathf.DeltaAngle(start.z, endValue.z));
			}, (f, time) => target.eulerAngles = start + (end - start) * f).SetTarget(target);
		}

		// Moves through the waypoints from the current local position, at an even pace along the path.
		public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// The resolution, pathMode and gizmoColor arguments go unread in this stub, while
			// DOTween uses resolution to subdivide curved paths.
			List<Vector3> points = new List<Vector3>();
			return new Tweener(duration, () =>
			{
				points.Clear();
				points.Add(target.localPosition);
				points.AddRange(path);
			}, (f, time) => target.localPosition = PathPoint(points, pathType, f)).SetTarget(target);
		}

		static Vector3 PathPoint(List<Vector3> p, PathType type, float f)
		{
			int n = p.Count - 1;
			if (n < 1) return p[0];
			float total = 0f;
			for (int i = 0; i < n; ++i) total += (p[i + 1] - p[i]).magnitude;
			// The pace comes from straight-line distances between waypoints, so on a CatmullRom
			// path the speed along the curve itself varies, unlike DOTween, which measures the
			// curve's own length.
			float d = f * total;
			int seg = 0;
			float len = (p[1] - p[0]).magnitude;
			while (seg < n - 1 && d > len)
			{
				d -= len;
				++seg;
				len = (p[seg + 1] - p[seg]).magnitude;
			}
			float u = len > 0f ? Mathf.Clamp01(d / len) : 1f;
			Vector3 p1 = p[seg], p2 = p[seg + 1];
			if (type == PathType.Linear) return p1 + (p2 - p1) * u;
			Vector3 p0 = seg > 0 ? p[seg - 1] : p1;
			Vector3 p3 = seg + 2 <= n ? p[seg + 2] : p2;
			float u2 = u * u, u3 = u2 * u;
			return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * u2 + (p1 * 3f - p0 - p2 * 3f + p3) * u3) * 0.5f;
		}

		public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
		{
			return DOTween.To(() => target.orthographicSize, x => target.orthographicSize = x, endValue, duration).SetTarget(target);
		}

		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return DOTween.To(() => target.volume, x => target.volume = x, endValue, duration).SetTarget(target);
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration).SetTarget(target);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			List<Tween> tweens = TweenRunner.OnTarget(target);
			foreach (Tween t in tweens) t.Kill(complete);
			return tweens.Count;
		}

		public static int DOComplete(this Component target, bool withCallbacks = false)
		{
			List<Tween> tweens = TweenRunner.OnTarget(target);
			// withCallbacks is ignored here; in DOTween it makes a Sequence fire its internal
			// callbacks while completing.
			foreach (Tween t in tweens) t.Complete();
			return tweens.Count;
		}
	}
}
