/*
 * Keeps a scrolling list of wheel reward records of one Type, polling the server on a timer. The
 * first response after OnEnterUI rebuilds the list. Later responses only queue records newer than
 * any already held, and UpdateContent moves one queued record into view per second. Rows are
 * pooled: removed rows are disabled and parked under m_HidePanel, and FindAnItem reuses them
 * before instantiating the template. Child 0 of m_Container stays in place, super rewards sit just
 * below it, and normal rows follow, newest first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RewardPageUI : UIEventListener
{
    public enum Type
    {
        PublicReward,
        MyReward,
        EntityReward,
    }

    public RectTransform m_Container;
    /// <summary>
    /// Upper bound on held records and container rows; at the limit, each new record drops the
    /// oldest normal one.
    /// </summary>
    public int m_CountLimit = 100;
    public RectTransform m_HidePanel;
    public LotteryRecordItem m_RecordItemTemplate;
    public int m_RefreshInterval = 30;
    public Type m_Type;
    public ScrollRect m_ScrollRect;
    public Delegates.VoidCallback m_OnNeedRewardAddress;

    private readonly List<GameMessages.WheelRewardInfo> m_NewRewards = new List<GameMessages.WheelRewardInfo>();
    private readonly List<GameMessages.WheelRewardInfo> m_Rewards = new List<GameMessages.WheelRewardInfo>();
    /// <summary>
    /// Number of super rewards shown; they occupy sibling indexes 1 to m_SuperCount, so normal rows
    /// start at TopSiblingIndex.
    /// </summary>
    private int m_SuperCount;
    /// <summary>
    /// Set on entering the page, so the next response replaces the whole list rather than
    /// appending.
    /// </summary>
    private bool m_FirstRefresh;

    private int TopSiblingIndex
    {
        get { return 1 + m_SuperCount; }
    }
    
    void Awake()
    {
        m_RecordItemTemplate.gameObject.SetActive(false);
    }

    public override void OnEnterUI(int param = 0)
    {
        m_FirstRefresh = true;
        StartRequestRewards();
        InvokeRepeating("UpdateContent", 1, 1);
        ScrollToTop();
    }

    public override void OnExitUI()
    {
        CancelInvoke();
    }

    public void StopRequestRewards()
    {
        CancelInvoke("RequestRewards");
    }

    public void StartRequestRewards()
    {
        CancelInvoke("RequestRewards");
        // The first request comes after half a second, then every m_RefreshInterval seconds;
        // cancelling first keeps a single repeat.
        InvokeRepeating("RequestRewards", 0.5f, m_RefreshInterval);
    }

    public void RequestRewards()
    {
        switch (m_Type)
        {
            case Type.EntityReward:
                GameHttpManager.Inst.Send<GameMessages.HttpResponseWheelFlushRewardEntity>(
                    new GameMessages.HttpRequestWheelFlushRewardEntity(), delegate(GameMessages.HttpResponseWheelFlushRewardEntity response)
                {
                    OnRefreshRewards(response.rewardList);
                });
                break;

            case Type.MyReward:
                GameHttpManager.Inst.Send<GameMessages.HttpResponseWheelFlushRewardMy>(
                    new GameMessages.HttpRequestWheelFlushRewardMy(), delegate(GameMessages.HttpResponseWheelFlushRewardMy response)
                {
                    OnRefreshRewards(response.rewardList);
                });
                // MyReward cancels its own repeat, so it fetches once per StartRequestRewards
                // rather than polling.
                CancelInvoke("RequestRewards");
                break;

            case Type.PublicReward:
                GameHttpManager.Inst.Send<GameMessages.HttpResponseWheelFlushRewardPublic>(
                    new GameMessages.HttpRequestWheelFlushRewardPublic(), delegate(GameMessages.HttpResponseWheelFlushRewardPublic response)
                {
                    OnRefreshRewards(response.rewardList);
                });
                break;
        }
    }

    private void CheckNeedRewardAddress(GameMessages.WheelRewardInfo[] rewards)
    {
        // Only the MyReward page checks, and only once CarnivalUI has set the callback; the first
        // physical prize found raises it once.
        if (m_Type != Type.MyReward || m_OnNeedRewardAddress == null)
        {
            return;
        }
        for (int index = 0; index < rewards.Length; index++)
        {
            LotteryItem item = LocalResources.GetLotteryItem(rewards[index].itemID, rewards[index].itemCount);
            if (item != null && item.Entity == 1)
            {
                m_OnNeedRewardAddress();
                return;
            }
        }
    }

    public void OnRefreshRewards(GameMessages.WheelRewardInfo[] rewards)
    {
        // Sorting oldest first means rows inserted later land above earlier ones, putting the
        // newest at the top.
        System.Array.Sort(rewards, RewardSort);
        if (m_FirstRefresh)
        {
            m_FirstRefresh = false;
            m_Rewards.Clear();
            m_NewRewards.Clear();
            m_SuperCount = 0;
            m_Rewards.AddRange(rewards);
            InitContent();
            CheckNeedRewardAddress(rewards);
        }
        else
        {
            // Only records strictly newer than the newest held or queued time are queued. For
            // example, with 100 as the latest, a record timed 100 is skipped and one timed 101 is
            // queued.
            int lastTime = GetLastTime();
            for (int index = 0; index < rewards.Length; index++)
            {
                var reward = rewards[index];
                if (lastTime < reward.time)
                {
                    m_NewRewards.Add(reward);
                }
            }
        }
    }

    private int GetLastTime()
    {
        // Starts at 0, so with both lists empty every positive time counts as new.
        int lastTime = 0;
        for (int index = 0; index < m_NewRewards.Count; index++)
        {
            if (lastTime < m_NewRewards[index].time)
            {
                lastTime = m_NewRewards[index].time;
            }
        }
        for (int index = 0; index < m_Rewards.Count; index++)
        {
            if (lastTime < m_Rewards[index].time)
            {
                lastTime = m_Rewards[index].time;
            }
        }
        return lastTime;
    }

    private void InitContent()
    {
        // Removes every row except the first child, which stays fixed at the top.
        while (m_Container.childCount > 1)
        {
            Transform tran = m_Container.GetChild(m_Container.childCount - 1);
            InactiveItem(tran);
        }
        for (int index = 0; index < m_Rewards.Count; index++)
        {
            var reward = m_Rewards[index];
            if (reward.isSuperReward)
            {
                m_SuperCount++;
            }
            LotteryRecordItem item = FindAnItem();
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_Container, false);
            // With no super rewards, a normal row goes to index 1, above earlier normal rows;
            // after one super reward, normal rows go to index 2, just below it.
            item.transform.SetSiblingIndex(reward.isSuperReward ? 1 : TopSiblingIndex);
            item.SetInfo(reward.roleID, reward.roleName, reward.itemID, reward.itemCount, reward.time);
        }
    }

    private void UpdateContent()
    {
        if (m_NewRewards.Count <= 0)
        {
            return;
        }
        var reward = m_NewRewards[0];
        if (reward.isSuperReward)
        {
            m_SuperCount++;
        }
        if (m_Rewards.Count >= m_CountLimit)
        {
            // Records are appended in time order, so the first non-super one is the oldest; super
            // records are never dropped here.
            for (int index = 0; index < m_Rewards.Count; index++)
            {
                if (!m_Rewards[index].isSuperReward)
                {
                    m_Rewards.RemoveAt(index);
                    break;
                }
            }
        }
        if (m_Container.childCount >= m_CountLimit)
        {
            // The last child is the bottom row of the list.
            Transform tran = m_Container.GetChild(m_Container.childCount - 1);
            InactiveItem(tran);
        }
        AddItem(reward);
        m_Rewards.Add(reward);
        m_NewRewards.RemoveAt(0);
    }

    private void AddItem(GameMessages.WheelRewardInfo reward)
    {
        LotteryRecordItem item = FindAnItem();
        item.gameObject.SetActive(true);
        item.transform.SetParent(m_Container, false);
        item.transform.SetSiblingIndex(reward.isSuperReward ? 1 : TopSiblingIndex);
        item.SetInfo(reward.roleID, reward.roleName, reward.itemID, reward.itemCount, reward.time);
    }

    private LotteryRecordItem FindAnItem()
    {
        LotteryRecordItem item;
        if (m_HidePanel.childCount > 0)
        {
            Transform tran = m_HidePanel.GetChild(0);
            item = tran.gameObject.GetComponent<LotteryRecordItem>();
        }
        else
        {
            item = Instantiate(m_RecordItemTemplate) as LotteryRecordItem;
        }
        return item;
    }

    private void InactiveItem(Transform tran)
    {
        tran.gameObject.SetActive(false);
        tran.SetParent(m_HidePanel, false);
    }

    private void ScrollToTop()
    {
        // Forcing a canvas update before and after lets the scroll rect use the current layout
        // when it is moved to the top.
        Canvas.ForceUpdateCanvases();
        m_ScrollRect.verticalNormalizedPosition = 1;
        Canvas.ForceUpdateCanvases();
    }

    public static int RewardSort(GameMessages.WheelRewardInfo left, GameMessages.WheelRewardInfo right)
    {
        // Nulls sort first, then records ascend by time.
        if (left == null && right == null)
        {
            return 0;
        }
        else if (left == null)
        {
            return -1;
        }
        else if (right == null)
        {
            return 1;
        }
        return left.time.CompareTo(right.time);
    }

}
