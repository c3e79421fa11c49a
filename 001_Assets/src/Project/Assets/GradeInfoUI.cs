/*
 * Season grade browser. It shows a page of m_ItemCountInView grade columns from
 * LocalResources.GradeTable, the player's current grade, the season name and a two-digit countdown
 * to month end. Paging rewrites a fixed set of reused columns in ScrollToItemDirect rather than
 * moving the scroll content, and the page start is clamped so the window stays inside the table.
 * The page opens on the player's grade both shortly after Start and on each OnEnterUI. A
 * player-info subscription refreshes the header grade and is removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GradeInfoUI : UIEventListener
{
    //配置部分
    public UIScrollRect m_ScrollView;
    public RectTransform m_Content;
    public RectTransform m_Viewport;
    public float m_Offset;
    public GradeInfoItem m_GradeInfoItem;

    //当前信息部分
    public Text m_SeasonNameTxt;                          //赛季月份名
    public GradeItem m_CurrentGradeItem;
    public Text m_SummaryLeftDays1;                       //赛季结算倒计时天数
    public Text m_SummaryLeftDays2;
    public Text m_NewSeasonGradeDesc;

    private float m_ElementHeight;
    private float m_ElementWidth;
    private GradeInfo m_MyGradeInfo;
    private int m_LeftItemIdx;

    private List<GradeInfoItem> m_GradeItems = new List<GradeInfoItem>();

    public int m_ItemCountInView = 5;                       //单个界面的Grade个数

    public GameObject m_PreButton;
    public GameObject m_NextButton;

    public float m_ScrollLeftHeightScale = 1.0f;
    public float m_ScrollRightHeightScale = 1.0f;
    // Use this for initialization
    void Start()
    {
        // Base height of a column background; OnValueChanged scales from this value.
        m_ElementHeight = m_GradeInfoItem.m_Bg.gameObject.GetComponent<RectTransform>().sizeDelta.y;
        // Example: a 1000-wide viewport with 5 items gives 200-wide columns.
        m_ElementWidth = m_Viewport.rect.width / m_ItemCountInView;
        m_GradeInfoItem.gameObject.SetActive(false);

        //当前赛季信息
        GradeMappingInfo gradeMapping;
        m_MyGradeInfo = LocalResources.GetGradeInfo(LocalPlayerDatabase.PlayerInfo.publicInfo.grade, out gradeMapping);
        m_NewSeasonGradeDesc.text = m_MyGradeInfo.NewSeasonGradeDesc1;
        m_CurrentGradeItem.SetGrade(gradeMapping.Id);
        // Invoke looks the method up by name, so renaming ScrollToMyGrade would silently stop this
        // call.
        Invoke("ScrollToMyGrade", 0.1f);

        //赛季月份
        int curDateMonth = UtcTimeStamp.NowDateTime.Month;          //当前月份
        m_SeasonNameTxt.text = LocalPlayerDatabase.GetSeasonStr(curDateMonth);
        //赛季结算倒计时
        int nextmothTime = UtcTimeStamp.NextMonthTimeStampUnix;
        float leftTime = ((nextmothTime - UtcTimeStamp.Now) * 1.0f / UtcTimeStamp.DAYSECOND);
        // Clamped to 0..31, then rounded up: 3.2 days shows as 4.
        leftTime = Mathf.Ceil(Mathf.Clamp(leftTime, 0, 31));
        SetSummaryLeftDays((int)leftTime);
        // Paired with the removal in OnDestroy so the static event stops calling this UI once it
        // is destroyed.
        LocalPlayerDatabase.OnPlayerInfoChanged += OnGradeChanged;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= OnGradeChanged;
    }

    public override void OnEnterUI(int param = 0)
    {
        base.OnEnterUI(0);
        ScrollToMyGrade();
    }

    public void OnNextPage()
    {
        // Moves a full page; ScrollToItemDirect clamps any overshoot.
        ScrollToItemDirect(m_LeftItemIdx + m_ItemCountInView);
    }

    public void OnPrePage()
    {
        ScrollToItemDirect(m_LeftItemIdx - m_ItemCountInView);
    }

    void ScrollToItemDirect(int idx)
    {
        if (m_Content == null)
        {
            return;
        }

        idx = Mathf.Max(idx, 0);
        // Example: with 20 grades and 5 per page, a requested 18 becomes 15, so the page shows
        // rows 15 to 19.
        idx = Mathf.Min(idx, LocalResources.GradeTable.Count - m_ItemCountInView);

        // Columns are created lazily up to m_ItemCountInView and then reused in order; only their
        // contents change between pages.
        for (int i = 0; i < m_ItemCountInView; i++)
        {
            GradeInfoItem item;
            if (i < m_GradeItems.Count)
            {
                item = m_GradeItems[i];
            }
            else
            {
                item = Instantiate(m_GradeInfoItem);
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_Content, false);
                m_GradeItems.Add(item);
            }
            GradeInfo gradeInfo = LocalResources.GradeTable[idx + i];
            GradeMappingInfo gradeMapping = LocalResources.GetGradeMappingByGradeId(gradeInfo.Id);
            item.SetInfo(gradeInfo, gradeMapping, m_MyGradeInfo.Id == gradeInfo.Id);
            item.name += gradeInfo.Id;
        }
        // Each arrow hides at its end of the table.
        m_PreButton.SetActive(idx > 0);
        m_NextButton.SetActive(idx < LocalResources.GradeTable.Count - m_ItemCountInView);
        m_LeftItemIdx = idx;
        // Reapplies the background heights to the new contents.
        OnValueChanged();
    }

    void ScrollToItem(int idx)
    {
        if (m_ScrollView != null)
        {
            idx = Mathf.Max(idx, 0);
            idx = Mathf.Min(idx, m_GradeItems.Count - m_ItemCountInView);
            // Shifts the content left one column width per index, but no further than content
            // width minus viewport width.
            float x = -m_ElementWidth * idx;
            float minx = -m_ScrollView.content.rect.width + m_ScrollView.viewport.rect.width;
            m_ScrollView.content.anchoredPosition = new Vector2(Mathf.Max(x, minx), m_ScrollView.content.anchoredPosition.y);
            m_PreButton.SetActive(idx > 0);
            m_NextButton.SetActive(idx < m_GradeItems.Count - m_ItemCountInView);
            m_LeftItemIdx = idx;
        }
    }

    public void ScrollToMyGrade()
    {
        if (m_MyGradeInfo != null)
        {
            // The grade Id is used as a 1-based row number, so Id 7 starts the page at row 6
            // before clamping.
            ScrollToItemDirect(m_MyGradeInfo.Id - 1);
        }
    }
    void SetSummaryLeftDays(int day)
    {
        // Splits the value into tens and units digits: 27 gives "2" and "7"; the clamp to 31 keeps
        // the value to two digits.
        m_SummaryLeftDays1.text = (day / 10).ToString();
        m_SummaryLeftDays2.text = (day % 10).ToString();
    }

    void OnGradeChanged()
    {
        //当前赛季信息
        GradeMappingInfo gradeMapping;
        // Only the header is refreshed here; column highlights change on the next page change.
        m_MyGradeInfo = LocalResources.GetGradeInfo(LocalPlayerDatabase.PlayerInfo.publicInfo.grade, out gradeMapping);
        m_NewSeasonGradeDesc.text = m_MyGradeInfo.NewSeasonGradeDesc1;
        m_CurrentGradeItem.SetGrade(gradeMapping.Id);
    }

    public void OnValueChanged()
    {
        // Equal scales mean a uniform height, so nothing needs adjusting.
        if (m_ScrollLeftHeightScale == m_ScrollRightHeightScale)
        {
            return;
        }
        float leftPos = Mathf.Abs(m_Content.anchoredPosition.x);
        // Only content at rest or dragged left is handled; a positive x leaves heights unchanged.
        if (m_Content.anchoredPosition.x <= 0)
        {
            for (int i = 0; i < m_GradeItems.Count; i++)
            {
                GradeInfoItem g = m_GradeItems[i];
                float itemPos = i * m_ElementWidth;
                // Picks columns overlapping the view: the right edge is past the view's left edge
                // and the left edge is before its right edge.
                if (leftPos <= itemPos + m_ElementWidth)
                {
                    if (itemPos <= leftPos + m_Viewport.rect.width)
                    {
                        //0开始增加，到1的时候已经完全显示
                        float itemStartScale = (itemPos - leftPos - m_Offset) / (m_Viewport.rect.width - 2 * m_Offset);
                        float nextScale = m_ScrollLeftHeightScale + (m_ScrollRightHeightScale - m_ScrollLeftHeightScale) * Mathf.Clamp(itemStartScale, 0, 1);
                        // Keeps the current width; only the height changes.
                        g.BgRectTransform.sizeDelta = new Vector2(g.BgRectTransform.rect.width, m_ElementHeight * nextScale);
                    }
                }
            }
        }
    }
}
