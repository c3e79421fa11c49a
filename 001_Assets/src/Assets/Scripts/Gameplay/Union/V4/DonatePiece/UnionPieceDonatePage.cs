/*
 * Shows the union's piece-donation requests as reusable UnionPieceDonateItem rows. List-change
 * events only set a dirty flag, and Update rebuilds at most once per frame from
 * LocalPlayerDatabase.UnionDonatePieceList. m_LastList keeps the order on screen: later updates
 * patch entries in place by pieceDonateId, and the list is replaced only when the local player's
 * own new request comes first. OnTabChanged clears that cache, requests a fresh list and forwards
 * the tab change to the return and rank sub-pages.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UnionPieceDonatePage : UIEventListener
{
    public UnionPieceDonateItem m_DonateItemTemp;
    public UIScrollRect m_ScrollView;
    public Transform m_Content;
    public UIPopup m_UnionWishPieceUI;
    public UIStateItem m_WishBtn;
    public UnionDonateReturnList m_ReturnPage;
    public UnionDonatePieceRank m_PieceRankPage;

    /// <summary>
    /// Several list-changed events before the next Update collapse into one UpdateContent call.
    /// </summary>
    private bool m_Dirty;
    private List<UnionPieceDonateItem> m_Items = new List<UnionPieceDonateItem>();
    /// <summary>
    /// Rows in display order; when empty, the next update takes the server list as it is.
    /// </summary>
    private List<GameMessages.UnionDonatePieceInfo> m_LastList = new List<GameMessages.UnionDonatePieceInfo>();
    void MakeDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
        if (m_Dirty)
        {
            m_Dirty = false;
            UpdateContent();
        }
    }

    void Awake()
    {
        // The template stays hidden; PrepareDonateItems clones it for each row.
        m_DonateItemTemp.gameObject.SetActive(false);
    }

    public void OnTabChanged()
    {
        m_LastList.Clear();

        TryRefreshUnionDonatePieceList();
        m_ScrollView.ScrollToItem(0);

        m_ReturnPage.OnTabChanged();
        m_PieceRankPage.OnTabChanged();
    }

    void Start()
    {
        // Both handlers are removed in OnDestroy so the static events stop calling this page once
        // it is destroyed.
        LocalPlayerDatabase.OnUnionPieceDonateListChanged += MakeDirty;
        LocalPlayerDatabase.OnPlayerUnionInfoChanged += SetState;
        this.SetState();
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnUnionPieceDonateListChanged -= MakeDirty;
        LocalPlayerDatabase.OnPlayerUnionInfoChanged -= SetState;
    }



     public void TryRefreshUnionDonatePieceList()
    {
        LocalPlayerDatabase.RefreshUnionPieceDonateList();
    }

    void SetState()
    {
        // Runs at Start and on every union-info change, so the wish button follows
        // hadRequestPiece.
        m_WishBtn.State = LocalPlayerDatabase.PlayerUnionInfo.hadRequestPiece;
    }

    void UpdateContent()
    {

        GameMessages.UnionDonatePieceInfo[] _uDPList = LocalPlayerDatabase.UnionDonatePieceList.unionDonatePieceList;
        if ( m_LastList.Count > 0 )
        {
            // The cache is replaced only when the first server entry is the local player's own
            // request with an id not already at the top.
            if (_uDPList.Length > 0 && _uDPList[0].pieceDonateId != m_LastList[0].pieceDonateId && _uDPList[0].player.roleID == LocalPlayerDatabase.LoginInfo.roleID)
            {
                m_LastList.Clear();
                m_LastList.AddRange(_uDPList);                
            }
            else
            {
                // Otherwise the order stays: each cached entry is overwritten by the server entry
                // with the same pieceDonateId, new server entries are not added and cached ones
                // missing from the server are kept.
                for (int i = 0; i < m_LastList.Count; ++i)
                {
                    for (int j = 0; j < _uDPList.Length; j++)
                    {
                        if (m_LastList[i].pieceDonateId == _uDPList[j].pieceDonateId)
                        {
                            m_LastList[i] = _uDPList[j];
                        }
                    }
                } 
            }
        }
        else
        {
            m_LastList.AddRange(_uDPList);
        }
        // Rows are matched to m_LastList before filling, so every cached entry has a row.
        PrepareDonateItems(m_LastList);
        if (m_LastList.Count > 0)
        {
            for (int i = 0; i < m_LastList.Count && i < m_Items.Count ; i++)
            {
                m_Items[i].SetInfo(m_LastList[i]);
            }
        }
    }


 


    /// <summary>
    /// Reuses rows first: with 5 rows and 3 entries, 2 are hidden rather than destroyed; with 3
    /// rows and 5 entries, 2 clones are added.
    /// </summary>
    void PrepareDonateItems( List<GameMessages.UnionDonatePieceInfo> donateList)
    {
        int existingItemCount = 0;
        for (int i = 0; i < m_Items.Count; ++i)
        {
            if (i < donateList.Count)
            {
                existingItemCount++;
                m_Items[i].gameObject.SetActive(true);
            }
            else
            {
                m_Items[i].gameObject.SetActive(false);
            }
        }

        for (int i = existingItemCount; i < donateList.Count; ++i)
        {
            var item = GameObject.Instantiate(m_DonateItemTemp, m_Content, false);
            item.gameObject.SetActive(true);
            m_Items.Add(item);
        }
    }

    void ClearItemList()
    {
        if (m_Items.Count > 0)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                Destroy(m_Items[i].gameObject);
            }
            m_Items.Clear();
        }
    }

    public void OnClickDonatePieceBtn()
    {
        UILobby.Current.Popup(m_UnionWishPieceUI);
    }
}
