/*
 * Describes one chat message, including an optional voice recording whose data file lives under
 * the app's persistent data folder, and adds helpers for custom chat messages. A custom chat is
 * stored as ordinary message text: a four-character marker followed by the JSON of a CustomChat
 * object. ToMessageText builds that form, while ToCustomChat and IsNormalMessage strip the marker
 * and parse the JSON back.
 */
using UnityEngine;

[System.Serializable]
public struct VoiceRecordingData
{
  public const string VOICE_DATA_FOLDER = "VoiceRecordingData";
  public const string VOICE_DATA_EXT = ".dat";

  public string id;
  public int length;
  public int bytes;
  public string path;

  public static VoiceRecordingData Empty = new VoiceRecordingData { id = string.Empty, length = 0, path = string.Empty };
  public static string voiceDataPath
  {
    get
    {
      return (Application.persistentDataPath + "/" + VOICE_DATA_FOLDER + "/");
    }
  }

  public bool isPersistent
  {
    get
    {
      return !string.IsNullOrEmpty (path);
    }
  }

  public bool isEmpty
  {
    get
    {
      return length == 0;
    }
  }

  /// <summary>
  /// Returns false and changes nothing when the recording has zero length, has no path, or has no
  /// file at that path. On success it also clears path, length and bytes, so a second call returns
  /// false. Because this is a struct, the reset only lasts when the call is made on a field or
  /// variable, not on a copy.
  /// </summary>
  public bool Delete ()
  {
    if (isEmpty)
      return false;
    if (!isPersistent)
      return false;
    else
    {
      if (!System.IO.File.Exists (path))
        return false;
    }

    System.IO.File.Delete (path);

    path = string.Empty;
    length = 0;
    bytes = 0;
    return true;
  }
}

[System.Serializable]
public class ConversationMessageData
{
  public uint roleID;
  public GameMessages.PlayerPublicInfo playerInfo;
  public VoiceRecordingData recording;
  public string text;
  public int timeStamp;
  public int bubbleId; //气泡id
  public bool isIsAudio;
  public bool dirty { get; set; }
  public bool translating { get; set; }

  public bool needShowTime;// true == 需要展示时间

  public override string ToString ()
  {
    return string.Format ("Converstion message data [{0} {1}]", roleID, UtcTimeStamp.GetDate (timeStamp, -18000));
  }
}

public static class ConversationMessageExtensions
{
  const string SIGN_CUSTOM_CHAT = "{$*_";

  public static bool IsCustomChat (this ConversationMessageData messageData)
  {
    return messageData != null ?
      messageData.text.IsCustomChat () :
      false;
  }

  public static bool IsCustomChat (this string message)
  {
    // A null string counts as not custom, and the message overload also returns false for a null
    // message object.
    return message != null ? message.StartsWith (SIGN_CUSTOM_CHAT) : false;
  }

  /// <summary>
  /// Plain text counts as normal, and so does a custom chat whose JSON parses to null or whose
  /// chatType is NORMAL.
  /// </summary>
  public static bool IsNormalMessage (this string message)
  {
    if (IsCustomChat (message))
    {
      string json = message.Substring (4);
      GameMessages.CustomChat data = JsonUtility.FromJson<GameMessages.CustomChat> (json);
      return data == null || data.chatType == GameMessages.ChatType.NORMAL;
    }

    return true;
  }

  public static GameMessages.CustomChat ToCustomChat (this ConversationMessageData messageData)
  {
    if (IsCustomChat (messageData))
    {
      string json = messageData.text.Substring (4);
      return JsonUtility.FromJson<GameMessages.CustomChat> (json);
    }

    return null;
  }

  public static string ToMessageText (this GameMessages.CustomChat customChat)
  {
    return SIGN_CUSTOM_CHAT + JsonUtility.ToJson (customChat);
  }
}
