// Stand-in for UnityEngine.TextGenerationSettings: what a Text hands its TextGenerator.
namespace UnityEngine
{
	/// <summary>
	/// Unity's struct also has lineSpacing, pivot, scaleFactor and more.
	/// </summary>
	public struct TextGenerationSettings
	{
		public Font font;
		public Color color;
		public int fontSize;
		public bool richText;
		public TextAnchor textAnchor;
		public HorizontalWrapMode horizontalOverflow;
		public Vector2 generationExtents;
	}
}
