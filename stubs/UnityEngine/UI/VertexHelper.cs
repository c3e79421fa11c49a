// Stand-in for UnityEngine.UI.VertexHelper: the vertices a Graphic's OnPopulateMesh builds, kept in a list.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		private readonly List<UIVertex> m_Vertices = new List<UIVertex>();

		public int currentVertCount { get { return m_Vertices.Count; } }

		public void Clear()
		{
			m_Vertices.Clear();
		}

		public void AddUIVertexQuad(UIVertex[] verts)
		{
			for (int i = 0; i < 4; i++)
			{
				m_Vertices.Add(verts[i]);
			}
		}
	}
}
