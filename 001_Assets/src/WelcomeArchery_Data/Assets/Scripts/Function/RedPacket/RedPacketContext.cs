/*
 * A lazily created singleton that survives scene loads and caches red packet data fetched over
 * HTTP. It holds the packets the player can still send, the state of each packet by ID, and the
 * records of the last packet queried. Sending takes two steps. SendRedPacketToChat wraps the
 * packet as JSON in a custom chat message and forwards it to the public, private or union chat
 * manager according to its type. When that manager raises its forward event,
 * OnSendRedPacketToChatSuccess removes the packet from the usable list and reports it to the
 * server. State changes from a refresh or an open are broadcast through OnRedPacketStateChanged.
 */
using System;
using System.Collections.Generic;
using GameMessages;
using UnityEngine;

public class RedPacketContext : MonoBehaviour
{
	/// <summary>
	/// Invoked with the packet ID and the new state after each state-refresh or open response. It
	/// may stay null when nobody listens.
	/// </summary>
	public static Delegates.ObjectCallback2<string, RedPacketState> OnRedPacketStateChanged;

	private HttpResponseUsableRedPackets m_UsableRedPackets;
    private Dictionary<string, HttpResponseRedPacketState> m_States = new Dictionary<string, HttpResponseRedPacketState>();
    private HttpResponseRedPacketRecords m_RedPacketRecords;

    private static RedPacketContext _Inst;
    /// <summary>
    /// The first access creates a GameObject that carries this component and marks it to persist
    /// across scene loads. Awake therefore subscribes to the three forward events once for the
    /// whole session.
    /// </summary>
    public static RedPacketContext Inst
    {
        get {
            if (_Inst == null)
            {
                GameObject gameObject = new GameObject("RedPacketContext");
                _Inst = gameObject.AddComponent<RedPacketContext>();
                DontDestroyOnLoad(_Inst);
            }
            return _Inst;
        }
    }

	void Awake()
	{
		// All three chat managers' forward events go to one handler, which ignores anything that
		// is not a red packet message.
		GameIRCChannelManager.onPublicMessageForward.AddListener(OnSendRedPacketToChatSuccess);
		GameIRCPeerManager.onPrivateMessagesForward.AddListener(OnSendRedPacketToChatSuccess);
		GameIRCUnionManager.onUnionMessageForward.AddListener(OnSendRedPacketToChatSuccess);
	}

	void OnDestroy()
	{
		GameIRCChannelManager.onPublicMessageForward.RemoveListener(OnSendRedPacketToChatSuccess);
		GameIRCPeerManager.onPrivateMessagesForward.RemoveListener(OnSendRedPacketToChatSuccess);
		GameIRCUnionManager.onUnionMessageForward.RemoveListener(OnSendRedPacketToChatSuccess);
	}

    /// <summary>
    /// Clears the usable list and the states but keeps the last records. The next
    /// TryRefreshUsableRedPackets then fetches the list again.
    /// </summary>
    public void Reset()
    {
        m_UsableRedPackets = null;
        m_States.Clear();
    }

	/// <summary>
	/// Fetches only when no list is cached. Otherwise it calls onFinished at once, which may be
	/// null.
	/// </summary>
	public void TryRefreshUsableRedPackets(Delegates.VoidCallback onFinished)
	{
		if (m_UsableRedPackets == null)
		{
			ForceRefreshUsableRedPackets(onFinished);
		}
		else
		{			
			if(onFinished != null)
			onFinished();
		}
	}

	public void ForceRefreshUsableRedPackets(Delegates.VoidCallback onFinished)
	{
		HttpRequestUsableRedPackets request = new HttpRequestUsableRedPackets();
		GameHttpManager.Inst.Send<HttpResponseUsableRedPackets>(request, response =>
		{
			m_UsableRedPackets = response;
		}, onFinished);
	}

	public RedPacket GetUsableRedPacket(RedPacketType type, uint receiverID)
	{
		// Returns the first non-null packet that matches both the receiver and the type. It
		// returns null when nothing matches or nothing has been fetched.
		if (m_UsableRedPackets != null)
            for (int i = 0; i < m_UsableRedPackets.redPackets.Length; ++i)
            {
                var redPacket = m_UsableRedPackets.redPackets[i];
                if (redPacket != null &&
                    redPacket.receiverID == receiverID &&
                    redPacket.type == type)
                {
                    return redPacket;
                }
            }
		return null;
	}

	public void RemoveUsableRedPacket(string id)
	{
		if (m_UsableRedPackets != null)
			for (int i = 0; i < m_UsableRedPackets.redPackets.Length; ++i)
			{
				var redPacket = m_UsableRedPackets.redPackets[i];
				if (redPacket != null && redPacket.id == id)
				{
					// Matching entries are set to null rather than removed, so the array keeps its
					// length. Both lookups skip the null slots.
					m_UsableRedPackets.redPackets[i] = null;
				}
			}
	}

	public void SendRedPacketToChat(RedPacket redPacket)
	{
		// The whole packet travels as JSON in the first string parameter, which
		// OnSendRedPacketToChatSuccess parses back.
		string jsonPacket = JsonUtility.ToJson(redPacket);
		CustomChat data = new CustomChat();
		data.chatType = ChatType.REDPACKET;
		data.stringParameter = new string[] { jsonPacket };
		ConversationMessageData messageData = new ConversationMessageData();
		messageData.roleID = LocalPlayerDatabase.LoginInfo.roleID;
		messageData.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
		messageData.recording = VoiceRecordingData.Empty;
		messageData.text = data.ToMessageText();
		messageData.timeStamp = UtcTimeStamp.Now;
		messageData.bubbleId = 0;
		// A packet of any other type sends no message, so no forward event follows and the packet
		// is not spent.
		switch (redPacket.type)
		{
			case RedPacketType.Group:
				GameIRCPublicChannelManager.instance.ForwardPublicIRCMessage(messageData);
				break;
			case RedPacketType.Single:
				GameIRCPeerManager.instance.ForwardPrivateIRCMessage(messageData);
				break;
			case RedPacketType.Union:
				GameIRCUnionManager.instance.ForwardPublicIRCMessage(messageData);
				break;
			default:
				break;
		}
	}

	private void OnSendRedPacketToChatSuccess(ConversationMessageData messageData)
	{
		CustomChat data = messageData.ToCustomChat();
		if (data != null && data.chatType == ChatType.REDPACKET)
		{
			RedPacket redPacket = JsonUtility.FromJson<RedPacket>(data.stringParameter[0]);
			// The server is told only once a chat manager has raised its forward event. A message
			// the union manager refuses, for example while disconnected, therefore leaves the
			// packet usable.
			SendRedPacketToHttp(redPacket.id);
			if (redPacket.type == RedPacketType.Single)
			{
				// A private packet is also added to the peer conversation selected at that moment.
				GameIRCPeerManager.instance.AddConversation(GameIRCPeerManager.instance.selectedPeerConversation, messageData);
			}
		}
	}

	private void SendRedPacketToHttp(string id)
	{
		// The packet is removed locally before the request, and the response is ignored.
		RemoveUsableRedPacket(id);
		HttpRequestSendRedPacket request = new HttpRequestSendRedPacket();
		request.id = id;
		GameHttpManager.Inst.Send<HttpResponseSendRedPacket>(request, response =>
		{
		});
	}

	public void RefreshRedPacketState(string id, Delegates.VoidCallback onSuccess)
    {
        HttpRequestRedPacketState request = new HttpRequestRedPacketState();
        request.id = id;
        GameHttpManager.Inst.Send<HttpResponseRedPacketState>(request, response =>
        {
            // The response replaces any earlier state for this ID before listeners are told.
            m_States[id] = response;
            OnStateChanged(id, response.state);}, onSuccess);
    }

    public void RefreshRedPacketRecords(string id, Delegates.VoidCallback onSuccess)  
    {
        HttpRequestRedPacketRecords request = new HttpRequestRedPacketRecords();
        request.id = id;
        GameHttpManager.Inst.Send<HttpResponseRedPacketRecords>(request, response =>
        {
            m_RedPacketRecords = response;
        }, onSuccess);
    }

    public void OpenRedPacket(string id, Delegates.VoidCallback onSuccess)
    {
		HttpRequestOpenRedPacket request = new HttpRequestOpenRedPacket();
        request.id = id;
        // Opening a packet uses the same state response and caching as a refresh.
        GameHttpManager.Inst.Send<HttpResponseRedPacketState>(request, response =>
        {
            m_States[id] = response;
            OnStateChanged(id, response.state);
        }, onSuccess);
    }

    private void OnStateChanged(string redPacketID, RedPacketState state)
    {
        if (OnRedPacketStateChanged != null)
            OnRedPacketStateChanged(redPacketID, state);
    }

    public int AllReceivedNumber
    {
        get { return m_RedPacketRecords != null ? m_RedPacketRecords.allReceivedNum : 0; }
    }

    public int AllReceivedDiamond 
    {
        get { return m_RedPacketRecords != null ? m_RedPacketRecords.allReceivedDiamond : 0; }
    }

    public RedPacketRecord[] Records 
    {
        get { return m_RedPacketRecords != null ? m_RedPacketRecords.records : null; }
    }

    public int MyReceivedDiamondFromRecords 
    {
        get 
        {
            // Scans the cached records for the local player's role ID and returns that entry's
            // diamonds. It returns 0 when there is no such entry or no records are loaded.
            RedPacketRecord[] records = Records;
            if (records != null)
                for (int i = 0; i < records.Length; ++i)
                    if (records[i].head.roleID == LocalPlayerDatabase.LoginInfo.roleID)
                        return records[i].diamond;
            return 0;
        }
    }

    public int MyReceivedDiamond(string id)
    {
        HttpResponseRedPacketState state;
        // Returns 0 for an ID that has never been refreshed or opened.
        if (m_States.TryGetValue(id, out state))
        {
            return state.diamond;
        }
        return 0;
    }

    public RedPacketState GetRedPacketState(string id)
    {
        HttpResponseRedPacketState state;
        if (m_States.TryGetValue(id, out state))
        {
            return state.state;
        }
        // An unknown ID reports Unreceived, so an unqueried packet looks the same as one not yet
        // received.
        return RedPacketState.Unreceived;
    }
}
