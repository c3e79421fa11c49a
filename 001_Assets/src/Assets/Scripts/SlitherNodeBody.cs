/*
 * Builds three meshes each frame from the body's position list: body quads, glow quads and effect
 * quads. UpdateMeshes first fills the skin and glow atlas ids for each node. It then writes
 * vertices, UVs and triangles into static lists shared by every instance, and SetMeshInfo copies
 * them into each mesh. Because those lists are cleared at the start of each build, one instance's
 * data must be uploaded before another instance builds. The z value passed to ExpandZ carries
 * packed light, glow or effect strength for each vertex.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlitherNodeBody : SlitherBody
{
    /// <summary>
    /// Shared buffer returned by AcquireFXUVs and overwritten on each call, so callers must copy it
    /// at once, as AddRange does.
    /// </summary>
    private static Vector2[] m_FXUVs = new Vector2[4];
    private const int cache = 500;
    private static List<Vector3> m_VerticesBody = new List<Vector3>(cache * 2 * 2);
    private static List<Vector3> m_VerticesGlow = new List<Vector3>(cache);
    private static List<Vector3> m_VerticesFX = new List<Vector3>(cache);
    private static List<Vector2> m_UVsBody = new List<Vector2>(cache * 2 * 2);
    private static List<Vector2> m_UVsGlow = new List<Vector2>(cache);
    private static List<Vector2> m_UVsFX = new List<Vector2>(cache);
    private static List<int> m_TrianglesBody = new List<int>(cache * 2 * 1);
    private static List<int> m_TrianglesGlow = new List<int>(cache * 2 * 1);
    private static List<int> m_TrianglesFX = new List<int>(cache * 2 * 1);

	public Material[] m_SkinAtlas;
	
	public GameObject m_BodyObject;
	public GameObject m_GlowObject;
	public GameObject m_FXObject;

	/// <summary>
	/// Atlas ids for each node, filled by UpdateSkinArray in step with PosList and read by node
	/// index while building.
	/// </summary>
	private static List<int> m_BodyIds = new List<int>(cache);
	private static List<int> m_GlowIds = new List<int>(cache);

	/// <summary>
	/// Set by UpdateSkinArray; when true, node 0 gets no body quad because the build loop stops at
	/// index 1.
	/// </summary>
	private bool m_UseHeadSprite = false;
	private float m_GlowIntensity;
	
	#region count array
	/// <summary>
	/// Returns each index as many times as its count says, then moves on, wrapping after the last;
	/// {2,1} gives 0,0,1,0,0,1 and so on.
	/// </summary>
	public struct CountArray
	{
		private int idx;
		private int nodeCounter;
		private int[] countArray;
		
		public void Begin(int[] a)
		{
			countArray = a;
			idx = 0;
			nodeCounter = 0;
		}
		
		public int Next() 
		{
			if (nodeCounter >= countArray[idx])
			{
				idx = (idx + 1) % countArray.Length;
				nodeCounter = 0;
			}

			nodeCounter++;
			
			return idx;
		}
	}
	#endregion // count array

	private struct MeshInfo
	{
        public Mesh mesh;
		public MeshRenderer renderer;
	}

	private MeshInfo m_BodyMeshInfo;
	private MeshInfo m_GlowMeshInfo;
	private MeshInfo m_FXMeshInfo;

	void Awake()
	{
		base.Awake();

		m_BodyMeshInfo = InitializeMesh(m_BodyObject);
		m_GlowMeshInfo = InitializeMesh(m_GlowObject);
		m_FXMeshInfo = InitializeMesh(m_FXObject);
	}

	private MeshInfo InitializeMesh(GameObject go)
	{
		var info = new MeshInfo();

		info.renderer = go.GetComponent<MeshRenderer>();
		info.mesh = new Mesh();
		info.mesh.name = name;
		go.GetComponent<MeshFilter>().mesh = info.mesh;

		return info;
	}

	/// <summary>
	/// Clears the mesh and uploads the lists only when there are vertices; otherwise it disables
	/// the renderer, so an empty list hides that layer. Bounds are not recalculated here.
	/// </summary>
	private void SetMeshInfo(MeshInfo info, List<Vector3> vb, List<int> ib, List<Vector2> uvs)
	{
        info.mesh.Clear();

        if (vb.Count > 0)
        {
			if (!info.renderer.enabled)
			{
				info.renderer.enabled = true;
			}

            info.mesh.SetVertices(vb);
            info.mesh.SetUVs(0, uvs);
            info.mesh.SetTriangles(ib, 0, false);
        }
		else if (info.renderer.enabled)
		{
			info.renderer.enabled = false;
		}
	}

	protected override void UpdateSortingOrder(int sortingOrder)
	{
		m_BodyMeshInfo.renderer.sortingOrder = sortingOrder;
		m_GlowMeshInfo.renderer.sortingOrder = sortingOrder;
		m_FXMeshInfo.renderer.sortingOrder = sortingOrder;
	}
	
	protected override void UpdateMaterials()
	{
		// Falls back to atlas 0 without skin info; an id past the end of the atlas array keeps the
		// current material.
		int atlasIdx = m_SkinInfo != null ? m_SkinInfo.AtlasId : 0;

		if (atlasIdx < m_SkinAtlas.Length)
		{
			m_BodyMeshInfo.renderer.sharedMaterial = m_SkinAtlas[atlasIdx];
		}
		
		if (m_FXInfo != null) 
		{
			m_FXMeshInfo.renderer.sharedMaterial = MaterialSource.Inst.FindMaterial(m_FXInfo.Material);
		}
	}
	
	protected override bool UpdateMeshes()
	{
		// Must run first, because the mesh build reads m_BodyIds and m_GlowIds by node index.
		UpdateSkinArray();
		UpdateMeshesInternal();

		SetMeshInfo(m_BodyMeshInfo, m_VerticesBody, m_TrianglesBody, m_UVsBody);
		SetMeshInfo(m_GlowMeshInfo, m_VerticesGlow, m_TrianglesGlow, m_UVsGlow);
		SetMeshInfo(m_FXMeshInfo, m_VerticesFX, m_TrianglesFX, m_UVsFX);

		// True when at least one body quad survived culling.
		return m_VerticesBody.Count > 0;
	}

	#region mesh utils
	public static Vector2[] AcquireFXUVs(AccelarateFXInfo info, int i) 
	{
		int xnum = info.Xnum;
		int ynum = info.Ynum;
		// Adjacent nodes are offset by half a frame. With Xnum 4, Ynum 2, Frame 8, Fps 10, time
		// 0.35 and i=3: 1.5+3.5 gives frame 5 and offset (0.25, 0.5).
		int frame = (int)(i * 0.5f + Time.time * info.Fps) % info.Frame;
		Vector2 offset = new Vector2(((float)(frame % xnum) / (float)xnum), 
		                             ((float)(frame / xnum) / (float)ynum));

		m_FXUVs[0] = info.UVSize + offset;
		m_FXUVs[1] = new Vector2(0, info.UVSize.y) + offset;
		m_FXUVs[2] = new Vector2(info.UVSize.x, 0) + offset;
		m_FXUVs[3] = offset;
		
		return m_FXUVs;
	}

	private static Dictionary<int, Vector2[]>[] m_CacheUVs;
	private static Vector2[]	m_CacheUVTemp;

	/// <summary>
	/// Builds one dictionary per TexType, indexed by the enum's integer value, so only values 0 to
	/// 2 fit. TransformUV runs once per type and id. Corner order (1,1),(0,1),(1,0),(0,0) matches
	/// vertices v0 to v3.
	/// </summary>
	public static Vector2[] 
	AcquireCacheUVs(GameSettings.TexType type, int id) 
	{
		if (m_CacheUVs == null) {
			
			m_CacheUVs = new Dictionary<int, Vector2[]>[3];
			
			m_CacheUVs[0] = new Dictionary<int, Vector2[]>();
			m_CacheUVs[1] = new Dictionary<int, Vector2[]>();
			m_CacheUVs[2] = new Dictionary<int, Vector2[]>();
		}
		
		var cache = m_CacheUVs[(int)type];
		if (cache.TryGetValue(id, out m_CacheUVTemp)) {
			return m_CacheUVTemp;
		}
		
		Vector2[] uvs = new Vector2[4];

		uvs[0] = GameSettings.Inst.TransformUV(type, id, new Vector2(1, 1));
		uvs[1] = GameSettings.Inst.TransformUV(type, id, new Vector2(0, 1));
		uvs[2] = GameSettings.Inst.TransformUV(type, id, new Vector2(1, 0));
		uvs[3] = GameSettings.Inst.TransformUV(type, id, new Vector2(0, 0));

		cache.Add(id, uvs);
		
		return uvs;
	}
	
	public static float 
	PackLight(Vector3 param, float len, float opacity) 
	{
		// The light is a clamped sine wave. Its hundredths go in the integer part and the opacity
		// in the fraction, so 0.42 with opacity 0.8 gives 42.8. Callers keep opacity below 1 so it
		// never carries into the integer.
		float light = Mathf.Clamp01(Mathf.Sin(len * param.x + param.z) * param.y + param.y);
		return Mathf.Floor(light * 100) + opacity;
	}
	
	/// <summary>
	/// Two triangles, 0-2-1 and 1-2-3, over the quad's four vertices.
	/// </summary>
	public static void 
	AddTriangle(List<int> triangles, int baseIdx) 
	{
		triangles.Add(baseIdx + 0);
		triangles.Add(baseIdx + 2);
		triangles.Add(baseIdx + 1);

		triangles.Add(baseIdx + 1);
		triangles.Add(baseIdx + 2);
		triangles.Add(baseIdx + 3);
	}
	
	public static void 
	OrderShadowQuad(List<int> triangles) 
	{
		// Swaps quads 1 and 2, 3 and 4, and so on; with four quads only 1 and 2 swap, and quad 3
		// stays put.
		int count = triangles.Count / 6;
		
		for (int i = 1; i < count - 1; i += 2) {
			SwapQuad(triangles, i, i + 1);
		}
	}
	
	public static void 
	SwapQuad(List<int> triangles, int i, int j) 
	{
		i *= 6;
		j *= 6;
		
		MathUtility.ListSwap(triangles, i + 0, j + 0);
		MathUtility.ListSwap(triangles, i + 1, j + 1);
		MathUtility.ListSwap(triangles, i + 2, j + 2);

		MathUtility.ListSwap(triangles, i + 3, j + 3);
		MathUtility.ListSwap(triangles, i + 4, j + 4);
		MathUtility.ListSwap(triangles, i + 5, j + 5);
	}
	#endregion // mesh utils
	
	private void UpdateMeshesInternal() 
	{
		m_VerticesBody.Clear();
		m_UVsBody.Clear();
		m_TrianglesBody.Clear();

		m_VerticesGlow.Clear();
		m_UVsGlow.Clear();
		m_TrianglesGlow.Clear();

		m_VerticesFX.Clear();
		m_UVsFX.Clear();
		m_TrianglesFX.Clear();

		// Without culling or a camera the box is infinite. It is widened by the glow radius so
		// nodes just outside the view whose glow reaches in are kept.
		AABB cameraAABB = DoNotCull || PlayerCamera.Inst == null
			? AABB.Infinite
				: PlayerCamera.Inst.ViewAABB;

		int startIdx = m_UseHeadSprite ? 1 : 0;
		
		float bodyRadius = 0.5f * Width;

		var posList = PosList;

		float opacity = Mathf.Clamp(m_Opacity, 0, 0.999f);

		// The glow radius is based on the unscaled body radius. Width 2, glow width 0.5 and
		// BodyScaler 1.2 give a body radius of 1.2 and a glow radius of 1.5.
		float glowRadius = (1.0f + m_GlowWidth) * bodyRadius;
		float glowOpacity = m_Opacity * m_GlowOpacity * m_GlowIntensity;
		
		Vector2 fxSize = Vector2.zero;
		float fxOpacity = 0;
		int fxInterval = 1;
		
		bodyRadius = bodyRadius * (m_SkinInfo == null ? 1 : m_SkinInfo.BodyScaler);
		glowRadius = glowRadius * (m_SkinInfo == null ? 1 : m_SkinInfo.GlowScaler);
		
		if (m_FXInfo != null) 
		{
			fxSize = new Vector2(bodyRadius * m_FXInfo.Width, bodyRadius * m_FXInfo.Height);
			fxOpacity = m_Opacity * m_GlowOpacity * m_FXInfo.Intensity;
			fxInterval = m_FXInfo.Interval;
		}

		cameraAABB.Enlarge(glowRadius);

		// Walks from the tail to the head, so the head's quads are appended last.
		for (int i = posList.Count - 1; i >= startIdx; i--) 
		{
			Vector2 pos = posList[i];
			
			if (!DoNotCull && !cameraAABB.Contains(pos)) {
				continue;
			}
			
			// Node 0 has no predecessor, so it uses the reverse of the head's up vector; other
			// nodes point from the previous node to this one.
			Vector2	dir = i == 0 ? -(Vector2) m_Head.up : (posList[i] - posList[i - 1]).normalized;
			Vector2	dirRight = MathUtility.Right(dir);

			// body
			int baseIdx;
			Vector2 L, D, V2, V3;
			
			L = dirRight * bodyRadius;
			D = dir * bodyRadius;
			
			V2 = L + D;
			V3 = L - D;
			
			Vector2	v0 = posList[i] + V2;
			Vector2	v1 = posList[i] - V3;
			Vector2	v2 = posList[i] + V3;
			Vector2	v3 = posList[i] - V2;
			
			baseIdx = m_VerticesBody.Count;

			// Distance along the body. The two vertices offset along +dir take the light at len +
			// Width, and the others take it at len.
			float len = i * m_DensityInterval * Width;
			
			float l = PackLight(m_LightParams, len + Width, opacity);
			float r = PackLight(m_LightParams, len, opacity);

			m_VerticesBody.Add(MathUtility.ExpandZ(v0, l));
			m_VerticesBody.Add(MathUtility.ExpandZ(v1, l));
			m_VerticesBody.Add(MathUtility.ExpandZ(v2, r));
			m_VerticesBody.Add(MathUtility.ExpandZ(v3, r));

			m_UVsBody.AddRange(AcquireCacheUVs(GameSettings.TexType.Skin, m_BodyIds[i]));
			
			AddTriangle(m_TrianglesBody, baseIdx);

			// glow
			if (glowOpacity > 0) {

				float glowWave = -m_GlowParams.y * Time.time;
				// A wave that travels over time; nodes where it is not positive get no glow quad.
				float glow = glowOpacity * (Mathf.Sin(len * m_GlowParams.x + glowWave) * m_GlowParams.z + m_GlowParams.w);

				if (glow > 0) {
					
					baseIdx = m_VerticesGlow.Count;
					
					L = dirRight * glowRadius;
					D = dir * glowRadius;
					
					V2 = L + D;
					V3 = L - D;
					
					v0 = posList[i] + V2;
					v1 = posList[i] - V3;
					v2 = posList[i] + V3;
					v3 = posList[i] - V2;
					
					m_VerticesGlow.Add(MathUtility.ExpandZ(v0, glow));
					m_VerticesGlow.Add(MathUtility.ExpandZ(v1, glow));
					m_VerticesGlow.Add(MathUtility.ExpandZ(v2, glow));
					m_VerticesGlow.Add(MathUtility.ExpandZ(v3, glow));
					
					m_UVsGlow.AddRange(AcquireCacheUVs(GameSettings.TexType.Glow, m_GlowIds[i]));
					
					AddTriangle(m_TrianglesGlow, baseIdx);
				}
			}
			
			// fx
			if (fxOpacity > 0 && i % fxInterval == 0) {
				
				Vector4 fxWaveParams = m_FXInfo.WaveParams;
				
				float fxWave = -fxWaveParams.y * Time.time;
				float fx = fxOpacity * (Mathf.Sin(len * fxWaveParams.x + fxWave) * fxWaveParams.z + fxWaveParams.w);
				
				if (fx > 0) {
					
					baseIdx = m_VerticesFX.Count;
					
					L = dirRight * fxSize.x;
					D = dir * fxSize.y;
					
					V2 = L + D;
					V3 = L - D;
					
					v0 = posList[i] + V2;
					v1 = posList[i] - V3;
					v2 = posList[i] + V3;
					v3 = posList[i] - V2;
					
					m_VerticesFX.Add(MathUtility.ExpandZ(v0, fx));
					m_VerticesFX.Add(MathUtility.ExpandZ(v1, fx));
					m_VerticesFX.Add(MathUtility.ExpandZ(v2, fx));
					m_VerticesFX.Add(MathUtility.ExpandZ(v3, fx));
					
					m_UVsFX.AddRange(AcquireFXUVs(m_FXInfo, i));
					
					AddTriangle(m_TrianglesFX, baseIdx);
				}
			}
		}
	}
	
	/// <summary>
	/// Without a skin, every id is 0 and glow intensity is 1. Otherwise the order of precedence is
	/// head index, head sprite, neck, hem, tail, then the repeating skin pattern. The glow counter
	/// advances on every node, but the skin counter advances only for nodes that fall through to
	/// the last branch.
	/// </summary>
	private void UpdateSkinArray() 
	{
		m_BodyIds.Clear();
		m_GlowIds.Clear();

		var posList = PosList;

		if (m_SkinInfo == null) 
		{
			for (int i = 0; i < posList.Count; i++) 
			{
				m_BodyIds.Add(0);
				m_GlowIds.Add(0);
				m_GlowIntensity = 1;
			}
		}
		else 
		{
			CountArray skinCounter = new CountArray();
			CountArray glowCounter = new CountArray();
            CountArray neckCounter = new CountArray();
            CountArray hemCounter = new CountArray();

			m_UseHeadSprite = !string.IsNullOrEmpty(m_SkinInfo.HeadSpritePath);
            neckCounter.Begin(m_SkinInfo.NeckCountArray);
            hemCounter.Begin(m_SkinInfo.HemCountArray);

			m_GlowIntensity = m_SkinInfo.GlowIntensity;
			skinCounter.Begin(m_SkinInfo.SkinCountArray);
			glowCounter.Begin(m_SkinInfo.GlowCountArray);
			
			for (int i = 0; i < posList.Count; i++) 
			{
				int glowIdx = m_SkinInfo.GlowIndexArray[glowCounter.Next()];
				int skinIdx = 0;
				
				// head
				if (m_SkinInfo.HeadIndex >= 0 && i == 0) 
				{
					skinIdx = m_SkinInfo.HeadIndex;
				}
				else if (m_UseHeadSprite && i == 0)
				{
					skinIdx = 0;
				}
                // neck
                else if (m_SkinInfo.NeckCount > 0 && i <= m_SkinInfo.NeckCount)
                {
                    skinIdx = m_SkinInfo.NeckIndexArray[neckCounter.Next()];
                }
                // hem
                else if (m_SkinInfo.HemCount > 0 && i >= posList.Count - m_SkinInfo.HemCount - 1 && i < posList.Count - 1)
                {
                    skinIdx = m_SkinInfo.HemIndexArray[hemCounter.Next()];
                }
				// tail
				else if (m_SkinInfo.TailIndex >= 0 && i == posList.Count - 1) 
				{
					skinIdx = m_SkinInfo.TailIndex;
				} 
				// other
				else
				{
					skinIdx = m_SkinInfo.SkinIndexArray[skinCounter.Next()];
				}
				
				m_BodyIds.Add(skinIdx);
				m_GlowIds.Add(glowIdx);
			}
		}
	}
}
