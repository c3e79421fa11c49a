/*
 * Builds a strip mesh once in Awake from the attached ShapeSampler, using width m_Width, and then
 * drives the material's _Fill value from loading progress. SetProgress stores the raw value, which
 * GetProgress returns. Once progress reaches 1, the optional light sprite, which Awake hid and
 * made transparent, is activated and faded in over m_LightFade seconds.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(ShapeSampler))]
[RequireComponent(typeof(MeshFilter))]
public class LoadingSlither : MonoBehaviour
{
	public SpriteRenderer m_Light;

	public float m_Width = 0.5f;

	public float m_LightFade = 0.3f;

	private Material m_Material;

	private float m_Progress;

	private void Awake()
	{
		Mesh mesh = new Mesh();
		ShapeSampler component = GetComponent<ShapeSampler>();
		MeshFilter component2 = GetComponent<MeshFilter>();
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		List<int> triangles = new List<int>();
		MeshUtility.SampleStripMesh(component, m_Width, vertices, uvs, triangles);
		mesh.SetVertices(vertices);
		mesh.SetUVs(0, uvs);
		mesh.SetTriangles(triangles, 0);
		mesh.name = base.name;
		component2.mesh = mesh;
		m_Material = GetComponent<MeshRenderer>().material;
		if (m_Light != null)
		{
			m_Light.gameObject.SetActive(false);
			m_Light.color = new Color(1f, 1f, 1f, 0f);
		}
	}

	public void SetProgress(float p)
	{
		m_Progress = p;
		// _Fill runs opposite to progress and is clamped to 0..1, so p = 0.25 gives 0.75 and p =
		// 1.2 gives 0.
		m_Material.SetFloat("_Fill", Mathf.Clamp01(1f - p));
		// Every call with p >= 1 activates the light again and starts another fade to full alpha.
		if (m_Light != null && p >= 1f)
		{
			m_Light.gameObject.SetActive(true);
			m_Light.DOFade(1f, m_LightFade);
		}
	}

	public float GetProgress()
	{
		return m_Progress;
	}
}
