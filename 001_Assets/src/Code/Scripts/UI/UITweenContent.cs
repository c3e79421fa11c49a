/*
 * Fades the active children of m_Content in and out in a staggered cascade, either item by item or
 * row by row. OnContentObjChanged collects their CanvasGroups and sets each to m_From. Show and
 * hide requests that arrive within m_InitialDelay of Start are queued, and Update runs them once
 * the delay passes. Each child's delay is its row index times the interval, with rows taken in
 * reverse order when fading out.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class UITweenContent : UITweener {

    public enum Mode
    {
        PerRow,
        PerItem
    }

	public Mode m_Mode;
	public float m_From;
	public float m_To = 1;
	public float m_DurationForward = 0.5f;
	public float m_IntervalForward = 0.1f;
	public float m_DurationBackward = 0.5f;
	public float m_IntervalBackward = 0.1f;
	public float m_InitialDelay = 0.1f;
	public bool m_DeActiveOnComplete = true;
	public Transform m_Content;

	/// <summary>
	/// Items per row used to turn an item index into a row index. UpdateColumn settles it.
	/// </summary>
	int m_ColumnCount = 1;
	bool m_ColumnUpdated;

	UITweenElement m_TweenElement;
	Queue<Delegates.VoidCallback> m_DelayCallbacks = new Queue<Delegates.VoidCallback>();
	List<CanvasGroup> m_Alphas = new List<CanvasGroup>();
	float m_StartTime;

	void Start()
    {
		m_StartTime = Time.time;
		OnContentObjChanged(false);
	}

    void Update()
    {
		if (IsAfterInitialDelay())
		{
			while (m_DelayCallbacks.Count > 0)
			{
				var cb = m_DelayCallbacks.Dequeue();
				cb();
			}
		}
	}

	bool IsAfterInitialDelay()
	{
		return Time.time - m_StartTime > m_InitialDelay;
	}

	void DoActiveUI()
    {
		UpdateColumn();
		for (var i = 0; i < m_Alphas.Count; ++i)
		{
			m_Alphas[i].DOKill();
			// Example: PerRow with 3 columns and i = 4 gives row 1, so a delay of 0.1.
			m_Alphas[i].DOFade(m_To, m_DurationForward).SetDelay(m_IntervalForward * (i / m_ColumnCount));
		}
	}

	void DoDeActiveUI()
    {
		UpdateColumn();
		Tween hookTween = null;
		for (var i = 0; i < m_Alphas.Count; ++i)
		{
			// The reversed index gives the last item no delay and the first item the longest
			// delay. The first item's tween therefore finishes last and carries the completion
			// hook.
			var index = m_Alphas.Count - 1 - i;
			m_Alphas[i].DOKill();
			var tween = m_Alphas[i].DOFade(m_From, m_DurationBackward).SetDelay(
                m_IntervalBackward * (index / m_ColumnCount));
			if (i == 0) hookTween = tween;
		}

        if (hookTween != null && m_DeActiveOnComplete)
		    hookTween.OnComplete(() => { if (!m_TweenElement.LogicallyActiveSelf) gameObject.SetActive(false); });
	}

    public void OnContentObjChanged(bool complete)
    {
		m_Alphas.Clear();
		foreach (Transform tr in m_Content)
		{
			// Inactive children are neither collected nor reset.
			if (!tr.gameObject.activeSelf)
				continue;

			var cg = tr.GetComponent<CanvasGroup>();
			if (cg != null)
			{
				cg.alpha = m_From;
				m_Alphas.Add(cg);
			}

			if (tr.GetComponent<UIAutoDestoryTweens>() == null)
				tr.gameObject.AddComponent<UIAutoDestoryTweens>();
		}

		if (complete)
			CompleteUI(true);
	}

	public override void OnActiveUI(UITweenElement te)
    {
		m_TweenElement = te;
		if (IsAfterInitialDelay())
			DoActiveUI();
		else
			m_DelayCallbacks.Enqueue(DoActiveUI);
	}

	public override void OnDeActiveUI(UITweenElement te)
    {
		m_TweenElement = te;
		if (IsAfterInitialDelay())
			DoDeActiveUI();
		else
			m_DelayCallbacks.Enqueue(DoDeActiveUI);
	}

	public override void CompleteUI(bool active)
    {
		for (var i = 0; i < m_Alphas.Count; ++i)
		{
			m_Alphas[i].DOKill();
			m_Alphas[i].alpha = active ? m_To : m_From;
		}
	}

	public override float Duration(bool active)
    {
		// Last row's delay plus one fade. Example: 9 items in 3 columns going forward give (3 - 1)
		// * 0.1 + 0.5 = 0.7.
		return (m_Alphas.Count / m_ColumnCount - 1) * (active ? m_IntervalForward : m_IntervalBackward) +
			(active ? m_DurationForward : m_DurationBackward);
	}

	void UpdateColumn () 
	{
		if (m_Mode == Mode.PerRow)
        {
			if (!m_ColumnUpdated)
			{
				var index = 0;
				var pos = 0f;
				foreach (Transform tr in m_Content)
				{
					if (!tr.gameObject.activeSelf)
						continue;

					var rectTr = tr.GetComponent<RectTransform>();
					// Zero-height items are ignored when detecting rows.
					if (rectTr.rect.height == 0)
						continue;

					if (index == 0)
					{
						pos = rectTr.anchoredPosition.y;
					}
					else if (Mathf.Abs(rectTr.anchoredPosition.y - pos) > rectTr.rect.height * 0.5f)
					{
						// The first item whose y differs from the first item's by more than half
						// its height starts the second row, so its index is the column count. If
						// no such item exists, the count keeps its value and the scan repeats on
						// the next call.
						m_ColumnCount = index;
						m_ColumnUpdated = true;
						break;
					}
					++index;
				}
			}
		}
		else
        {
			if (!m_ColumnUpdated)
			{
				// Per item, each child is its own row.
				m_ColumnCount = 1;
				m_ColumnUpdated = true;
			}
		}
	}
}
