/*
 * Fits natural cubic splines x(s) and y(s) to a polyline and resamples them at even steps of
 * length. FitParametricDt builds the cumulative length table s, has SecondDerivatives solve for
 * the curvature of each coordinate, then walks the samples in order, calling Evaluate on the
 * segment that holds each one. Every scratch and output array comes from FloatArrayCache, so the
 * xs and ys handed back may be longer than count.
 */
using System;

namespace CubicSpline
{
    /// <summary>
    /// Natural cubic splines through a polyline, x(s) and y(s) over the chord length s,
    /// sampled at even steps along it.
    /// </summary>
    public class CubicSpline
    {
        public static float FitParametricDt(int n, float[] x, float[] y, float dt, out int count, out float[] xs, out float[] ys)
        {
            // Using int.MaxValue as the cap leaves the sample count to length and dt.
            return FitParametricDt(n, x, y, dt, int.MaxValue, out count, out xs, out ys);
        }

        /// <summary>
        /// Fits the n points and samples them every <paramref name="dt"/> of length (at most <paramref name="maxCount"/> samples,
        /// the last point always included). The sample arrays come from <see cref="FloatArrayCache"/>. Returns the length.
        /// </summary>
        public static float FitParametricDt(int n, float[] x, float[] y, float dt, int maxCount, out int count, out float[] xs, out float[] ys)
        {
            // s[i] is the chord length from the first point to point i; Math.Max(n, 1) lets s[0]
            // be written even when n is 0.
            float[] s = FloatArrayCache.Acquire(Math.Max(n, 1));
            s[0] = 0f;
            for (int i = 1; i < n; i++)
            {
                float dx = x[i] - x[i - 1];
                float dy = y[i] - y[i - 1];
                s[i] = s[i - 1] + (float)Math.Sqrt(dx * dx + dy * dy);
            }
            float length = n > 0 ? s[n - 1] : 0f;

            // Fewer than two points, all points coinciding, or a non-positive dt give back copies
            // of the input, with count = n.
            if (n < 2 || length <= 0f || dt <= 0f)
            {
                count = n;
                xs = FloatArrayCache.Acquire(Math.Max(n, 1));
                ys = FloatArrayCache.Acquire(Math.Max(n, 1));
                Array.Copy(x, xs, n);
                Array.Copy(y, ys, n);
                FloatArrayCache.Release(s);
                return length;
            }

            float[] mx = FloatArrayCache.Acquire(n);
            float[] my = FloatArrayCache.Acquire(n);
            SecondDerivatives(n, s, x, mx);
            SecondDerivatives(n, s, y, my);

            long steps = (long)Math.Floor(length / dt);
            // For example, with length 10, dt 3 and no cap, steps is 3 and count is 5: samples at
            // 0, 3, 6 and 9, plus the end point; with maxCount 3 only 0 and 3 are sampled, plus
            // the end point.
            count = (int)Math.Min(steps + 1, (long)Math.Max(maxCount - 1, 1)) + 1;
            xs = FloatArrayCache.Acquire(count);
            ys = FloatArrayCache.Acquire(count);

            int seg = 0;
            for (int k = 0; k < count - 1; k++)
            {
                float t = k * dt;
                // Sample times only grow, so seg only moves forward; it stops at n - 2, the last
                // segment.
                while (seg < n - 2 && t > s[seg + 1])
                    seg++;
                xs[k] = Evaluate(s, x, mx, seg, t);
                ys[k] = Evaluate(s, y, my, seg, t);
            }
            // The last sample is the last input point itself, not a spline value.
            xs[count - 1] = x[n - 1];
            ys[count - 1] = y[n - 1];

            FloatArrayCache.Release(mx);
            FloatArrayCache.Release(my);
            FloatArrayCache.Release(s);
            return length;
        }

        // Second derivatives of the natural spline (zero at both ends), by the tridiagonal solve.
        private static void SecondDerivatives(int n, float[] s, float[] v, float[] m)
        {
            float[] c = FloatArrayCache.Acquire(n);
            m[0] = 0f;
            c[0] = 0f;
            for (int i = 1; i < n - 1; i++)
            {
                float h0 = s[i] - s[i - 1];
                float h1 = s[i + 1] - s[i];
                // A zero-length segment from a repeated point would divide by zero, so its
                // right-hand side is taken as zero.
                float rhs = h0 > 0f && h1 > 0f ? 6f * ((v[i + 1] - v[i]) / h1 - (v[i] - v[i - 1]) / h0) : 0f;
                // Forward sweep of the tridiagonal solve: c keeps the reduced upper diagonal and m
                // the reduced right-hand side.
                float diag = 2f * (h0 + h1) - h0 * c[i - 1];
                if (diag == 0f)
                {
                    c[i] = 0f;
                    m[i] = 0f;
                    continue;
                }
                c[i] = h1 / diag;
                m[i] = (rhs - h0 * m[i - 1]) / diag;
            }
            // m[0] and m[n - 1] stay zero, which is what makes the ends natural; with n = 2 both
            // are zero and the curve is a straight line.
            m[n - 1] = 0f;
            // Back substitution, from the end down to index 1.
            for (int i = n - 2; i > 0; i--)
                m[i] -= c[i] * m[i + 1];
            FloatArrayCache.Release(c);
        }

        private static float Evaluate(float[] s, float[] v, float[] m, int i, float t)
        {
            float h = s[i + 1] - s[i];
            if (h <= 0f)
                return v[i];
            // The weights a and b run from 1 to 0 and from 0 to 1 across the segment, so the
            // result is v[i] at s[i] and v[i + 1] at s[i + 1], and the cubic terms vanish at both
            // ends.
            float a = (s[i + 1] - t) / h;
            float b = (t - s[i]) / h;
            return a * v[i] + b * v[i + 1] + ((a * a * a - a) * m[i] + (b * b * b - b) * m[i + 1]) * h * h / 6f;
        }
    }
}
