/*
 * Stores items by ID and sorts them into a fixed grid over a rectangle, so circle queries scan
 * only nearby cells. Each item is held in an ID table that points at its node in an
 * insertion-ordered list, and also in the cell for its position when added. Initialize must run
 * before Add or FindInRange do anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpatialItemContainer<T> where T : SpatialBased
{
    private LinkedList<T>[,] m_SpatialList;

    private Vector2 m_Min;

    private Vector2 m_Max;

    private int m_Width;

    private int m_Height;

    private Dictionary<uint, LinkedListNode<T>> m_Table = new Dictionary<uint, LinkedListNode<T>>();

    private LinkedList<T> m_All = new LinkedList<T>();
    
    private List<T> m_CacheResult = new List<T>();
    
    public SpatialItemContainer()
    {

    }

    public void Initialize(Vector2 min, Vector2 max, int w, int h)
    {
        m_SpatialList = new LinkedList<T>[w, h];

        m_Width = w;
        m_Height = h;
        m_Min = min;
        m_Max = max;
    }

    /// <summary>
    /// Ignored before Initialize and for an ID already present, so the first item with a given ID
    /// stays.
    /// </summary>
    public void Add(T v)
    {
        if (IsInitialized)
        { 
            if ( !m_Table.ContainsKey(v.ID) )
            {
                m_Table.Add(v.ID, m_All.AddLast(v));
                GetBucket(v.Position).AddLast(v);
            }
        }
    }

    /// <summary>
    /// The cell is looked up from the item's current Position, so that must still be the position
    /// the item had when it was added.
    /// </summary>
    public void Remove(uint id)
    {
        if (m_Table.ContainsKey(id))
        {
            var node = m_Table[id];
            var v = node.Value;
            GetBucket(v.Position).Remove(v);
            m_Table.Remove(id);
            m_All.Remove(node);
        }
    }

    public T Find(uint id)
    {
        if (m_Table.ContainsKey(id))
        {
            return m_Table[id].Value;
        }
        return null;
    }

    public bool Contains(uint id)
    {
        return m_Table.ContainsKey(id);
    }
    
    /// <summary>
    /// Scans the square of cells that covers the circle, then keeps only items strictly closer than
    /// r. The returned list is shared and is overwritten by the next call or by Clear.
    /// </summary>
    public List<T> FindInRange(Vector2 p, float r)
    {
        m_CacheResult.Clear();

        if (!IsInitialized)
            return m_CacheResult;

        float sqrR = r * r;
        int minX, minY;
        GetBucketIndex(p - new Vector2(r, r), out minX, out minY);
        int maxX, maxY;
        GetBucketIndex(p + new Vector2(r, r), out maxX, out maxY);
        for (int i = minX; i <= maxX; ++i)
        {
            for (int j = minY; j <= maxY; ++j)
            {
                LinkedList<T> bucket = GetBucket(i, j);
                for (var node = bucket.First; node != null; node = node.Next)
                {
                    T v = node.Value;
                    if ((v.Position - p).sqrMagnitude < sqrR)
                    {
                        m_CacheResult.Add(v);
                    }
                }
            }
        }
        return m_CacheResult;
    }

    /// <summary>
    /// Returns the live internal list in insertion order, not a copy.
    /// </summary>
    public LinkedList<T> All()
    {
        return m_All;
    }

    public void Clear()
    {
        m_CacheResult.Clear();

        m_Table.Clear();
        m_All.Clear();
        if (m_SpatialList != null)
        {
            for (int i = 0; i < m_Width; ++i)
            {
                for (int j = 0; j < m_Height; ++j)
                {
                    LinkedList<T> bucket = m_SpatialList[i, j];
                    if (bucket != null)
                    {
                        bucket.Clear();
                    }
                }
            }
        }
    }

    public int Count { get { return m_Table.Count; } }

    public bool IsInitialized { get { return m_SpatialList != null; } }

    private LinkedList<T> GetBucket(Vector2 p)
    {
        int i, j;
        GetBucketIndex(p, out i, out j);
        return GetBucket(i, j);
    }

    /// <summary>
    /// A cell is created on first use.
    /// </summary>
    private LinkedList<T> GetBucket(int x, int y)
    {
        LinkedList<T> bucket = m_SpatialList[x, y];
        if (bucket == null)
        {
            bucket = new LinkedList<T>();
            m_SpatialList[x, y] = bucket;
        }
        return bucket;
    }

    /// <summary>
    /// The position's fraction of the bounds is scaled by the grid size, truncated and clamped.
    /// With width 10, a fraction of 0.35 gives column 3, 1.2 gives 9, and -0.2 gives 0, so
    /// out-of-bounds items land in edge cells.
    /// </summary>
    private void GetBucketIndex(Vector2 p, out int x, out int y)
    {
        var uv = MathUtility.Div(p - m_Min, m_Max - m_Min);
        x = Mathf.Clamp((int)(uv.x * m_Width), 0, m_Width - 1);
        y = Mathf.Clamp((int)(uv.y * m_Height), 0, m_Height - 1);
    }
}
