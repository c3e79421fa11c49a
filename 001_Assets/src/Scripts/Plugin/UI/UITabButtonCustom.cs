/*
 * A tab button that switches its width or height between a selected size and an unselected size.
 */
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
		if (this.m_MarginBetweenDefaultAndSelected != Vector2.zero)
		{
			if (this.m_RectTransform == null)
			{
				this.m_RectTransform = base.GetComponent<RectTransform>();
			}
			// The first captured sizeDelta becomes the base, so the axis that is not being changed
			// keeps its original size.
			if (this.m_SizeDelta == Vector2.zero)
			{
				this.m_SizeDelta = this.m_RectTransform.sizeDelta;
			}
			// A positive x picks the width, otherwise the height: with m_SelectedMargin 200 and
			// margin (20, 0), the width is 200 when selected and 180 when not.
			if (select)
			{
				if (this.m_MarginBetweenDefaultAndSelected.x > 0f)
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
				if (this.m_MarginBetweenDefaultAndSelected.x > 0f)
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
