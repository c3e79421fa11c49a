// Stand-in for UnityEngine.TextGenerator: lays text out into glyph quads. There are no glyphs here, so a
// populated generator holds no vertices (a Text that builds its own mesh from it builds an empty one).
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextGenerator
	{
		private readonly List<UIVertex> m_Verts = new List<UIVertex>();

		public IList<UIVertex> verts { get { return m_Verts; } }

		/// <summary>
		/// Both arguments are ignored; Unity's Populate lays out str.
		/// </summary>
		public bool Populate(string str, TextGenerationSettings settings)
		{
			m_Verts.Clear();
			return true;
		}
	}
}
