/*
 * Shows the union's piece-return list. A tab change schedules a server request, and its response
 * rebuilds the list from pooled rows. The rows reuse the donation-rank row type and go back to a
 * single free queue on each refresh.
 */
using System.Collections;
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class UnionDonateReturnList : MonoBehaviour {
    public UnionPieceDonateRankItem m_RankItemTemp;
    public Transform m_Content;
    public UIScrollRect m_ScrollView;
    public GameObject m_EmptyTips;

    private List<UnionPieceDonateRankItem> m_Items = new List<UnionPieceDonateRankItem>();
    private Queue<UnionPieceDonateRankItem> m_FreeItems = new Queue<UnionPieceDonateRankItem>();

    void Awake()
    {
        m_RankItemTemp.gameObject.SetActive(false);
    }

    public void OnTabChanged()
    {
        // The request runs 0.2 s later through Invoke by method name, while the scroll reset
        // happens right away. Renaming RequestReturnList would break the delayed call.
        Invoke("RequestReturnList", 0.2f);
        m_ScrollView.ScrollToItem(0, false);
    }

    public void RequestReturnList()
    {
        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseUnionPieceReturn>(new HttpRequestUnionPieceReturn(), (response) => {

            UpdateContent(response);
        });
    }

    private void UpdateContent(HttpResponseUnionPieceReturn response)
    {
        ClearItemList(m_Items);

        var returnPlayer = response.returnPlayer;
        {
            bool empty = returnPlayer.Length == 0;
            // Unlike the rank view, the empty tip here depends only on whether the response has
            // entries.
            m_EmptyTips.SetActive(empty);

            if (returnPlayer.Length > 0)
            {
                for (int i = 0; i < returnPlayer.Length; i++)
                {
                    UnionPieceDonateRankItem rankItem = (m_FreeItems.Count > 0 ? m_FreeItems.Dequeue() : Instantiate(m_RankItemTemp, m_Content, false));
                    rankItem.SetInfo(returnPlayer[i]);
                    rankItem.gameObject.SetActive(true);
                    m_Items.Add(rankItem);
                }
            }
        }
    }

    /// <summary>
    /// Hides every current row and queues it in m_FreeItems for UpdateContent to take back out. A
    /// call on an empty list does nothing.
    /// </summary>
    private void ClearItemList(List<UnionPieceDonateRankItem> items)
    {
        if (items.Count > 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].gameObject.SetActive(false);
                m_FreeItems.Enqueue(items[i]);
            }
            items.Clear();
        }
    }
}
