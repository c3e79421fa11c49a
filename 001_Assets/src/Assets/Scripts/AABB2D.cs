using UnityEngine;

/// <summary>
/// An axis-aligned box on the plane, built point by point, that becomes a Bounds (Z flat).
/// </summary>
public struct AABB2D
{
    public Vector2 min;
    public Vector2 max;

    public void Clear()
    {
        min = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
        max = new Vector2(float.NegativeInfinity, float.NegativeInfinity);
    }

    public void Encapsulate(Vector2 p)
    {
        min = Vector2.Min(min, p);
        max = Vector2.Max(max, p);
    }

    public void Enlarge(float amount)
    {
        min.x -= amount;
        min.y -= amount;
        max.x += amount;
        max.y += amount;
    }

    public static explicit operator Bounds(AABB2D aabb)
    {
        Vector2 center = (aabb.min + aabb.max) * 0.5f;
        Vector2 size = aabb.max - aabb.min;
        return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
    }
}
