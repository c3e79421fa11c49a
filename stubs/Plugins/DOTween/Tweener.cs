// Stand-in for DOTween (DG.Tweening): a tween of one value from its value at start to an end value.
using System;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		readonly Action m_Startup;
		readonly Action<float, float> m_Apply;

		// startup captures the start value; apply sets the value for an eased fraction (and the time in the loop).
		internal Tweener(float duration, Action startup, Action<float, float> apply)
		{
			m_Duration = duration;
			m_Startup = startup;
			m_Apply = apply;
		}

		internal override void Startup() { if (m_Startup != null) m_Startup(); }

		internal override void Apply(float eased, float loopTime) { m_Apply(eased, loopTime); }
	}
}
