/*
 * UI items for red packet results. The base class fills a player head, and the two subclasses add
 * a diamond count or a message text.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class RedPacketHeadItem : MonoBehaviour
{
    public HeadItem m_HeadItem;

    public virtual void SetInfo(uint roleID, PlayerPublicInfo info)
    {
        m_HeadItem.SetInfo(roleID, info);
    }
}

public class RedPacketMySelfOpenedUI : RedPacketHeadItem
{
    public Text m_Diamond;

    public void SetInfo(uint roleID, PlayerPublicInfo info, int diamond)
    {
        // The overload first calls the inherited virtual SetInfo to fill the head and then sets
        // its own text.
        SetInfo(roleID, info);
        m_Diamond.text = diamond.ToString();
    }
}

public class RedPacketNotOpenedUI : RedPacketHeadItem
{
    public Text m_Message;

    public void SetInfo(uint roleID, PlayerPublicInfo info, string message)
    {
        SetInfo(roleID, info);
        m_Message.text = message;
    }
}
