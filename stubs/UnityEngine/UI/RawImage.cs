// Stand-in for UnityEngine.UI.RawImage: shows a texture. Keeps the texture; draws nothing.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		[SerializeField]
		private Texture m_Texture;

		public Texture texture
		{
			get { return m_Texture; }
			set { m_Texture = value; }
		}

		// The rectangle takes the texture's size in pixels.
		public override void SetNativeSize()
		{
			if (m_Texture != null && rectTransform != null)
			{
				rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
			}
		}
	}
}
