/*
 * Feeds the public-channel scroll view. Binding clears the view's end flag. Each data request
 * turns a window of public messages into items that carry only channel mode, role ID and
 * timestamp, which the message item later uses to find the message again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LightUI;


class RelayChatUI_DisplayPane
{
    public UIDataBinder m_Host;
    public UIDataScrollView m_DataScrollView;

    public void Bind(CommonDataCollection args)
    {
        m_DataScrollView.HasReachedEnd = false;
    }

    public void OnRequestData(int start, int end)
    {
        CommonDataCollection dataCollection = new CommonDataCollection();
        List<ConversationMessageData> messageDataList = GameIRCPublicChannelManager.instance.channelConversation.messagesData;
        // The end index is inclusive, and indexes past the list stop the loop; e.g. start 8 and
        // end 12 with 10 messages adds two items.
        for (int i = start; i <= end; i++)
        {
            if (i >= messageDataList.Count) break;
            uint roleID = messageDataList[i].roleID;

            int timestamp = messageDataList[i].timeStamp;
            int channelMode = (int)ChannelMode.Public;
            dataCollection[i - start]["channelMode"] = channelMode;
            dataCollection[i - start]["roleID"] = (long)roleID;
            dataCollection[i - start]["timestamp"] = timestamp;
        }

        m_DataScrollView.AddItems(dataCollection.Array);
    }
}
