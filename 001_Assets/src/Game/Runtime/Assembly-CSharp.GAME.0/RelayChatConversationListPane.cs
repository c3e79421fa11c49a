/*
 * Lists one item per conversation in GameIRCPeerManager's store, with sticky ones first, and
 * tracks a single selection through the static selectedConversationItem. OnEnable adds items for
 * conversations not yet listed, sorts them, and then selects the manager's selected conversation
 * or else the first item. SelectConversation fires the deselect event for the old item, marks the
 * new one read, records it on the manager and fires the select event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// The peer chat's list of private conversations (GameIRCPeerManager's store): one item each, sticky ones first;
// selecting one makes it the manager's selected conversation and tells the listeners.
public class RelayChatConversationListPane : MonoBehaviour
{
    [Serializable]
    public class ConversationItemEvent : UnityEvent<RelayChatConversationItem> { }

    /// <summary>
    /// Static, so it is shared by every pane and outlives this one; each conversation item reads it
    /// to hide its unread dot.
    /// </summary>
    public static RelayChatConversationItem selectedConversationItem;

    public RelayChatConversationItem m_ItemTemplate;
    public Transform m_Content;

    public ConversationItemEvent onConversationSelect = new ConversationItemEvent();
    public ConversationItemEvent onConversationDeselect = new ConversationItemEvent();

    // The conversations listed, and the ones toggled on (selected).
    public List<RelayChatConversationItem> retainedFriendsList = new List<RelayChatConversationItem>();
    public List<RelayChatConversationItem> toggledFriendsList = new List<RelayChatConversationItem>();

    private void OnEnable()
    {
        // Without the manager or its store, nothing is listed or selected.
        if (GameIRCPeerManager.instance == null || GameIRCPeerManager.instance.peerConversationStore == null)
            return;
        List<PeerConversationData> conversations = GameIRCPeerManager.instance.peerConversationStore.peerConversations;
        RelayChatConversationItem toSelect = null;
        for (int i = 0; i < conversations.Count; i++)
        {
            // Items are matched by conversation reference, so re-enabling the pane reuses them and
            // only new conversations get a new item.
            RelayChatConversationItem item = retainedFriendsList.Find(x => x.conversationData == conversations[i]);
            if (item == null)
            {
                item = Instantiate(m_ItemTemplate, m_Content, false);
                item.gameObject.SetActive(true);
                item.SetInfo(conversations[i]);
                retainedFriendsList.Add(item);
            }
            if (conversations[i] == GameIRCPeerManager.instance.selectedPeerConversation)
                toSelect = item;
        }
        SortSticky();
        // The fallback is the first item after sorting, which is a sticky one whenever any exists.
        if (toSelect == null && retainedFriendsList.Count > 0)
            toSelect = retainedFriendsList[0];
        if (toSelect != null)
            SelectConversation(toSelect);
    }

    public void SelectConversation(RelayChatConversationItem item)
    {
        // Choosing the current item again returns early, so neither event fires and the unread
        // flag is left alone.
        if (selectedConversationItem == item)
            return;
        if (selectedConversationItem != null)
            onConversationDeselect.Invoke(selectedConversationItem);
        selectedConversationItem = item;
        // The toggled list is reset here to hold just the newly selected item.
        toggledFriendsList.Clear();
        toggledFriendsList.Add(item);
        item.conversationData.unread = false;
        GameIRCPeerManager.instance.selectedPeerConversation = item.conversationData;
        onConversationSelect.Invoke(item);
    }

    public void SortSticky()
    {
        // FindAll keeps list order within each group, so sticky items come first in their earlier
        // order and the rest follow. Setting each item's sibling index to its list position then
        // makes the screen order match.
        List<RelayChatConversationItem> sticky = retainedFriendsList.FindAll(x => x.conversationData.sticky);
        List<RelayChatConversationItem> others = retainedFriendsList.FindAll(x => !x.conversationData.sticky);
        retainedFriendsList.Clear();
        retainedFriendsList.AddRange(sticky);
        retainedFriendsList.AddRange(others);
        for (int i = 0; i < retainedFriendsList.Count; i++)
            retainedFriendsList[i].transform.SetSiblingIndex(i);
    }
}
