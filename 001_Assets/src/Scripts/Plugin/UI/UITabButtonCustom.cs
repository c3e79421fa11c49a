using UnityEngine;

public class UITabButtonCustom : UITabButton
{
	public float m_SelectedMargin;

	public Vector2 m_MarginBetweenDefaultAndSelected = Vector2.zero;

	private Vector2 m_SizeDelta;

	private RectTransform m_RectTransform;

	public override void Select(bool select)
	{
		base.Select(select);
		bool flag = this.m_MarginBetweenDefaultAndSelected != Vector2.zero;
		if (flag)
		{
			bool flag2 = this.m_RectTransform == null;
			if (flag2)
			{
				this.m_RectTransform = base.GetComponent<RectTransform>();
			}
			bool flag3 = this.m_SizeDelta == Vector2.zero;
			if (flag3)
			{
				this.m_SizeDelta = this.m_RectTransform.sizeDelta;
			}
			bool flag4 = select;
			if (flag4)
			{
				bool flag5 = this.m_MarginBetweenDefaultAndSelected.x > 0f;
				if (flag5)
				{
					this.m_SizeDelta.x = this.m_SelectedMargin;
				}
				else
				{
					this.m_SizeDelta.y = this.m_SelectedMargin;
				}
			}
			else
			{
				bool flag6 = this.m_MarginBetweenDefaultAndSelected.x > 0f;
				if (flag6)
				{
					this.m_SizeDelta.x = this.m_SelectedMargin - this.m_MarginBetweenDefaultAndSelected.x;
				}
				else
				{
					this.m_SizeDelta.y = this.m_SelectedMargin - this.m_MarginBetweenDefaultAndSelected.y;
				}
			}
			this.m_RectTransform.sizeDelta = this.m_SizeDelta;
		}
	}
}
