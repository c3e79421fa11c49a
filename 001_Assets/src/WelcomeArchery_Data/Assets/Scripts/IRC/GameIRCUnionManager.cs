/*
 * Manages union chat with a single instance. It reuses the channel base class but talks to the
 * union relay through GameRelayChatUnionNetManager. Start loads the saved per-role history,
 * replays it into the channel and reads the last seen message time. OnConnected registers with the
 * relay and sends the time of the newest stored message. Outgoing messages go through
 * ForwardPublicIRCMessage and incoming ones through OnChannelReceive. AddChannelConversation
 * mirrors messages into the stored history, which is written back on destroy and on quit, and a
 * union change reconnects or wipes that history.
 */
using UnityEngine;
using UnityEngine.Events;
using GameMessages;
using System.Collections.Generic;

public class GameIRCUnionManager : GameIRCChannelManager
{
	private static GameIRCUnionManager m_Instance = null;

	public static GameIRCUnionManager instance { get { return m_Instance; } }

	/// <summary>
	/// Fires only for messages newer than the last seen time, and only while the chat UI is closed
	/// or absent.
	/// </summary>
	public static GameIRCMessageEvent onUnionMessageRecieve = new GameIRCMessageEvent();
	/// <summary>
	/// Fires after a message is sent to the relay. RedPacketContext listens to it.
	/// </summary>
	public static GameIRCMessageEvent onUnionMessageForward = new GameIRCMessageEvent();

	/// <summary>
	/// This is the local role's entry inside m_ConversationStores, the container that is saved.
	/// Adding to its list therefore changes what SaveData writes.
	/// </summary>
	ConversationStore m_ConversationStore;
	ConversationStores m_ConversationStores;

	/// <summary>
	/// Timestamp of the newest message seen, stored in PlayerPrefs under a key built from the role
	/// ID. It decides which incoming messages count as new.
	/// </summary>
	private int m_LastChatTimestamp;

	protected override void Awake()
	{
		// A second instance destroys its own GameObject and leaves the first one in place.
		if (m_Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		if (GameRelayChatUnionNetManager.Inst != null)
			GameRelayChatUnionNetManager.Inst.AddListener(this);
		// The channel starts empty with ID 0, before Start replays any stored history into it.
		m_ChannelConversation = new ChannelConversationData(0, new List<ConversationMessageData>());
		m_Instance = this;
		LocalPlayerDatabase.OnUnionChanged += OnUnionChanged;

	}

	protected override void Start()
	{
		if (LocalPlayerDatabase.IsLogined)
		{
			m_ConversationStores = ConversationStore.Load<ConversationStores>();
			// Load returns null when no file exists, so a fresh container is created.
			if (m_ConversationStores == null)
				m_ConversationStores = new ConversationStores();
			m_ConversationStore = m_ConversationStores.entries.Find(x => x.roleID == LocalPlayerDatabase.LoginInfo.roleID);
			if (m_ConversationStore == null)
			{
				m_ConversationStore = new ConversationStore(LocalPlayerDatabase.LoginInfo.roleID);
				m_ConversationStores.entries.Add(m_ConversationStore);
			}
			else
				foreach (ConversationMessageData data in m_ConversationStore.Conversations)
					base.AddChannelConversation(data);
			// Defaults to 0, so every incoming message counts as new for a role with no stored
			// time.
			m_LastChatTimestamp = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "_UnionChatTime", 0);
			int lastUnionID = LocalPlayerDatabase.GetPrefValueInt("LastUnionID");
			int newUnionID = LocalPlayerDatabase.PlayerInfo.curUnionID;
			// If the player has left their union since the last recorded union ID (new ID 0), this
			// role's stored history is cleared.
			if (lastUnionID != newUnionID)
			{
				LocalPlayerDatabase.SetPrefValue("LastUnionID", newUnionID);
				if (newUnionID == 0)
				{
					m_ConversationStores.Clear(LocalPlayerDatabase.LoginInfo.roleID);
				}
			}
		}
		base.Start();
	}

	protected override void OnDestroy()
	{
		// Saves only while logged in. The relay connection is always dropped and the union-change
		// handler removed.
		if (LocalPlayerDatabase.IsLogined)
		{
			SaveData();
		}
		InvalidateChannelConnection();
		LocalPlayerDatabase.OnUnionChanged -= OnUnionChanged;
	}

	protected override void OnApplicationQuit()
	{
		if (LocalPlayerDatabase.IsLogined)
		{
			SaveData();
		}
	}

	public override void RequestChannelRelayServer()
	{
		// No relay server is requested while offline or outside a union.
		if (OfflineManager.Inst.IsOffline || !LocalDataCenter.InUnion)
			return;
		HttpRequestIRCUnionServer request = new HttpRequestIRCUnionServer();
		GameHttpManager.Inst.Send<HttpResponseIRCChannelServer>(request, OnHttpIRCChannelServer);
	}

	public override void ChangeChannel(int channelMaskID)
	{

	}

	public override void OnHttpIRCChannelServer(HttpResponseIRCChannelServer response)
	{
		m_ChannelServer = response;
		EstablishChannelConnection(m_ChannelServer.ip, m_ChannelServer.port);
	}

	public override void OnConnected()
	{
		// Registration needs the server response, which carries the auth key, time stamp and
		// channel ID.
		if (channelServer == null)
			return;
		Debug.LogFormat("Connection to channel union chat relay server has been established");
		CmdRelayChatChannelRegister cmd = new CmdRelayChatChannelRegister();
		cmd.authKey = channelServer.authKey;
		cmd.timeStamp = channelServer.timeStamp;
		cmd.channelID = channelServer.channelID;
		cmd.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
		cmd.roleID = LocalPlayerDatabase.LoginInfo.roleID;

		GameRelayChatUnionNetManager.Inst.Send<CmdRelayChatChannelRegister>(cmd);
		// Registration is followed by the newest stored message time, or 0 when the history is
		// empty.
		SendLastMassageTime();
	}

	private void SendLastMassageTime()
	{
		int time = 0;
		if (m_ConversationStore.Conversations != null && m_ConversationStore.Conversations.Count > 0)
		{
			// Relies on the history being kept in arrival order, with the newest message last.
			time = m_ConversationStore.Conversations[m_ConversationStore.Conversations.Count - 1].timeStamp;
		}
		CmdRelayChatUnionLastMessageTime cmd = new CmdRelayChatUnionLastMessageTime();
		cmd.time = time;
		GameRelayChatUnionNetManager.Inst.Send<CmdRelayChatUnionLastMessageTime>(cmd);
	}

	public override void OnConversationPend(RpcRelayChatPeerPend msg)
	{
		CmdRelayChatPeerPull cmd = new CmdRelayChatPeerPull();
		// A peer pend triggers a pull on the peer chat net manager, not the union one.
		GameRelayChatPeerNetManager.Inst.Send<CmdRelayChatPeerPull>(cmd);
	}
	protected override void EstablishChannelConnection(string ip, int port)
	{
		Debug.LogFormat("Establishing connection to channel union chat relay server: {0}:{1}", ip, port);
		GameRelayChatUnionNetManager.Inst.Connect(ip, port);
	}

	protected override void SendHeartbeat()
	{
		// Moves the heartbeat schedule forward by one interval of real time before sending.
		m_PrevHeartbeatTime = m_NextHeartbeatTime;
		m_NextHeartbeatTime = Time.realtimeSinceStartup + m_HeartbeatInterval;

		GameRelayChatUnionNetManager.Inst.Send<CmdRelayChatHeartbeat>(new CmdRelayChatHeartbeat());
	}

	public override void InvalidateChannelConnection()
	{
		// Deregisters and disconnects only when connected and a server is known. The cached
		// channel IDs are then zeroed.
		if (GameRelayChatUnionNetManager.Inst != null && GameRelayChatUnionNetManager.Inst.IsConnected && channelServer != null)
		{
			Debug.LogFormat("Invalidating connection to channel union chat relay server: {0}:{1}", channelServer.ip, channelServer.port);
			GameRelayChatUnionNetManager.Inst.Send<CmdRelayChatChannelDeregister>(new CmdRelayChatChannelDeregister());
			GameRelayChatUnionNetManager.Inst.Disconnect();
			channelServer.channelMaskID = 0;
			channelServer.channelID = 0;
		}
	}

	public override void ForwardPublicIRCMessage(ConversationMessageData messageData)
	{
		// The liveness request is sent with no handler, before any of the checks, so even a
		// refused message reports it.
		UnionLiveness();
		if (!LocalDataCenter.InUnion)
			return;
		if (!GameRelayChatUnionNetManager.Inst.IsConnected)
		{
			UILobby.Current.ShowTips(Localization.TipsDisconnected);
			return;
		}
        int repCount = 0;
        // Flagged words are replaced in place only in text messages that are neither audio nor
        // custom chat.
        if (!messageData.isIsAudio&&!messageData.IsCustomChat())
        {
             CountAdSuspiciousWords(ref messageData.text, Localization.SensitiveReplacement);
        }
        if (repCount <= 1)
        {
            CmdRelayChatChannelForward fwd = new CmdRelayChatChannelForward();
            // An empty recording means a text message: data holds the text and length its
            // character count. Otherwise data holds the recording ID and length the recording
            // length.
            if (messageData.recording.isEmpty)
            {
                fwd.isVocal = false;
                fwd.length = messageData.text.Length;
                fwd.data = messageData.text;
                fwd.bubbleId = messageData.bubbleId;
                GameRelayChatUnionNetManager.Inst.Send(fwd);
            }
            else
            {
                fwd.isVocal = true;
                fwd.length = messageData.recording.length;
                fwd.data = messageData.recording.id;
                fwd.bubbleId = messageData.bubbleId;
                GameRelayChatUnionNetManager.Inst.Send(fwd);
            }
            // Raised only after the send, so listeners see only messages that actually left the
            // client.
            onUnionMessageForward.Invoke(messageData);
        }
	}

	public override void OnChannelReceive(RpcRelayChatChannelReceive msg)
	{
		if(msg.data.IsNormalMessage())
		{
			// Normal messages are dropped if they come from a shielded role, or if they are the
			// player's own and less than 120 behind UtcTimeStamp.Now. With Now at 1000, an own
			// message stamped 950 (50 behind) is dropped, but one stamped 850 (150 behind) is
			// kept.
			if ((msg.roleID == LocalPlayerDatabase.LoginInfo.roleID && UtcTimeStamp.Now - msg.timeStamp < 120) ||
            LocalPlayerDatabase.ShieldChatRoleID.Contains(msg.roleID))
            {
                return;
            }
		}
		ConversationMessageData messageData = new ConversationMessageData();
		messageData.roleID = msg.roleID;
		messageData.playerInfo = msg.playerInfo;
		messageData.recording = VoiceRecordingData.Empty;
		messageData.timeStamp = msg.timeStamp;
		messageData.bubbleId = msg.bubbleId;
		messageData.isIsAudio = LocalPlayerDatabase.IsAudio(msg.data);
		if (msg.isVocal)
		{
			messageData.recording.id =msg.data;
			messageData.recording.length = msg.length;
			// Without a voice service the message is dropped. Returning here also skips the update
			// of the last seen time.
			if (m_VoiceMessageService == null)
			{
				Debugger.LogWarning("Game voice service is not available");
				return;
			}
			// Decided now because m_LastChatTimestamp is raised at the end of this method. A later
			// callback would otherwise see the message as old.
			bool isNewMessage = m_LastChatTimestamp < msg.timeStamp;
			m_VoiceMessageService.StartTranslatingRecord( messageData.recording.id, delegate (string text)
			{
				messageData.text = text;
                int repCount = 0;
                if (!messageData.isIsAudio&&!messageData.IsCustomChat())
                {
                     CountAdSuspiciousWords(ref messageData.text, Localization.SensitiveReplacement);
                }
                if (repCount <= 1)
                {
                    AddChannelConversation(messageData);
                    if (isNewMessage)
                    {
                        // Notifies only when the relay chat UI is missing or inactive.
                        if (RelayChatUI.instance == null || !RelayChatUI.instance.gameObject.activeSelf)
                        {
                            onUnionMessageRecieve.Invoke(messageData);
                        }
                    }
                }
            });
        }
        else
		{
			messageData.text = msg.data;
            int repCount = 0;
            if (!messageData.isIsAudio&&!messageData.IsCustomChat())
            {
                 CountAdSuspiciousWords(ref messageData.text, Localization.SensitiveReplacement);
            }
            if (repCount <= 1)
            {
                AddChannelConversation(messageData);
                if (m_LastChatTimestamp < msg.timeStamp)
                {
                    if (RelayChatUI.instance == null || !RelayChatUI.instance.gameObject.activeSelf)
                    {
                        onUnionMessageRecieve.Invoke(messageData);
                    }
                }
            }
        }
		// The last seen time only moves forward and is saved per role. With a stored 500, a
		// message stamped 480 is neither notified nor allowed to lower the value.
		if (m_LastChatTimestamp < msg.timeStamp)
		{
			m_LastChatTimestamp = msg.timeStamp;
			PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "_UnionChatTime", msg.timeStamp);
		}
	}

	public override void AddChannelConversation(ConversationMessageData messageData)
	{
		base.AddChannelConversation(messageData);
		CustomChat data = messageData.ToCustomChat();
		// Every message goes into the channel. Only plain messages, red packets and battle
		// messages are also kept in the saved history, so other custom types are lost on restart.
		if (data == null || data.chatType == ChatType.REDPACKET || data.chatType == ChatType.BATTLE)
		{
			AddLocalConversationStores(messageData);
		}
	}
	private void AddLocalConversationStores(ConversationMessageData messageData)
	{
		m_ConversationStore.Conversations.Add(messageData);
		// The history is capped at m_MaxChannelMessagesCount by dropping the oldest message. With
		// a cap of 50, the 51st add removes index 0.
		if (m_ConversationStore.Conversations.Count > m_MaxChannelMessagesCount)
			m_ConversationStore.Conversations.RemoveAt(0);
	}

	public override ConversationMessageData LastMessageData
	{
		get
		{
			// Reads from the saved history, so custom message types that are not stored never
			// appear here.
			if (m_ConversationStore.Conversations != null && m_ConversationStore.Conversations.Count > 0)
				return m_ConversationStore.Conversations[m_ConversationStore.Conversations.Count - 1];
			else
				return null;
		}
	}

	public ConversationStore myConversationStore
	{
		get
		{
			return m_ConversationStore;
		}
	}
	public void SaveData()
	{
		// Writes the whole container, with the entries of all roles, into the single store file.
		ConversationStore.Save(m_ConversationStores);
	}

	private void UnionLiveness()
	{
		HttpRequestUnionChatLiveness request = new HttpRequestUnionChatLiveness();
		// Sent without waiting, and no response handler is given.
		GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseUnionChatLiveness>(request, null);
	}

	private void OnUnionChanged()
	{
		// The current connection is always dropped first. Still being in a union requests a new
		// relay server. Leaving empties the channel, flags it dirty and clears this role's stored
		// history, which the next SaveData writes out.
		InvalidateChannelConnection();
        if (LocalDataCenter.InUnion)
        {
            RequestChannelRelayServer();
        }
        else
        {
            // 清除通道里所有消息
            if (m_ChannelConversation != null)
            {
                m_ChannelConversation.DeleteAll();
            }
            // 标记当前通知已经更改，下次进入新创建的联盟聊天频道时刷新
            m_ChannelConversation.dirty = true;
           
            // 清除联盟聊天记录
            m_ConversationStores.Clear(LocalPlayerDatabase.LoginInfo.roleID);
            
        }
    }
}
