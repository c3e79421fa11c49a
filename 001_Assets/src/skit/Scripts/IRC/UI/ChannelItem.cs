/*
 * Shows one chat channel entry. Its name comes from the area channel table and its state from the
 * channel type. While enabled, its in-use icon follows channel changes and shows whether the
 * public channel manager's mask ID equals this entry's.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelItem : MonoBehaviour
{
    public Text m_NameTxt;
    public UIStateItem m_States;
    public GameObject m_UsingIcon;
    GameMessages.ChatChannelInfo m_Info;

    void OnEnable()
    {
        LocalPlayerDatabase.OnChatChannelChanged += UpdateUsingState;
    }
    void OnDisable()
    {
        LocalPlayerDatabase.OnChatChannelChanged -= UpdateUsingState;
    }
    public void SetData(GameMessages.ChatChannelInfo info)
    {
        m_Info = info;
        ChannelNameInfo info1 = LocalResources.ChatAreaChannelTable.Find(m_Info.channelMaskID);
        // An unknown mask ID leaves the name text as it was.
        if (info1 != null)
        {
            m_NameTxt.text = info1.channelName;
        }
        m_States.State = info.type;
        UpdateUsingState();
    }
    public void ChangeChannel()
    {
        GameIRCPublicChannelManager.instance.ChangeChannel(m_Info.channelMaskID);
    }
    void UpdateUsingState()
    {
        m_UsingIcon.SetActive(GameIRCPublicChannelManager.instance.channelMaskID == m_Info.channelMaskID);
    }
}
