/*
 * Keeps the client connected to a public chat relay channel and holds that channel's recent
 * messages in memory. The file also defines serializable containers for per-role peer
 * conversations, which are saved to and loaded from one JSON file under the persistent data path.
 * Start requests a relay server over HTTP, OnHttpIRCChannelServer stores the reply and connects,
 * and OnConnected registers using that reply, so m_ChannelServer must be set before connection
 * callbacks run. Update sends a heartbeat every m_HeartbeatInterval seconds while not paused, and
 * resuming after a long pause drops the connection and requests a new one. Incoming messages are
 * filtered, censored, stored up to a cap and announced through static events.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;


#region Serializable Classes
/// <summary>
/// Top-level object written to the store file. JsonUtility cannot serialize a bare list at the top
/// level, so the per-role stores are held in entries.
/// </summary>
[Serializable]
public class PeerConversationStores
{
    public List<PeerConversationStore> entries;

    /// <summary>
    /// Filling entries here lets a newly created container take Add calls without a null check.
    /// </summary>
    public PeerConversationStores()
    {
        entries = new List<PeerConversationStore>();
    }
}

/// <summary>
/// Conversations for one login role ID, so several accounts on one device keep separate histories
/// inside the same file.
/// </summary>
[Serializable]
public class PeerConversationStore
{
    /// <summary>
    /// One name shared by Save and Load, so every role's data is read and written as a single file.
    /// </summary>
    const string PERSISTENT_FILE_NAME = "PeerConversationStore.dat";
    public List<PeerConversationData> peerConversations;
    public uint roleID;
    /// <summary>
    /// A public field, so JsonUtility writes it to the file along with the conversations.
    /// </summary>
    public bool dirty;

    public PeerConversationStore(uint roleID)
    {
        this.roleID = roleID;
        this.peerConversations = new List<PeerConversationData>();
    }

    /// <summary>
    /// Serializes whatever object it is given, not only this class; the peer manager passes the
    /// PeerConversationStores wrapper. JSON is pretty-printed only in debug builds, and
    /// WriteAllText replaces the whole file each time.
    /// </summary>
    public static void Save(object store)
    {
        string filePath = Application.persistentDataPath + "/" + PERSISTENT_FILE_NAME;
        string dataAsJson = JsonUtility.ToJson(store, Debug.isDebugBuild);
        File.WriteAllText(filePath, dataAsJson);
        Debugger.Log("Peer conversations store saved to : " + filePath);
    }

    /// <summary>
    /// Returns default(T), which is null for class types, when the file is absent, so callers must
    /// create a fresh container themselves. Exceptions from reading or parsing reach the caller.
    /// </summary>
    public static T Load<T>()
    {
        string filePath = Application.persistentDataPath + "/" + PERSISTENT_FILE_NAME;
        if (File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);
            Debugger.Log("Peer conversations store loaded from : " + filePath);
            return JsonUtility.FromJson<T>(dataAsJson);
        }
        Debugger.Log("Peer conversations store file does not exist");   
        return default(T);
    }
}
#endregion // Serializable Classes


public class GameIRCChannelManager : GameRelayChatChannelNetBehaviour
{

    /// <summary>
    /// Seconds between heartbeats; it also sets the resume timeout used in OnApplicationPause.
    /// </summary>
    [SerializeField, Range(0, 100)] protected int m_HeartbeatInterval = 40;
    /// <summary>
    /// Cap on stored channel messages. If it is left at 0, AddChannelConversation removes each
    /// message right after adding it.
    /// </summary>
    [SerializeField, Range(0, 100)] protected int m_MaxChannelMessagesCount;

    /// <summary>
    /// Both start at 0, so the first Update sends a heartbeat at once. m_PrevHeartbeatTime holds
    /// the previous scheduled time, not the moment of sending.
    /// </summary>
    protected float m_NextHeartbeatTime;
    protected float m_PrevHeartbeatTime;

    /// <summary>
    /// Set only by OnApplicationPause; while true, Update sends no heartbeats.
    /// </summary>
    private bool m_IsApplicationPaused;

    /// <summary>
    /// Last relay server reply. It is null until the first HTTP response, and OnConnected and the
    /// properties read its key, timestamp and IDs.
    /// </summary>
    protected GameMessages.HttpResponseIRCChannelServer m_ChannelServer;
    protected GameVoice.IGameVoiceMessageService m_VoiceMessageService;
    protected ChannelConversationData m_ChannelConversation;

    /// <summary>
    /// Static events shared by every instance: the first carries each message that passes
    /// OnChannelReceive's filters, the second each message passed to ForwardPublicIRCMessage.
    /// </summary>
    public static GameIRCMessageEvent onPublicMessageRecieve = new GameIRCMessageEvent();
    public static GameIRCMessageEvent onPublicMessageForward = new GameIRCMessageEvent();

    protected override void Awake()
    {
        base.Awake();
        // Channel ID 0 and an empty list give AddChannelConversation and LastMessageData a store
        // before any server reply arrives.
        this.m_ChannelConversation = new ChannelConversationData(0, new List<ConversationMessageData>());
    }

    protected virtual void Start()
    {
        // The as cast yields null when the service is missing or lacks the message interface;
        // vocal messages are then dropped in OnChannelReceive.
        this.m_VoiceMessageService = GameVoice.GameVoiceService.instance as GameVoice.IGameVoiceMessageService;

        ValidateDataFolders();
        // Invoke calls the method by name after 0.1 s, so renaming RequestChannelRelayServer would
        // stop this call without any compile error.
        Invoke("RequestChannelRelayServer", 0.1f);
    }

    protected virtual void Update()
    {
        // realtimeSinceStartup ignores Time.timeScale, so heartbeats keep their pace when game
        // time is slowed or stopped.
        if (!this.m_IsApplicationPaused && (UnityEngine.Time.realtimeSinceStartup >= this.m_NextHeartbeatTime))
        {
            SendHeartbeat();
        }
    }

    protected virtual void OnDestroy()
    {
        // Stored channel messages are cleared on teardown only for a logged-in player; the relay
        // connection is dropped in either case.
        if (this.m_ChannelConversation != null && LocalPlayerDatabase.IsLogined)
        {
            this.m_ChannelConversation.DeleteAll();
        }
      
        InvalidateChannelConnection();
    }

    protected virtual void OnApplicationQuit()
    {
        if (this.m_ChannelConversation != null && LocalPlayerDatabase.IsLogined)
        {
            this.m_ChannelConversation.DeleteAll();
        }
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
            Debugger.Log("IRC Channel service has been pushed to background");
        else
            Debugger.Log("IRC Channel service has been brought back from background");

        if (!paused)
        {
            float connectionTimeoutInterval = (this.m_HeartbeatInterval * 3) - 5; // -5 seconds because we dont want this to potential hit the server hard
            // Example: an interval of 40 gives (40*3)-5 = 115 s. If at least that long has passed
            // since the last scheduled heartbeat, the old session is dropped and a new server is
            // requested.
            if (Time.realtimeSinceStartup - this.m_PrevHeartbeatTime >= connectionTimeoutInterval)
            {
                Debugger.Log("Presume channel server no longer response to this timed out connection, try establish new connection");
                InvalidateChannelConnection();
                RequestChannelRelayServer();
            }
        }

        // The flag changes after the timeout check, so on resume Update can send a heartbeat on
        // the next frame, because m_NextHeartbeatTime is already in the past.
        this.m_IsApplicationPaused = paused;
    }

    public override void OnConversationPend(GameMessages.RpcRelayChatPeerPend msg)
    {
        // Peer pending notices are ignored by the channel manager.
        return;
    }

    #region Chat methods
    protected virtual void SendHeartbeat()
    {
        // The old scheduled time becomes the reference for the resume timeout check.
        this.m_PrevHeartbeatTime = this.m_NextHeartbeatTime;
        this.m_NextHeartbeatTime = UnityEngine.Time.realtimeSinceStartup + this.m_HeartbeatInterval;

        GameRelayChatChannelNetManager.Inst.Send(new GameMessages.CmdRelayChatHeartbeat());
    }

    public virtual void RequestChannelRelayServer()
    {
        // Nothing is requested while offline or below the unlock level, so no channel connection
        // is opened in those cases.
        if (!OfflineManager.Inst.IsOffline && LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= LocalPlayerDatabase.Settings.IRCUnlockLevel)
        {
            string provinceName = string.Empty;
            // The area is split on single spaces. An area with three or more words, or an empty
            // one, takes the else branch and uses the first piece.
            string[] s = LocalPlayerDatabase.PlayerInfo.publicInfo.area.Split(' ');
            if (s.Length == 2)
            {
                provinceName = s[1]; // derive from io  "Province City"
            }
            else
            {
                provinceName = s[0]; //derive from UC "Province"
            }
            Debugger.Log("聊天区：" + provinceName);

            GameMessages.HttpRequestIRCChannelServer cmd = new GameMessages.HttpRequestIRCChannelServer();

            //因为考虑到受众、人口、市场等众多因素，没有生蚝这个省，故而生蚝暂时为玩家设定聊天频道为台湾
            cmd.regionID = 999;
            // Exact name match; when no province matches, regionID keeps the fallback value set
            // just above.
            ProvinceInfo province = LocalResources.ProvinceTable.Find(x => x.Province == provinceName);
            if (province != null)
            {
                cmd.regionID = province.Id;
            }
         
            // A mask of 0 means no channel is selected, so the request carries no mask.
            if (LocalPlayerDatabase.CurrChannelMaskId != 0)
            {
                cmd.channelMaskID = LocalPlayerDatabase.CurrChannelMaskId;
            }
            // The reply goes to OnHttpIRCChannelServer, which stores it and opens the socket
            // connection.
            GameHttpManager.Inst.Send<GameMessages.HttpResponseIRCChannelServer>(cmd, OnHttpIRCChannelServer);

        }
    }

    /// <summary>
    /// Creates the voice recording folder if it is missing, so recordings have a place to be
    /// written.
    /// </summary>
    void ValidateDataFolders()
    {
        if (!Directory.Exists(VoiceRecordingData.voiceDataPath))
        {
            Directory.CreateDirectory(VoiceRecordingData.voiceDataPath);
        }
    }

    public virtual void InvalidateChannelConnection()
    {
        // Deregisters and disconnects only when connected and a server reply is known. Zeroing the
        // IDs makes channelID and channelMaskID read 0 until the next reply replaces
        // m_ChannelServer.
        if (GameRelayChatChannelNetManager.Inst != null && GameRelayChatChannelNetManager.Inst.IsConnected && this.m_ChannelServer != null)
        {
            Debug.LogFormat("Invalidating connection to channel chat relay server: {0}:{1}", this.m_ChannelServer.ip, this.m_ChannelServer.port);
            GameRelayChatChannelNetManager.Inst.Send(new GameMessages.CmdRelayChatChannelDeregister());
            GameRelayChatChannelNetManager.Inst.Disconnect();
            this.m_ChannelServer.channelMaskID = 0;
            this.m_ChannelServer.channelID = 0;
        }
    }

    protected virtual void EstablishChannelConnection(string ip, int port)
    {
        Debug.LogFormat("Establishing connection to channel chat relay server: {0}:{1}", ip, port);
        // The result of the connection arrives through OnConnected.
        GameRelayChatChannelNetManager.Inst.Connect(ip, port);
    }
    #endregion

    #region POOL events handling

    /// <summary>
    /// Registration combines the auth key, timestamp and channel ID from the stored HTTP reply with
    /// the local player's public info and role ID.
    /// </summary>
    public override void OnConnected()
    {
        Debug.LogFormat("Connection to channel chat relay server has been established");
        var cmd = new GameMessages.CmdRelayChatChannelRegister();
        cmd.authKey = this.m_ChannelServer.authKey;
        cmd.timeStamp = this.m_ChannelServer.timeStamp;
        cmd.channelID = this.m_ChannelServer.channelID;
        cmd.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
        cmd.roleID = LocalPlayerDatabase.LoginInfo.roleID;
        GameRelayChatChannelNetManager.Inst.Send(cmd);
    }

    /// <summary>
    /// A reconnect is treated as a fresh start: the old session is deregistered and a new server is
    /// requested.
    /// </summary>
    public override void OnReConnected()
    {
        InvalidateChannelConnection();
        RequestChannelRelayServer();
    }

    public virtual void ChangeChannel(int channelMaskID)
    {
        // Asking for the channel that is already current does nothing: no disconnect, no event and
        // no clearing.
        if (LocalPlayerDatabase.CurrChannelMaskId == channelMaskID)
            return;

        InvalidateChannelConnection();
        // OnChatChannelChanged fires here, before the request, and again in the success callback
        // after CurrChannelMaskId is updated.
        LocalPlayerDatabase.OnChatChannelChanged.Invoke();

        // Unlike RequestChannelRelayServer, this path skips the offline check and sends only the
        // mask, with no region ID.
        if (LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= LocalPlayerDatabase.Settings.IRCUnlockLevel)
        {
            GameMessages.HttpRequestIRCChannelServer cmd = new GameMessages.HttpRequestIRCChannelServer { channelMaskID = channelMaskID };
            // OnHttpIRCChannelServer and the extra callback both write CurrChannelMaskId: the
            // first from the response, the second from the requested mask.
            GameHttpManager.Inst.Send<GameMessages.HttpResponseIRCChannelServer>(cmd, OnHttpIRCChannelServer, delegate
            {
                LocalPlayerDatabase.CurrChannelMaskId = channelMaskID;
                LocalPlayerDatabase.OnChatChannelChanged.Invoke();
                UILobby.Current.ShowTips(Localization.ChangeSuccess);
            }, null, true);
        }

        // This runs even below the unlock level, when no new server is requested.
        if (this.m_ChannelConversation != null) //当切换频道时，清除频道聊天数据
            this.m_ChannelConversation.DeleteAll();
    }

    public override void OnChannelReceive(GameMessages.RpcRelayChatChannelReceive msg)
    {
        // Normal messages from the local role or from shielded roles are skipped. Messages that
        // are not normal pass through even from those roles.
        if (msg.data.IsNormalMessage() && (msg.roleID == LocalPlayerDatabase.LoginInfo.roleID || LocalPlayerDatabase.ShieldChatRoleID.Contains(msg.roleID)))
        {
            return;
        }

        ConversationMessageData messageData = new ConversationMessageData();
        messageData.roleID = msg.roleID;
        messageData.playerInfo = msg.playerInfo;
        // The recording stays empty for text messages, which is how ForwardPublicIRCMessage tells
        // text from voice.
        messageData.recording = VoiceRecordingData.Empty;
        messageData.timeStamp = msg.timeStamp;
        messageData.bubbleId = msg.bubbleId;
        messageData.isIsAudio = LocalPlayerDatabase.IsAudio(msg.data);
        // For vocal messages, data holds a recording ID and the text arrives later from the voice
        // service. Such messages are therefore stored in callback order, not arrival order.
        if (msg.isVocal)
        {
            messageData.recording.id = msg.data;
            messageData.recording.length = msg.length;
            if (this.m_VoiceMessageService == null)
            {
                Debugger.LogWarning("Game voice service is not available");
                return;
            }
            this.m_VoiceMessageService.StartTranslatingRecord(messageData.recording.id, delegate (string text)
            {
                messageData.text = text;
                int suspiciousWordsCount = 0;
                // The ref argument lets CountAdSuspiciousWords replace matched words in
                // messageData.text in place.
                if (!messageData.isIsAudio && !messageData.IsCustomChat())
                {
                    CountAdSuspiciousWords(ref messageData.text, Localization.SensitiveReplacement);//未封禁前语音屏蔽字显示
                }
                if (suspiciousWordsCount <= 1)
                {
                    AddChannelConversation(messageData);
                    onPublicMessageRecieve.Invoke(messageData);
                }
            });//添加语音识别返回的调用处理
        }
        else
        {
            messageData.text = msg.data;
            int suspiciousWordsCount = 0;
            GameMessages.CustomChat cc = messageData.ToCustomChat();
            if (!messageData.isIsAudio)//文字消息仍存在被识别为广告的可能，故而单独增加判断
            {
                //非自定义消息和自定义消息小喇叭进行文字消息屏蔽字显示
                if (!messageData.IsCustomChat() || cc.chatType == GameMessages.ChatType.HORN)
                {
                    CountAdSuspiciousWords(ref messageData.text, Localization.SensitiveReplacement);//未封禁前屏蔽字显示
                }
            }
            // Turntable award messages go only to OnTableSystemChatReceived; they are not stored
            // and do not raise onPublicMessageRecieve.
            if (cc != null && cc.chatType == GameMessages.ChatType.TURNTABLE_AWARD)
            {
                if (LocalPlayerDatabase.OnTableSystemChatReceived != null)
                {
                    LocalPlayerDatabase.OnTableSystemChatReceived.Invoke(messageData);
                }
            }
            else
            {
                if (suspiciousWordsCount < 1)
                {
                    AddChannelConversation(messageData);
                    onPublicMessageRecieve.Invoke(messageData);
                }
            }
        }
    }

    public override void OnChannelForbid(GameMessages.RpcRelayChatChannelForbid msg)
    {
        // The server timestamp marks the end of the ban. Remaining minutes are rounded up, so 90
        // seconds left shows 2.
        int forbidExpireTime = msg.timeStamp;
        DateTime expire = UtcTimeStamp.GetDate(forbidExpireTime, -18000);

        if (expire > UtcTimeStamp.NowDateTime)
        {
            TimeSpan passed = expire - UtcTimeStamp.NowDateTime;
            string message = string.Format(Localization.IRCChannelForbid, Mathf.CeilToInt((float)passed.TotalMinutes).ToString());
            UILobby.Current.ShowMessageBoxOK(message, Localization.MsgBoxOK, Localization.MsgBoxTitle);
        }
        else
        {
            Debugger.LogWarning("Channel forbid time is in the past");
        }
    }

    public virtual void OnHttpIRCChannelServer(GameMessages.HttpResponseIRCChannelServer response)
    {
        // The reply is kept for OnConnected and the properties, and its mask becomes the current
        // channel.
        this.m_ChannelServer = response;
        LocalPlayerDatabase.CurrChannelMaskId = response.channelMaskID;
        EstablishChannelConnection(this.m_ChannelServer.ip, this.m_ChannelServer.port);
    }
    #endregion // POOL events handling
    #region Properties
    /// <summary>
    /// Reads straight from the reply, so it needs m_ChannelServer to be set. channelMaskID instead
    /// returns -1 before any reply.
    /// </summary>
    public uint channelID { get { return this.m_ChannelServer.channelID; } }

    public int channelMaskID { get { return this.m_ChannelServer == null ? -1 : this.m_ChannelServer.channelMaskID; } }

    public ConversationData channelConversation { get { return this.m_ChannelConversation; } }

    public GameMessages.HttpResponseIRCChannelServer channelServer { get { return this.m_ChannelServer; } }

    public virtual ConversationMessageData LastMessageData { get { return this.m_ChannelConversation.LastMessage; } }

    #endregion // Properties

    #region Public methods
    /// <summary>转发公开频道消息</summary>
    public virtual void ForwardPublicIRCMessage(ConversationMessageData messageData)
    {
        // Non-audio, non-custom text is censored in place. The message is then sent as text or as
        // a recording ID, depending on whether a recording is attached. onPublicMessageForward is
        // raised after the send block in every case.
        int suspiciousWordsCount = 0;
        if (!messageData.isIsAudio && !messageData.IsCustomChat())
        {
            CountAdSuspiciousWords(ref messageData.text, Localization.SensitiveReplacement);//未封禁前屏蔽字显示
        }

        //音频类、非自定义文字消息要进行语音和文字屏蔽字判断
        if (suspiciousWordsCount <= 1)
        {
            //发送消息
            GameMessages.CmdRelayChatChannelForward cmd = new GameMessages.CmdRelayChatChannelForward();
            if (messageData.recording.isEmpty)
            {
                cmd.isVocal = false;
                // length is the character count for text and the recording length for voice.
                cmd.length = messageData.text.Length;
                cmd.data = messageData.text;
                cmd.bubbleId = messageData.bubbleId;
                GameRelayChatChannelNetManager.Inst.Send(cmd);
            }
            else
            {
                cmd.isVocal = true;
                cmd.length = messageData.recording.length;
                cmd.data = messageData.recording.id;
                cmd.bubbleId = messageData.bubbleId;
                GameRelayChatChannelNetManager.Inst.Send(cmd);
            }
        }

        onPublicMessageForward.Invoke(messageData);
    }

    /// <summary>屏蔽字数量统计</summary>
    /// <param name="text">消息文本</param>
    /// <param name="replacement">屏蔽字替换文本</param>
    /// <returns>可疑词语数量</returns>
    public int CountAdSuspiciousWords(ref string text, string replacement)//屏蔽字判断 2
    {
        // Three word lists are scanned in turn: ad words, sensitive words, then the words from
        // settings. Each word adds 1 however often it occurs, because Replace swaps every
        // occurrence: "buy buy now" with the ad word "buy" gives a count of 1. Words are trimmed,
        // blanks are skipped, and later lists scan text already changed by earlier ones.
        int suspiciousWordsCount = 0;
        //io的本地文件中的广告屏蔽词汇
        for (int i = 0; i < LocalResources.AdBlockVocabularyTable.Count; i++)
        {
            string word = LocalResources.AdBlockVocabularyTable[i].Word.Trim();
            if ((!string.IsNullOrEmpty(word)) && text.Contains(word))
            {
                text = text.Replace(word, replacement);
                suspiciousWordsCount++;
            }
        }

        //io的本地文件中的敏感屏蔽词汇
        for (int i = 0; i < LocalResources.SensitiveWordTable.Count; i++)
        {
            string word = LocalResources.SensitiveWordTable[i].Name.Trim();
            if ((!string.IsNullOrEmpty(word)) && text.Contains(word))
            {
                text = text.Replace(word, replacement);
                suspiciousWordsCount++;
            }
        }

        for (int i = 0; i < LocalPlayerDatabase.Settings.IRCAdblockVocabularies.Length; i++)
        {
            string word = LocalPlayerDatabase.Settings.IRCAdblockVocabularies[i].Trim();
            if (!string.IsNullOrEmpty(word) && text.Contains(word))
            {
                text = text.Replace(word, replacement);
                suspiciousWordsCount++;
            }
        }
        return suspiciousWordsCount;
    }

    public virtual void AddChannelConversation(ConversationMessageData messageData)
    {
        // New messages go at the end, so index 0 is always the oldest.
        this.m_ChannelConversation.messagesData.Add(messageData); //add to message store
        this.m_ChannelConversation.dirty = true; //flag dirty for UI update

        // The oldest messages are removed until the count fits the cap; with a cap of 50 and 51
        // messages, one is removed. Voice playback is stopped before each removal.
        while (this.m_ChannelConversation.messagesData.Count > this.m_MaxChannelMessagesCount)
        {
            if (this.m_VoiceMessageService != null)
            {
                this.m_VoiceMessageService.StopPlayingRecord ();
            }
            this.m_ChannelConversation.Delete (this.m_ChannelConversation.messagesData [0]);
            this.m_ChannelConversation.messagesData.RemoveAt (0);
        }
    }

    #endregion
}
