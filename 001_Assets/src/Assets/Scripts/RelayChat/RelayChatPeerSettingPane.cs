/*
 * Holds the controls of a chat peer's settings pane; extension methods fill them from the peer's
 * sticky and dnd flags and profile, or reset them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RelayChatPeerSettingPane : MonoBehaviour
{
    public HeadItem avatar;
    public UIToggleButton stickyToggle;
    public UIToggleButton dndToggle;
    public Button deleteButton;
}

public static class RelayChatPeerSettingPaneExtensions
{
    public static void Set(this RelayChatPeerSettingPane pane, bool sticky, bool dnd, UInt32 roleID, GameMessages.PlayerPublicInfo playerInfo)
    {
        pane.stickyToggle.Toggle(sticky);
        pane.dndToggle.Toggle(dnd);
        pane.avatar.SetInfo(roleID, playerInfo);
    }

    /// <summary>
    /// The counterpart of Set: it turns both toggles off and passes role 0 with no player info to
    /// the avatar.
    /// </summary>
    public static void Reset(this RelayChatPeerSettingPane pane)
    {
        pane.stickyToggle.Toggle(false);
        pane.dndToggle.Toggle(false);
        pane.avatar.SetInfo(0, null);
    }
}
