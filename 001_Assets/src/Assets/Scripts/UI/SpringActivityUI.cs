/*
 * Activity page for collecting words and claiming daily rewards. Awake subscribes UpdateStatus to
 * OnSpringActivityInfoChanged and requests fresh info. UpdateStatus redraws the remaining time,
 * the module status tip, per-word counts, exchange button states and word rewards, and rebuilds
 * the daily reward slots from a hidden template. The exchange and daily-collect handlers send a
 * request, show a popup built from the cached info, and then request the info again.
 * SpringActivityUtility holds static queries over the cached activity info.
 */
using System;
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One word slot: m_ExchangeCount copies of item m_DropItemID are needed to exchange.
/// </summary>
public class SpringActivityItem : MonoBehaviour
{
    public int m_ExchangeCount;
    public int m_DropItemID;
}
public class SpringActivityUI : MonoBehaviour
{
    public UnityEngine.UI.Text m_Date;

    [Serializable]
    public class ItemRow
    {
        public List<SpringActivityItem> items;
    }
    /// <summary>
    /// Row i pairs with m_ExchangeWordButtons[i], and set ID n reads wordsRewards[n-1].
    /// </summary>
    public List<ItemRow> m_WordRows;
    public List<DropItemUI> m_WordRewards;
    public List<UIStateItem> m_ExchangeWordButtons;

    public DropItemUI m_DailyRewardTemplate;
    public Transform m_DailyRewardContainer;
	public UIStateItem m_DailyButton;


    public GameObject m_RedPoint1;
    public GameObject m_RedPoint2;

    public CommonRewardPopupUI m_RewardPopup;

    void Awake()
    {
        // The template stays hidden so only its clones are visible.
        if (m_DailyRewardTemplate != null)
            m_DailyRewardTemplate.gameObject.SetActive(false);
        if(m_RedPoint1!=null)
            m_RedPoint1.SetActive(false);
        if (m_RedPoint2 != null)
            m_RedPoint2.SetActive(false);
        LocalPlayerDatabase.OnSpringActivityInfoChanged += UpdateStatus;
        LocalPlayerDatabase.RefreshSpringActivityInfo();
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnSpringActivityInfoChanged -= UpdateStatus;
    }

    void OnEnable()
    {

    }

    void UpdateStatus()
    {
        var info = LocalPlayerDatabase.SpringActivityInfo;
        if (info == null)
            return;
        var time = LocalPlayerDatabase.Settings.collectActivityTime;
        m_Date.text = LocalPlayerDatabase.GetExpiredTime(time.endDate - time.beginDate);
        // A page with word rows reports only the first row's exchange status; a page without rows
        // reports the daily collect status instead.
        if (m_WordRows.Count != 0)
        {
            var canExchange = SpringActivityUtility.CanExchangeAllWords(m_WordRows[0].items);
            ModuleStatusTip.Inst.SetValue(ModuleType.POINT_COLLECT_WORD, canExchange ? 1 : 0);
        }
        else
        {
            var canCollect = SpringActivityUtility.CanCollectDailyRewards();
            ModuleStatusTip.Inst.SetValue(ModuleType.DAILY_COLLECT_WORD, canCollect ? 1 : 0);
        }
        if (m_DailyButton != null)
			m_DailyButton.State = info.isReceive ? 1 : 0;
        for (int i = 0; i < m_WordRows.Count; i++)
        {
            var row = m_WordRows[i];
            var items = row.items;
            foreach (var item in items)
            {
                // Example: 2 collected of 3 needed shows "2/3".
                item.GetComponentInChildren<Text>().text = string.Format("{0}/{1}", SpringActivityUtility.GetCollectedWordCount(item.m_DropItemID), item.m_ExchangeCount);
            }
            if (m_ExchangeWordButtons.Count > i)
                m_ExchangeWordButtons[i].State = SpringActivityUtility.CanExchangeAllWords(m_WordRows[i].items) ? 0 : 1;
        }

        SetRewardsItem(m_WordRewards, info.wordsRewards);

        // Daily slots are destroyed and recreated on every update, one per entry in dailyRewards.
        ClearDailyItems();
        var cacheCount = info.dailyRewards.Length;
        if (m_DailyRewardTemplate != null && m_DailyRewardContainer != null)
        {
            // The post-decrement runs the body exactly Length times; for example, 3 rewards make 3
            // clones.
            while (cacheCount-- > 0)
            {
                var instance = UnityEngine.Object.Instantiate<DropItemUI>(m_DailyRewardTemplate);
                instance.transform.SetParent(m_DailyRewardContainer, false);
                instance.gameObject.SetActive(true);
                m_DailyRewards.Add(instance);
            }
        }
        SetRewardsItem(m_DailyRewards, info.dailyRewards);
    }

    string FormatDate(int timeStamp)
    {
        // Converts the timestamp with a fixed offset of -18000 seconds, then formats the month and
        // day.
        var date = UtcTimeStamp.GetDate(timeStamp, -18000);
        return string.Format(Localization.MonthDayFormat, date.Month, date.Day);
    }


    void SetRewardsItem(List<DropItemUI> rewardItem, ItemInfo[] infos)
    {
        // Loops over the slots, so infos must have at least as many entries as rewardItem.
        for (int i = 0; i < rewardItem.Count; i++)
        {
            rewardItem[i].GetComponent<DropItemUI>().SetInfo(infos[i].itemID, infos[i].itemCount);
        }
    }

    List<DropItemUI> m_DailyRewards = new List<DropItemUI>();
    void ClearDailyItems()
    {
        foreach (var item in m_DailyRewards)
        {
            GameObject.Destroy(item.gameObject);
        }
        m_DailyRewards.Clear();
    }

    public void OnExchangeWordsClicked(int setID)
    {
        // A set ID of 0 or less shows the not-enough-words tip and sends nothing.
        if (setID <= 0)
        {
            UILobby.Current.ShowTips(Localization.TipsSpringWordsNotEnough);
            return;
        }
        var request = new HttpRequestSpringExchangeWords();
        request.id = setID;
        GameHttpManager.Inst.Send<HttpResponseBase>(request,null, () => {
            // Reads the cached info before the refresh below; set ID 1 maps to index 0.
            var rewards = LocalPlayerDatabase.SpringActivityInfo.wordsRewards[setID-1];
            var popup = CommonRewardPopupUI.Show(m_RewardPopup);
            popup.AddDropItem(rewards);
            LocalPlayerDatabase.RefreshSpringActivityInfo();
        }, null, true);
    }

    public void OnCollectDailyClicked(bool collect)
    {
        // false means the reward is already collected.
        if (collect==false)
        {
            UILobby.Current.ShowTips(Localization.TipsSpringDailyRewardCollected);
            return;
        }

        var request = new HttpRequestSpringDailyRewards();
        GameHttpManager.Inst.Send<HttpResponseBase>(request,null,()=>{
            var popup = CommonRewardPopupUI.Show(m_RewardPopup);
            foreach (var reward in LocalPlayerDatabase.SpringActivityInfo.dailyRewards)
            {
                popup.AddDropItem(reward);
            }
            if (m_DailyButton != null)
				m_DailyButton.State = 1;
			LocalPlayerDatabase.RefreshSpringActivityInfo();
        },null,true);
    }
}

public static class SpringActivityUtility
{
    public static int GetCollectedWordCount(int id)
    {
        // Missing info or a missing word list counts as zero words.
        if (LocalPlayerDatabase.SpringActivityInfo == null)
            return 0;
        var info = LocalPlayerDatabase.SpringActivityInfo.collectdWords;
        if (info == null)
            return 0;
        for (int i = 0; i < info.Length; i++)
        {
            // The first entry with a matching ID wins; a word that is absent counts as 0.
            if (info[i].itemID == id)
            {
                return info[i].itemCount;
            }
        }
        return 0;
    }

    public static bool IsDuringActivity()
    {
        return LocalPlayerDatabase.IsDuringActivity(LocalPlayerDatabase.Settings.collectActivityTime);
    }

    public static bool HasWord(int id)
    {
        return GetCollectedWordCount(id) > 0;
    }

    public static bool CanExchangeAllWords(List<SpringActivityItem> list)
    {
        foreach (var item in list)
        {
            // Example: needing 2 of a word with 1 collected returns false; an empty list returns
            // true.
            if (item.m_ExchangeCount > GetCollectedWordCount(item.m_DropItemID))
                return false;
        }
        return true;
    }

    public static bool CanCollectDailyRewards()
    {
        // Returns false while no info is loaded.
        return LocalPlayerDatabase.SpringActivityInfo != null && !LocalPlayerDatabase.SpringActivityInfo.isReceive;
    }
}
