using System.Collections.Generic;
using UnityEngine;

public static class MeshUtility
{
    /// <summary>
    /// A strip of the given width along the sampler's points (in the sampler's local space):
    /// two vertices a point, u running 0..1 along the strip and v across it, two triangles a step.
    /// </summary>
    public static void SampleStripMesh(ShapeSampler sampler, float width, List<Vector3> vertices, List<Vector2> uvs, List<int> triangles)
    {
        List<Vector3> samples = sampler.Sample();
        int count = samples.Count;
        // Fewer than two samples add nothing to the lists.
        if (count < 2)
            return;

        Transform t = sampler.transform;
        // The samples are flattened into the sampler's local XY; converting to Vector2 drops z.
        List<Vector2> points = new List<Vector2>(count);
        for (int i = 0; i < count; i++)
            points.Add(t.InverseTransformPoint(samples[i]));

        float total = 0f;
        for (int i = 1; i < count; i++)
            total += (points[i] - points[i - 1]).magnitude;

        float half = width * 0.5f;
        float run = 0f;
        for (int i = 0; i < count; i++)
        {
            if (i > 0)
                run += (points[i] - points[i - 1]).magnitude;

            // The direction runs between the two neighbours, and is one-sided at the ends: point 0
            // uses points[1] - points[0].
            Vector2 dir = points[Mathf.Min(i + 1, count - 1)] - points[Mathf.Max(i - 1, 0)];
            Vector2 side = MathUtility.Right(dir.normalized) * half;
            // u follows arc length: collinear points at 0, 3 and 4 give u of 0, 0.75 and 1.
            float u = total > 0f ? run / total : 0f;

            vertices.Add(MathUtility.ExpandZ(points[i] - side));
            vertices.Add(MathUtility.ExpandZ(points[i] + side));
            uvs.Add(new Vector2(u, 0f));
            uvs.Add(new Vector2(u, 1f));

            if (i > 0)
            {
                // Point i owns vertices 2i (left) and 2i+1 (right); each step joins the previous
                // pair to this one with two triangles.
                int a = 2 * (i - 1);
                triangles.Add(a);
                triangles.Add(a + 1);
                triangles.Add(a + 2);
                triangles.Add(a + 2);
                triangles.Add(a + 1);
                triangles.Add(a + 3);
            }
        }
    }
}
