/*
 * Hooks the button's click to OnClicked, hides the button at start and then calls TryShowButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityButton : MonoBehaviour
{
	public Button m_Button;

	private void Awake()
	{
		m_Button.onClick.AddListener(OnClicked);
		m_Button.gameObject.SetActive(value: false);
		TryShowButton();
	}

	private void OnClicked()
	{
	}

	public void TryShowButton()
	{
	}

	private void HideButton()
	{
		if (m_Button != null)
		{
			m_Button.gameObject.SetActive(value: false);
		}
	}
}
