/*
 * Copies another Text's string onto this one in LateUpdate, writing only when they differ, so
 * changes made during Update appear in the same frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UITextAutoBind : MonoBehaviour
{
	public Text m_TargetText;

	private Text m_Text;

	private void Start()
	{
		this.m_Text = base.GetComponent<Text>();
	}

	private void LateUpdate()
	{
		if (this.m_TargetText != null && this.m_Text.text != this.m_TargetText.text)
		{
			this.m_Text.text = this.m_TargetText.text;
		}
	}
}
