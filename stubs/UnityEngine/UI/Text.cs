// Stand-in for UnityEngine.UI.Text: a label. Keeps its words, font, size, alignment and overflow; draws nothing.
// Its preferred size is an estimate from the character count and font size (there are no glyphs here).
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField]
		protected string m_Text = "";

		[SerializeField]
		private Font m_Font;

		[SerializeField]
		private int m_FontSize = 14;

		[SerializeField]
		private TextAnchor m_Alignment = TextAnchor.UpperLeft;

		[SerializeField]
		private bool m_RichText = true;

		[SerializeField]
		private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;

		private TextGenerator m_TextCache;

		protected bool m_DisableFontTextureRebuiltCallback;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}

		public TextAnchor alignment
		{
			get { return m_Alignment; }
			set { m_Alignment = value; }
		}

		public bool supportRichText
		{
			get { return m_RichText; }
			set { m_RichText = value; }
		}

		public HorizontalWrapMode horizontalOverflow
		{
			get { return m_HorizontalOverflow; }
			set { m_HorizontalOverflow = value; }
		}

		/// <summary>
		/// pixelsPerUnit is fixed at 1 in this stub, unlike Unity, which derives it from the canvas
		/// scale factor and, for a non-dynamic font, the font's own size.
		/// </summary>
		public float pixelsPerUnit
		{
			get { return 1f; }
		}

		public TextGenerator cachedTextGenerator
		{
			get
			{
				if (m_TextCache == null)
				{
					m_TextCache = new TextGenerator();
				}
				return m_TextCache;
			}
		}

		/// <summary>
		/// Rich-text tags count as characters here, unlike Unity, which leaves them out of the
		/// measured size.
		/// </summary>
		public virtual float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in m_Text.Split('\n'))
				{
					longest = Mathf.Max(longest, line.Length);
				}
				return longest * m_FontSize;
			}
		}

		public virtual float preferredHeight
		{
			get { return m_Text.Split('\n').Length * m_FontSize; }
		}

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			TextGenerationSettings settings = new TextGenerationSettings();
			settings.font = m_Font;
			settings.fontSize = m_FontSize;
			settings.textAnchor = m_Alignment;
			settings.richText = m_RichText;
			settings.horizontalOverflow = m_HorizontalOverflow;
			settings.generationExtents = extents;
			settings.color = color;
			return settings;
		}

		// The point of the rectangle, in 0..1 each way, that the alignment anchors the text to.
		public static Vector2 GetTextAnchorPivot(TextAnchor anchor)
		{
			int column = (int)anchor % 3;
			int row = (int)anchor / 3;
			return new Vector2(column * 0.5f, 1f - row * 0.5f);
		}

		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			toFill.Clear();
		}
	}
}
