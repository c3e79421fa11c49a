/*
 * Builds a tabbed list of notice pages, with one tab button and one NoticePage per notice, and
 * remembers the last selected tab. SetCommonNoticeInfos fills pages and tabs. Enabling the block
 * marks it dirty, so the next Update reselects the remembered tab and scrolls to the top.
 */
using UnityEngine;
using UnityEngine.Events;

public class NoticePageBlock : MonoBehaviour
{
	public UIBlockBatching m_SecondTabBtnBatching;

	public GameObject m_SecondTabBtnPrefab;

	public UIBlockBatching m_PageBatching;

	public NoticePage m_PagePrefab;

	public UIScrollRect m_ScrollRect;

	private UITabPage m_TabPage;

	private bool m_Dirty;

	private void Awake()
	{
		m_SecondTabBtnPrefab.gameObject.SetActive(false);
		m_PagePrefab.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		MarkDirty();
	}

	private void OnDisable()
	{
		Reset();
	}

	private void Update()
	{
		if (m_Dirty)
		{
			UpdateContent();
			m_Dirty = false;
		}
	}

	private void MarkDirty()
	{
		m_Dirty = true;
	}

	private void Reset()
	{
		// On disable only the first button is shown as selected.
		for (int n = 0; n < m_TabPage.m_Buttons.Count; n++)
		{
			m_TabPage.m_Buttons[n].Select(n == 0);
		}
	}

	private void UpdateContent()
	{
		m_TabPage.SetSelectedTabIndex(m_TabPage.m_DefaultTabIndex);
		m_ScrollRect.verticalNormalizedPosition = 1f;
	}

	public void SetCommonNoticeInfos(GameMessages.NoticePageInfo[] notices)
	{
		// The UITabPage is fetched and subscribed only once, so later calls add no second
		// listener.
		if (m_TabPage == null)
		{
			m_TabPage = m_PageBatching.GetComponent<UITabPage>();
			m_TabPage.OnTabChanged.AddListener(OnTabChanged);
		}
		int count = notices.Length;
		m_SecondTabBtnBatching.Arrange(count, m_SecondTabBtnPrefab);
		m_PageBatching.Arrange(count, m_PagePrefab.gameObject);
		for (int i = 0; i < count; i++)
		{
			GameMessages.NoticePageInfo info = notices[i];
			NoticePage page = m_PageBatching.m_ActiveObjects[i].GetComponent<NoticePage>();
			page.SetCommonNoticeInfo(info);
			// Pages start hidden; the tab page shows the one whose button is selected.
			page.gameObject.SetActive(false);
			page.gameObject.name = "page" + i;
			UITabButton btn = m_SecondTabBtnBatching.m_ActiveObjects[i].GetComponent<UITabButton>();
			btn.m_Text.text = info.tabBtnName;
			btn.m_TabContent = page.gameObject;
			m_TabPage.AddTab(btn);
		}
		MarkDirty();
	}

	private void OnTabChanged()
	{
		int index = m_TabPage.GetSelectedTabIndex();
		// Stored as the default so that the next enable returns to the tab last viewed.
		m_TabPage.m_DefaultTabIndex = index;
	}
}
