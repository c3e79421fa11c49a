/*
 * Shows an account-safety shortcut until guide 116 is marked complete or settings turn it off, and
 * OnEnable re-checks both each time. A click marks the guide, opens the account page and switches
 * it to tab 1.
 */
using UnityEngine;

public class AccountSafeBtn : MonoBehaviour
{
	public AccountManageUI m_preAccountManager;

	private bool m_isPointed;

	private bool m_isDisable;

	private int m_GuideID = 116;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		m_isPointed = LocalPlayerDatabase.IsGuideComplete(m_GuideID);
		checkAccountSafeBtnState();
	}

	public void OnClickAccountSafeBtn()
	{
		m_isPointed = true;
		LocalPlayerDatabase.SetGuide(m_GuideID);
		if (m_preAccountManager != null)
		{
			UILobby.Current.GoToPage(m_preAccountManager.gameObject.GetComponent<UIPage>());
			UILobby.Current.CurrentPage().gameObject.GetComponent<AccountManageUI>().OnTogglePage(1);
		}
	}

	private void checkAccountSafeBtnState()
	{
		// Only the else branch assigns m_isDisable, so once it is true the button stays hidden for
		// this instance.
		if (LocalPlayerDatabase.Settings == null || m_isPointed || m_isDisable)
		{
			base.gameObject.SetActive(value: false);
		}
		else
		{
			m_isDisable = !LocalPlayerDatabase.Settings.isShowAccountSafeBtn;
			base.gameObject.SetActive(!m_isDisable && !m_isPointed);
		}
	}
}
