/*
 * Coordinates the private chat screen by wiring the conversation list, display, input and settings
 * panes together through listeners that are added in OnEnable and removed in OnDisable. Selecting
 * a conversation fills the display and settings panes from its PeerConversationData. The settings
 * pane's delete, sticky and do-not-disturb controls act on the list pane's static selected item.
 * Each frame the screen recomputes whether the settings button and input are usable. Entered
 * messages are stored on the selected peer conversation through GameIRCPeerManager and then
 * forwarded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Relay chat peer UI.
/// </summary>
[RequireComponent (typeof (CanvasGroup))]
public sealed class RelayChatPeerUI : MonoBehaviour
{
    [SerializeField]
    private RelayChatConversationListPane m_ListPane;
    [SerializeField]
    private RelayChatDisplayPane m_DisplayPane;
    [SerializeField]
    private RelayChatInputPane m_InputPane;
    [SerializeField]
    private RelayChatPeerSettingPane m_SettingPane;

    [SerializeField]
    private Button m_SettingButton;

    private void Update ()
    {
        if (m_SettingButton != null)
        {
            // The settings button is usable only while at least one retained conversation exists.
            m_SettingButton.interactable = m_ListPane.retainedFriendsList.Count > 0;
        }

        // While the input pane is cooling down, its interactable state is left alone.
        if (m_InputPane != null && !m_InputPane.coolingdown)
        {
            m_InputPane.interactable = m_ListPane.retainedFriendsList.Count > 0;

            // If a toggled item is also retained, the loop stops with input enabled. If toggled
            // items exist but none is retained, the last check leaves input disabled. With no
            // toggled items, the retained-count result stands.
            for (int i = 0; i < m_ListPane.toggledFriendsList.Count; i++)
            {
                var contains = m_ListPane.retainedFriendsList.Contains(m_ListPane.toggledFriendsList[i]);
                m_InputPane.interactable = contains;
                if (contains)
                {
                    break;
                }
            }
        }

        if (RelayChatConversationListPane.selectedConversationItem != null)
        {
            // Inactive children are included, so message items hidden on deselect are handed to
            // the display pane again on every frame.
            RelayChatMessageItem [] displayingItems = RelayChatConversationListPane.selectedConversationItem.GetComponentsInChildren<RelayChatMessageItem> (true);
            for (int i = 0; i < displayingItems.Length; i++)
            {
                m_DisplayPane.DisplayMessage (displayingItems [i]);
            }
        }
    }

    public void OnShowSetting (bool show)
    {
        m_SettingPane.gameObject.SetActive (show);
        // Hides the display pane's parent rather than the pane itself, so the settings area and
        // the display area swap places.
        m_DisplayPane.transform.parent.gameObject.SetActive (!show);
    }

    private void OnEnable ()
    {
        m_ListPane.onConversationSelect.AddListener (OnConversationSelected);
        m_ListPane.onConversationDeselect.AddListener (OnConversationDeselected);

        m_SettingPane.deleteButton.onClick.AddListener (OnConversationDeleteButtonClicked);

        m_SettingPane.stickyToggle.onButtonClicked.AddListener (OnConversationStickyToggleClicked);
        m_SettingPane.dndToggle.onButtonClicked.AddListener (OnConversationDndToggleClicked);

        m_InputPane.onInputEnter.AddListener (OnInputEntered);

    }

    private void OnDisable ()
    {
        m_ListPane.onConversationSelect.RemoveListener (OnConversationSelected);
        m_ListPane.onConversationDeselect.RemoveListener (OnConversationDeselected);

        m_SettingPane.deleteButton.onClick.RemoveListener (OnConversationDeleteButtonClicked);

        m_SettingPane.stickyToggle.onButtonClicked.RemoveListener (OnConversationStickyToggleClicked);
        m_SettingPane.dndToggle.onButtonClicked.RemoveListener (OnConversationDndToggleClicked);

        m_InputPane.onInputEnter.RemoveListener (OnInputEntered);

        // Ensures the screen shows messages, not settings, the next time it is enabled.
        OnShowSetting (false);
    }

    private void OnConversationSelected (RelayChatConversationItem conversationItem)
    {
        if (m_ListPane.retainedFriendsList.Contains (conversationItem) ||
            m_ListPane.toggledFriendsList.Contains (conversationItem))
        {
            PeerConversationData data = conversationItem.conversationData;

            m_DisplayPane.Set (data.playerInfo.name);
            m_SettingPane.Set (data.sticky, data.doNotDisturb, data.roleID, data.playerInfo);
        }
    }

    private void OnConversationDeselected (RelayChatConversationItem conversationItem)
    {
        for (int i = 0; i < conversationItem.messageItemLookup.Count; i++)
        {
            conversationItem.messageItemLookup [i].gameObject.SetActive (false);
            // Hides each message item and moves it back under its own conversation item; because
            // worldPositionStays is false, its local layout values are kept.
            conversationItem.messageItemLookup [i].transform.SetParent (conversationItem.transform, false);
        }
    }

    private void OnConversationDeleteButtonClicked ()
    {
        RelayChatConversationItem conversationItem = RelayChatConversationListPane.selectedConversationItem;
        int index = m_ListPane.retainedFriendsList.IndexOf (conversationItem);
        // If the deleted item was last, the previous item is selected; otherwise the item that
        // slides into its index is. Deleting index 2 of three selects index 1, and deleting index
        // 0 of three selects the former index 1. Deleting the only item gives -1, which goes
        // unused because the list is then empty.
        index = index == m_ListPane.retainedFriendsList.Count - 1 ? index - 1 : index;

        GameIRCPeerManager.instance.DeleteConversationData (conversationItem.conversationData);

        m_ListPane.retainedFriendsList.Remove (conversationItem);
        Destroy (conversationItem.gameObject);

        if (m_ListPane.retainedFriendsList.Count > 0)
        {
            m_ListPane.SelectConversation (m_ListPane.retainedFriendsList[index]);
        }
        else
        {
            m_SettingPane.Reset();
            m_DisplayPane.Reset();
        }
    }

    private void OnConversationStickyToggleClicked ()
    {
        RelayChatConversationItem conversationItem = RelayChatConversationListPane.selectedConversationItem;
        conversationItem.conversationData.sticky = m_SettingPane.stickyToggle.On;

        // Runs after the data flag is copied from the toggle, so the list pane sorts using the new
        // sticky value.
        m_ListPane.SortSticky();
    }

    private void OnConversationDndToggleClicked ()
    {
        RelayChatConversationItem conversationItem = RelayChatConversationListPane.selectedConversationItem;
        conversationItem.conversationData.doNotDisturb = m_SettingPane.dndToggle.On;
    }

    private void OnInputEntered (ConversationMessageData messageData)
    {
        // A text message is forwarded at once. A voice message is added first and marked as
        // translating; it is forwarded only after the translation callback supplies its file ID
        // and text, and both the message and the selected conversation are then marked dirty.
        if (messageData.recording.isEmpty)
        {
            GameIRCPeerManager.instance.AddConversation (GameIRCPeerManager.instance.selectedPeerConversation, messageData);
            GameIRCPeerManager.instance.ForwardPrivateIRCMessage (messageData);
        }
        else
        {
            GameIRCPeerManager.instance.AddConversation (GameIRCPeerManager.instance.selectedPeerConversation, messageData);

            messageData.translating = true;

            RelayChatUI.instance.StartTranslatingRecordedVoice (messageData.recording, delegate (string fileID, string text)
            {
                messageData.translating = false;
                messageData.recording.id = fileID;

                messageData.text = text;
                messageData.dirty = true;

                GameIRCPeerManager.instance.selectedPeerConversation.dirty = true;
                GameIRCPeerManager.instance.ForwardPrivateIRCMessage (messageData);
            });
        }
    }
}
