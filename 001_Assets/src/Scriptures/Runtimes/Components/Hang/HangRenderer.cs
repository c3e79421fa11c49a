/*
 * Each LateUpdate turns the simulated masses into a rope mesh. A parametric cubic spline is fitted
 * through the mass positions and sampled at a spacing of rope width times density interval. The
 * samples are moved into this object's local space and each gets a rope texture id. A shadow quad
 * and a rope quad are then emitted per sample. The handle sprite and optional effect are placed at
 * the last mass. SetInfo must supply the widget info before the first frame with masses, because
 * every frame reads it.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(HangSimulation))]
public class HangRenderer : MonoBehaviour
{
	public Transform         m_Handle;
    public Transform         m_Effect;
	
	/// <summary>
	/// Static scratch lists shared by every instance, cleared and refilled during each LateUpdate;
	/// their contents don't carry over between frames.
	/// </summary>
	private static List<Vector3> m_Vertices     = new List<Vector3> (500);
	private static List<Vector2> m_UVs          = new List<Vector2> (500);
	private static List<int>     m_Triangles    = new List<int>    (1000);
	private static List<int>     m_RopeIds      = new List<int>    (50);
	private static List<Vector2> m_CurvePoints  = new List<Vector2>(50);
	private const int cache = 500;

	private HangSimulation m_Simulation;
	private MeshRenderer   m_MeshRenderer;
	private Mesh           m_Mesh;
	
	private SpriteRenderer  m_HandleSprite;
	private HangWidgetInfo  m_Info;
    /// <summary>
    /// HandleSize times a fixed factor, set in SetInfo; UpdateHandle divides by it to scale the
    /// effect offset.
    /// </summary>
    private float           m_HangWidgetPreviewScale;
    private GameObject      m_EffectTemp;
	/// <summary>
	/// Opacity goes into the handle sprite's alpha and, clamped below 1, into the z of every rope
	/// vertex.
	/// </summary>
	private float           m_Opacity = 1;

	/// <summary>
	/// Needs a SpriteRenderer under m_Handle and a MeshFilter and MeshRenderer on this object. The
	/// mesh is created once here and rebuilt in place every frame.
	/// </summary>
	private void Awake()
	{
		this.m_HandleSprite = m_Handle.GetComponentInChildren<SpriteRenderer> ();
		this.m_Simulation = GetComponent<HangSimulation>();
		this.m_MeshRenderer = GetComponent<MeshRenderer>();
		
		this.m_Mesh = new Mesh();
		this.m_Mesh.name = this.name;
		GetComponent<MeshFilter>().mesh = this.m_Mesh;
	}
	
	private void LateUpdate()
	{
		// Masses stay empty until HangSimulation has initialized, which waits for a non-zero Scale
		// and an Anchor.
		if (this.m_Simulation.Masses.Count == 0)
		{
			return;
		}
		
		SampleCurve(m_CurvePoints, m_Info.RopeWidth * this.m_Simulation.Scale);
        
        Vector2 pos = transform.position;
		for (int i = 0; i < m_CurvePoints.Count; i ++)
		{
			// The spline is fitted in world space, but vertices are local, so the object's
			// position is subtracted.
			m_CurvePoints[i] -= pos;
		}

		// UpdateRopeArray must run before UpdateMesh, which reads m_RopeIds[i] for every curve
		// point.
		UpdateRopeArray();
		UpdateMesh();
		UpdateHandle();
	}
	
	private void UpdateMesh()
	{
		m_Vertices.Clear ();
		m_UVs.Clear ();
		m_Triangles.Clear ();

		var masses = this.m_Simulation.Masses;
		
		// +++++ Triangle Mesh +++++
		
		var scale = this.m_Simulation.Scale;
		// Half the scaled rope width. Each rope quad reaches pivot along the curve and sideways,
		// so quads overlap when sample spacing is below the full width.
		var pivot = 0.5f * m_Info.RopeWidth * scale;
		var z     = Mathf.Clamp (m_Opacity, 0, 0.999f);

        // The shadow is an axis-aligned square that doesn't turn with the curve. Its depth is the
        // rope depth times the clamped shadow opacity. For example, ShadowWidth 0.5 and pivot 0.1
        // give a half-size of 0.15.
        float shadowScale = 1 + m_Info.ShadowWidth;
        float shadowExpand = shadowScale * pivot;
        float shadowZ = z * Mathf.Clamp01( m_Info.ShadowOpacity );

        Vector2[] shadowUVs = SlitherNodeBody.AcquireCacheUVs( GameSettings.TexType.Rope, m_Info.ShadowId );

        // Walks from the last sample back to the first, so vertex order runs from the handle end
        // toward the anchor.
        for( int i = m_CurvePoints.Count - 1; i >= 0; i-- )
		{
			Vector2 pos       = m_CurvePoints[i];
            // Sample 0 has no predecessor, so it takes mass 0's up as its direction.
            Vector2 forward   = ( i == 0 ) ? masses[0].up : ( m_CurvePoints[i] - m_CurvePoints[i-1] ).normalized;
            Vector2 right     = MathUtility.Right( forward ) * pivot;
			Vector2 forwardEx = forward * pivot;
			
			Vector2 lt = pos + right + forwardEx;
			Vector2 rt = pos - right + forwardEx;
			Vector2 lb = pos + right - forwardEx;
			Vector2 rb = pos - right - forwardEx;

            // Each sample adds eight vertices, shadow then rope, so the rope quad starts at
            // quadroStartId + 4. m_UVs must stay one-to-one with m_Vertices for SetUVs.
            int quadroStartId = m_Vertices.Count;

            m_Vertices.Add( new Vector3( pos.x + shadowExpand, pos.y + shadowExpand, shadowZ ) );
            m_Vertices.Add( new Vector3( pos.x - shadowExpand, pos.y + shadowExpand, shadowZ ) );
            m_Vertices.Add( new Vector3( pos.x + shadowExpand, pos.y - shadowExpand, shadowZ ) );
            m_Vertices.Add( new Vector3( pos.x - shadowExpand, pos.y - shadowExpand, shadowZ ) );

            m_UVs.AddRange( shadowUVs );

            SlitherNodeBody.AddTriangle( m_Triangles, quadroStartId );
            
            
			m_Vertices.Add( MathUtility.ExpandZ( lt, z ) );
			m_Vertices.Add( MathUtility.ExpandZ( rt, z ) );
			m_Vertices.Add( MathUtility.ExpandZ( lb, z ) );
			m_Vertices.Add( MathUtility.ExpandZ( rb, z ) );
			
			m_UVs.AddRange( SlitherNodeBody.AcquireCacheUVs( GameSettings.TexType.Rope, m_RopeIds[i] ) );
			
			SlitherNodeBody.AddTriangle (m_Triangles, quadroStartId + 4);
		}
		
		// Re-assemble mesh
		SlitherNodeBody.OrderShadowQuad (m_Triangles);
		
		m_Mesh.Clear ();
		m_Mesh.SetVertices (m_Vertices);
		m_Mesh.SetUVs (0, m_UVs);
		m_Mesh.SetTriangles (m_Triangles, 0);

		// If the spline yields no samples, the renderer is hidden rather than drawing an empty
		// mesh.
		this.m_MeshRenderer.enabled = (m_Vertices.Count > 0);
	}
	
	private void UpdateRopeArray()
	{
		// Count rope nodes
        m_RopeIds.Clear();

        // Each curve sample takes one id from RopeIndexArray, at the index the counter's Next
        // returns over RopeCountArray, so m_RopeIds.Count matches m_CurvePoints.Count.
        SlitherNodeBody.CountArray counter = new SlitherNodeBody.CountArray();
		counter.Begin( m_Info.RopeCountArray );

		for (int i = 0; i < m_CurvePoints.Count; i ++)
		{
			int ropeId = m_Info.RopeIndexArray[ counter.Next() ];
			
			m_RopeIds.Add(ropeId);
		}		
	}
	
	/// <summary>
	/// Copies mass positions into pooled arrays and fits a spline with point spacing width times
	/// DensityInterval. Only the first newLen results are read. All four arrays go back to
	/// FloatArrayCache once copied, so none may be kept past this method.
	/// </summary>
	private void SampleCurve(List<Vector2> outPos, float width)
	{
		outPos.Clear();
		
		List<HangMass> masses = this.m_Simulation.Masses;
		int massesNum = masses.Count;
		
        float[] massesPointXs = CubicSpline.FloatArrayCache.Acquire(massesNum);
        float[] massesPointYs = CubicSpline.FloatArrayCache.Acquire(massesNum);

        for ( int i = 0; i < massesNum; i ++)
		{
            massesPointXs[i] = masses[i].pos.x;
            massesPointYs[i] = masses[i].pos.y;
		}
		
        float[] ptsX;
        float[] ptsY; 

        float many4Width = width * m_Info.DensityInterval;

        int newLen;
        CubicSpline.CubicSpline.FitParametricDt( 
            massesNum, 
            massesPointXs, 
            massesPointYs,
            many4Width, 
            1000,
            out newLen,
            out ptsX,
            out ptsY );

        for (int i = 0; i < newLen; i++)
		{
            outPos.Add(new Vector2(ptsX[i], ptsY[i]));
        }

        CubicSpline.FloatArrayCache.Release(ptsX);
        CubicSpline.FloatArrayCache.Release(ptsY);
        CubicSpline.FloatArrayCache.Release(massesPointXs);
        CubicSpline.FloatArrayCache.Release(massesPointYs);
	}
	
	/// <summary>
	/// The handle sits on the last mass at the anchor's z, turned opposite to that mass's up, with
	/// scale Scale times HandleSize.
	/// </summary>
	private void UpdateHandle()
	{
		List<HangMass> masses = this.m_Simulation.Masses;
		
		Vector3 anchorPosition = this.m_Simulation.Anchor.position;

		this.m_Handle.position = MathUtility.ExpandZ (masses[masses.Count - 1].pos, anchorPosition.z);
		this.m_Handle.rotation = MathUtility.GetRotation (-masses[masses.Count - 1].up);
        this.m_Handle.localScale = Vector3.one * m_Simulation.Scale * m_Info.HandleSize;

        if (m_Effect != null && !string.IsNullOrEmpty( m_Info.EffectName ) )
        {
            this.m_Effect.rotation = m_Handle.rotation;

            // Handle scale divided by 1.6408 times HandleSize cancels HandleSize and leaves Scale
            // / 1.6408. The effect offset therefore grows with Scale only.
            float scaleRelativeToPreview = m_Handle.localScale.x / m_HangWidgetPreviewScale;
            this.m_Effect.position = m_Handle.position - m_Handle.up * m_Info.EffectOffset * scaleRelativeToPreview;
            m_Effect.transform.localScale = m_Handle.localScale * m_Info.EffectSize;
		}
	}
	
	/// <summary>
	/// Any previous effect instance is destroyed before a new one is created. The new one is
	/// parented under m_Effect with worldPositionStays false, so it takes m_Effect's local space.
	/// An unknown effect name logs an error and leaves no effect.
	/// </summary>
	public void SetInfo(HangWidgetInfo info)
	{
		this.m_Info = info;
        
		if ( string.IsNullOrEmpty(info.HandleSpritePath) )
		{
			m_HandleSprite.enabled = false;
		}
		else
		{
			m_HandleSprite.enabled = true;
			m_HandleSprite.sprite  = SpriteSource.Inst.FindSprite(info.HandleSpritePath);
		}

        m_HangWidgetPreviewScale = 1.6408f * info.HandleSize;

        if (this.m_EffectTemp != null)
        {
            Destroy(m_EffectTemp);
        }

        if ( !string.IsNullOrEmpty( info.EffectName ) && PrefabSource.Inst != null )
        {
            GameObject prefab = PrefabSource.Inst.FindPrefab(info.EffectName);
            if (prefab != null)
            {
                this.m_EffectTemp = GameObject.Instantiate( prefab );
                this.m_EffectTemp.transform.SetParent(m_Effect, false);
            }
            else
            {
                Debugger.LogError("Cannot find Handle effect name " + info.EffectName);
            }
        }
	}

	/// <summary>
	/// Only acts in preview mode with a SlitherPreview parent. When upward, handle and rope mesh go
	/// to bodyOrder + 2 and particles to + 3, then the mesh is dropped back to bodyOrder. Otherwise
	/// mesh and handle use bodyOrder and particles use bodyOrder + 1.
	/// </summary>
	public void RefreshPreviewMode()
	{
		if( m_Simulation != null && m_Simulation.m_PreviewParams.m_PreviewMode )
		{
			// Slither preview 
			SlitherPreview slitherPreview = gameObject.GetComponentInParent<SlitherPreview>( );

			if ( slitherPreview != null )               
			{
				this.m_Simulation.m_PreviewParams.m_IsBodyUpward = slitherPreview.m_Upward;

                int bodyOrder = slitherPreview.SlitherBody.SortingOrder;
                SortingOrder = slitherPreview.m_Upward ? bodyOrder + 2 : bodyOrder;

				// make rope behind body in upward case
				if( slitherPreview.m_Upward )
				{
                    m_MeshRenderer.sortingOrder = bodyOrder;
				}
			}
		}
	}

    /// <summary>
    /// The getter reports the mesh's order, which can differ from the handle's after
    /// RefreshPreviewMode. The setter puts effect particles one above the handle.
    /// </summary>
    public int SortingOrder
    {
        get
        {
            return m_MeshRenderer.sortingOrder;
        }

        set
        {
            m_MeshRenderer.sortingOrder = value;
            m_HandleSprite.sortingOrder = value;

            if (m_EffectTemp != null)
            {
                ParticleSystem[] particles = m_EffectTemp.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i < particles.Length; i++)
                {
                    if (particles[i] != null)
                    {
                        Renderer r = particles[i].GetComponent<Renderer>();
                        if (r != null)
                        {
                            r.sortingOrder = value + 1;
                        }
                    }
                }
            }
        }
    }
	
	public HangSimulation Simulation
	{
		get { return m_Simulation; }
	}

    /// <summary>
    /// The handle alpha changes at once. The rope mesh only picks up the new value at the next
    /// UpdateMesh.
    /// </summary>
    public float Opacity
    {
        get  { return m_Opacity; }
        set
        {
            if( m_Opacity != value )
            {
                m_Opacity = value;

                Color newColor = m_HandleSprite.color;
                newColor.a = m_Opacity;
                m_HandleSprite.color = newColor;
            }
        }
    }

	/// <summary>
	/// While playing, draws each mass as a sphere of half the scaled interval length, and each
	/// constraint as a line, including the skip-one secondary links.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		// Debug draw
		if (Application.isPlaying)
		{
			Vector3	 anchorPosition = this.m_Simulation.Anchor.position;
			var masses = this.m_Simulation.Masses;

			// Draw the masses:
			Gizmos.color = Color.white;
			for (int i = 0; i < masses.Count; i ++)
			{
				Vector3 p = MathUtility.ExpandZ(masses[i].pos, anchorPosition.z);
				Gizmos.DrawWireSphere (p, this.m_Simulation.m_IntervalLength * 0.5f * this.m_Simulation.Scale);
			}

			// Draw the constraints:
			var constraints = this.m_Simulation.Constraints;
			for (int i = 0; i < constraints.Count; i ++)
			{
				Color c = Color.white;
				c.a = 0.8f;
				Gizmos.color = c;
				Vector3 p1 = MathUtility.ExpandZ(constraints[i].mass1.pos, anchorPosition.z);
				Vector3 p2 = MathUtility.ExpandZ(constraints[i].mass2.pos, anchorPosition.z);
				Gizmos.DrawLine (p1, p2);
			}
		}
	}
}
