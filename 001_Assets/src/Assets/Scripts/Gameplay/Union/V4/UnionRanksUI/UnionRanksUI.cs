/*
 * Each tab change clears every RankPageViewUI tab and sets its scroll area's bottom offset to 83.5
 * inside a union or -30 otherwise. Entering the UI reselects the default tab.
 */
using UnityEngine;

public class UnionRanksUI : UIEventListener
{
    public UITabPage m_TabPage;

    void Awake()
    {
        m_TabPage.OnTabChanged.AddListener(OnTabChanged);
    }

    void OnTabChanged()
    {
        for (int i = 0; i < m_TabPage.m_Buttons.Count; ++i)
        {
            var p = m_TabPage.m_Buttons[i].m_TabContent.GetComponent<RankPageViewUI>();
            p.ClearItems();

            var trans = p.m_UIDataScrollView.m_ScrollRect.GetComponent<RectTransform>();
            trans.offsetMin = LocalDataCenter.InUnion ? new Vector2(trans.offsetMin.x, 83.5f) : new Vector2(trans.offsetMin.x, -30);
        }
    }

    public override void OnEnterUI(int param)
    {
        m_TabPage.SetSelectedTabIndex(m_TabPage.m_DefaultTabIndex);
    }
}
