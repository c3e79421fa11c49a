using UnityEngine;

// The lobby's chat button: opens the chat popup (m_RelayChatUI) and can turn it to a channel's tab.
public class RelayChatButton : MonoBehaviour
{
    public static RelayChatButton Inst;

    public UIPopup m_RelayChatUI;

    private void Awake()
    {
        Inst = this;
    }

    public void OnButtonClicked()
    {
        UILobby.Current.Popup(m_RelayChatUI);
    }

    // The chat popup's tabs: public channel, private (peer) chats, clan.
    public void ChangeChannel(ChannelMode mode)
    {
        RelayChatUI chat = RelayChatUI.instance;
        if (chat == null)
            return;
        if (mode == ChannelMode.Private)
            chat.m_TabPage.SetSelectedTabIndex(1);
        else if (mode == ChannelMode.Union)
            chat.m_TabPage.SetSelectedTabIndex(2);
        else
            chat.m_TabPage.SetSelectedTabIndex(0);
    }
}
