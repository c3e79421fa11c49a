// Stand-in for UnityEngine.UI.Slider: keeps its value between minValue and maxValue (whole numbers when asked);
// setting the value calls onValueChanged's listeners when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField]
		private float m_MinValue;

		[SerializeField]
		private float m_MaxValue = 1f;

		[SerializeField]
		private bool m_WholeNumbers;

		[SerializeField]
		protected float m_Value;

		[SerializeField]
		private SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public virtual float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				if (m_WholeNumbers)
				{
					v = Mathf.Round(v);
				}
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
