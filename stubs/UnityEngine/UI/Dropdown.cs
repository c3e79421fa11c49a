// Stand-in for UnityEngine.UI.Dropdown: keeps its options and the chosen one; setting the value calls
// onValueChanged's listeners when it changes, and the caption Text shows the chosen option.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			[SerializeField]
			private string m_Text;

			[SerializeField]
			private Sprite m_Image;

			public OptionData() { }

			public OptionData(string text)
			{
				m_Text = text;
			}

			public OptionData(string text, Sprite image)
			{
				m_Text = text;
				m_Image = image;
			}

			public string text { get { return m_Text; } set { m_Text = value; } }

			public Sprite image { get { return m_Image; } set { m_Image = value; } }
		}

		[Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField]
		private Text m_CaptionText;

		[SerializeField]
		private List<OptionData> m_Options = new List<OptionData>();

		[SerializeField]
		private int m_Value;

		[SerializeField]
		private DropdownEvent m_OnValueChanged = new DropdownEvent();

		public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }

		public List<OptionData> options
		{
			get { return m_Options; }
			set { m_Options = value ?? new List<OptionData>(); RefreshShownValue(); }
		}

		public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public int value
		{
			get { return m_Value; }
			// The value is compared after clamping, so a value that clamps to the current one
			// calls no listener. Unity compares the unclamped value first, and in play mode
			// ignores any value set while the list is empty.
			set
			{
				int v = Mathf.Clamp(value, 0, Mathf.Max(0, m_Options.Count - 1));
				if (v == m_Value)
				{
					return;
				}
				m_Value = v;
				RefreshShownValue();
				m_OnValueChanged.Invoke(m_Value);
			}
		}

		public void AddOptions(List<OptionData> options)
		{
			m_Options.AddRange(options);
			RefreshShownValue();
		}

		public void AddOptions(List<string> options)
		{
			foreach (string option in options)
			{
				m_Options.Add(new OptionData(option));
			}
			RefreshShownValue();
		}

		public void ClearOptions()
		{
			m_Options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}

		public void RefreshShownValue()
		{
			if (m_CaptionText != null)
			{
				m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : "";
			}
		}
	}
}
