/*
 * Ranks screen that owns two tab pages. On entry both pages return to their default tabs, and any
 * change of view tab clears every page's list so that lists reload from the start.
 */
using UnityEngine;

public class RanksUI : UIEventListener {
	
	public UITabPage  m_RanksButtonTabPage;
	public UITabPage  m_RanksViewTabPage;
	public UIScrollRect m_Scrollview;

	private void Awake()
	{
		m_RanksViewTabPage.OnTabChanged.AddListener(OnTabChanged);
	}

	private void OnTabChanged()
	{
		//切换tab的时切换列表，然后清除缓存数据
		for (int i = 0; i < m_RanksViewTabPage.m_Buttons.Count; i++) 
		{
			// Every tab content must carry a RankPageViewUI, or ClearItems below throws.
			RankPageViewUI rankPageViewUI = m_RanksViewTabPage.m_Buttons[i].m_TabContent.GetComponent<RankPageViewUI>();
			rankPageViewUI.ClearItems();
		}
	}

	//进入排行榜界面时显示
    public override void OnEnterUI(int param = 0)
    {
		//根据目标index选中排行榜大分类
		m_RanksButtonTabPage.SetSelectedTabIndex(m_RanksButtonTabPage.m_DefaultTabIndex);
		//根据目标index刷新排行榜内容
		m_RanksViewTabPage.SetSelectedTabIndex(m_RanksViewTabPage.m_DefaultTabIndex);



    }
}
