// Stand-in for DOTween (DG.Tweening): a timeline of tweens, intervals and callbacks played as one tween.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		class Item
		{
			public float start;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> m_Items = new List<Item>();
		float m_LastStart;

		internal Sequence()
		{
			m_Ease = Ease.Linear;
		}

		void Add(float start, Tween tween, TweenCallback callback)
		{
			if (tween != null)
			{
				tween.m_Parent = this;
				m_Duration = Math.Max(m_Duration, start + tween.FullDuration);
			}
			else
			{
				m_Duration = Math.Max(m_Duration, start);
			}
			m_LastStart = start;
			m_Items.Add(new Item { start = start, tween = tween, callback = callback });
		}

		internal void Append(Tween tween) { Add(m_Duration, tween, null); }

		internal void Join(Tween tween) { Add(m_LastStart, tween, null); }

		internal void AppendCallback(TweenCallback callback) { Add(m_Duration, null, callback); }

		internal void AppendInterval(float interval) { m_Duration += interval; }

		internal void PrependInterval(float interval)
		{
			foreach (Item item in m_Items)
				item.start += interval;
			m_LastStart += interval;
			m_Duration += interval;
		}

		/// <summary>
		/// In a Yoyo loop, a nested tween that has already completed is skipped, and one whose
		/// start the playhead passes going back is left as it is. DOTween instead plays a
		/// Sequence's contents backward.
		/// </summary>
		internal override void Apply(float eased, float loopTime)
		{
			float time = eased * m_Duration;
			foreach (Item item in m_Items.ToArray())
			{
				if (time < item.start || !m_Active)
					continue;
				if (item.tween != null)
				{
					if (item.tween.m_Active && !item.tween.m_Complete)
						item.tween.Goto(time - item.start);
				}
				else if (!item.fired)
				{
					item.fired = true;
					if (item.callback != null) item.callback();
				}
			}
		}

		internal override void Rewind()
		{
			for (int i = m_Items.Count - 1; i >= 0; --i)
			{
				Item item = m_Items[i];
				item.fired = false;
				if (item.tween != null)
				{
					item.tween.Rewind();
					item.tween.m_Complete = false;
					item.tween.m_PlayFired = false;
					item.tween.m_Elapsed = 0f;
				}
			}
		}

		internal override void OnKilled()
		{
			foreach (Item item in m_Items)
				if (item.tween != null) item.tween.Kill();
		}
	}
}
