/*
 * Lists the player's past store purchases in pages loaded from the server. Enabling the list
 * starts from index 0. Scrolling to the bottom requests the next batch from the current index,
 * until an empty response ends loading.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommonStoreRecord : MonoBehaviour
{
    /// <summary>
    /// Offset of the next record to request; grows by each batch's length.
    /// </summary>
    int index = 0;
    public GameObject m_recordItem;
    public Transform content;
    public UIScrollRect scrollRect;
    public UIBlockBatching m_BlockBatching;
    /// <summary>
    /// Cleared before each request and set again only when a non-empty batch arrives. This blocks
    /// repeat requests while one is in flight and stops paging after an empty reply.
    /// </summary>
    private bool haveMoreRecord = true;

    void OnEnable()
    {
        index = 0;
        haveMoreRecord = true;
        GetMoreRecord();
    }

    void OnDisable()
    {
        // Resets the scrollbar to the top (value 1) so the next opening starts from the first
        // records.
        scrollRect.verticalScrollbar.value = 1;
        m_BlockBatching.Clear();
    }

    private void GetMoreRecord()
    {
        if(!haveMoreRecord)
        {
            return;
        }

        // Only the first page clears old rows; later pages append to them.
        if(index == 0)
        {
            m_BlockBatching.Clear();
        }

        var request = new GameMessages.HttpRequestCommonStoreRecords();
        request.startIndex = index;
        haveMoreRecord = false;
        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseCommonStoreRecords>(request, response =>
        {
            if(response.records != null && response.records.Length > 0)
            {
                haveMoreRecord = true;
                InstantiateListItem(response.records);
                index += response.records.Length;
            }
            else
            {
                haveMoreRecord = false;
            }
        });
    }

    /// <summary>
    /// Adds one row per record from the m_recordItem template, then reads each record's date and
    /// drop item.
    /// </summary>
    private void InstantiateListItem(GameMessages.CommonStoreRecords[] m_records)
    {
        m_BlockBatching.AddRange(m_records.Length, m_recordItem.gameObject);

        for(int i = 0; i < m_records.Length; ++i)
        {
            var date = UtcTimeStamp.GetDate(m_records[i].time, -18000);
            var timeStr = string.Format("{0:M}",date);
            var dropItem = LocalResources.DropItemTable.Get(m_records[i].id);
        }
    }

    /// <summary>
    /// A vertical scrollbar value of 0 means the list is at the bottom, which triggers the next
    /// page.
    /// </summary>
    public void OnListViewVerticalScrollbarValueChanged(float value)
    {
        if (value != 0.0f)
            return;

        GetMoreRecord();
    }
}
