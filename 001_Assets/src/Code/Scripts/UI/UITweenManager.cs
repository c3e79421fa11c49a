/*
 * Tracks which UITweenElements are animating and when each will finish. It exposes the latest
 * finish time, so elements anchored to PreviousTweenComplete start after the others. It also holds
 * a stack-based switch that makes elements snap instead of animate. The first instance to wake
 * becomes Default.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class UITweenManager : MonoBehaviour {

	bool m_DisableTweening;
	float m_CurrentTweenCompleteTime;

	/// <summary>
	/// Entries stay until RemoveTweening, even after their finish time has passed.
	/// </summary>
	List<TweemingItem> m_TweeningItems = new List<TweemingItem>();
	Stack<bool> m_DisableTweeningStack = new Stack<bool>();

	class TweemingItem
    {
		public UITweenElement item;
		public float completeTime;
	}

	static UITweenManager m_Default;

	public bool DisableTweening { get { return m_DisableTweening; } }
	public float CurrentTweenCompleteTime { get { return m_CurrentTweenCompleteTime; } }
	/// <summary>
	/// Follows DOTween's default timescale setting, so scheduled times match tween playback.
	/// </summary>
	public static float CurrentTime { get { return DOTween.defaultTimeScaleIndependent ? Time.unscaledTime : Time.time; } }
	public static UITweenManager Default { get { return m_Default; } }

	void Awake()
    {
		if (m_Default == null)
			m_Default = this;
	}

	/// <summary>
	/// Saves the current value so nested pushes unwind in order. Popping an empty stack keeps the
	/// current value.
	/// </summary>
	public void PushDisableTweening(bool disable)
    {
		m_DisableTweeningStack.Push(m_DisableTweening);
		m_DisableTweening = disable;
	}

	public void PopDisableTweening()
    {
		if (m_DisableTweeningStack.Count > 0)
			m_DisableTweening = m_DisableTweeningStack.Pop();
	}

    void UpdateTweenCompleteTime()
    {
		// An empty list yields 0, which is already in the past, so a PreviousTweenComplete delay
		// counts from time zero.
		m_CurrentTweenCompleteTime = 0f;
		for (var i = 0; i < m_TweeningItems.Count; ++i)
			m_CurrentTweenCompleteTime = Mathf.Max(m_CurrentTweenCompleteTime, m_TweeningItems[i].completeTime);
	}

    public void AddTweening(UITweenElement tween, float completeTime)
    {
		var add = false;
		// One entry per element. Adding an element again only updates its finish time.
		for (var i = 0; i < m_TweeningItems.Count; ++i)
        {
			if (m_TweeningItems[i].item == tween)
            {
				m_TweeningItems[i].completeTime = completeTime;
				add = true;
				break;
			}
		}

		if (!add)
        {
			var item = new TweemingItem();
			item.item = tween;
			item.completeTime = completeTime;
			m_TweeningItems.Add(item);
		}

		UpdateTweenCompleteTime();
	}

    public void RemoveTweening(UITweenElement tween)
    {
		for (var i = 0; i < m_TweeningItems.Count; ++i)
        {
			if (m_TweeningItems[i].item == tween)
            {
				m_TweeningItems.RemoveAt(i);
				break;
			}
		}

		UpdateTweenCompleteTime();
	}
}
