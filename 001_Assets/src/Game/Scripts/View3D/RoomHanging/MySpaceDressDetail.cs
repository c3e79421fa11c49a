/*
 * Shows a popup listing the decorations, tail pipes and wings that belong to one skin. Show opens
 * the popup through the lobby and gets the component from the current popup. It then calls
 * LoadDress once per category, passing that category's id list, count text, batching container and
 * section root. LoadDress hides a section whose list is empty. Otherwise it resolves each id to a
 * drop item, fills one template clone per item and writes an owned/total count. The decoration
 * section also puts the skin's own drop item first, so it shows one more card than its list has
 * ids.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class MySpaceDressDetail : MonoBehaviour
{
    public GameObject m_Decoration;
    public GameObject m_TailPipe;
    public GameObject m_Wing;
    public MySpaceDressSkinDetailItem m_ItemTemplate;
    public UIBlockBatching m_DecorationBlockBatching;
    public UIBlockBatching m_TailPipeBlockBatching;
    public UIBlockBatching m_WingBlockBatching;
    public UnityEngine.UI.Text m_TitleText;
    public Text m_DecorationCountText;
    public Text m_TailPipeCountText;
    public Text m_WingCountText;

    void Awake()
    {
        // The template stays inactive so that only the clones arranged by the batching containers
        // appear.
        m_ItemTemplate.gameObject.SetActive(false);
    }

    public static void Show(MySpaceDressDetail prefab, int skinId, List<int> decoration, List<int> tailPipe, List<int> wing, GameMessages.HttpResponsePlayerInfo playerInfo)
    {
        UILobby.Current.Popup(prefab.GetComponent<UIPopup>());
        // Later calls work on the instance the lobby made current, not on the prefab passed in, so
        // Popup has to run first.
        var mySpaceDressDetail = UILobby.Current.CurrentPopup().GetComponent<MySpaceDressDetail>();

        mySpaceDressDetail.LoadDress(skinId, decoration, playerInfo, mySpaceDressDetail.m_DecorationCountText, mySpaceDressDetail.m_DecorationBlockBatching, mySpaceDressDetail.m_Decoration, DropItemType.Decoration);
        mySpaceDressDetail.LoadDress(skinId, tailPipe, playerInfo, mySpaceDressDetail.m_TailPipeCountText, mySpaceDressDetail.m_TailPipeBlockBatching, mySpaceDressDetail.m_TailPipe, DropItemType.TailPipe);
        mySpaceDressDetail.LoadDress(skinId, wing, playerInfo, mySpaceDressDetail.m_WingCountText, mySpaceDressDetail.m_WingBlockBatching, mySpaceDressDetail.m_Wing, DropItemType.Wings);
    }

    void LoadDress(int skinId, List<int> list, GameMessages.HttpResponsePlayerInfo playerInfo, Text countText, UIBlockBatching blockBatching, GameObject gameObject, DropItemType dropItemType)
    {
        // Every call resolves the same skin, so the title is written with the same text once per
        // category.
        DropItem item = LocalPlayerDatabase.FindDropItemFromTypeId(skinId, DropItemType.Skin);
        SkinInfo skinInfo = LocalResources.SkinTable.Find(item.TypeId);
        m_TitleText.text = skinInfo.Name + Localization.SpaceDressSkinRelateDress;
        if (list.Count == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            List<int> ownList = new List<int>();
            List<DropItem> activeDressItems = new List<DropItem>();
            if (dropItemType == DropItemType.Decoration)
            {
                // The skin itself leads the decoration row. For example, two decoration ids give
                // three cards, while the count text still reads out of two.
                activeDressItems.Add(item);
            }
            for (int i = 0; i < list.Count; i++)
            {
                var dropDressItem = LocalPlayerDatabase.FindDropItemFromTypeId(list[i], dropItemType);
                activeDressItems.Add(dropDressItem);
                // Ownership is checked with the test for this category. The skin card added above
                // is never counted as owned.
                if (dropItemType == DropItemType.Decoration && LocalPlayerDatabase.IsOrnamentOwned(dropDressItem.Id, playerInfo))
                {
                    ownList.Add(dropDressItem.Id);
                }
                else if (dropItemType == DropItemType.TailPipe && LocalPlayerDatabase.IsTailPipeOwned(dropDressItem.Id, playerInfo))
                {
                    ownList.Add(dropDressItem.Id);
                }
                else if (dropItemType == DropItemType.Wings && LocalPlayerDatabase.IsWingsOwned(dropDressItem.Id, playerInfo))
                {
                    ownList.Add(dropDressItem.Id);
                }
            }
            // Arrange sizes the container to the card count, and the loop below relies on
            // m_ActiveObjects matching activeDressItems index for index.
            blockBatching.Arrange(activeDressItems.Count, m_ItemTemplate.gameObject);
            for (int i = 0; i < activeDressItems.Count; i++)
            {
                var dress = blockBatching.m_ActiveObjects[i].GetComponent<MySpaceDressSkinDetailItem>();
                dress.SetInfo(activeDressItems[i], playerInfo);
            }
            countText.text = string.Format(Localization.SpaceDressOwnDress, ownList.Count, list.Count);
        }
    }
}
