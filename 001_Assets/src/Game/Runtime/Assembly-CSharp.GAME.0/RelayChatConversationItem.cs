using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// One private chat in the peer chat's list: the friend's name, and a message item (kept under it until the
// display pane shows them) for each message of the conversation, the player's own and the friend's.
public class RelayChatConversationItem : MonoBehaviour
{
    public Text m_Name;
    public GameObject m_UnreadDot;
    public RelayChatMessageItem m_PlayerMessagePrefab;
    public RelayChatMessageItem m_OtherMessagePrefab;

    public PeerConversationData conversationData;
    public List<RelayChatMessageItem> messageItemLookup = new List<RelayChatMessageItem>();

    public void SetInfo(PeerConversationData data)
    {
        conversationData = data;
        m_Name.text = data.playerInfo != null ? data.playerInfo.name : data.roleID.ToString();
    }

    private void Update()
    {
        if (conversationData == null)
            return;
        List<ConversationMessageData> messages = conversationData.messagesData;
        while (messageItemLookup.Count < messages.Count)
        {
            ConversationMessageData messageData = messages[messageItemLookup.Count];
            RelayChatMessageItem prefab = messageData.roleID == LocalPlayerDatabase.LoginInfo.roleID ? m_PlayerMessagePrefab : m_OtherMessagePrefab;
            RelayChatMessageItem item = prefab.Create(transform, messageData);
            item.gameObject.SetActive(false);
            messageItemLookup.Add(item);
        }
        m_UnreadDot.SetActive(conversationData.unread && RelayChatConversationListPane.selectedConversationItem != this);
    }

    public void OnClicked()
    {
        GetComponentInParent<RelayChatConversationListPane>().SelectConversation(this);
    }
}
