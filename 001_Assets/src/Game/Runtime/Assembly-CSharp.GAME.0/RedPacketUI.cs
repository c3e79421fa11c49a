using GameMessages;
using LightUI;
using UnityEngine;

// Popup of a red packet in the chat: the sender with the message and an open button while it can still be
// opened, else the diamonds the player got from it, and the list of who got how much (RedPacketUI_RecordItem rows).
[RequireComponent(typeof(UIPopup))]
public class RedPacketUI : MonoBehaviour
{
    public RedPacketNotOpenedUI m_NotOpened;
    public RedPacketMySelfOpenedUI m_Opened;
    public UITemplateInitiator m_Records;

    private uint m_RoleID;
    private PlayerPublicInfo m_PlayerInfo;
    private RedPacket m_RedPacket;

    public void SetInfo(uint roleID, PlayerPublicInfo playerInfo, RedPacket redPacket)
    {
        m_RoleID = roleID;
        m_PlayerInfo = playerInfo;
        m_RedPacket = redPacket;
        Refresh();
    }

    private void Refresh()
    {
        bool canOpen = RedPacketContext.Inst.GetRedPacketState(m_RedPacket.id) == RedPacketState.Normal &&
            m_RoleID != LocalPlayerDatabase.LoginInfo.roleID;
        m_NotOpened.gameObject.SetActive(canOpen);
        m_Opened.gameObject.SetActive(!canOpen);
        if (canOpen)
            m_NotOpened.SetInfo(m_RoleID, m_PlayerInfo, m_RedPacket.message);
        else
            m_Opened.SetInfo(m_RoleID, m_PlayerInfo, RedPacketContext.Inst.MyReceivedDiamond(m_RedPacket.id));

        CommonDataCollection args = new CommonDataCollection();
        RedPacketRecord[] records = RedPacketContext.Inst.Records;
        int count = records != null ? records.Length : 0;
        for (int i = 0; i < count; i++)
        {
            CommonDataCollection row = new CommonDataCollection();
            row["Record"] = JsonUtility.ToJson(records[i]);
            args[i] = row;
        }
        m_Records.Args = args;
    }

    public void OnOpenClicked()
    {
        string id = m_RedPacket.id;
        RedPacketContext.Inst.OpenRedPacket(id, delegate
        {
            RedPacketContext.Inst.RefreshRedPacketRecords(id, Refresh);
        });
    }

    public void OnClose()
    {
        GetComponent<UIPopup>().GoBack();
    }
}
