// Stand-in for UnityEngine.Random: a seedable random source.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		public static void InitState(int seed) { s_Rng = new System.Random(seed); }

		public static int seed { set { InitState(value); } }

		public static float value { get { return (float)s_Rng.NextDouble(); } }

		/// <summary>
		/// max itself is never returned here, because NextDouble stays below 1, while Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }

		/// <summary>An int in [min, max), or min when max &lt;= min.</summary>
		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }

		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = s_Rng.NextDouble() * Math.PI * 2.0, r = Math.Sqrt(s_Rng.NextDouble());
				return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
			}
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do { v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector3 onUnitSphere { get { Vector3 v = insideUnitSphere; return v.sqrMagnitude < 1e-6f ? Vector3.up : v.normalized; } }

		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}
}
