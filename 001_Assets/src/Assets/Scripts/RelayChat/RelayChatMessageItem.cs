/*
 * Renders one chat message: avatar, area, optional time header, text or custom event, bubble skin,
 * and the voice or red packet variants, all set by assigning messageData. Text is passed through
 * ToCustomChat; typed events such as union joins, grades, skins, team invites and red packets take
 * localized text and can show an action button, while plain messages use the raw text. Messages
 * that IsAudio recognizes switch m_UIStates to state 1 and are split on '#' to fill RecoderDisplay
 * with a duration and URL. Clicking plays an attached recording through RelayChatUI, and the
 * Animator's Playing flag blocks overlapping playback.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// An Animator is required because isPlaying reads and writes its Playing bool.
/// </summary>
[RequireComponent(typeof(Animator))]
public class RelayChatMessageItem : UIMaskItem, IPointerClickHandler
{
    protected Animator m_Animator;
    protected ConversationMessageData m_MessageData;

    [SerializeField]
    protected HeadItem avatar;
    [SerializeField]
    protected Text message;
    [SerializeField]
    protected Image voiceIcon;
    [SerializeField]
    protected PlayerSpaceButton m_SpaceButton;
    [SerializeField]
    protected Image dot;

    [SerializeField]
    protected Transform processIndicator;
    [SerializeField]
    protected Image m_Bg;
    [SerializeField]
    protected UIStateItem m_UIStates;
    [SerializeField]
    protected RecoderDisplay m_RecoderDisplay;
    [SerializeField]
    protected UnionChatButton m_UnionChatButton;
    /// <summary>
    /// Indexed by a NEW_SKIN event's second parameter minus one, so a parameter of 1 selects
    /// element 0.
    /// </summary>
    [SerializeField]
    protected string[] m_GetSkinType;
    [SerializeField]
    protected Text m_Time;
    [SerializeField]
    protected GameObject m_NameAndBubble;
    [SerializeField]
    protected RelayChatRedPacketItem m_RedPacketItem;

    public Text m_AreaText;
    public Image m_AreaImg;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
        if (processIndicator != null) processIndicator.gameObject.SetActive(false);
        // State 0 is the text layout; the messageData setter switches to 1 for audio messages.
        if (m_UIStates != null) m_UIStates.State = 0;

        SetRedPacket(false);
    }

    void Update()
    {
        // Polled every frame rather than set once in the setter; the dot shows while a recording
        // exists but is not persistent.
        if (dot != null) dot.gameObject.SetActive(!m_MessageData.recording.isEmpty && !m_MessageData.recording.isPersistent);
        if (processIndicator != null) processIndicator.gameObject.SetActive(m_MessageData.translating);

    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        // With no recording, a click only hides the voice icon.
        if (m_MessageData.recording.isEmpty)
        {
            if (voiceIcon != null)
                voiceIcon.gameObject.SetActive(false);
            return;
        }

        // The Playing flag blocks a second playback until the completion callback clears it.
        if (isPlaying)
            return;

        isPlaying = true;
        // Passes the stored recording by reference, so playback can update it in place.
        RelayChatUI.instance.StartPlayingRecordedVoice(ref m_MessageData.recording, () => { isPlaying = false; });
    }

    public virtual ConversationMessageData messageData
    {
        get { return m_MessageData; }
        set
        {
            m_MessageData = value;

            if (avatar != null)
                avatar.SetInfo(messageData.roleID, messageData.playerInfo);
            if (voiceIcon != null)
                voiceIcon.gameObject.SetActive(!messageData.recording.isEmpty);
            if (m_SpaceButton != null)
                m_SpaceButton.SetPlayerID(m_MessageData.roleID);
            if (m_Time != null)
            {
                // The time header is toggled on its grandparent, so its container hides as well.
                m_Time.transform.parent.parent.gameObject.SetActive(m_MessageData.needShowTime);
                if (m_MessageData.needShowTime)
                {
                    m_Time.text = UITimeText.GetFormatTime2(m_MessageData.timeStamp);
                }


            }
            if (m_AreaText != null)
            {
                m_AreaText.text = messageData.playerInfo.area;
                HeadIcons.Inst.ShowCountryIcon(m_AreaText, m_AreaImg);
            }
            if (m_UnionChatButton != null)
            {
                m_UnionChatButton.gameObject.SetActive(false);
            }
            // Reset to the normal layout before branching, so only a parsed REDPACKET custom chat
            // turns the red packet view back on.
            SetRedPacket(false);
            if (!LocalPlayerDatabase.IsAudio(m_MessageData.text))
            {
                if (m_UIStates != null) m_UIStates.State = 0;

                var customChat = messageData.ToCustomChat();

                if (customChat != null)
                {
                    // Rich text is on only for non-NORMAL custom chats, so plain player text is
                    // never read as markup.
                    message.supportRichText = customChat.chatType != GameMessages.ChatType.NORMAL;
                    SetCustomMessage(customChat);
                }
                else
                {
                    message.supportRichText = false;
                    message.text = StringUtility.NoBreakingSpaceString(messageData.text);
                }
                // Unknown bubble ids fall back to entry 0, which supplies both the background
                // sprite and the text color.
                var bb = LocalResources.BubbleBoxTable.Find(messageData.bubbleId);
                if (bb == null)
                    bb = LocalResources.BubbleBoxTable.Find(0);
                if (m_Bg != null)
                {
                    m_Bg.sprite = SpriteSource.Inst.FindSprite(bb.Sprite);
                }
                if (message != null)
                {
                    message.color = bb.Color;
                }
            }
            else
            {
                if (m_UIStates != null)
                    m_UIStates.State = 1;

                var info = new GameMessages.AudioUploadInfo();
                // Example: 'Recoder#5#path' splits into three parts; 5 becomes timeSec and 'path'
                // becomes uploadUrl. Fewer than three parts or a non-numeric duration leave the
                // display untouched.
                var s = messageData.text.Split('#');
                uint timeSec;
                if (s.Length >= 3 && uint.TryParse(s[1], out timeSec))
                {
                    info.timeSec = timeSec;
                    info.uploadUrl = s[2];
                    m_RecoderDisplay.SetInfo(info);
                }
            }
        }
    }

    protected void SetCustomMessage(GameMessages.CustomChat chat)
    {
        switch (chat.chatType)
        {
            case GameMessages.ChatType.NORMAL:
                // NORMAL shows the first string parameter and keeps the previous text when there
                // is none.
                if (chat.stringParameter != null && chat.stringParameter.Count() > 0)
                    message.text = chat.stringParameter[0];
                break;
            case GameMessages.ChatType.JOIN_UNION:
                message.text = Localization.UnionNewsJoinUnion;

                m_UnionChatButton.FlowerType(messageData.roleID, messageData.playerInfo.name);
                m_UnionChatButton.gameObject.SetActive(true);

                break;
            // EXIT_UNION, CHANGE_UNION_LEADER and TURNTABLE_AWARD set nothing, so the text field
            // keeps its previous content.
            case GameMessages.ChatType.EXIT_UNION:

                break;
            case GameMessages.ChatType.CHANGE_UNION_LEADER:

                break;
            case GameMessages.ChatType.NEW_PICTURE:
                message.text = Localization.UnionNewsPerNewPhoto;

                m_UnionChatButton.PhotoType(messageData.roleID);
                m_UnionChatButton.gameObject.SetActive(true);
                break;
            case GameMessages.ChatType.NEW_GRADE:
                // Parameter 0 goes through GradeMappingTable to a grade id, and GradeTable then
                // gives the displayed name.
                message.text = string.Format(Localization.UnionNewsPerNewGrade, LocalResources.GradeTable.Find(LocalResources.GradeMappingTable.Find(chat.parameter[0]).GradeId).Name);

                m_UnionChatButton.FlowerType(messageData.roleID, messageData.playerInfo.name);
                m_UnionChatButton.gameObject.SetActive(true);


                break;
            case GameMessages.ChatType.NEW_SKIN:
                if (chat.parameter != null && chat.parameter.Count() >= 2)
                {
                    // Parameter 1 is one-based: 2 picks m_GetSkinType[1]; an out-of-range value
                    // leaves the text unchanged but still shows the button.
                    int skinTypeIndex = (int)chat.parameter[1] - 1;
                    if (m_GetSkinType != null && skinTypeIndex >= 0 && skinTypeIndex < m_GetSkinType.Length)
                    {
                        var newSkinName = LocalResources.SkinTable.Find(chat.parameter[0]).Name;

                        message.text = string.Format(Localization.UnionNewsPerGotNewSkin, messageData.playerInfo.name, m_GetSkinType[skinTypeIndex], newSkinName);
                    }
                }


                m_UnionChatButton.FlowerType(messageData.roleID, messageData.playerInfo.name);
                m_UnionChatButton.gameObject.SetActive(true);

                break;
            case GameMessages.ChatType.UNION_TEAM_INVITE:
                message.text = Localization.UnionGameInvite;
                // The invite button is shown only on invites sent by other players.
                if (messageData.roleID != LocalPlayerDatabase.LoginInfo.roleID)
                {
                    m_UnionChatButton.GameInviteType(messageData.roleID, chat.parameter, chat.stringParameter);
                    m_UnionChatButton.gameObject.SetActive(true);
                }
                break;
            case GameMessages.ChatType.TURNTABLE_AWARD:

                break;
            case GameMessages.ChatType.REDPACKET:
                if (chat.stringParameter != null && chat.stringParameter.Count() > 0)
                {
                    // The first string parameter is RedPacket JSON; a parsed result replaces the
                    // name and bubble group with the red packet view.
                    var redpacket = JsonUtility.FromJson<GameMessages.RedPacket>(chat.stringParameter[0]);
                    if (redpacket != null)
                    {
                        SetRedPacket(true);
                        if (m_RedPacketItem != null)
                        {
                            m_RedPacketItem.SetInfo(redpacket, messageData);
                        }
                    }
                    else
                    {
                        Debugger.LogError(string.Format("Parse RedPacket Error : {0}", chat.stringParameter[0]));
                    }
                }


                break;
        }
    }

    private void SetRedPacket(bool isRedPacket)
    {
        if (m_NameAndBubble != null)
        {
            // The two groups are exclusive: either the red packet view or the name and bubble is
            // visible.
            m_NameAndBubble.SetActive(!isRedPacket);
        }
        if (m_RedPacketItem != null)
        {
            m_RedPacketItem.gameObject.SetActive(isRedPacket);
        }
    }

    public bool isPlaying
    {
        get { return m_Animator.GetBool("Playing"); }
        set { m_Animator.SetBool("Playing", value); }
    }
}

public static class RelayChatMessageItemExtensions
{
    public static RelayChatMessageItem Create(this RelayChatMessageItem prefab, Transform parent, ConversationMessageData messageData)
    {
        // Renamed to the prefab's name to drop Unity's '(Clone)' suffix, parented with local
        // values kept, then given its data so the setter runs on the placed item.
        RelayChatMessageItem item = GameObject.Instantiate(prefab);
        item.name = prefab.name;
        item.transform.SetParent(parent, false);

        item.messageData = messageData;

        return item;
    }
}
