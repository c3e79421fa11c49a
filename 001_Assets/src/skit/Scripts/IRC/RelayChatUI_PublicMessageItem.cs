/*
 * Renders one chat message by finding it again from the key the display pane stored. Bind unpacks
 * channel mode, role ID and timestamp, then searches that mode's conversation list. It switches
 * the state item to one of three layouts and hands the message to that layout's
 * RelayChatMessageItem.
 */
using UnityEngine;
using System.Collections.Generic;
using LightUI;

class RelayChatUI_PublicMessageItem 
{
    public UIDataBinder m_Host;
    public UIStateItem m_PublicMessageItem;

    public void Bind(CommonDataCollection args)
    {
        ChannelMode channelMode = (ChannelMode)(int)args["channelMode"];
        // The role ID was boxed as a long, so it is unboxed to long first; unboxing it straight to
        // uint would throw.
        uint roleID = (uint)(long)args["roleID"];
        int timestamp = (int)args["timestamp"];

        ConversationMessageData msgData = GetMessageDataBy(channelMode, roleID, timestamp);
        if (msgData == null)
        {
            Debugger.LogError(string.Format("Cannot Find MessageData {0} ,roleID = {1} , timestamp = {2}", channelMode.ToString(), roleID, timestamp));
            return;
        }

        bool isOwner = (msgData.roleID == LocalPlayerDatabase.LoginInfo.roleID);
        // Role 0 selects state 2, the local player's own role selects 1, and any other role
        // selects 0.
        m_PublicMessageItem.State = msgData.roleID == 0 ? 2 : (isOwner ? 1 : 0);
        RelayChatMessageItem pMessageItem = m_PublicMessageItem.ActiveObject.GetComponent<RelayChatMessageItem>();
        pMessageItem.messageData = msgData;
    }

    /// <summary>
    /// Linear search for the first message whose role and timestamp both match. An unlisted mode or
    /// no match returns null, which Bind logs before it stops.
    /// </summary>
    private ConversationMessageData GetMessageDataBy(ChannelMode channelMode, uint roleID, int timestamp)
    {
        List<ConversationMessageData> messageList = null;
        switch (channelMode)
        {
            case ChannelMode.Private:
                messageList = GameIRCPeerManager.instance.selectedPeerConversation.messagesData;
                break;
            case ChannelMode.Public:
                messageList = GameIRCPublicChannelManager.instance.channelConversation.messagesData;
                break;
            case ChannelMode.Union:
                messageList = GameIRCUnionManager.instance.channelConversation.messagesData;
                break;
        }

        if (messageList != null)
        {
            for (int i = 0; i < messageList.Count; i++)
            {
                ConversationMessageData msgData = messageList[i];
                if (msgData != null && msgData.roleID == roleID && msgData.timeStamp == timestamp)
                {
                    return msgData;
                }
            }
        }
        return null;
    }
}
