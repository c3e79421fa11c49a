// Stand-in for UnityEngine.UIVertex: one vertex of a UI mesh (position and texture coordinates).
namespace UnityEngine
{
	/// <summary>
	/// Unity's UIVertex also has normal, tangent, color, uv2 and uv3.
	/// </summary>
	public struct UIVertex
	{
		public Vector3 position;
		public Vector2 uv0;
		public Vector2 uv1;
	}
}
