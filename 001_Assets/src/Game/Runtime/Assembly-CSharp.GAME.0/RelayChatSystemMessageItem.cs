/*
 * Displays a system chat message, showing a voice icon when the message has a recording and
 * passing clicks to JumpModuleManager with the item's module type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameMessages;

public class RelayChatSystemMessageItem : RelayChatMessageItem {

    private OpenModuleType m_type;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public override ConversationMessageData messageData
    {
        get
        {
            return m_MessageData;
        }
        set
        {
            m_MessageData = value;
            if (voiceIcon != null)
            {
                voiceIcon.gameObject.SetActive(!messageData.recording.isEmpty);
            }

            if (m_SpaceButton != null)
            {
                m_SpaceButton.SetPlayerID(m_MessageData.roleID);
            }

            // Audio messages skip this branch, so their UI state and message text stay unchanged.
            // Text messages switch to the text state and are shown with non-breaking spaces.
            if (!LocalPlayerDatabase.IsAudio(m_MessageData.text))
            {
                if (m_UIStates != null)
                {
                    m_UIStates.State = (int)UIStates.Text;
                }


                var customChat = messageData.ToCustomChat();

                message.text = StringUtility.NoBreakingSpaceString(messageData.text);
            }

        }
    }

    private void OnClick()
    {
        JumpModuleManager.Inst.JumpModule(m_type, null, 0);
    }

}
