/*
 * Builds the union join-request list from a hidden template row. Each enable refetches the list
 * and rebuilds all rows. Rows that are accepted or rejected shrink away and stay hidden until the
 * next rebuild destroys them.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UnionReviewUI : MonoBehaviour
{
    public UnionReviewItem m_UnionReviewItemTemp;
    public Transform m_Content;
    private List<UnionReviewItem> m_ItemList = new List<UnionReviewItem>();

    private void OnEnable()
    {
        //刷新审核表单
        TryRefreshUnionReviewList();
    }

    private void Start()
    {
        m_UnionReviewItemTemp.gameObject.SetActive(false);
    }

   //尝试刷新审核列表
    public void TryRefreshUnionReviewList()
    {
        LocalPlayerDatabase.RefreshUnionReviewList(() =>
        {
            var info = LocalPlayerDatabase.UnionReviewList;
            UpdateContent(info);
        });
    }

    //工会信息
    private void UpdateContent(GameMessages.HttpResponseUnionReviewList response)
    {
        // Clearing first keeps repeated refreshes from stacking duplicate rows. A null list leaves
        // the panel empty.
        ClearItemList();
        if (response.reviewList == null)
        {
            return;
        }

        foreach (var info in response.reviewList)
        {
            var item = Instantiate(m_UnionReviewItemTemp, m_Content, false);
            item.SetInfo(info);

            m_ItemList.Add(item);
            // The template is kept inactive, so each clone is switched on only after its data is
            // set.
            item.gameObject.SetActive(true);
        }
    }

    //清理列表
    private void ClearItemList()
    {
        if (m_ItemList.Count > 0)
        {
            for (var i = 0; i < m_ItemList.Count; i++)
            {
                Destroy(m_ItemList[i].gameObject);
            }

            m_ItemList.Clear();
        }
    }

    //删除审核表
    public void DeleteReviewItem(UnionReviewItem item)
    {
        if (item != null)
        {
            // Shrinks the row to zero over 0.2 seconds and then deactivates it. The row stays in
            // m_ItemList until ClearItemList destroys it.
            item.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() => 
            {
                item.gameObject.SetActive(false);
            });
        }
    }
}
