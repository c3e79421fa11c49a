/*
 * Holds the ordered message list of one chat conversation, with a channel variant keyed by channel
 * ID and a peer variant keyed by role ID that also carries per-peer sticky, do-not-disturb and
 * unread flags. Clearing a conversation deletes each message's saved voice file before emptying
 * the list, and the last list entry is treated as the newest message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public abstract class ConversationData
{
  public List<ConversationMessageData> messagesData;

  public ConversationData (List<ConversationMessageData> messagesData)
  {
    this.messagesData = messagesData;
  }

  public bool dirty { get; set; }

  /// <summary>
  /// Removes only the voice file behind the entry, not the entry itself; the log line is written
  /// only when a file was actually deleted and the build is a debug build.
  /// </summary>
  public void Delete (ConversationMessageData entry)
  {
    if (entry.recording.Delete () && Debug.isDebugBuild)
    {
      Debugger.Log (entry + " has been deleted");
    }
  }

  public void DeleteAll ()
  {
    for (int i = 0; i < messagesData.Count; ++i)
    {
      Delete (messagesData [i]);
    }

    messagesData.Clear ();
  }

  /// <summary>
  /// Null when the list is empty, so callers must check before reading fields.
  /// </summary>
  public ConversationMessageData LastMessage
  {
    get
    {
      if (messagesData.Count > 0)
        return messagesData [messagesData.Count - 1];

      return null;
    }
  }
}

[Serializable]
public class ChannelConversationData : ConversationData
{
  private uint m_ChannelID;

  public ChannelConversationData (uint channelID, List<ConversationMessageData> entries) : base (entries)
  {
    m_ChannelID = channelID;
  }

  public uint channelID
  {
    get
    {
      return m_ChannelID;
    }
  }
}

[Serializable]
public class PeerConversationData : ConversationData
{
  public uint roleID;
  public GameMessages.PlayerPublicInfo playerInfo;
  public bool sticky;
  public bool doNotDisturb;
  public bool unread;

  public PeerConversationData (uint roleID, GameMessages.PlayerPublicInfo playerInfo, List<ConversationMessageData> entries) : base (entries)
  {
    this.roleID = roleID;
    this.playerInfo = playerInfo;
  }

  public override string ToString ()
  {
    return string.Format ("Converstion data [{0} {1}]", roleID, messagesData.Count);
  }
}

[Serializable]
public class GameIRCMessageEvent : UnityEvent<ConversationMessageData>
{
}
