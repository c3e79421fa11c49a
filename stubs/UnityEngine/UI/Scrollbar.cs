// Stand-in for UnityEngine.UI.Scrollbar: keeps its value (0..1), direction and handle; setting the value calls
// onValueChanged's listeners when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		public enum Direction
		{
			LeftToRight,
			RightToLeft,
			BottomToTop,
			TopToBottom
		}

		[Serializable]
		public class ScrollEvent : UnityEvent<float> { }

		[SerializeField]
		private RectTransform m_HandleRect;

		[SerializeField]
		private Direction m_Direction = Direction.LeftToRight;

		[SerializeField]
		private float m_Value;

		[SerializeField]
		private ScrollEvent m_OnValueChanged = new ScrollEvent();

		public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; } }

		public Direction direction { get { return m_Direction; } set { m_Direction = value; } }

		public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public float value
		{
			get { return m_Value; }
			// This setter only stores the value and calls the listeners. Unity's Scrollbar also
			// moves handleRect to match the value.
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == m_Value)
				{
					return;
				}
				m_Value = v;
				m_OnValueChanged.Invoke(m_Value);
			}
		}
	}
}
