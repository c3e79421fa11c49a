/*
 * Loads the player's wheel reward records into a batched list, one page at a time.
 * RefreshMyRewardList restarts from index 0. Each scroll to the bottom asks for the next page from
 * m_index, the number of records already shown.
 */
using UnityEngine;

public class TurnMyRewardPage : MonoBehaviour
{

    public LotteryRecordItem m_RecordItemTemp;
    public Transform m_Content;
    public UIScrollRect m_ScrollRect;
    public UIBlockBatching m_BlockBatching;
    private int m_index = 0;
    /// <summary>
    /// Cleared while a request is in flight and after an empty reply, so scroll events then send
    /// nothing.
    /// </summary>
    private bool m_haveMoreItem = true;


    void Awake()
    {
        m_RecordItemTemp.gameObject.SetActive(false);
    }

    public void RefreshMyRewardList()
    {
        this.m_index = 0;
        m_haveMoreItem = true;
        RequestRewardItem();
    }

    void OnDisable()
    {
        // A value of 1 is the top of a vertical scrollbar.
        m_ScrollRect.verticalScrollbar.value = 1;
    }

    void RequestRewardItem()
    {
        if (m_haveMoreItem)
        {
            if (m_index == 0)
            {
                m_BlockBatching.Clear();
            }

            GameMessages.HttpRequestWheelFlushRewardMy request = new GameMessages.HttpRequestWheelFlushRewardMy();
            request.startIndex = this.m_index;
            m_haveMoreItem = false;
            GameHttpManager.Inst.Send<GameMessages.HttpResponseWheelFlushRewardMy>(request, delegate (GameMessages.HttpResponseWheelFlushRewardMy response)
            {
                if (response.rewardList != null && response.rewardList.Length > 0)
                {
                    m_haveMoreItem = true;
                    InstantiateItem(response.rewardList);
                    // m_index moves only after InstantiateItem, which uses it as the first slot of
                    // the new rows: with 20 shown and 10 received, slots 20 to 29 are filled and
                    // m_index becomes 30.
                    m_index += response.rewardList.Length;
                }
                else
                {
                    m_haveMoreItem = false;
                }
            });
        }
    }


    void InstantiateItem(GameMessages.WheelRewardInfo[] rewardItems)
    {
        m_BlockBatching.AddRange(rewardItems.Length, m_RecordItemTemp.gameObject);
        for (int i = 0; i < rewardItems.Length; i++)
        {
            GameMessages.WheelRewardInfo info = rewardItems[i];
            m_BlockBatching.m_ActiveObjects[i + m_index].GetComponent<LotteryRecordItem>().SetInfo(info.roleID,info.roleName, info.itemID, info.itemCount, info.time,info.isSuperReward);
        }
    }

    public void OnScrollViewValueChange(float value)
    {
        // 0 is the bottom of the vertical scroll.
        if (value == 0)
        {
            RequestRewardItem();
        }
    }
}
