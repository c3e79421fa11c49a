/*
 * Shows a red packet posted as a chat message and keeps both its look and its stored message text
 * in step with the packet's state. It listens to RedPacketContext's state-change event from Start
 * until OnDestroy. SetInfo must supply the packet and its message before any event or click is
 * handled. Clicking opens the red packet popup, and refreshes the packet state first if it is
 * still Normal.
 */
using UnityEngine;
using UnityEngine.UI;

using GameMessages;

public class RelayChatRedPacketItem : MonoBehaviour
{
    public Text m_Message;
    public UIStateItem m_State;
    public Image[] m_Backgrounds;
    public UIPopup m_RedPacketUI;

    ConversationMessageData m_MessageData;
    RedPacket m_RedPacket;

    void Start ()
    {
        RedPacketContext.OnRedPacketStateChanged += OnRedPacketStateChanged;
    }

    void OnDestroy ()
    {
        RedPacketContext.OnRedPacketStateChanged -= OnRedPacketStateChanged;
    }

    void OnRedPacketStateChanged (string id, RedPacketState state)
    {
        // Reacts only to events for this packet's ID whose state differs from the cached one. It
        // then rewrites the first string parameter of the message's custom chat with the packet's
        // JSON, so the stored message text carries the new state.
        if (m_RedPacket.id == id && m_RedPacket.state != state)
        {
            m_RedPacket.state = state;
            UpdateState ();

            CustomChat customChat = m_MessageData.ToCustomChat ();
            customChat.stringParameter[0] = JsonUtility.ToJson (m_RedPacket);

            m_MessageData.text = customChat.ToMessageText ();
        }
    }

    public void SetInfo (RedPacket redPacket, ConversationMessageData messageData)
    {
        m_Message.text = redPacket.message;
        m_MessageData = messageData;
        m_RedPacket = redPacket;

        UpdateState ();
    }

    void UpdateState ()
    {
        m_State.State = (int)m_RedPacket.state;

        // A Normal packet draws at full opacity; any other state dims every background to half
        // alpha.
        float alpha = m_RedPacket.state == RedPacketState.Normal ? 1 : 0.5f;
        for (int i = 0; i < m_Backgrounds.Length; i ++)
        {
            Color color = m_Backgrounds[i].color;
            color.a = alpha;
            m_Backgrounds[i].color = color;
        }
    }

    public void OnClick ()
    {
        if (RedPacketContext.Inst.GetRedPacketState (m_RedPacket.id) == RedPacketState.Normal)
        {
            RedPacketContext.Inst.RefreshRedPacketState (m_RedPacket.id, delegate ()
                {
                    // When a single-type packet was sent by the local player, its records are also
                    // refreshed before the popup opens.
                    if (m_RedPacket.type == RedPacketType.Single && m_MessageData.roleID == LocalPlayerDatabase.LoginInfo.roleID)
                    {
                        RedPacketContext.Inst.RefreshRedPacketRecords (m_RedPacket.id, delegate ()
                            {
                                OnGotoRedPacketUI ();
                            });
                    }
                    else
                    {
                        OnGotoRedPacketUI ();
                    }
                });
        }
        else
        {
            OnGotoRedPacketUI ();
        }
    }

    void OnGotoRedPacketUI()
    {
        UILobby.Current.Popup(m_RedPacketUI);
        UILobby.Current.CurrentPopup().GetComponent<RedPacketUI>().SetInfo(m_MessageData.roleID, m_MessageData.playerInfo, m_RedPacket);
    }
}
