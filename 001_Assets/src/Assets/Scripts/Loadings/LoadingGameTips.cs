/*
 * Keeps one overlay alive across scene loads and destroys any later duplicate in Awake. Show fades
 * the black layer in over m_Duration and the tips over its second half. HideAndDestroy hides the
 * black layer at once, fades the tips out, then destroys the object.
 */
using DG.Tweening;
using UnityEngine;

public class LoadingGameTips : MonoBehaviour
{
	public CanvasGroup m_Tips;

	public CanvasGroup m_Black;

	public static LoadingGameTips Inst;

	public float m_Duration = 0.4f;

	private void Awake()
	{
		if (Inst != null)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		Inst = this;
		m_Tips.alpha = 0f;
		m_Black.alpha = 0f;
		Object.DontDestroyOnLoad(base.gameObject);
	}

	public void Show()
	{
		m_Black.DOFade(1f, m_Duration);
		m_Tips.DOFade(1f, m_Duration * 0.5f).SetDelay(m_Duration * 0.5f);
	}

	public void HideAndDestroy()
	{
		m_Tips.DOFade(0f, m_Duration * 0.5f).OnComplete(delegate
		{
			Object.Destroy(base.gameObject);
		});
		m_Black.gameObject.SetActive(false);
	}

	public void HideBlack()
	{
		m_Black.gameObject.SetActive(false);
	}
}
