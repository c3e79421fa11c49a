// Stand-in for UnityEngine.UI.InputField: a text box. Keeps its text (cut to characterLimit), calls
// onValueChanged's listeners when the text changes and onEndEdit's when editing ends; typed characters go
// through onValidateInput. There is no keyboard: UIInput.Type types into it.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		[SerializeField]
		protected string m_Text = "";

		[SerializeField]
		private int m_CharacterLimit;

		[SerializeField]
		private Graphic m_Placeholder;

		[SerializeField]
		private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		[SerializeField]
		private SubmitEvent m_OnEndEdit = new SubmitEvent();

		private bool m_HasFocus;
		private int m_CaretPosition;

		public OnValidateInput onValidateInput;

		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? "";
				if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit)
				{
					v = v.Substring(0, m_CharacterLimit);
				}
				if (v == m_Text)
				{
					return;
				}
				m_Text = v;
				m_CaretPosition = Mathf.Min(m_CaretPosition, m_Text.Length);
				m_OnValueChanged.Invoke(m_Text);
			}
		}

		public int characterLimit
		{
			get { return m_CharacterLimit; }
			set
			{
				m_CharacterLimit = Mathf.Max(0, value);
				text = m_Text;
			}
		}

		public Graphic placeholder
		{
			get { return m_Placeholder; }
			set { m_Placeholder = value; }
		}

		public OnChangeEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public bool isFocused
		{
			get { return m_HasFocus; }
		}

		public int caretPosition
		{
			get { return m_CaretPosition; }
			set { m_CaretPosition = Mathf.Clamp(value, 0, m_Text.Length); }
		}

		public void ActivateInputField()
		{
			if (IsActive() && IsInteractable())
			{
				m_HasFocus = true;
			}
		}

		// Ends editing: onEndEdit's listeners get the text.
		public void DeactivateInputField()
		{
			if (!m_HasFocus)
			{
				return;
			}
			m_HasFocus = false;
			m_OnEndEdit.Invoke(m_Text);
		}

		public void MoveTextEnd(bool shift)
		{
			m_CaretPosition = m_Text.Length;
		}

		// A typed character at the caret, through onValidateInput (a '\0' answer drops it) and the character limit.
		internal void Append(char c)
		{
			if (onValidateInput != null)
			{
				c = onValidateInput(m_Text, m_CaretPosition, c);
			}
			if (c == '\0' || (m_CharacterLimit > 0 && m_Text.Length >= m_CharacterLimit))
			{
				return;
			}
			int at = m_CaretPosition;
			m_CaretPosition = at + 1;
			text = m_Text.Insert(at, c.ToString());
		}

		protected override void OnDisable()
		{
			m_HasFocus = false;
			base.OnDisable();
		}
	}
}
