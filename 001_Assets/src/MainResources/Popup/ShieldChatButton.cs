/*
 * Shows and toggles whether chat from one role is blocked. The shared collection
 * LocalPlayerDatabase.ShieldChatRoleID is the only record of blocked roles. SetShielChatInfo must
 * run first to store the role. After that, SetShieldButtonState copies that collection onto the
 * button state, 1 for blocked and 0 for not. A click flips the state; blocking a role not yet
 * listed also gathers its recent public-channel lines and posts them in a request without waiting
 * for a reply.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShieldChatButton : MonoBehaviour
{
    public UIStateItem m_ButtonText;

    private uint m_RoleID;    

    /// <summary>
    /// Reused buffer that is cleared at the start of each collection, so it only ever holds one
    /// report's lines.
    /// </summary>
    private List<string> m_ChatRecord = new List<string>();

    public void SetShielChatInfo(uint roleID)
    {
        m_RoleID = roleID;
    }

    public void SetShieldButtonState()
    {
        if (IsShielded)
        {
            m_ButtonText.State = 1;
        }

        else
        {
            m_ButtonText.State = 0;
        }
    }

    private bool IsShielded
    {
        get
        {
            return LocalPlayerDatabase.ShieldChatRoleID.Contains(m_RoleID) ? true : false;
        }
    }

    public void CollectShieldChat(uint roleID)
    {
        m_ChatRecord.Clear();

        List<ConversationMessageData> messagesData = GameIRCPublicChannelManager.instance.channelConversation.messagesData;

        if (messagesData != null)
        {
            // Walks from the last message backward and stops once three lines match. For example,
            // if the role's messages sit at indexes 9, 6, 4 and 1, only 9, 6 and 4 are kept.
            for (int i = messagesData.Count - 1; i >= 0; i--)
            {
                if (messagesData[i].roleID == roleID)
                {
                    // Each line is the message text, an underscore, then the timestamp converted
                    // by UtcTimeStamp.GetDate with the fixed offset argument shown.
                    m_ChatRecord.Add(messagesData[i].text + "_" + UtcTimeStamp.GetDate(messagesData[i].timeStamp,-18000).ToString());
                } 

                if (m_ChatRecord.Count >= 3)
                { break; }                 
            }

            string[] chatInfo = m_ChatRecord.ToArray();

            // Sends the stored m_RoleID, not the roleID argument; the two are equal on the click
            // path.
            SendShieldChatInfo(m_RoleID, chatInfo);
        }
    }

    public void OnShieldChatButtonClick()
    {
        int state = m_ButtonText.State;

        if (state == 0)
        {
            m_ButtonText.State = 1;            

            // If the role is already listed, the click only changes the button state, with no
            // report and no tip.
            if (!LocalPlayerDatabase.ShieldChatRoleID.Contains(m_RoleID))
            {
                LocalPlayerDatabase.ShieldChatRoleID.Add(m_RoleID);
                CollectShieldChat(m_RoleID);
                UILobby.Current.ShowTips(Localization.TipsShieldSuccess);
            }
        }
        else
        {
            if (LocalPlayerDatabase.ShieldChatRoleID.Contains(m_RoleID))
            {
                LocalPlayerDatabase.ShieldChatRoleID.Remove(m_RoleID);
            }

            m_ButtonText.State = 0;
        }        
    }

    void SendShieldChatInfo(uint roleID, string[] ChatRecord)
    {
        GameMessages.HttpRequestShieldChatInfo request = new GameMessages.HttpRequestShieldChatInfo();        
        request.shieldedRoleID = roleID;        
        request.chatRecord = ChatRecord;

        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase>(request, null, null);
    }
}
