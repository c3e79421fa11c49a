/*
 * One emoji button in the picker. SetData stores and shows the emoji string, and a click appends
 * it to the input of whichever chat panel is active, checked in channel, private, then union
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmojiItem : MonoBehaviour
{
    public GameObject m_ChannelUI;
    public GameObject m_PeerUI;
    public GameObject m_UnionUI;
    public EmojiText m_EmojiText;
    public InputField m_PeerInput;
    public InputField m_ChannelInput;
    public InputField m_UnionInput;
    private string m_EmojiStr;
    public void SetData(string str)
    {
        m_EmojiStr = str;
        m_EmojiText.text = str;
    }
    public void OnClick()
    {
        // If no panel is active, the click does nothing.
        if (m_ChannelUI.gameObject.activeSelf)
        {
            m_ChannelInput.text += m_EmojiStr;
        }
        else if (m_PeerUI.gameObject.activeSelf)
        {
            m_PeerInput.text += m_EmojiStr;
        }
        else if (m_UnionUI.gameObject.activeSelf)
        {
            m_UnionInput.text += m_EmojiStr;
        }
    }
}
