using UnityEngine;

/// <summary>
/// An axis-aligned box on the game's plane (X and Y), kept as its corners.
/// </summary>
public struct AABB
{
    public Vector2 min;
    public Vector2 max;

    public static AABB Infinite
    {
        get
        {
            AABB aabb = new AABB();
            aabb.min = new Vector2(float.NegativeInfinity, float.NegativeInfinity);
            aabb.max = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
            return aabb;
        }
    }

    /// <summary>Empties the box, so the first point encapsulated becomes it.</summary>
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

    public bool Contains(Vector2 p)
    {
        return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
    }

    public bool Intersect(AABB other)
    {
        return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y;
    }
}
