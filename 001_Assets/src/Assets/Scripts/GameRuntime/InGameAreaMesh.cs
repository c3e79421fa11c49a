/*
 * Builds and updates a flat ring mesh between an inner circle and a border circle, split into
 * m_Count segments. InitMesh must run first: it caches each segment's sine and cosine, lays out
 * inner/outer vertex pairs with their UVs, and builds the triangle list once. After that, callers
 * change radii and centers through the properties. LateUpdate rebuilds only the vertices and UVs
 * when a radius differs from the last applied value, reusing the cached angles and triangles.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameAreaMesh : MonoBehaviour
{
    public int m_Count;

    /// <summary>
    /// Initial list capacity only; a larger m_Count just makes the lists grow.
    /// </summary>
    const int cache = 128;

    Mesh m_Mesh;
    MeshFilter m_MeshFilter;
    
    List<float> m_CosList = new List<float>(cache);
    List<float> m_SinList = new List<float>(cache);
    List<Vector3> m_Verts = new List<Vector3>(cache * 2);
    List<int> m_Tris = new List<int>(cache * 2 * 3);
    List<Vector2> m_UVs = new List<Vector2>(cache * 2);

    float m_BorderRadius;
    float m_InnerRadius;

    Vector2 m_BorderCenter;
    Vector2 m_InnerCenter;

    float m_InitalBorderRadius;
    Vector2 m_InitialInnerCenter;
    Vector2 m_InitalBorderCenter;

    /// <summary>
    /// Radii last written to the mesh; LateUpdate compares the current radii against them to detect
    /// changes.
    /// </summary>
    float m_LastBorderRadius;
    float m_LastInnerRadius;

    void Awake()
    {
        Initialize();
    }

    void Initialize()
    {
        if (m_Mesh == null)
        {
            m_Mesh = new Mesh();
            m_MeshFilter = GetComponent<MeshFilter>();
        }
    }

    public void InitMesh(float borderRadius, float innerRadius, Vector2 center)
    {
        m_BorderRadius = borderRadius;
        m_InnerRadius = innerRadius;

        m_BorderCenter = m_InnerCenter = m_InitalBorderCenter = m_InitialInnerCenter = center;

        m_InitalBorderRadius = borderRadius;

        float r1 = m_InnerRadius;
        float r2 = m_BorderRadius;
        // Angle step per segment; e.g. m_Count 64 gives about 0.098 radians.
        float radianDelta = Mathf.PI * 2 / m_Count;
        
        //半径 R
        for (int i = 0; i < m_Count; i++)
        {
            var radian = radianDelta * i;

            var sinR = Mathf.Sin(radian);
            var cosR = Mathf.Cos(radian);

            m_SinList.Add(sinR);
            m_CosList.Add(cosR);

            // Adding r2 moves the circle's center to (r2, r2), so the outer circle spans 0 to 2·r2
            // on each axis.
            float x1 = r1 * cosR + r2;
            float y1 = r1 * sinR + r2;
            //以 r1，r2为半径的圆的一个点, 经过坐标变换从缩小图片中获取 u v 坐标
            //外半径
            float x2 = r2 * cosR + r2;
            float y2 = r2 * sinR + r2;

            m_Verts.Add(new Vector3(x1, y1, 0));
            m_Verts.Add(new Vector3(x2, y2, 0));

            // UV is 2x/r2. With r2 = 10, the outer point at angle 0 (x = 20) gets u = 4, and the
            // inner point with r1 = 5 (x = 15) gets u = 3.
            m_UVs.Add(new Vector2((2 * x1) / r2, (2 * y1) / r2));
            m_UVs.Add(new Vector2((2 * x2) / r2, (2 * y2) / r2));
        }

        //生成三角形
        for (var i = 0; i < m_Verts.Count; i += 2)
        {
            // Each pair (i inner, i+1 outer) forms a quad of two triangles with the next pair. The
            // last pair wraps to vertices 0 and 1 to close the ring, giving 2·m_Count triangles.
            if (i + 2 < m_Verts.Count)
            {
                m_Tris.Add(i);
                m_Tris.Add(1 + i);
                m_Tris.Add(3 + i);
                m_Tris.Add(i);
                m_Tris.Add(3 + i);
                m_Tris.Add(2 + i);
            }
            else
            {
                m_Tris.Add(i);
                m_Tris.Add(1 + i);
                m_Tris.Add(1);
                m_Tris.Add(i);
                m_Tris.Add(1);
                m_Tris.Add(0);
            }
        }

        UpdateMesh();
    }

    public float InnerRadius
    {
        get { return m_InnerRadius; }
        set
        {
            m_InnerRadius = value;
        }
    }

    public float BorderRadius
    {
        get { return m_BorderRadius; }
        set
        {
            m_BorderRadius = value;
        }
    }

    public Vector2 InnerCenter
    {
        get { return m_InnerCenter; }
        set
        {
            m_InnerCenter = value;
        }
    }

    public Vector2 BorderCenter
    {
        get { return m_BorderCenter; }
        set
        {
            m_BorderCenter = value;
        }
    }

    /// <summary>
    /// Creates the mesh lazily if it is read before Initialize has run.
    /// </summary>
    public Mesh Mesh { get {
            if (m_Mesh == null)
            {
                m_Mesh = new Mesh();
            }
            return m_Mesh;
        } }

    /// <summary>
    /// Records the radii being applied, then replaces the mesh contents; passing false tells
    /// SetTriangles not to recalculate bounds.
    /// </summary>
    void UpdateMesh()
    {
        Initialize();
        m_LastInnerRadius = m_InnerRadius;
        m_LastBorderRadius = m_BorderRadius;

        Mesh.Clear();
        Mesh.SetVertices(m_Verts);
        Mesh.SetTriangles(m_Tris, 0, false);
        Mesh.SetUVs(0, m_UVs);
        m_MeshFilter.mesh = Mesh;
    }

    void LateUpdate()
    {
        // Only a radius change triggers a rebuild; a center change on its own takes effect at the
        // next radius change.
        if(m_LastInnerRadius != m_InnerRadius || m_LastBorderRadius != m_BorderRadius)
        {
            m_Verts.Clear();
            m_UVs.Clear();

            float r1 = m_InnerRadius;
            float r2 = m_BorderRadius;

            // Each ring shifts by its center's offset from the InitMesh center, on top of the
            // fixed initial-radius offset.
            Vector2 innerDelta = m_InnerCenter - m_InitialInnerCenter;
            Vector2 borderDelta = m_BorderCenter - m_InitalBorderCenter;

            for(int i=0; i < m_Count; ++i)
            {
                var sinR = m_SinList[i];
                var cosR = m_CosList[i];

                float x1 = r1 * cosR + m_InitalBorderRadius + innerDelta.x;
                float y1 = r1 * sinR + m_InitalBorderRadius + innerDelta.y;
                //以 r1，r2为半径的圆的一个点, 经过坐标变换从缩小图片中获取 u v 坐标
                //外半径
                float x2 = r2 * cosR + m_InitalBorderRadius + borderDelta.x;
                float y2 = r2 * sinR + m_InitalBorderRadius + borderDelta.y;

                m_Verts.Add(new Vector3(x1, y1, 0));
                m_Verts.Add(new Vector3(x2, y2, 0));

                // UVs divide by the current border radius, while positions use the initial one.
                m_UVs.Add(new Vector2((2 * x1) / r2, (2 * y1) / r2));
                m_UVs.Add(new Vector2((2 * x2) / r2, (2 * y2) / r2));
            }

            UpdateMesh();
        }
    }
}
