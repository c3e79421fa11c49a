/*
 * Builds the glory road list, one GloryRoadItem per grade table row with spacer objects before
 * certain ids, and keeps it in step with LocalPlayerDatabase's glory road info. Data changes only
 * set m_Dirty; Update then runs UpdateContent, which gives each item a claim status from the best
 * grade and animates the player's head from the cached grade to the current one. m_MyGradeInfo is
 * static and shared with GradeRewardButton, which also seeds and clears it. A login change
 * destroys and rebuilds all items.
 */
using GameMessages;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GloryRoadUI : UIEventListener
{
    public UIBlockBatching m_GradeBatching;
    public GloryRoadItem m_GloryRoadItemPrefab;
    public UIScrollRect m_ScrollView;
    public GloryRoadTreeTrunk m_TreeTrunk;
    public GameObject m_SpacePrefab;

    /// <summary>
    /// Set by info changes and by DelayDirty; consumed at most once per frame in Update.
    /// </summary>
    private bool m_Dirty;
    /// <summary>
    /// True once the list has scrolled to the player's grade; OnExitUI clears it so the next enable
    /// scrolls again.
    /// </summary>
    private bool m_IsScroll;
    //item缓存
    private List<GloryRoadItem> m_GradeItems = new List<GloryRoadItem>();
    private List<GameObject> m_SpaceItems = new List<GameObject>();
    private Dictionary<int, GloryRoadItem> m_GradeItemDict = new Dictionary<int, GloryRoadItem>();
    //根据段位id在grades表的索引
    private Dictionary<int, int> m_GradeIndexDict = new Dictionary<int, int>();

    /// <summary>
    /// Ids that get three spacers placed before them in InitGradeItems.
    /// </summary>
    private int[] m_SpecialGradeIdArray ={7,10,13,18};
    //玩家获得段位。因为grades表规划问题
    public static GradeInfo m_MyGradeInfo;

    void Awake()
    {
        // The prefab is a hidden template; each clone is activated in InitGradeItems.
        m_GloryRoadItemPrefab.gameObject.SetActive(false);

        LocalPlayerDatabase.OnGloryRoadInfoChanged += MarkDirty;
        LocalPlayerDatabase.OnLoginInfoChanged += Reset;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnGloryRoadInfoChanged -= MarkDirty;
        LocalPlayerDatabase.OnLoginInfoChanged -= Reset;
    }

    private void MarkDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
        if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }
    }

    private void Reset()
    {
        m_MyGradeInfo = null;
        for (int i = 0; i < m_GradeItems.Count; i++)
            Destroy(m_GradeItems[i].gameObject);
        for (int i = 0; i < m_SpaceItems.Count; i++)
            Destroy(m_SpaceItems[i]);
        m_GradeItems.Clear();
        m_SpaceItems.Clear();
        m_GradeItemDict.Clear();
        // Rebuilds only while active; otherwise the empty list makes OnEnable build it on the next
        // show.
        if (isActiveAndEnabled)
            InitGradeItems();
    }

    public override void OnExitUI()
    {
        m_IsScroll = false;
    }

    void OnEnable()
    {
        if (LocalPlayerDatabase.GloryRoadInfo == null)
            LocalPlayerDatabase.RefreshGloryRoadInfo(null);

        if (m_GradeItems == null || m_GradeItems.Count <= 0)
        {
            InitGradeItems();
        }

        if (!m_IsScroll)
        {
            m_IsScroll = true;
            // Scroll target is the cached grade, or the player's public grade when nothing is
            // cached.
            if (m_MyGradeInfo == null)
            {
                GradeMappingInfo gradeMapping;
                m_MyGradeInfo = LocalResources.GetGradeInfo(LocalPlayerDatabase.PlayerInfo.publicInfo.grade, out gradeMapping);
            }
          
            ScrollToItemById(m_MyGradeInfo.Id);
        }

        // Marks dirty a frame later so UpdateContent runs after the new items exist.
        StartCoroutine(DelayDirty());
    }

    private void InitGradeItems()
    {
        Debug.Log("<color=green>InitGradeItems</color>");
        if (m_GradeItems == null)
            m_GradeItems = new List<GloryRoadItem>();
        m_GradeItems.Clear();
        m_GradeIndexDict.Clear();
        IdBasedList<GradeInfo> gradeInfoTable = LocalResources.GradeTable;
        int gradeIndex = 0;
        // Positions count every child: with ids 1 to 6 at positions 0 to 5, id 7 gets three
        // spacers and lands at position 9. Id 18 first gets one spacer with its Root hidden, then
        // three more.
        for (int i = 0; i < gradeInfoTable.Count; i++)
        {
            int id = gradeInfoTable[i].Id;
            if (id == 18)
            {
                GameObject item = Instantiate(m_SpacePrefab, m_ScrollView.content.transform, false);
                m_SpaceItems.Add(item);
                item.gameObject.SetActive(true);
                item.transform.Find("Root").gameObject.SetActive(false);

                gradeIndex++;
            }
            if (m_SpecialGradeIdArray.Contains(id))
            {
                for (int j = 0; j < 3; j++)
                {
                    GameObject item = Instantiate(m_SpacePrefab, m_ScrollView.content.transform, false);
                    m_SpaceItems.Add(item);
                    // Of each group of three spacers only the middle one keeps its Root visible.
                    if (j != 1)
                    {
                        item.transform.Find("Root").gameObject.SetActive(false);
                    }
                    item.gameObject.SetActive(true);
                }

                gradeIndex += 3;
            }
            GloryRoadItem itemObj = Instantiate(m_GloryRoadItemPrefab, m_ScrollView.content.transform, false);
            itemObj.gameObject.SetActive(true);
            itemObj.SetInfo(gradeInfoTable[i]);
            m_GradeItems.Add(itemObj);
            m_GradeItemDict[id] = itemObj;
            m_GradeIndexDict[id] = gradeIndex;
          
            ++gradeIndex;
        }

        // Trunk height follows the content once the new children are laid out.
        m_TreeTrunk.SetHeight();
    }
  
    IEnumerator DelayDirty()
    {
        yield return 0;
        MarkDirty();
    }

    /// <summary>
    /// Walks the head one grade at a time: each step jumps toward the next item's column, swaps the
    /// effect, scrolls and hides the old head, taking 1.5 s per step after a 0.5 s start. Every id
    /// from beginId to beginId + spaceCount must be in m_GradeItemDict or the lookup throws.
    /// </summary>
    IEnumerator PlayGradeUp(int beginId, int spaceCount)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 1; i <= spaceCount; i++)
        {
            int targetId = beginId + 1;

            m_GradeItemDict[beginId].ShowGradeUpper(m_GradeItemDict[targetId].m_LayoutType);
            yield return new WaitForSeconds(0.2f);

            m_GradeItemDict[beginId].SetGradeEffect(false);
            yield return new WaitForSeconds(0.2f);

            ScrollToItemById(targetId);
            yield return new WaitForSeconds(0.4f);
            m_GradeItemDict[targetId].SetGradeEffect(true);
            yield return new WaitForSeconds(0.7f);

            m_GradeItemDict[beginId].SetHeadItemShow(false);
            beginId += 1;
            if (i == spaceCount)
            {
                // Only the last item gets the full SetMyGrade with the filled head info.
                m_GradeItemDict[beginId].SetMyGrade(true);
            }
        }
    }

    private void UpdateContent()
    {
        HttpResponseGloryRoadInfo httpResponseGloryRoadInfo = LocalPlayerDatabase.GloryRoadInfo;

        if (httpResponseGloryRoadInfo == null)
        {
            return;
        }
        GradeMappingInfo bestGradeMapping;
        // Unlock is judged against bestGrade, while the head position uses currentGrade below.
        GradeInfo currentGradeInfo = LocalResources.GetGradeInfo(httpResponseGloryRoadInfo.bestGrade, out bestGradeMapping);
        if (m_GradeItems != null)
        {
            for (int i = 0; i < m_GradeItems.Count; i++)
            {
                // Reached grades become claimed or claimable, except id 1, which gets nullReceive;
                // grades above the best are locked.
                if (m_GradeItems[i].m_GradeInfo != null && currentGradeInfo.Id >= m_GradeItems[i].m_GradeInfo.Id)
                {
                    if (httpResponseGloryRoadInfo.receivedGrades.Contains(m_GradeItems[i].m_GradeInfo.Id))
                    {
                        m_GradeItems[i].SetReceivedStatus(GloryRoadItem.ReceiveStatus.alreadyReceive);
                    }
                    else if (m_GradeItems[i].m_GradeInfo.Id > 1)
                    {
                        m_GradeItems[i].SetReceivedStatus(GloryRoadItem.ReceiveStatus.notYetReceive);
                    }
                    else
                    {
                        m_GradeItems[i].SetReceivedStatus(GloryRoadItem.ReceiveStatus.nullReceive);
                    }
                }
                else
                {
                    m_GradeItems[i].SetReceivedStatus(GloryRoadItem.ReceiveStatus.unableRecive);
                }
            }
        }
        GradeMappingInfo gradeMapping;
        GradeInfo gradeInfo = LocalResources.GetGradeInfo(httpResponseGloryRoadInfo.currentGrade, out gradeMapping);
        if (m_MyGradeInfo == null)
            m_MyGradeInfo = gradeInfo;
        if(Debugger.IsNormalLevel)
        {
            Debugger.Log("current grade :" + gradeInfo.Id);
            Debugger.Log("buffer grade:"+m_MyGradeInfo.Id);
        }   
        // Example: cached id 4 and current id 6 play two steps, 4 to 5 and 5 to 6; an equal or
        // lower grade just marks the current item.
        if (gradeInfo.Id > m_MyGradeInfo.Id)
        {
            int times = gradeInfo.Id - m_MyGradeInfo.Id;
            int beginId = m_MyGradeInfo.Id;
            StartCoroutine(PlayGradeUp(beginId, times));
        }
        else
        {
            m_GradeItemDict[gradeInfo.Id].SetMyGrade(true);
        }

        // Cached after the animation starts, so the next update compares against the new grade.
        m_MyGradeInfo = gradeInfo;
    }

    private void ScrollToItemById(int id)
    {
        // Ids near the end scroll to the end; others scroll to their stored position, one less
        // from 8 up, e.g. id 7 at position 9 scrolls to 8. An unknown id leaves index at 0.
        if (id >= m_GradeItems.Count - 2)
            m_ScrollView.ScrollToEnd();
        else
        {
            int index;
            m_GradeIndexDict.TryGetValue(id, out index);
            if (index >= 8)
            {
                index -= 1;
            }
            m_ScrollView.ScrollToItem(index);
        }
    }
}
