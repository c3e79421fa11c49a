/*
 * Produces world-space points over a shape described by a child collider. It makes evenly stepped
 * points along a cubic spline through an EdgeCollider2D, or random points inside a
 * CircleCollider2D. Sample fills and returns one reused list, and the selected-object gizmo draws
 * the result.
 */
using UnityEngine;

using System.Collections.Generic;

public class ShapeSampler : MonoBehaviour
{
    public enum ShapeType
    {
        CubicSpline,
        Disc,
    }

    public ShapeSampler.ShapeType m_Shape;
    public float m_Interval = 0.1f;

    #region public method
    public List<Vector3> Sample()
    {
        // The same list is returned on every call, so a caller must copy it before sampling again;
        // with no matching collider it comes back empty.
        m_CacheSamples.Clear();

        switch (m_Shape)
        {
            case ShapeType.CubicSpline:
                SampleCubicSpline();
                break;
            case ShapeType.Disc:
                SampleDisc();
                break;
            default:
                break;
        }

        return m_CacheSamples;
    }
    #endregion

    #region private method
    private void SampleCubicSpline()
    {
        EdgeCollider2D lineCollider = GetComponentInChildren<EdgeCollider2D>();
        if (lineCollider == null)
        {
            return;
        }

        int num = lineCollider.pointCount;
        Vector2[] v2Points = lineCollider.points;

        float[] x = CubicSpline.FloatArrayCache.Acquire(num);
        float[] y = CubicSpline.FloatArrayCache.Acquire(num);
        for (int i = 0; i < num; i++)
        {
            x[i] = v2Points[i].x;
            y[i] = v2Points[i].y;
        }

        float[] xc, yc;
        int sampleNum;
        // The step has a floor of 0.001, so a zero or negative interval still gives a positive
        // step.
        float sampleDt = Mathf.Max(0.001f, m_Interval);
        CubicSpline.CubicSpline.FitParametricDt(num, x, y, sampleDt, out sampleNum, out xc, out yc);

        Transform colliderTransform = lineCollider.transform;
        for (int i = 0; i < sampleNum; i++)
        {
            m_CacheSamples.Add(colliderTransform.TransformPoint(new Vector3(xc[i], yc[i], 0)));
        }

        // All four arrays go back to FloatArrayCache after the points are copied out.
        CubicSpline.FloatArrayCache.Release(xc);
        CubicSpline.FloatArrayCache.Release(yc);
        CubicSpline.FloatArrayCache.Release(x);
        CubicSpline.FloatArrayCache.Release(y);
    }

    private void SampleDisc()
    {
        CircleCollider2D collider = GetComponentInChildren<CircleCollider2D>();
        if (collider == null)
        {
            return;
        }

        float radius = collider.radius;
        float sampleDt = Mathf.Max(0.001f, m_Interval);
        // The count grows with the area: radius 2 and interval 0.1 give 40 points, drawn uniformly
        // inside the circle in collider space.
        int sampleNum = (int)(radius * radius/sampleDt);

        Transform colliderTransform = collider.transform;
        for (int i = 0; i < sampleNum; i++)
        {
            Vector2 r = UnityEngine.Random.insideUnitCircle*radius;
            m_CacheSamples.Add(colliderTransform.TransformPoint(r));
        }
    }
    #endregion

    #region private field
    private List<Vector3> m_CacheSamples = new List<Vector3>();
    #endregion

    void OnDrawGizmosSelected()
    {
        List<Vector3> points = Sample();
        for (int i = 0; i < points.Count; i++)
        {
            Gizmos.DrawWireSphere(points[i], m_Interval * 0.5f * transform.lossyScale.x);
        }
    }
}
