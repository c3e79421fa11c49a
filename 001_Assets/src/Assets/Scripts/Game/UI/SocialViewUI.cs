/*
 * Shows one scrolling list of follow or fans entries, built by cloning m_ItemTemplate under
 * m_Content from server responses. With a page selector, ClearItems sets m_PageDirty and the next
 * Update refreshes the page count and requests exactly the rows of the current page. Without one,
 * Update requests the next m_PullCount rows whenever the view scrolls near the end of the content.
 * m_Pulling blocks overlapping scroll requests, and m_PullAll stops them once a response returns
 * fewer rows than asked for. ClearItems destroys all rows and resets these flags; it runs on exit,
 * on a tab change in SocialUI, on OnRefFollowList and before a search, whose results replace the
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using GameMessages;

public class SocialViewUI : UIEventListener
{
	/// <summary>
	/// Fans / Follow
	/// </summary>
	public FollowType m_FollowType;

	/// <summary>
	/// Content transform
	/// </summary>
	public Transform m_Content;

    /// <summary>
	/// Template 
	/// </summary>
	public GameObject m_ItemTemplate;

	/// <summary>
	/// Rows per page in paging mode; also the divisor for the page count.
	/// </summary>
	public int m_ItemNumPerPage = 5;

	/// <summary>
	/// 每次拉取条目数量
	/// </summary>
	public int m_PullCount = 10;

	/// <summary>
	/// 界面上还有 threshold 倍 item 的数量就触发
	/// </summary>
	public float m_PullThreshold = 1f;

    /// <summary>
    /// 账号名
    /// </summary>
    public InputField m_SearchAccountName;

	public UIPageSelector m_PageSelector;

    public Toggle m_Toggle;

    public GameObject m_NoneBg;

    /// <summary>
    /// Both rects are cached in Awake; the view rect is the parent of the content, the visible
    /// viewport.
    /// </summary>
    private RectTransform m_ContentRect;

	private RectTransform m_ViewRect;

	/// <summary>
	/// True from sending a request until its handler has built the rows.
	/// </summary>
	private bool m_Pulling = false;

    /// <summary>
    /// Set when a response returns fewer rows than m_PullCount; stops scroll pulling until
    /// ClearItems.
    /// </summary>
    private bool m_PullAll = false;

    /// <summary>
    /// Set by ClearItems; Update consumes it in paging mode.
    /// </summary>
    private bool m_PageDirty = false;

	/// <summary>
	/// Rects of every row built, in order; its count gives the next start ID in scroll mode.
	/// </summary>
	private List<RectTransform> m_Items = new List<RectTransform>();

	private void Awake()
	{
		InitializeComponents();

        // The template stays hidden; only its clones are shown.
        m_ItemTemplate.gameObject.SetActive(false);
    }

	void InitializeComponents()
	{
        
        if (m_ContentRect == null)
        {
            m_ContentRect = m_Content.GetComponent<RectTransform>();
        }

        if (m_ViewRect == null)
        {
            m_ViewRect = m_Content.parent.GetComponent<RectTransform>();
        }
        
	}

	private void Update()
	{
        // 如果打开页面选择器，则触发拉取并更新页面信息
        if (m_PageSelector != null)
        {
            if (m_PageDirty)
            {
                UpdatePageInfo();

                // No request while there are no pages.
                if (m_PageSelector.TotalNum > 0)
                {
                    // IDs are 1-based and inclusive: page 3 with 5 rows per page gives 11 to 15.
                    int startIdx = (m_PageSelector.CurrentNum - 1) * m_ItemNumPerPage + 1;
                    int endIdx = startIdx + m_ItemNumPerPage - 1;
                    RequestPageContent(startIdx, endIdx);
                }
                m_PageDirty = false;
            }
        }

        // 否则拉取对应的列表
        else if (!m_Pulling && !m_PullAll)
        {
            // if current content position below threshold, then pull more
            if (m_ContentRect.anchoredPosition.y > m_ContentRect.rect.height - (m_ViewRect.rect.height * (1f + m_PullThreshold)))
            {
                // Asks for the range after the rows already held: 12 rows and m_PullCount 10
                // request 13 to 22.
                RequestPageContent(m_Items.Count + 1, m_Items.Count + m_PullCount);
            }
        }
   
    }

    public override void OnEnterUI(int param = 0)
    {
        LocalPlayerDatabase.OnPlayerInfoChanged += UpdatePageInfo;
        LocalPlayerDatabase.OnRefFollowList += ClearItems;
	}

    public override void OnExitUI()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= UpdatePageInfo;
        LocalPlayerDatabase.OnRefFollowList -= ClearItems;

        ClearItems();
    }


    /// <summary>
    /// 在指定区域内拉取内容
    /// </summary>
	private void RequestPageContent(int startID, int endID)
	{
        // With a toggle that is on, FRIENDS is sent as the type; which request is built still
        // depends on m_FollowType.
        int followType = (int)(m_Toggle == null ? m_FollowType : (m_Toggle.isOn ? FollowType.FRIENDS : m_FollowType));

        if (m_FollowType == FollowType.FOLLOW)
        {
            HttpRequestFollowDetails msg = new HttpRequestFollowDetails();

            msg.followType = followType;
			msg.startID = startID;
			msg.endID = endID;

            m_Pulling = true;
            GameHttpManager.Inst.Send<HttpResponseFollowDetails>(msg, UpdateFollowContent, null, null, true);
        }
        else if (m_FollowType == FollowType.FANS)
        {
            HttpRequestFansDetails msg = new HttpRequestFansDetails();

            msg.followType = followType;
            msg.startID = startID;
            msg.endID = endID;

            m_Pulling = true;
            GameHttpManager.Inst.Send<HttpResponseFansDetails>(msg, UpdateFansContent, null, null, true);
        }
	}

    public void OnListVauleChange()
    {
        // After shifting by the content's scroll offset, a row whose lower edge is above 0 or
        // upper edge is below minus the view height lies outside the view, and its view is hidden.
        float height = m_ViewRect.rect.height;
        for (int i = 0; i < m_Items.Count; ++i)
        {
            float min = m_Items[i].offsetMin.y + m_ContentRect.anchoredPosition.y;
            float max = m_Items[i].offsetMax.y + m_ContentRect.anchoredPosition.y;

            bool beyond = (min > 0 || max < -height);
            ActiveItem(m_Items[i].gameObject, !beyond);
        }
    }

    void ActiveItem(GameObject go, bool active)
    {
        // The row's visible part is its first child, so the row object stays in the layout while
        // hidden.
        GameObject view = go.transform.GetChild(0).gameObject;

        if (view.activeSelf != active)
        {
            view.SetActive(active);
        }
    }

	private void UpdateSearchContent(HttpResponseSearchAccount msg)
	{
		// A response without IDs returns before any row is built.
		if (msg.roleID == null)
		{
			return;
		}

		int itemCount = msg.roleID.Length;
		for (int i = 0; i < itemCount; ++i)
		{
			GameObject go = (GameObject)Instantiate(m_ItemTemplate);
			// Scroll mode uses the number of rows held before this one; paging mode uses the
			// global position, so page 2, 5 per page, i 1 gives 6.
			int itemIdxInPage = m_PageSelector == null ? m_Items.Count : (m_PageSelector.CurrentNum - 1) * m_ItemNumPerPage + i ;
			go.GetComponent<SearchItem>().SetInfo(msg, i, itemIdxInPage, m_FollowType);

			// activate item
			go.gameObject.SetActive(true);

			// set parent
			go.gameObject.transform.SetParent(m_Content, false);

			// cache item rect
			m_Items.Add(go.GetComponent<RectTransform>());
		}

		// A short response marks the end of the list.
		if (msg.roleID.Length < m_PullCount)
		{
			m_PullAll = true;
		}

		m_Pulling = false;
	}

	private void UpdateFansContent(HttpResponseFansDetails msg)
	{
		if (msg.roleID == null)
		{
			return;
		}

        int itemCount = 0;
        if (m_FollowType == FollowType.FANS)
        {
            // For fans at most 5 rows are built per response, while the end check below still uses
            // the full length.
            itemCount = msg.roleID.Length > 5 ? 5 : msg.roleID.Length;
        }
        else
        {
            itemCount = msg.roleID.Length;
        }
		
		for (int i = 0; i < itemCount; ++i)
		{
			GameObject go = (GameObject)Instantiate(m_ItemTemplate);
			int itemIdxInPage = m_PageSelector == null ? m_Items.Count : (m_PageSelector.CurrentNum - 1) * m_ItemNumPerPage + i;
			go.GetComponent<FansItem>().SetInfo(msg, i, itemIdxInPage, m_FollowType);

			// activate item
			go.gameObject.SetActive(true);

			// set parent
			go.gameObject.transform.SetParent(m_Content, false);

			// cache item rect
			m_Items.Add(go.GetComponent<RectTransform>());
		}

		if (msg.roleID.Length < m_PullCount)
		{
			m_PullAll = true;
		}

		m_Pulling = false;

        if (m_NoneBg != null)
        {
            // The empty placeholder shows only when this response and the whole list are empty.
            m_NoneBg.SetActive(itemCount == 0 && m_Items.Count == 0);
        }
    }

	private void UpdateFollowContent(HttpResponseFollowDetails msg)
	{
		if (msg.roleID == null)
		{
			return;
		}

		int itemCount = msg.roleID.Length;
		for (int i = 0; i < itemCount; ++i)
		{
			GameObject go = (GameObject)Instantiate(m_ItemTemplate);
			int itemIdxInPage = m_PageSelector == null ?  m_Items.Count : (m_PageSelector.CurrentNum - 1) * m_ItemNumPerPage + i;
			go.GetComponent<FollowItem>().SetInfo(msg, i, itemIdxInPage, m_FollowType);

			// activate item
			go.gameObject.SetActive(true);

			// set parent
			go.gameObject.transform.SetParent(m_Content, false);

			// cache item rect
			m_Items.Add(go.GetComponent<RectTransform>());
		}

		if (msg.roleID.Length < m_PullCount)
		{
			m_PullAll = true;
		}

		m_Pulling = false;

        if (m_NoneBg != null)
        {
            m_NoneBg.SetActive(itemCount == 0 && m_Items.Count == 0);
        }
    }

	/// <summary>
	/// Returns the list to its starting state: pulling allowed again, content scrolled back to the
	/// start and every row destroyed.
	/// </summary>
	public void ClearItems()
	{
		m_PullAll = false;
		m_Pulling = false;
        //方便实时刷新页面
	    m_PageDirty = true;

	    if (m_ContentRect != null)
	    {
	        m_ContentRect.anchoredPosition = Vector2.zero;
	    }

		for (int i = 0; i < m_Items.Count; ++i)
		{
            Destroy(m_Items[i].gameObject); ;
        }

		m_Items.Clear();
	}

	public void ResetPageIndex()
	{
		if (m_PageSelector != null)
		{
			// Back to page one, keeping the total.
			m_PageSelector.SetPageNum(1, m_PageSelector.TotalNum);
		}
	}

	void UpdatePageInfo()
	{
		if (m_PageSelector != null)
		{
			int totalNum = 0;
            if (m_FollowType == FollowType.FOLLOW && !m_Toggle.isOn)
			{
                // Ceiling division: 12 follows with 5 per page give 3 pages.
                totalNum = (LocalPlayerDatabase.PlayerInfo.followNum + m_ItemNumPerPage - 1) / m_ItemNumPerPage;
			}
			else if (m_FollowType == FollowType.FANS && !m_Toggle.isOn)
			{
                totalNum = (LocalPlayerDatabase.PlayerInfo.fansNum + m_ItemNumPerPage - 1) / m_ItemNumPerPage;
			}
            else if(m_FollowType == FollowType.FOLLOW && m_Toggle.isOn)
            {
                totalNum = ( LocalPlayerDatabase.PlayerInfo.friendNum + m_ItemNumPerPage - 1) / m_ItemNumPerPage;
            }
            else if (m_FollowType == FollowType.FANS && m_Toggle.isOn)
            {
                totalNum = (LocalPlayerDatabase.PlayerInfo.friendNum + m_ItemNumPerPage - 1) / m_ItemNumPerPage;
            }
            else
            {
                totalNum = 0;
            }

            
            // Keeps the current page and updates the total; the selector is hidden when there are
            // no pages.
            m_PageSelector.SetPageNum(m_PageSelector.CurrentNum, totalNum);
            m_PageSelector.gameObject.SetActive(totalNum > 0);
        }
	}

    /// <summary>
    /// 查找玩家条目
    /// </summary>
    public void OnClickSearch()
    {
        // Offline, a confirm dialog is shown and no request is sent.
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.OffLineLogin);
            return;
        }

        // Only names accepted by ValidateName are searched; the list is cleared first so the
        // results replace it.
        if (GameSettings.Inst.ValidateName(m_SearchAccountName.text))
        {
            ClearItems();

            HttpRequestSearchAccount msg = new HttpRequestSearchAccount();
            msg.searchAccountName = m_SearchAccountName.text;
            GameHttpManager.Inst.Send<HttpResponseSearchAccount>(msg, UpdateSearchContent, null, null, true);
        }
    }
}
