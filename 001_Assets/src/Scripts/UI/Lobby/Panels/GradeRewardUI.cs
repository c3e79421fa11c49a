/*
 * Lobby panel with tabs for glory road and grade activity. OnEnterUI shows each entry according to
 * settings, fetches glory road info, then grade activity info, then marks dirty; Update then
 * selects a default tab once both are loaded. Selecting a tab sets the title and initializes that
 * tab's content.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradeRewardUI : UIEventListener
{
    public Text m_Title;
    public UITabPage m_TabPage;

    private bool m_Dirty;
    private UILobbyElement m_UILobbyElement;

    public GameObject m_GloryRoadEntry;
    public GameObject m_GradeActivityEntry;

    private void Awake()
    {
        m_UILobbyElement = GetComponent<UILobbyElement>();
        m_TabPage.OnTabChanged.AddListener(OnTabChanged);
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

    public override void OnEnterUI(int param = 0)
    {
        m_GloryRoadEntry.SetActive(IsShowGloryRoad());
        m_GradeActivityEntry.SetActive(IsShowGradeActivity());
        // Requests are chained so MarkDirty runs only after both replies.
        LocalPlayerDatabase.RefreshGloryRoadInfo(delegate ()
        {
            LocalPlayerDatabase.RefreshGradeActivityInfo(MarkDirty);
        });
    }

    private void UpdateContent()
    {
        // Tab selection waits until both infos are loaded; otherwise this pass is dropped until
        // the next MarkDirty.
        if (LocalPlayerDatabase.GloryRoadInfo == null || LocalPlayerDatabase.GradeActivityInfo == null)
        {
            return;
        }

        m_TabPage.SetSelectedTabIndex(GetDefaultSelectedTabIndex());
    }

    private void OnTabChanged()
    {
        int tabIndex = m_TabPage.GetSelectedTabIndex();

        if (tabIndex != -1)
        {
            // Tab button text may hold line breaks; the title shows it on one line.
            m_Title.text = m_TabPage.m_Buttons[tabIndex].m_Text.text.Replace("\n", " ");
            GameObject tabContent = m_TabPage.m_Buttons[tabIndex].m_TabContent;
            if (tabContent != null)
            {
                TabPageAnchor tabPageAnchor = tabContent.GetComponent<TabPageAnchor>();
                // Initialize receives this panel's UILobbyElement, and the object it returns is
                // activated.
                if (tabPageAnchor != null)
                    tabPageAnchor.Initialize(m_UILobbyElement).SetActive(true);
            }
        }
    }

    private int GetDefaultSelectedTabIndex()
    {
        // Returns 1 only when grade activity is the sole feature shown, or both are shown and only
        // grade activity has claimable rewards; every other case returns 0.
        int defaultTabIndex = 0;
        if (IsShowGloryRoad() && IsShowGradeActivity())
        {
            if (LocalPlayerDatabase.CanReceivedGloryRoadRewards() && LocalPlayerDatabase.CanReceivedGradeActivityRewards())
            {
                defaultTabIndex = 0;
            }
            else if (LocalPlayerDatabase.CanReceivedGloryRoadRewards())
            {
                defaultTabIndex = 0;
            }
            else if (LocalPlayerDatabase.CanReceivedGradeActivityRewards())
            {
                defaultTabIndex = 1;
            }
            else
            {
                defaultTabIndex = 0;
            }
        }
        else if (IsShowGloryRoad())
        {
            defaultTabIndex = 0;
        }
        else if (IsShowGradeActivity())
        {
            defaultTabIndex = 1;
        }
        else
        {
            defaultTabIndex = 0;
        }
        Debug.Log("defaultTabIndex:" + defaultTabIndex);
        return defaultTabIndex;
    }

    private bool IsShowGloryRoad()
    {
        return LocalPlayerDatabase.Settings.isOpenGloryRoad;
    }

    private bool IsShowGradeActivity()
    {
        return LocalPlayerDatabase.Settings.isOpenGradeActivity;
    }
}
