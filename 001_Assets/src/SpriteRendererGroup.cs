/*
 * Fades a whole sprite hierarchy: each frame, every SpriteRenderer on this object and its
 * children, inactive ones included, gets its alpha captured at setup multiplied by m_Alpha, so 0.8
 * with m_Alpha 0.5 shows 0.4.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRendererGroup : MonoBehaviour
{
	public float m_Alpha = 1f;
	private List<SpriteRenderer> m_SpriteRenderers = new List<SpriteRenderer>();
	private float[] m_OriginalAlphas;
	
	private void InitializeSpriteRenderers()
	{
		GetComponentsInChildren<SpriteRenderer>(true, m_SpriteRenderers);
		int count = m_SpriteRenderers.Count;
		if (count > 0)
		{
			m_OriginalAlphas = new float[count];
			for (int i = 0; i < count; i++)
			{
				m_OriginalAlphas[i] = m_SpriteRenderers[i].color.a;
			}
		}
	}

	private void LateUpdate()
	{
		// Setup runs on the first frame, and again every frame for as long as no renderers are
		// found.
		if (m_SpriteRenderers == null || m_OriginalAlphas == null || m_SpriteRenderers.Count != m_OriginalAlphas.Length)
		{
			InitializeSpriteRenderers();
		}
		for (int i = 0; i < m_SpriteRenderers.Count; i++)
		{
			if (m_SpriteRenderers[i] != null)
			{
				Color color = m_SpriteRenderers[i].color;
				color.a = m_OriginalAlphas[i] * m_Alpha;
				m_SpriteRenderers[i].color = color;
			}
		}
	}
}
