/*
 * Shows the notice center as tabs, with one tab button and one page block per notice tab. Entering
 * the UI marks the panel dirty, and the next Update rebuilds everything from the shared notice
 * data. If that data is absent, it is requested and the rebuild repeats when the request calls
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeCenterPanel : UIEventListener
{
    public UIBlockBatching m_MainTabBtnBatching;
    public GameObject m_MainTabBtnPrefab;
    public UIBlockBatching m_PageBlockBatching;
    public GameObject m_PageBlockPrefab;

    private UITabPage m_MainTabPage;
	/// <summary>
	/// Set by SetInvoke and run after OnClose has gone back from the popup.
	/// </summary>
	private Delegates.VoidCallback m_OnClose = null;

    private bool m_Dirty;

    private void Awake()
    {
        m_MainTabPage = m_MainTabBtnBatching.GetComponent<UITabPage>();

        m_MainTabBtnPrefab.SetActive(false);
        m_PageBlockPrefab.SetActive(false);

        m_MainTabPage.OnTabChanged.AddListener(OnTabChanged);
    }

    public override void OnEnterUI(int param = 0)
    {
        MarkDirty();
    }

    public override void OnExitUI()
    {
    }

    public void OnClose()
    {
        GetComponent<UIPopup>().GoBack();

		if (m_OnClose != null)
		{
			m_OnClose();
		}
    }

	public void SetInvoke(Delegates.VoidCallback onClose)
	{
		m_OnClose = onClose;
	}

    private void MarkDirty()
    {
        m_Dirty = true;
    }

    private void Update()
    {
        if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }
    }

    private void UpdateContent()
    {
        var noticeInfo = LocalPlayerDatabase.NoticeInfo;

        if (noticeInfo != null && noticeInfo.noticeTabs != null)
        {
            // Both batches are arranged to the tab count, so index i below addresses the matching
            // tab button and page block.
            m_MainTabBtnBatching.Arrange(noticeInfo.noticeTabs.Length, m_MainTabBtnPrefab);
            m_PageBlockBatching.Arrange(noticeInfo.noticeTabs.Length, m_PageBlockPrefab);

            for(int i = 0; i < noticeInfo.noticeTabs.Length; i++)
            {
                var noticeTableInfo = noticeInfo.noticeTabs[i];

                var pageBlock = m_PageBlockBatching.m_ActiveObjects[i].GetComponent<NoticePageBlock>();
                pageBlock.SetCommonNoticeInfos(noticeTableInfo.notices);

                var tabBtn = m_MainTabBtnBatching.m_ActiveObjects[i].GetComponent<UITabButton>();
                tabBtn.m_Text.text = noticeTableInfo.tabName;
                tabBtn.m_TabContent = pageBlock.gameObject;
                m_MainTabPage.AddTab(tabBtn);
            }
        }
        else if (noticeInfo == null)
        {
            // Passing MarkDirty as the callback makes the next Update rebuild once the notices
            // arrive. When notices exist but have no tabs, neither branch runs.
            LocalPlayerDatabase.RefreshNotice(MarkDirty);
        }

        // Runs in every case, including when no tabs were built.
        m_MainTabPage.SetSelectedTabIndex(0);
    }

    private void OnTabChanged()
    {
        int index = m_MainTabPage.GetSelectedTabIndex();
        // Stores the chosen tab as the tab page's default index.
        m_MainTabPage.m_DefaultTabIndex = index;
    }
}
