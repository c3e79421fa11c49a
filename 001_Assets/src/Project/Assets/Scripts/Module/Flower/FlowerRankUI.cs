/*
 * Paged flower ranking for the local player or, after UseOtherPlayerInfo, another player, split
 * into fixed top slots (m_FirstRankItems) and spawned rows below them. Enabling the panel clears
 * everything and marks it dirty. Update turns the dirty flag into one RequestPageContent call, so
 * several MarkDirty calls in one frame cost a single refresh. RequestPageContent recomputes the
 * page count from the sender count, then requests the top ranks and the current page separately;
 * their replies fill the slots and rebuild the rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowerRankUI : MonoBehaviour
{
    public enum RankType
    {
        Total = 0,
        Week = 1,
    }

    public UIPageSelector m_PageSelector;
    public int m_ItemNumPerPage = 5;
    public FlowerRankItem m_ItemTemplate;
    public Transform m_Content;
    public GameObject m_Empty;
    public GameObject m_NoneEmpty;
    public RankType m_RankType;
    public FlowerRankItem[] m_FirstRankItems;
    public Delegates.VoidCallback OnFlowerRankSelected;

    private List<FlowerRankItem> m_Items = new List<FlowerRankItem>();
    private bool m_Dirty;
    /// <summary>
    /// Zero means the local player's data is shown; any other ID selects m_OtherPlayerInfo.
    /// </summary>
    private uint m_OtherPlayerID = 0;  //是否是查看其他玩家数据
    private int m_FlowerSendNum = 0;
    private GameMessages.HttpResponsePlayerInfo m_OtherPlayerInfo = null;

    void Awake()
    {
        m_ItemTemplate.gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_Dirty)
        {
            RequestPageContent();
            m_Dirty = false;
        }
    }

    void OnEnable()
    {
        // Resets to page 1 with zero pages until UpdatePageInfo supplies the real count.
        m_PageSelector.SetPageNum(1, 0);
        m_Empty.SetActive(false);
        m_NoneEmpty.SetActive(false);
        ClearItems();
        for (int i = 0; i < m_FirstRankItems.Length; i++)
        {
            m_FirstRankItems[i].gameObject.SetActive(false);
        }
        MarkDirty();
    }

    private void RequestPageContent()
    {
        UpdatePageInfo();
        if (m_FlowerSendNum > 0)
        {
            if (m_PageSelector.TotalNum > 0)
            {
                GameMessages.HttpRequestFlowerDetails msg = new GameMessages.HttpRequestFlowerDetails();
                msg.type = (int)m_RankType;
                msg.requestRoleID = m_OtherPlayerID != 0 ? m_OtherPlayerID : LocalPlayerDatabase.LoginInfo.roleID;
                // Rows start after the top slots. Example: with 3 top slots and 5 rows per page,
                // page 2 gives startID 3 + 5 + 1 = 9 and endID 13.
                msg.startID = m_FirstRankItems.Length + (m_PageSelector.CurrentNum - 1) * m_ItemNumPerPage + 1;
                msg.endID = msg.startID + m_ItemNumPerPage - 1;
                // startID is passed along so that row ranks continue from the first ID requested.
                GameHttpManager.Inst.Send<GameMessages.HttpResponseFlowerDetails>(msg, (response) => { this.UpdateContent(response, msg.startID); });
            }
            if (m_FirstRankItems.Length > 0)
            {
                GameMessages.HttpRequestFlowerDetails msg = new GameMessages.HttpRequestFlowerDetails();
                msg.type = (int)m_RankType;
                msg.requestRoleID = m_OtherPlayerID != 0 ? m_OtherPlayerID : LocalPlayerDatabase.LoginInfo.roleID;
                msg.startID = 1;
                msg.endID = m_FirstRankItems.Length;
                GameHttpManager.Inst.Send<GameMessages.HttpResponseFlowerDetails>(msg, UpdateFirstRanks);
            }
            m_Empty.SetActive(false);
            m_NoneEmpty.SetActive(true);
        }
        else
        {
            m_Empty.SetActive(true);
            m_NoneEmpty.SetActive(false);
        }
        if (OnFlowerRankSelected != null)
        {
            OnFlowerRankSelected.Invoke();
        }
    }

    private void UpdateFirstRanks(GameMessages.HttpResponseFlowerDetails msg)
    {
        // The response arrays are parallel and must not have more entries than there are slots,
        // and any slots beyond the response length are hidden.
        for (int i = 0; i < msg.publicInfo.Length; i++)
        {
            m_FirstRankItems[i].SetInfo(msg.publicInfo[i], msg.flowerNum[i], msg.roleID[i], 1 + i);
            m_FirstRankItems[i].gameObject.SetActive(true);
        }
        for (int i= msg.publicInfo.Length;i< m_FirstRankItems.Length;i++)
        {
            m_FirstRankItems[i].gameObject.SetActive(false);
        }
    }

    private void UpdateContent(GameMessages.HttpResponseFlowerDetails msg, int rankStart)
    {
        // Old rows are destroyed first, so each reply replaces the page instead of adding to it.
        ClearItems();
        for (int i = 0; i < msg.publicInfo.Length; i++)
        {
            FlowerRankItem item = (FlowerRankItem)Instantiate(m_ItemTemplate);
            item.SetInfo(msg.publicInfo[i], msg.flowerNum[i], msg.roleID[i], rankStart + i);
            item.gameObject.SetActive(true);
            item.gameObject.transform.SetParent(m_Content, false);
            m_Items.Add(item);
        }
        Debugger.Log(this.name + ":UpdateContent");
    }

    void UpdatePageInfo()
    {
        GameMessages.HttpResponsePlayerInfo info = m_OtherPlayerID != 0 ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;
        m_FlowerSendNum = m_RankType == RankType.Week ?info.flowerSenderWeekNum : info.flowerSenderNum;
        // Ceiling division over the senders left after the top slots. Example: 12 senders, 3 slots
        // and 5 per page give (12-3+4)/5 = 2 pages; with 10 slots and 1 sender the result is -1,
        // which is clamped to 0.
        int pageNum = Mathf.Max(0, (m_FlowerSendNum - m_FirstRankItems.Length + m_ItemNumPerPage - 1) / m_ItemNumPerPage);
        m_PageSelector.SetPageNum(m_PageSelector.CurrentNum, pageNum);
    }

    private void ClearItems()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            Destroy(m_Items[i].gameObject);
        }
        m_Items.Clear();
    }
    public void UseOtherPlayerInfo(uint id, GameMessages.HttpResponsePlayerInfo info)
    {
        m_OtherPlayerID = id;
        m_OtherPlayerInfo = info;
        MarkDirty();
    }

    public void MarkDirty()
    {
        m_Dirty = true;
    }
}
