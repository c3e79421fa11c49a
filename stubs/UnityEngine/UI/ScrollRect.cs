// Stand-in for UnityEngine.UI.ScrollRect: a scroll view. Keeps its content, viewport, scrollbars, directions and
// normalized position; setting the position calls onValueChanged's listeners and moves the scrollbars. There is
// no dragging or inertia here (StopMovement has nothing to stop).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField]
		private RectTransform m_Content;

		[SerializeField]
		private RectTransform m_Viewport;

		[SerializeField]
		private bool m_Horizontal = true;

		[SerializeField]
		private bool m_Vertical = true;

		[SerializeField]
		private float m_Elasticity = 0.1f;

		[SerializeField]
		private Scrollbar m_HorizontalScrollbar;

		[SerializeField]
		private Scrollbar m_VerticalScrollbar;

		[SerializeField]
		private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }

		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }

		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }

		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }

		public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }

		public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } set { m_HorizontalScrollbar = value; } }

		public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }

		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public float horizontalNormalizedPosition
		{
			get { return m_NormalizedPosition.x; }
			set { SetNormalizedPosition(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set { SetNormalizedPosition(value, 1); }
		}

		public void StopMovement()
		{
		}

		/// <summary>
		/// Only the stored value changes here, and the content is not moved. Unity shifts the
		/// content's anchored position to match, and its getters read the position back from the
		/// content and viewport bounds.
		/// </summary>
		private void SetNormalizedPosition(float value, int axis)
		{
			if (m_NormalizedPosition[axis] == value)
			{
				return;
			}
			m_NormalizedPosition[axis] = value;
			Scrollbar bar = axis == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar;
			if (bar != null)
			{
				bar.value = value;
			}
			m_OnValueChanged.Invoke(m_NormalizedPosition);
		}
	}
}
