/*
 * Show activates the guide and stores a callback. A click runs that callback if one is set, hides
 * the object and clears the ShowSkillGuide setting.
 */
using UnityEngine;

public class LoadingSkillGuide : MonoBehaviour
{
	private Delegates.VoidCallback m_OnComplete;

	private void Awake()
	{
		SoundManager.PlayOnce(null);
	}

	public void Show(Delegates.VoidCallback onComplete)
	{
		base.gameObject.SetActive(true);
		m_OnComplete = onComplete;
	}

	public void OnClicked()
	{
		if (m_OnComplete != null)
		{
			m_OnComplete();
		}
		base.gameObject.SetActive(false);
		LocalPlayerDatabase.Settings.ShowSkillGuide = false;
	}
}
