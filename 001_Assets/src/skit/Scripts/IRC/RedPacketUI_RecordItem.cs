/*
 * Fills one red-packet record row by parsing the JSON string under the "Record" key and showing
 * the record's head and diamond count.
 */
using UnityEngine;
using UnityEngine.UI;
using LightUI;

class RedPacketUI_RecordItem
{
    public UIDataBinder m_Host;
    public HeadItem m_HeadItem;
    public Text m_Diamond;

    public void Bind(CommonDataCollection args)
    {
        var record = JsonUtility.FromJson<GameMessages.RedPacketRecord>((string)args["Record"]);
        m_HeadItem.SetInfo(record.head, 0);
        m_Diamond.text = record.diamond.ToString();
    }
}
