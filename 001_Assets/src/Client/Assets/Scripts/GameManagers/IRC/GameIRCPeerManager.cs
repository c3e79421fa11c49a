/*
 * Manages private one-to-one chat over a peer relay server and keeps each role's conversation
 * history on disk. Start loads the shared store file, picks or creates the entry for the logged-in
 * role, and requests a relay server. OnHttpIRCPeerServer then connects, and OnConnected registers
 * and pulls pending messages. Every pending notice triggers another pull, and pulled entries are
 * routed into the sender's conversation; a new conversation also fetches the sender's profile.
 * Heartbeats and pause handling follow the channel manager, only one instance is kept, and the
 * store is saved on destroy, on quit and after a deletion.
 */
using UnityEngine;
using UnityEngine.Events;

using System.IO;
using System.Linq;
using System.Collections.Generic;


public sealed class GameIRCPeerManager : GameRelayChatPeerNetBehaviour
{
    /// <summary>
    /// Seconds between heartbeats; the resume timeout is three intervals minus five seconds.
    /// </summary>
    [SerializeField, Range(0, 100)] int m_HeartbeatInterval = 40;
    /// <summary>
    /// If this is left at 0, AddConversation removes each message right after adding it.
    /// </summary>
    [SerializeField, Range(0, 100)] int m_MaxPeerMessagePerConversation;

    float m_PrevHeartbeatTime;
    float m_NextHeartbeatTime;

    private bool m_IsApplicationPaused;

    GameMessages.HttpResponseIRCPeerServer m_PeerServer;
    GameVoice.IGameVoiceMessageService m_VoiceMessageService;

    /// <summary>
    /// Whichever conversation the UI has open; messages added to it are not marked unread.
    /// </summary>
    PeerConversationData m_SelectedPeerConversation;
    PeerConversationStore m_PeerConversationStore;
    /// <summary>
    /// m_PeerConversationStores is the whole file, and m_PeerConversationStore is the current
    /// role's entry inside it, so saving the wrapper also saves that entry. Both stay null when
    /// Start runs without a login.
    /// </summary>
    PeerConversationStores m_PeerConversationStores;

    private static GameIRCPeerManager m_Instance = null;        //Instance
    public static GameIRCPeerManager instance { get { return m_Instance; } }
    public static GameIRCMessageEvent onPrivateMessagesRecieve = new GameIRCMessageEvent();
    public static GameIRCMessageEvent onPrivateMessagesForward = new GameIRCMessageEvent();

    protected override void Awake()
    {
        base.Awake();

        // A second instance destroys its own GameObject and keeps the first; base.Awake has
        // already run for it.
        if (m_Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        m_Instance = this;
    }

    void Start()
    {
        this.m_VoiceMessageService = GameVoice.GameVoiceService.instance as GameVoice.IGameVoiceMessageService;

        if (LocalPlayerDatabase.IsLogined)
        {
            // One-time cleanup: while the PlayerPrefs flag is unset, the store file is deleted
            // before loading and the flag is then set. Later runs keep the file.
            int PEER_CHAT_DATA_CORRECT = PlayerPrefs.GetInt("PEER_CHAT_DATA_CORRECT_340", 0);
            if (PEER_CHAT_DATA_CORRECT == 0)
            {
                PlayerPrefs.SetInt("PEER_CHAT_DATA_CORRECT_340", 1);
                // Built by hand, this path must match the file name PeerConversationStore uses for
                // Save and Load.
                string filePath = Application.persistentDataPath + "/" + "PeerConversationStore.dat";
                if (File.Exists(filePath))
                    File.Delete(filePath);
            }
            this.m_PeerConversationStores = PeerConversationStore.Load<PeerConversationStores>();
            if (this.m_PeerConversationStores == null)
            {
                this.m_PeerConversationStores = new PeerConversationStores();
            }
            // Entries are matched by login role ID, so each account has its own history. A new
            // entry is added to the wrapper so it is saved with the rest.
            this.m_PeerConversationStore = this.m_PeerConversationStores.entries.Find(x => x.roleID == LocalPlayerDatabase.LoginInfo.roleID);
            if (this.m_PeerConversationStore == null)
            {
                this.m_PeerConversationStore = new PeerConversationStore(LocalPlayerDatabase.LoginInfo.roleID);
                this.m_PeerConversationStores.entries.Add(this.m_PeerConversationStore);
            }
            this.m_PeerConversationStore.dirty = true;

        }
        ValidateDataFolders();
        // Invoke calls the method by name after 0.1 s, so a rename would break this call silently.
        Invoke("RequestPeerRelayServer", 0.1f);
    }

    void Update()
    {
        if (!this.m_IsApplicationPaused && (UnityEngine.Time.realtimeSinceStartup >= this.m_NextHeartbeatTime))
        {
            SendHeartbeat();
        }
    }

    void OnDestroy()
    {
        if (LocalPlayerDatabase.IsLogined)
        {
            // Saving happens only when logged in, matching Start, which loads the store only then.
            SaveData();
        }
        InvalidatePeerConnection();
    }

    void OnApplicationQuit()
    {
        if (LocalPlayerDatabase.IsLogined)
        {
            SaveData();
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
            Debugger.Log("IRC Peer service has been pushed to background");
        else
            Debugger.Log("IRC Peer service has been brought back from background");

        if (!paused)
        {
            float connectionTimeoutInterval = (this.m_HeartbeatInterval * 3) - 5; // -5 seconds because we dont want this to potential hit the server hard
            // Example: an interval of 40 gives 115 s. A longer gap since the last scheduled
            // heartbeat drops the session and requests a new server.
            if (Time.realtimeSinceStartup - this.m_PrevHeartbeatTime >= connectionTimeoutInterval)
            {
                Debugger.Log("Presume peer server no longer response to this timed out connection, try establish new connection");
                InvalidatePeerConnection();
                RequestPeerRelayServer();
            }
        }

        this.m_IsApplicationPaused = paused;
    }

    // Methods

    void SendHeartbeat()
    {
        // The previous scheduled time becomes the reference for the resume timeout check.
        this.m_PrevHeartbeatTime = this.m_NextHeartbeatTime;
        this.m_NextHeartbeatTime = UnityEngine.Time.realtimeSinceStartup + this.m_HeartbeatInterval;

        GameRelayChatPeerNetManager.Inst.Send(new GameMessages.CmdRelayChatHeartbeat());
    }

    void RequestPeerRelayServer()
    {
        // Uses the same offline and level gate as the channel manager, but the request carries no
        // region or mask.
        if (!OfflineManager.Inst.IsOffline && LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level >= LocalPlayerDatabase.Settings.IRCUnlockLevel)
        {
            GameMessages.HttpRequestIRCPeerServer cmd = new GameMessages.HttpRequestIRCPeerServer();
            GameHttpManager.Inst.Send<GameMessages.HttpResponseIRCPeerServer>(cmd, OnHttpIRCPeerServer);
        }
    }

    void ValidateDataFolders()
    {
        if (!Directory.Exists(VoiceRecordingData.voiceDataPath))
        {
            Directory.CreateDirectory(VoiceRecordingData.voiceDataPath);
        }
    }

    void InvalidatePeerConnection()
    {
        // Only a live connection is deregistered and closed; the stored server reply is kept.
        if (GameRelayChatPeerNetManager.Inst != null && GameRelayChatPeerNetManager.Inst.IsConnected)
        {
            Debug.LogFormat("Invalidating connection to channel chat relay server: {0}:{1}", m_PeerServer.ip, m_PeerServer.port);

            GameRelayChatPeerNetManager.Inst.Send(new GameMessages.CmdRelayChatPeerDeregister());
            GameRelayChatPeerNetManager.Inst.Disconnect();
        }
    }

    void EstablishPeerConnection(string ip, int port)
    {
        Debug.LogFormat("Establishing connection to peer chat relay server: {0}:{1}", ip, port);
        GameRelayChatPeerNetManager.Inst.Connect(ip, port);
    }

    void UpdatePeerConversationData(ConversationMessageData messageData)
    {
        // Conversations are keyed by the other party's role ID, taken from the message.
        PeerConversationData conversationData = this.m_PeerConversationStore.peerConversations.Find(x => x.roleID == messageData.roleID);
        if (conversationData == null) //this is a conversation data that has not started yet
        {
            // The new conversation is added at once without player info, so later messages from
            // the same role find it before the profile request returns.
            conversationData = new PeerConversationData(messageData.roleID, null, new List<ConversationMessageData>());
            this.m_PeerConversationStore.peerConversations.Add(conversationData);

            //request player public info to fill conversation data
            GameMessages.HttpRequestPlayerInfo cmd = new GameMessages.HttpRequestPlayerInfo { requestRoleID = messageData.roleID };

            // The first message of a new conversation is stored only inside this reply callback,
            // after the profile fills any missing player info. The doNotDisturb check applies only
            // to existing conversations.
            GameHttpManager.Inst.Send<GameMessages.HttpResponsePlayerInfo>(cmd, delegate (GameMessages.HttpResponsePlayerInfo response)
            {
                if (messageData.playerInfo == null)
                {
                    messageData.playerInfo = response.publicInfo;
                }
                if (conversationData.playerInfo == null)
                {
                    conversationData.playerInfo = response.publicInfo;
                }
                this.m_PeerConversationStore.dirty = true;

                AddConversation(conversationData, messageData);
                onPrivateMessagesRecieve.Invoke(messageData);

            }, null, null, true);
        }
        else
        {
            // Messages for a conversation flagged doNotDisturb are dropped: not stored and not
            // raised.
            if (!conversationData.doNotDisturb)
            {
                this.m_PeerConversationStore.dirty = true;

                AddConversation(conversationData, messageData);
                onPrivateMessagesRecieve.Invoke(messageData);
            }
        }
    }

    public void AddConversation(PeerConversationData conversationData, ConversationMessageData messageData)
    {
        conversationData.messagesData.Add(messageData);
        conversationData.dirty = true;

        // Marked unread unless this conversation is the one currently selected.
        if (this.selectedPeerConversation != conversationData)
            conversationData.unread = true;

        // The oldest messages are removed first; with a cap of 30 and 31 messages, one is removed.
        // Voice playback is stopped before each removal.
        while (conversationData.messagesData.Count > this.m_MaxPeerMessagePerConversation)
        {
            if (this.m_VoiceMessageService != null)
            {
                this.m_VoiceMessageService.StopPlayingRecord ();
            }
            conversationData.Delete (conversationData.messagesData [0]);
            conversationData.messagesData.RemoveAt (0);
        }
    }

    GameMessages.PlayerPublicInfo GetPlayerInfo(uint roleID)
    {
        // Returns cached info from an existing conversation, or null; new senders get their info
        // later from the profile request.
        PeerConversationData conversationData = this.m_PeerConversationStore.peerConversations.Find(x => x.roleID == roleID);
        if (conversationData != null)
            return conversationData.playerInfo;

        return null;
    }

    #region POOL events handling

    public override void OnConnected()
    {
        Debug.LogFormat("Connection to peer chat relay server has been established");

        // Registers with the reply's auth key and timestamp, then sends a pull for pending
        // messages straight away.
        var cmd = new GameMessages.CmdRelayChatPeerRegister();
        cmd.authKey = this.m_PeerServer.authKey;
        cmd.timeStamp = this.m_PeerServer.timeStamp;
        cmd.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
        cmd.roleID = LocalPlayerDatabase.LoginInfo.roleID;

        GameRelayChatPeerNetManager.Inst.Send(cmd);
        GameRelayChatPeerNetManager.Inst.Send(new GameMessages.CmdRelayChatPeerPull());
    }

    public override void OnReConnected()
    {
        InvalidatePeerConnection();
        RequestPeerRelayServer();
    }

    public override void OnPeerPend(GameMessages.RpcRelayChatPeerPend msg)
    {
        // Every pending notice causes a full pull, and the entries come back through
        // OnPeerReceive.
        GameRelayChatPeerNetManager.Inst.Send(new GameMessages.CmdRelayChatPeerPull());
    }

    public override void OnPeerReceive(GameMessages.RpcRelayChatPeerReceive msg)
    {
        //convert entryInfo entries into conversation data
        //if the message pull is a message sent by the player, we must handle that as a special case, forward it to the recipent conversation
        ConversationMessageData[] messagesData = new ConversationMessageData[msg.entryInfo.Length];
        // Entries are handled one by one. Vocal entries finish later in the translation callback,
        // so text entries from the same batch may be stored before them.
        for (int i = 0; i < msg.entryInfo.Length; i++)
        {
            GameMessages.RelayChatPeerEntryInfo entry = msg.entryInfo[i];
            ConversationMessageData messageData = messagesData[i] = new ConversationMessageData();

            messageData.roleID = entry.roleID;
            messageData.playerInfo = GetPlayerInfo(entry.roleID);
            messageData.recording = VoiceRecordingData.Empty;
            messageData.timeStamp = entry.timeStamp;
            messageData.bubbleId = entry.bubbleId;
            if (entry.isVocal) //it's a voice message, so that data field holds the voice record id instead of the message text
            {
                messageData.recording.id = entry.data;
                messageData.recording.length = entry.length;



                if (this.m_VoiceMessageService == null)
                {
                    Debugger.LogWarning("Game voice service is not available");
                    // Without the voice service, the vocal entry is skipped and the rest of the
                    // batch continues.
                    continue;
                }
                this.m_VoiceMessageService.StartTranslatingRecord(messageData.recording.id, delegate (string text)
                {
                    messageData.text = text;
                    UpdatePeerConversationData(messageData);
                });//添加语音识别返回的调用处理
            }
            else
            {
                messageData.text = entry.data;
                UpdatePeerConversationData(messageData);
            }
        }

    }

    public override void OnPeerServerReassign(GameMessages.RpcRelayChatPeerServerReassign msg)
    {
        Debugger.Log("Peer relay chat server reassigned");
        // The new reply goes to OnHttpIRCPeerServer, which connects again.
        RequestPeerRelayServer();
    }

    void OnHttpIRCPeerServer(GameMessages.HttpResponseIRCPeerServer response)
    {
        // The reply is kept for OnConnected and for the log lines in InvalidatePeerConnection.
        this.m_PeerServer = response;
        EstablishPeerConnection(this.m_PeerServer.ip, this.m_PeerServer.port);
    }

    #endregion //POOL events handling

    #region Properties
    public PeerConversationStore peerConversationStore { get { return this.m_PeerConversationStore; } }

    public PeerConversationData selectedPeerConversation
    {
        get { return this.m_SelectedPeerConversation; }
        set { this.m_SelectedPeerConversation = value; }
    }
    #endregion

    #region Public methods

    /// <summary>转发私聊消息</summary>
    public void ForwardPrivateIRCMessage(ConversationMessageData messageData)
    {
        // While disconnected, a tip is shown instead of sending. The recipient is always the
        // selected conversation's role ID.
        if (!GameRelayChatPeerNetManager.Inst.IsConnected)
        {
            UILobby.Current.ShowTips(Localization.TipsDisconnected);
            return;
        }

        if (this.m_SelectedPeerConversation == null)
        {
            Debugger.LogError("No currently selected conversation");
            return;
        }

        GameMessages.CmdRelayChatPeerForward cmd = new GameMessages.CmdRelayChatPeerForward();
        cmd.roleID = this.m_SelectedPeerConversation.roleID;

        if (selectedPeerConversation != null)
        {
            // An empty recording means a text message: data carries the text and length its
            // character count. Otherwise data is the recording ID and length the recording length.
            if (messageData.recording.isEmpty)
            {
                cmd.isVocal = false;
                cmd.length = messageData.text.Length;
                cmd.data = messageData.text;
                cmd.bubbleId = messageData.bubbleId;
                GameRelayChatPeerNetManager.Inst.Send(cmd);
            }
            else
            {
                cmd.isVocal = true;
                cmd.length = messageData.recording.length;
                cmd.data = messageData.recording.id;
                cmd.bubbleId = messageData.bubbleId;
                GameRelayChatPeerNetManager.Inst.Send(cmd);
            }
            // Raised only after a send.
            onPrivateMessagesForward.Invoke(messageData);

        }
        else
        {
            Debugger.LogError("No selected peer conversation");
        }

    }

    /// <summary>增加或更新与指定 IRC 用户的私聊会话</summary>
    public void AddPeerConversation(PeerConversationData conversationData)
    {
        // Compares by reference and adds only a new object, so repeated calls with the same
        // conversation add nothing.
        if (!this.m_PeerConversationStore.peerConversations.Contains(conversationData))
        {
            this.m_PeerConversationStore.peerConversations.Add(conversationData);
            this.m_PeerConversationStore.dirty = true;
        }
    }

    public void SaveData()
    {
        // Writes the whole wrapper, covering every role's entry, not just the current one.
        PeerConversationStore.Save(this.m_PeerConversationStores);
    }

    /// <summary>删除与指定 IRC 用户的私聊会话</summary>
    public void DeleteConversationData(PeerConversationData conversationData)
    {
        // Persistent recordings for each message are deleted before the conversation is removed.
        // The file is saved whether or not the conversation was found.
        if (this.m_PeerConversationStore.peerConversations.Contains(conversationData))
        {
            for (int i = 0; i < conversationData.messagesData.Count; i++)
            {
                ConversationMessageData msgData = conversationData.messagesData[i];
                if (msgData.recording.isPersistent)
                    msgData.recording.Delete();
            }

            this.m_PeerConversationStore.peerConversations.Remove(conversationData);
            Debugger.Log("Conversation data " + conversationData + " has been deleted");
        }
        SaveData();
    }
    #endregion
}
