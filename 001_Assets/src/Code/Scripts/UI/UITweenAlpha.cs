/*
 * Fades the object's CanvasGroup from m_From to m_To when a UITweenElement shows it, and back when
 * it hides it. Optionally, the object is deactivated once the fade-out ends.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(CanvasGroup))]
public class UITweenAlpha : UITweener
{
    public float m_From;
    public float m_To = 1;
	public float m_Duration = 0.2f;
	public bool m_ResetOnAwake = true;
	public bool m_DeActiveOnComplete = true;

	CanvasGroup m_Alpha;

	void Awake()
	{
		m_Alpha = GetComponent<CanvasGroup>();
		// Starts hidden so the first show fades in from m_From.
		if (m_ResetOnAwake)
			m_Alpha.alpha = m_From;
	}

	public override void OnActiveUI(UITweenElement te)
	{
		if (m_Alpha != null)
		{
			m_Alpha.DOKill();
			m_Alpha.DOFade(m_To, m_Duration);
		}
	}

	public override void OnDeActiveUI(UITweenElement te)
	{
		if (m_Alpha != null)
		{
			m_Alpha.DOKill();
			var tween = m_Alpha.DOFade(m_From, m_Duration);
			if (m_DeActiveOnComplete)
				tween.OnComplete(() => { if (!te.LogicallyActiveSelf) gameObject.SetActive(false); });
		}
	}

	public override void CompleteUI(bool active)
	{
		if (m_Alpha != null)
		{
			m_Alpha.DOKill();
			m_Alpha.alpha = active ? m_To : m_From;
		}
	}

	public override float Duration(bool active)
    {
		return m_Duration;
	}

	void OnDestroy()
	{
		if (m_Alpha != null)
		{
			m_Alpha.DOKill();
		}
	}
}
