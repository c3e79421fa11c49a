/*
 * Defines a per-role conversation store wrapper that can clear one role's data, and a
 * single-instance public channel manager. The manager reuses the base channel logic but refuses to
 * forward messages while the relay is disconnected.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;


#region Serializable Classes
[Serializable]
public class ConversationStores
{
    public List<ConversationStore> entries;

    public ConversationStores()
    {
        entries = new List<ConversationStore>();
    }

    /// <summary>清理本地持久化数据 </summary>
    public void Clear(uint roleID)
    {
        // Walks backwards so RemoveAt does not shift entries not yet visited. Null entries are
        // removed; for the matching role, only its conversations are emptied and the entry itself
        // stays.
        if (this.entries != null)
        {
            for (int i = this.entries.Count - 1; i >= 0; i--)
            {
                if (this.entries[i] == null)
                {
                    this.entries.RemoveAt(i);
                }
                else if (this.entries[i].roleID == roleID)
                {
                    this.entries[i].Conversations.Clear();
                }
            }
        }
    }
}
#endregion // Serializable Classes


public class GameIRCPublicChannelManager : GameIRCChannelManager
{
    private static GameIRCPublicChannelManager m_Instance = null;
    public static GameIRCPublicChannelManager instance { get { return m_Instance; } }

    protected override void Awake()
    {
        base.Awake();
        // A later copy destroys its own GameObject, so the first instance stays the one returned
        // by instance.
        if (m_Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        m_Instance = this;
    }

    protected override void EstablishChannelConnection(string ip, int port)
    {
        Debug.LogFormat("Establishing connection to channel chat relay server: {0}:{1}", ip, port);
        GameRelayChatChannelNetManager.Inst.Connect(ip, port);
    }

    public override void ForwardPublicIRCMessage(ConversationMessageData messageData)
    {
        // When not connected, a tip is shown and the method returns without raising
        // onPublicMessageForward. Otherwise the base method censors, sends and raises the event.
        if (!GameRelayChatChannelNetManager.Inst.IsConnected)
        {
            UILobby.Current.ShowTips(Localization.TipsDisconnected);
            return;
        }
        base.ForwardPublicIRCMessage(messageData);
    }
}
