using System.Collections.Generic;

namespace CubicSpline
{
    /// <summary>
    /// Float arrays lent out and given back, so curves fitted every frame do not allocate.
    /// An array lent may be longer than asked for.
    /// </summary>
    public static class FloatArrayCache
    {
        /// <summary>
        /// Arrays are lent first-fit, and a lent array leaves this list until it is released again.
        /// </summary>
        private static readonly List<float[]> m_Free = new List<float[]>();

        public static float[] Acquire(int length)
        {
            for (int i = 0; i < m_Free.Count; i++)
            {
                // The first free array that is long enough is taken, so callers must use the
                // length they asked for, not array.Length.
                if (m_Free[i].Length >= length)
                {
                    float[] array = m_Free[i];
                    m_Free.RemoveAt(i);
                    return array;
                }
            }
            return new float[length];
        }

        public static void Release(float[] array)
        {
            // Checking Contains stops an array released twice from being lent to two callers at
            // once.
            if (array != null && !m_Free.Contains(array))
                m_Free.Add(array);
        }
    }
}
