/*
 * Loads union news in pages and lists it with one prefab per news type. TryRefreshUnionNewsList
 * asks LocalPlayerDatabase for news from offset m_Index, and its callback only marks the page
 * dirty, so Update builds rows from UnionNewsList on the next frame. m_haveMorItem stays false
 * while a request is pending and after an empty page, so scrolling can't start another load.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnionNewPage : MonoBehaviour  {
    public GameObject         m_NoNewTips;
    public UnionNewItem[]     m_UnionNewItemTemp;
    public Transform          m_Content;
    public UIScrollRect m_ScrollRect;
    private List<UnionNewItem> m_ItemList = new List<UnionNewItem>();

    /// <summary>
    /// Number of news loaded so far, used as the next request's offset.
    /// </summary>
    int                       m_Index = 0;
    bool                      m_Dirty = false;
    bool                      m_haveMorItem = true;

    void MakeDirty() {
        m_Dirty = true;
    }

    void Update() {
        if ( m_Dirty ) {       
            m_Dirty = false;         
            this.UpdateContent(LocalPlayerDatabase.UnionNewsList.unionNews); 
        }
    }
    void Start()
    {
        m_NoNewTips.SetActive(false);
    }





    public void OnTabChanged()
    {
        m_Index = 0;
        m_haveMorItem = true;
        TryRefreshUnionNewsList();
    }
    void TryRefreshUnionNewsList()
    {
        if (m_haveMorItem)
        {

            if (m_Index == 0)
            {
                // Offset 0 is a fresh load, so old rows are destroyed first.
                ClearItemList();
            }
            m_haveMorItem = false;

            LocalPlayerDatabase.RefreshUnionNewsList(m_Index, () => { this.MakeDirty();});
        }
    }
    void UpdateContent(GameMessages.UnionNew[] newList)
    {
        if (newList != null && newList.Length > 0) {
            bool needScrollTotop = m_Index == 0;
            m_haveMorItem = true;
            m_Index += newList.Length;
            m_NoNewTips.SetActive(false);	
			for (int i = 0; i < newList.Length; i++)
			{
				// The prefab index is type minus 1, so type 1 uses m_UnionNewItemTemp[0]; a type
				// past the array's end throws.
				var item = GameObject.Instantiate(m_UnionNewItemTemp[newList[i].type-1], m_Content, false);
				item.SetInfo(newList[i]);
                item.gameObject.SetActive(true);
                m_ItemList.Add(item);
            }
			// Only the first page scrolls to the top; later pages append without moving the view.
			if( needScrollTotop ) {
				m_ScrollRect.ScrollToItem(0);
			}
        }
        else
        {
            m_haveMorItem = false;
        }
        // The tip shows whenever no rows exist, including when a fresh load returns nothing.
        m_NoNewTips.SetActive(m_ItemList.Count > 0 ? false : true);
    }

    public void OnScorllViewVauleChange(float value)
    {
        // More news loads only at a scroll value of 0 or below.
        if (value > 0) return;
        TryRefreshUnionNewsList();
    }

    public void ClearItemList()
    {
        if (m_ItemList.Count > 0)
        {
            for (int i = 0; i < m_ItemList.Count; i++)
            {
                Destroy(m_ItemList[i].gameObject);
            }
            m_ItemList.Clear();
        }
    }
}
