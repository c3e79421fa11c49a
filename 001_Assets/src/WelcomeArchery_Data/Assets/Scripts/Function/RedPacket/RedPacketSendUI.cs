using GameMessages;
using UnityEngine;
using UnityEngine.UI;

// Popup to buy a red packet (goods m_GoodsID, m_Number shares, a message) for the chat channel it was opened
// from; once paid, the packet is sent into that channel.
[RequireComponent(typeof(UIPopup))]
public class RedPacketSendUI : MonoBehaviour
{
    public int m_GoodsID;
    public int m_Number = 5;
    public InputField m_Message;

    private RedPacketType m_Type;

    public void SetInfo(RedPacketType type)
    {
        m_Type = type;
        m_Message.text = string.Empty;
    }

    public void OnSendClicked()
    {
        RedPacketPayParam param = new RedPacketPayParam();
        param.type = m_Type;
        param.number = m_Number;
        param.message = m_Message.text;
        param.goodsID = m_GoodsID;
        GoodsInfo goods = LocalResources.GoodsTable.Get(m_GoodsID);
        PaymentUtility.DoPay(m_GoodsID, goods != null ? goods.ItemDesc : string.Empty, null, OnPaid, JsonUtility.ToJson(param));
    }

    private void OnPaid(int goodsID)
    {
        RedPacketType type = m_Type;
        GetComponent<UIPopup>().GoBack();
        RedPacketContext.Inst.ForceRefreshUsableRedPackets(delegate
        {
            RedPacket redPacket = RedPacketContext.Inst.GetUsableRedPacket(type, 0);
            if (redPacket != null)
                RedPacketContext.Inst.SendRedPacketToChat(redPacket);
        });
    }
}
