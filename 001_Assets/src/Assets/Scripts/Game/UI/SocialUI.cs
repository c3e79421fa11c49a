/*
 * Top-level social screen holding a tab page whose tabs contain SocialViewUI lists. Every tab
 * change clears every list and puts it back on page one, so each list fetches fresh data on its
 * next Update. Entering the screen asks LocalPlayerDatabase to refresh relation counts and the
 * follow list, then applies a tab index stored earlier by SetActiveTab.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class SocialUI : UIEventListener
{
    /// <summary>
    /// Static so SetActiveTab can be called before the screen is entered; -1 means no pending tab,
    /// and UpdateTabIndex consumes it once.
    /// </summary>
    static int m_ActiveTabID = -1;

    public Text m_Follow;
    public Text m_Fans;

    public UITabPage m_TabPage;

    /// <summary>
    /// Set when player info changes; Update only clears it again.
    /// </summary>
    bool m_Dirty = false;

    private void Awake()
    {
        m_TabPage.OnTabChanged.AddListener(OnTabChanged);
    }

    private void OnTabChanged()
    {
		// 当切换页面时，全部重新拉取新的数据
        for (int i = 0; i < m_TabPage.m_Buttons.Count; ++i)
        {
            SocialViewUI uiScript = m_TabPage.m_Buttons[i].m_TabContent.GetComponent<SocialViewUI>();
            if (uiScript != null)
            {
                uiScript.ClearItems();
                uiScript.ResetPageIndex();
            }
        }
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
        if (m_Dirty)
        {
            m_Dirty = false;
        }
    }

    public override void OnEnterUI(int param = 0)
    {
        // Removed again in OnExitUI so a closed screen gets no events.
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;

        LocalPlayerDatabase.RefreshRelationCount();
        LocalPlayerDatabase.RefreshFollowList();
        UpdateTabIndex();
    }

    public override void OnExitUI()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
    }

    void UpdateItems()
    {
        m_Follow.text = string.Format(Localization.FollowNumFormat, LocalPlayerDatabase.PlayerInfo.followNum);
        m_Fans.text = string.Format(Localization.FansNumFormat, LocalPlayerDatabase.PlayerInfo.fansNum);
    }

    private void UpdateTabIndex()
    {
        if (m_ActiveTabID != -1)
        {
            m_TabPage.SetSelectedTabIndex(m_ActiveTabID);
            // Reset so the stored tab is applied on one entry only.
            m_ActiveTabID = -1;            
        }
    }

    public void SetActiveTab(int tabIndex)
    {
        m_ActiveTabID = tabIndex;
    }
}
