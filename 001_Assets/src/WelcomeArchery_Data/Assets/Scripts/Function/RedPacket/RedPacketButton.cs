/*
 * Opens the red packet send popup from a chat view, set to the packet type that matches the chat
 * channel. The button is hidden while the player's level is below the unlock level from settings.
 * The level is checked in Awake and again on every Show.
 */
using System;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

[RequireComponent(typeof(Button))]
public class RedPacketButton : MonoBehaviour
{
	public UIPopup m_RedPacketSendUI;

    private RedPacketType m_RedPacketType;
    private uint m_ReceiverID;

    bool RedPacketEnable
    {
        get { return LocalPlayerDatabase.Settings.redPacketUnlockLevel <= LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level; }
    }

    void Awake()
    {
		if (!RedPacketEnable)
		{
			gameObject.SetActive(false);
			return;
		}
        GetComponent<Button>().onClick.AddListener(OnClicked);
    }

    public void SetChannelMode(ChannelMode mode)
    {
        // Private maps to Single, Public to Group and Union to Union. Any other mode keeps the
        // previous type, which starts as the enum's default value.
        if (mode == ChannelMode.Private)
        {
            m_RedPacketType = RedPacketType.Single;
        }
        else if (mode == ChannelMode.Public)
        {
            m_RedPacketType = RedPacketType.Group;
        }
        else if (mode == ChannelMode.Union)
        {
            m_RedPacketType = RedPacketType.Union;
        }
    }

    public void Show()
    {
        gameObject.SetActive(RedPacketEnable);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnClicked()
    {
        UILobby.Current.Popup(m_RedPacketSendUI);
        // This reads the popup that the call above has just opened, so the two calls must stay in
        // this order.
        RedPacketSendUI ui = UILobby.Current.CurrentPopup().GetComponent<RedPacketSendUI>();
        ui.SetInfo(m_RedPacketType);
    }
}
