/*
 * Builds the scrolling list of a player's skins grouped by residence, or a single block of owned
 * hanging widgets, depending on m_Type. Enabling the page clears the container, scrolls it back to
 * the top, marks it dirty and subscribes to player-info changes. Update then rebuilds at most once
 * per frame while the page is dirty. The loaders read m_PlayerInfo, so SetPlayerInfo must have
 * been called before the first Update after enabling. Any type other than Skin or HangWidget loads
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MySpaceDressPage : UIEventListener
{
    public MySpaceDressBlock m_DressBlockPrefab;
    public UIBlockBatching m_BlockBatching;
    public DropItemType m_Type;
    private GameMessages.HttpResponsePlayerInfo m_PlayerInfo;
    private bool m_Dirty;

    void Awake()
    {
        // The block prefab stays inactive so that only the arranged clones are shown.
        m_DressBlockPrefab.gameObject.SetActive(false);
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    public void SetPlayerInfo(GameMessages.HttpResponsePlayerInfo playerInfo)
    {
        m_PlayerInfo = playerInfo;
    }

    void Update()
    {
        // Deferring the work to Update collapses several change events within one frame into a
        // single rebuild.
        if (m_Dirty)
        {
            LoadData();
            m_Dirty = false;
        }
    }

    void OnEnable()
    {
        MarkDirty();
        m_BlockBatching.Clear();
        RectTransform rect = m_BlockBatching.GetComponent<RectTransform>();
        // Resets the vertical offset so a reopened page starts at the top, keeping x as it was.
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 0);
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
    }

    // ReSharper disable UnusedMember.Local
    void OnDisable()
    {
        // Removing the handler that OnEnable added keeps the static event from marking a disabled
        // page dirty.
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
    }

    void LoadData()
    {
        switch (m_Type)
        {
            case DropItemType.Skin:
                LoadSkinData();
                break;
            case DropItemType.HangWidget:
                LoadHangWidget();
                break;
        }
    }

    void LoadSkinData()
    {
        GameMessages.SkinInfo[] skinsOwned = m_PlayerInfo.skinsOwned;
        if (skinsOwned == null)
        {
            Debugger.LogWarning("skinsOwned == null");
            return;
        }

        IdBasedList<ResidenceInfo> residenceTable = LocalResources.ResidenceTable;

        // Sorts the shared residence table in place: higher ShowPriority comes first, and ties put
        // the higher Id first.
        residenceTable.Sort(CompareResidence);
        if (residenceTable.Count > 0)
        {
            // There is one block per residence, even when the player owns none of its skins; such
            // a block gets an empty array.
            m_BlockBatching.Arrange(residenceTable.Count, m_DressBlockPrefab.gameObject);
            List<int> skinId = new List<int>();
            for (int i = 0; i < residenceTable.Count; i++)
            {
                // The same skinId list is passed to CollectSkinsOfResidence for every residence in
                // turn.
                LocalPlayerDatabase.CollectSkinsOfResidence(residenceTable[i].Id, skinId);

                List<int> skinsInDesc = new List<int>();

                //当前居所的皮肤所有物品信息
                foreach (GameMessages.SkinInfo skinInfo in skinsOwned)
                {
                    // Keeps the owned skins that belong to this residence, in skinsOwned order and
                    // without duplicates.
                    if (skinId.Contains(skinInfo.skinID) && !skinsInDesc.Contains(skinInfo.skinID))
                    {
                        skinsInDesc.Add(skinInfo.skinID);
                    }
                }
                //排序
                List<GameMessages.SkinStoreItemInfo> skinStoreItemInfoList = new List<GameMessages.SkinStoreItemInfo>();
                foreach (int skinID in skinsInDesc)
                {
                    // The store entry supplies showPriority for the sort below, and the skin ids
                    // are read back from the entries afterwards.
                    GameMessages.SkinStoreItemInfo skinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(skinID, StoreData.BuyForeverSec);
                    skinStoreItemInfoList.Add(skinStoreItemInfo);
                }

                //展示优先级，皮肤ID
                skinStoreItemInfoList.Sort(CompareSkin);

                // After the sort, lower showPriority comes first and equal priorities list the
                // higher skin id first. For example, priorities 1, 2, 1 for ids 5, 6, 7 give the
                // order 7, 5, 6.
                int[] showSkins = skinStoreItemInfoList.Select(a => a.skinID).ToArray();
                string title = LocalResources.ResidenceTable.Find(residenceTable[i].Id).Name;
                // Residence 99 shows only its name. Every other title gets an owned/total suffix
                // such as " 3/10".
                if (residenceTable[i].Id != 99)
                {
                    //当前居所皮肤的拥有数和总数
                    int currentOwnSkinCount = LocalPlayerDatabase.CollectSkinsOwnedOfResidence(residenceTable[i].Id, null, m_PlayerInfo);
                    int currentSkinCount = LocalResources.ResidenceTable.Find(residenceTable[i].Id).SkinCount;
                    string currentSkinCountStr = string.Format(" {0}/{1}", currentOwnSkinCount, currentSkinCount);
                    title += currentSkinCountStr;
                }
                MySpaceDressBlock block = m_BlockBatching.m_ActiveObjects[i].GetComponent<MySpaceDressBlock>();
                block.SetInfos(showSkins, m_PlayerInfo, title);
            }
        }
    }

    void LoadHangWidget()
    {
        GameMessages.PendantInfo[] pendants = m_PlayerInfo.pendants;
        List<HangWidgetInfo> list = new List<HangWidgetInfo>();
        if (pendants == null)
        {
            Debugger.LogWarning("pendants == null");
            return;
        }

        foreach (GameMessages.PendantInfo pendant in pendants)
        {
            list.Add(LocalResources.HangWidgetTable.Find(pendant.pendantID));
        }
        // Widgets are ordered by CompareHangWidgetInfo before they are mapped to drop items.
        list.Sort(new CompareHangWidgetInfo());
        List<int> ints = new List<int>();

        foreach (HangWidgetInfo info in list)
        {
            DropItem dropItem = LocalPlayerDatabase.FindDropItemFromTypeId(info.Id, DropItemType.HangWidget);
            // Several widget entries can map to the same drop item. The first one in sorted order
            // keeps its place and later repeats are dropped.
            if (!ints.Contains(dropItem.Id))
            {
                ints.Add(dropItem.Id);
            }
        }

        // All hanging widgets share one block with an empty title.
        m_BlockBatching.Arrange(1, m_DressBlockPrefab.gameObject);
        MySpaceDressBlock block = m_BlockBatching.m_ActiveObjects[0].GetComponent<MySpaceDressBlock>();
        block.SetInfos(ints.ToArray(), m_PlayerInfo, string.Empty);
    }

    /// <summary>
    /// Sorts by ascending showPriority; ties fall back to descending skinID through the negated
    /// comparison.
    /// </summary>
    int CompareSkin(GameMessages.SkinStoreItemInfo a, GameMessages.SkinStoreItemInfo b)
    {
        if (a.showPriority == b.showPriority)
        {
            return -a.skinID.CompareTo(b.skinID);
        }
        return a.showPriority.CompareTo(b.showPriority);
    }

    /// <summary>
    /// Unlike CompareSkin, priority is descending here too, so residences with a higher
    /// ShowPriority come first.
    /// </summary>
    private int CompareResidence(ResidenceInfo a, ResidenceInfo b)
    {
        if (a.ShowPriority == b.ShowPriority)
        {
            return -a.Id.CompareTo(b.Id);
        }
        return -a.ShowPriority.CompareTo(b.ShowPriority);
    }
}
