/*
 * Lists the skins the player can wish for pieces of from the union. On enable it destroys the old
 * entries, merges owned piece counts with owned skins that have no piece record yet, and filters
 * the result. It then creates one entry per remaining skin from a hidden template: skins owned
 * forever with evolution open come first, then skins not owned forever. Clicking an entry stores
 * its piece ID here, and OnClickWishPieceBtn sends that ID and then refetches the union info and
 * the donation list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UnionWishPieceUI : MonoBehaviour
{
    public Transform m_SkinOwnedContent;
    public UnionWishPieceItem m_UnionWishPieceItemTemp;

    /// <summary>
    /// Holds the last piece ID set by an entry. It is 0 until an entry sets it, or when that entry
    /// found no piece.
    /// </summary>
    private int m_SelectPieceId;
    private List<UnionWishPieceItem> m_Items = new List<UnionWishPieceItem>();
    private List<GameMessages.SkinPieceInfo> m_SkinOwnedItems = new List<GameMessages.SkinPieceInfo>();
    private List<GameMessages.SkinPieceInfo> m_SkinNoOwnedItems = new List<GameMessages.SkinPieceInfo>();

    private void Awake()
    {
        m_UnionWishPieceItemTemp.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        UpdateItems();
    }

    private void UpdateItems()
    {
        ClearItemList();

        if (LocalPlayerDatabase.PlayerInfo != null)
        {
            var skinPieceInfo = LocalPlayerDatabase.PlayerInfo.skinsOwnedPiece;
            // Gathered in a local list, so the zero-count placeholders exist only for this
            // rebuild.
            List<GameMessages.SkinPieceInfo> skinPieceList = new List<GameMessages.SkinPieceInfo>();
            skinPieceList.AddRange(skinPieceInfo);
            var skinsOwnedInfo = LocalPlayerDatabase.PlayerInfo.skinsOwned;
            for (int i = 0; i < skinsOwnedInfo.Length; i++)
            {
                // Adds owned skins that have no piece record, with 0 pieces, except skins whose
                // residence ID is 99.
                if(LocalPlayerDatabase.FindSkinPieceInfo(skinsOwnedInfo[i].skinID) == null
                    && LocalResources.SkinTable.Find(skinsOwnedInfo[i].skinID).ResidenceID != 99)
                {
                    var skinPiece = new GameMessages.SkinPieceInfo();
                    skinPiece.skinID = skinsOwnedInfo[i].skinID;
                    skinPiece.pieceNum = 0;
                    skinPieceList.Add(skinPiece);
                }
            }

            //过滤并分类碎片
            for (int i = 0; i < skinPieceList.Count; i++)
            {
                // A skin is dropped if it has no forever store entry, has ID 0 or residence ID 99,
                // or its residence's DownFrameTimeLeft is 0.
                var skinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(skinPieceList[i].skinID, StoreData.BuyForeverSec);
                if (skinStoreItemInfo != null)
                {
                    if (skinPieceList[i].skinID != 0 && LocalResources.SkinTable.Find(skinPieceList[i].skinID).ResidenceID != 99)
                    {
                        var skinInfo = LocalResources.SkinTable.Find(skinPieceList[i].skinID);
                        var resInfo = LocalResources.ResidenceTable.Find(skinInfo.ResidenceID);
                        if (resInfo.DownFrameTimeLeft == 0)
                            continue;
                        // Forever owners are listed only when evolution is open for the skin. Any
                        // other skin goes to the unowned list whatever its piece count.
                        if (LocalPlayerDatabase.HasForeverOfSkin(skinPieceList[i].skinID))
                        {
                            if (EvolutionData.IsOpenEvolution(skinPieceList[i].skinID))
                            {
                                m_SkinOwnedItems.Add(skinPieceList[i]);
                            }
                        }
                        else
                        {
                            var info = skinPieceList[i];
                            m_SkinNoOwnedItems.Add(info);
                        }
                    }
                }
            }
            //已拥有碎片
            if (m_SkinOwnedItems.Count > 0)
            {
                for (int i = 0; i < m_SkinOwnedItems.Count; i++)
                {
                    var info = LocalPlayerDatabase.FindSkinsOwnedItemInfo(m_SkinOwnedItems[i].skinID);
                    // The owned entry's progress uses the evolution cost at this level, while the
                    // unowned entries below use the store's needPiece.
                    var skinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(m_SkinOwnedItems[i].skinID, StoreData.BuyForeverSec);

                    UnionWishPieceItem item;
                    item = Instantiate(m_UnionWishPieceItemTemp, m_SkinOwnedContent, false);
                    item.SetOwnedSkinInfo(skinStoreItemInfo, info.level, m_SkinOwnedItems[i].pieceNum);

                    item.gameObject.SetActive(true);

                    m_Items.Add(item);
                }
            }

            //未拥有碎片
            if (m_SkinNoOwnedItems.Count > 0)
            {
                for (int i = 0; i < m_SkinNoOwnedItems.Count; i++)
                {
                    var skinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(m_SkinNoOwnedItems[i].skinID, StoreData.BuyForeverSec);

                    UnionWishPieceItem item;
                    // Both groups go under the same content, with owned entries first.
                    item = Instantiate(m_UnionWishPieceItemTemp, m_SkinOwnedContent, false);
                    item.SetNoOwnedSkinInfo(m_SkinNoOwnedItems[i].skinID, m_SkinNoOwnedItems[i].pieceNum, skinStoreItemInfo.needPiece);

                    item.gameObject.SetActive(true);

                    m_Items.Add(item);
                }
            }
        }
    }

    //清理列表
    private void ClearItemList()
    {
        if (m_Items.Count > 0)
        {
            for (var i = 0; i < m_Items.Count; i++)
            {
                Destroy(m_Items[i].gameObject);
            }
            m_Items.Clear();
        }

        // The classification lists are emptied as well, because UpdateItems appends to them and
        // would otherwise duplicate entries on each enable.
        m_SkinNoOwnedItems.Clear();
        m_SkinOwnedItems.Clear();
    }

    public void SetSelectPieceID(int pieceID)
    {
        m_SelectPieceId = pieceID;
    }

    //点击许愿按钮,刷新页面
    public void OnClickWishPieceBtn(Delegates.VoidCallback onSuccess = null)
    {
        // Sends whatever ID was last stored, which is 0 if no entry has set one.
        OnSendRequestPieceInfo(m_SelectPieceId, () =>
        {
            LocalPlayerDatabase.RefreshPlayerUnionInfo();
            LocalPlayerDatabase.RefreshUnionPieceDonateList();
            if (onSuccess != null)
            {
                onSuccess.Invoke();
            }
        });
    }

    //想工会请求碎片
    private GameMessages.GameAsyncCallback OnSendRequestPieceInfo(int pieceID, Delegates.VoidCallback onSuccess = null)
    {
        var request = new GameMessages.HttpRequestUnionPiece();
        request.pieceID = pieceID;

        return GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionPiece>
        (
            request,
            response => { },
            onSuccess
        );
    }

    //点击关闭按钮
    public void OnClickClose()
    {
        // Only deactivates this object; the entries are rebuilt on the next enable.
        this.gameObject.SetActive(false);
    }
}
