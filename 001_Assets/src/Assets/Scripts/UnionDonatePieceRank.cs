/*
 * Shows a union's piece-donation ranking in two views: a short list of the top three entries and a
 * full list of every entry. RequestRank fetches the ranking from the server, and UpdateContent
 * rebuilds both lists from it. Row objects are recycled through one free queue per list, so a
 * refresh reuses rows before it instantiates new ones. OnClickRankMoreBtn switches between the two
 * views by tweening the viewport height. The m_ShowAll and m_Playing flags are shared by the
 * refresh and the toggle, so clicks are ignored while an animation runs.
 */
using System.Collections;
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnionDonatePieceRank : MonoBehaviour {
    public UnionPieceDonateRankItem m_RankItemTemp;
    public UnionPieceDonateRankItem m_RankItemSimpleTemp;
    public Transform m_Content;
    public Transform m_ContentRankSimple;
    public Transform m_ScrollRectRank;
    /// <summary>
    /// Full list. Its CanvasGroup is faded during the toggle, so its alpha is reset to 1 whenever
    /// it is shown again.
    /// </summary>
    public UIScrollRect m_ScrollRectRankAll;
    public RectTransform m_ViewPort;
    public GameObject m_ShowAllBtn;
    public GameObject m_ShowSimpleBtn;
    public GameObject m_EmptyTips;

    private List<UnionPieceDonateRankItem> m_SimpleItems = new List<UnionPieceDonateRankItem>();
    private List<UnionPieceDonateRankItem> m_Items = new List<UnionPieceDonateRankItem>();

    /// <summary>
    /// Hidden rows waiting for reuse, one queue per list. ClearItemList fills them and
    /// UpdateContent drains them before it calls Instantiate.
    /// </summary>
    private Queue<UnionPieceDonateRankItem> m_FreeSimpleItems = new Queue<UnionPieceDonateRankItem>();
    private Queue<UnionPieceDonateRankItem> m_FreeItems = new Queue<UnionPieceDonateRankItem>();

    private RectTransform m_ScrollRect;
    private bool m_ShowAll = false;
    /// <summary>
    /// True while a view-toggle tween is running. OnClickRankMoreBtn returns early while it is set,
    /// and only the tween's OnComplete clears it.
    /// </summary>
    private bool m_Playing = false;

    private void Awake()
    {
        // The templates stay inactive so that only cloned rows are visible. The simple view is the
        // starting view, which matches m_ShowAll being false.
        m_RankItemTemp.gameObject.SetActive(false);
        m_RankItemSimpleTemp.gameObject.SetActive(false);
        m_ScrollRectRank.gameObject.SetActive(true);
        m_ScrollRectRankAll.gameObject.SetActive(false);

        // The size tweens resize the viewport, so this RectTransform decides how tall the visible
        // area is in each view.
        m_ScrollRect = m_ViewPort;
    }

    public void OnTabChanged()
    {
        // Invoke finds the method by its string name, so renaming RequestRank would silently stop
        // the delayed request.
        Invoke("RequestRank", 0.5f);
    }

    public void RequestRank()
    {
        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseUnionPieceRank>(new HttpRequestUnionPieceRank(), (response) =>
        {
            UpdateContent(response);
        });
    }

    private void UpdateContent(HttpResponseUnionPieceRank response)
    {
        // Both lists are returned to their free queues before any rows are taken out again, so
        // rows left over from a longer previous ranking stay hidden.
        ClearItemList(m_SimpleItems);
        ClearItemList(m_Items);

        var rankPlayer = response.rankPlayer;

        {
            bool empty = rankPlayer.Length == 0;
            // The empty tip is shown only in the simple view. The "show all" button needs at least
            // one entry and the simple view.
            m_EmptyTips.SetActive(!m_ShowAll && empty);
            m_ShowAllBtn.SetActive(!empty && !m_ShowAll);

            if (!empty)
            {
                for (int i = 0; i < rankPlayer.Length; i++)
                {
                    UnionPieceDonateRankItem rankItem = (m_FreeItems.Count > 0 ? m_FreeItems.Dequeue() : Instantiate(m_RankItemTemp, m_Content, false));
                    rankItem.SetInfo(rankPlayer[i]);
                    rankItem.gameObject.SetActive(true);
                    m_Items.Add(rankItem);
                    // Only entries 0 to 2 also go to the simple list. For example, five ranked
                    // players give five full rows and three simple rows, and the index i picks the
                    // rank icon.
                    if (i <= 2)
                    {
                        UnionPieceDonateRankItem rankItemSimple = (m_FreeSimpleItems.Count > 0 ? m_FreeSimpleItems.Dequeue() : Instantiate(m_RankItemSimpleTemp, m_ContentRankSimple, false));
                        rankItemSimple.SetInfo(rankPlayer[i]);
                        rankItemSimple.SetRankIcons(i);
                        rankItemSimple.gameObject.SetActive(true);
                        m_SimpleItems.Add(rankItemSimple);
                    }
                }
            }
        }
    }

    public void OnClickRankMoreBtn()
    {
        if (m_Playing)
            return;
        // Collapsing: the full list fades over 0.9 s while the viewport shrinks to 400x206 over
        // 0.6 s. The fade therefore ends after the resize, when the full list is deactivated.
        if (m_ShowAll)
        {
            m_ShowSimpleBtn.SetActive(false);
            m_Playing = true;
            Vector2 size = new Vector2(400, 206);
            m_ScrollRectRankAll.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.9f).OnComplete(() => {
                m_ScrollRectRankAll.gameObject.SetActive(false);
            });
            DOTween.To(() => { return m_ScrollRect.sizeDelta; }, r => { m_ScrollRect.sizeDelta = r; }, size, 0.6f)
                 .SetEase(Ease.OutBack).OnComplete(() =>
                 {
                     // The simple list starts at alpha 0 and fades in over 0.2 s, so it appears
                     // only once the viewport has finished shrinking.
                     m_ScrollRectRank.GetComponent<CanvasGroup>().alpha = 0;
                     m_ScrollRectRank.gameObject.SetActive(true);
                     m_ScrollRectRank.GetComponent<CanvasGroup>().DOFade(1, 0.2f);

                     m_ShowAll = false;
                     m_Playing = false;
                     m_ShowAllBtn.SetActive(true);
                 });
        }
        else
        {
            // Expanding: the lists are swapped at once and the viewport grows to 400x730.
            // m_ShowAll becomes true only when the tween completes.
            m_ShowAllBtn.SetActive(false);
            m_Playing = true;
            m_ScrollRectRank.gameObject.SetActive(false);
            m_ScrollRectRankAll.gameObject.SetActive(true);
            m_ScrollRectRankAll.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            Vector2 size = new Vector2(400, 730);
            DOTween.To(() => { return m_ScrollRect.sizeDelta; }, r => { m_ScrollRect.sizeDelta = r; }, size, 0.6f)
                .SetEase(Ease.OutBack).OnComplete(() =>
                {
                    m_ShowAll = true;
                    m_Playing = false;
                    m_ShowSimpleBtn.SetActive(true);
                });
        }

    }

    private void ClearItemList(List<UnionPieceDonateRankItem> items)
    {
        if (items.Count > 0)
        {
            // The queue is chosen by reference: m_Items goes to m_FreeItems, and any other list
            // goes to m_FreeSimpleItems.
            Queue<UnionPieceDonateRankItem> queue = (items == m_Items ? m_FreeItems : m_FreeSimpleItems);
            for (int i = 0; i < items.Count; i++)
            {
                items[i].gameObject.SetActive(false);
                queue.Enqueue(items[i]);
            }
            items.Clear();
        }
    }
}
