// Stand-in for DOTween (DG.Tweening): the base of tweens and sequences. A tween plays from its creation,
// advanced by the frame clock (TweenRunner), waits its delay, sets its value each frame, and fires its callbacks.
using System;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal float m_Duration;
		internal float m_Delay;
		internal int m_Loops = 1;
		internal LoopType m_LoopType;
		internal Ease m_Ease = Ease.OutQuad;
		internal UnityEngine.AnimationCurve m_Curve;
		internal bool m_IgnoreTimeScale;
		internal object m_Target;
		internal Sequence m_Parent;

		internal float m_Elapsed;
		internal bool m_Active = true;
		internal bool m_Playing = true;
		internal bool m_Started;
		internal bool m_StartFired;
		internal bool m_PlayFired;
		internal bool m_Complete;

		internal TweenCallback m_OnStart;
		internal TweenCallback m_OnPlay;
		internal TweenCallback m_OnComplete;

		internal Tween()
		{
			m_IgnoreTimeScale = DOTween.defaultTimeScaleIndependent;
			TweenRunner.Add(this);
		}

		// Captures the start values, when the tween first leaves its delay.
		internal virtual void Startup() { }

		// Sets the values for a point of one loop: eased fraction and time within the loop.
		internal abstract void Apply(float eased, float loopTime);

		// Back to the start for Restart.
		internal virtual void Rewind() { if (m_Started) Apply(EaseAt(0f), 0f); }

		internal float FullDuration { get { return m_Loops < 0 ? float.PositiveInfinity : m_Delay + m_Duration * m_Loops; } }

		float EaseAt(float f)
		{
			return m_Curve != null ? m_Curve.Evaluate(f) : EaseCurves.Evaluate(m_Ease == Ease.Unset ? Ease.OutQuad : m_Ease, f);
		}

		internal void Goto(float elapsed)
		{
			m_Elapsed = elapsed;
			if (elapsed < m_Delay)
				return;
			float pos = elapsed - m_Delay;
			if (!m_Started)
			{
				m_Started = true;
				Startup();
			}
			if (!m_StartFired)
			{
				m_StartFired = true;
				if (m_OnStart != null) m_OnStart();
			}
			if (!m_PlayFired)
			{
				m_PlayFired = true;
				if (m_OnPlay != null) m_OnPlay();
			}
			bool done = false;
			int loop;
			float loopTime;
			if (m_Duration <= 0f)
			{
				loop = m_Loops < 0 ? 0 : m_Loops - 1;
				loopTime = 0f;
				done = m_Loops >= 0;
			}
			else if (m_Loops >= 0 && pos >= m_Duration * m_Loops)
			{
				loop = m_Loops - 1;
				loopTime = m_Duration;
				done = true;
			}
			else
			{
				loop = (int)(pos / m_Duration);
				loopTime = pos - loop * m_Duration;
			}
			float f = m_Duration <= 0f ? 1f : Math.Min(1f, loopTime / m_Duration);
			if (m_LoopType == LoopType.Yoyo && loop % 2 == 1)
			{
				f = 1f - f;
				loopTime = m_Duration - loopTime;
			}
			Apply(EaseAt(f), loopTime);
			if (done && !m_Complete)
			{
				m_Complete = true;
				m_Playing = false;
				if (m_OnComplete != null) m_OnComplete();
				if (m_Parent == null) Kill(); // auto-kill
			}
		}

		internal void Update(float deltaTime, float unscaledDeltaTime)
		{
			if (!m_Active || !m_Playing || m_Complete || m_Parent != null)
				return;
			if (m_Target is UnityEngine.Object && (UnityEngine.Object)m_Target == null)
			{
				Kill(); // the target was destroyed
				return;
			}
			Goto(m_Elapsed + (m_IgnoreTimeScale ? unscaledDeltaTime : deltaTime));
		}

		public void Kill(bool complete = false)
		{
			if (complete) CompleteTween();
			if (!m_Active) return;
			m_Active = false;
			m_Playing = false;
			OnKilled();
		}

		internal virtual void OnKilled() { }

		internal void CompleteTween()
		{
			if (!m_Active || m_Complete || m_Loops < 0) return;
			Goto(FullDuration);
		}

		public bool IsPlaying()
		{
			return m_Active && m_Playing && !m_Complete;
		}

		/// <summary>
		/// DOTween's Restart also takes changeDelayTo; this one always keeps the delay it has.
		/// </summary>
		public void Restart(bool includeDelay = true)
		{
			if (!m_Active) return;
			Rewind();
			m_Complete = false;
			m_PlayFired = false;
			m_Playing = true;
			m_Elapsed = includeDelay ? 0f : m_Delay;
		}
	}

	// Complete is an extension method: a tween that is not there (null) is passed over.
	public static class TweenExtensions
	{
		public static void Complete(this Tween t) { if (t != null) t.CompleteTween(); }
	}
}
