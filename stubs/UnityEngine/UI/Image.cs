// Stand-in for UnityEngine.UI.Image: shows a sprite. Keeps the sprite, fill amount and options; draws nothing.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField]
		private Sprite m_Sprite;

		[SerializeField]
		private bool m_PreserveAspect;

		[SerializeField]
		private float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public bool preserveAspect
		{
			get { return m_PreserveAspect; }
			set { m_PreserveAspect = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		// The rectangle takes the sprite's size in pixels.
		public override void SetNativeSize()
		{
			if (m_Sprite != null && rectTransform != null)
			{
				rectTransform.sizeDelta = m_Sprite.rect.size;
			}
		}
	}
}
