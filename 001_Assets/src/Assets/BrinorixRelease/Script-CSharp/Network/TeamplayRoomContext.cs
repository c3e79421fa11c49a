/*
 * Runs the client side of a team play room session. It gets a room server address and auth data,
 * either from an HTTP request or from invitation arguments, and connects through
 * GameTeamNetManager. When the connect or reconnect callback arrives, it runs the caller's stored
 * callback. Member sync RPCs rebuild the member lookup and either open the room page on the first
 * sync or track owner, team and leader changes afterwards. Update watches the connection, sends
 * heartbeats and enforces the network-wait and summarizing timeouts. Dismiss closes the room page,
 * disconnects and destroys this object.
 */
using Delegates;
using GameMessages;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TeamplayRoomContext : GameTeamNetBehaviour {
	/// <summary>
	/// Filled lazily by the instance getter and cleared when the application quits.
	/// </summary>
	static TeamplayRoomContext m_Instance = null;

	/// <summary>
	/// Seconds between heartbeats; with the default of 40, Heartbeat moves m_NextHeartbeatTime to
	/// Time.time + 40.
	/// </summary>
	[SerializeField, Range(0f, 100f)] int m_HeartbeatInterval = 40; // 40 seconds
	/// <summary>
	/// Seconds the summarizing phase may run before the session is dropped.
	/// </summary>
	[SerializeField, Range(60f, 1800f)] int m_SummarizingTimeout = 60; // 60 seconds
	/// <summary>
	/// Seconds a network wait may last before a timeout tip is shown and the context is dismissed.
	/// </summary>
	[SerializeField, Range(4f, 10f)] int m_NetworkWaitTimeout = 4; // 4 seconds

	string m_ServerIP;
	int m_ServerPort;
	string m_AuthKey;
	int m_AuthTimestamp;
	int m_TeamID;
	int m_UnionID;

	/// <summary>
	/// On the create path the invitor is 0 and the leader is the local role; on the invitation path
	/// the invitor is set and the leader is 0.
	/// </summary>
	uint m_InvitorRoleID;
	uint m_TeamOwnerRoleID;
	uint m_LeaderRoleID;
	Dictionary<uint, TeamMemberRoleInfo> m_MemberLookup;
    
	/// <summary>
	/// Grows only while m_NetworkWait is true and is reset to 0 only when networkWait is set false.
	/// </summary>
	float m_NetworkWaitingTime;
	bool m_NetworkWait;
	
	float m_SummarizingWaitingTime;
	bool m_Summarizing;

	TeamplayRoomUI m_RoomInstance;

	/// <summary>
	/// Set by Initiate, Reinitiate and ReConnect and never cleared, so a later reconnect runs the
	/// same callback again.
	/// </summary>
	UnityAction m_InitiateAction = null;

	/// <summary>
	/// Starting at 0 makes the first Update send a heartbeat at once.
	/// </summary>
	float m_NextHeartbeatTime = 0;
	/// <summary>
	/// Last seen connection state; Update reacts only when the manager's state differs from it.
	/// </summary>
	bool m_IsConnected = false;

    [SerializeField]
	UIPage m_TeamRoomView;

	/// <summary>
	/// Called with the room UI when the room page opens, or with null when the local player is
	/// removed from the team.
	/// </summary>
	UnityAction<TeamplayRoomUI> m_OnRoomUIOpen;

	public static TeamplayRoomContext instance {
		get {
			if (m_Instance == null)
				m_Instance = FindObjectOfType<TeamplayRoomContext>();
			
			return m_Instance;
		}
	}

	protected override void Awake() {
		base.Awake();

		// Created in Awake so memberLookup is usable before the first sync.
		m_MemberLookup = new Dictionary<uint, TeamMemberRoleInfo>();
	}

	protected virtual void OnApplicationQuit() {
        m_Instance = null;
    }
	
	void Update() {
		// Only a change from connected to disconnected raises the prompt. OnDisconnected also sets
		// this flag to false, so if it runs before Update sees the drop, no prompt is shown.
		if (m_IsConnected != (GameTeamNetManager.Inst != null && GameTeamNetManager.Inst.IsConnected)) {
			m_IsConnected = GameTeamNetManager.Inst != null && GameTeamNetManager.Inst.IsConnected;
			if (!m_IsConnected)
				OnNetworkInterrupted();
		}

        if (Time.time >= m_NextHeartbeatTime)
			Heartbeat();

		// The timer runs only after ReEnterTeamRoomFromSummary and stops in
		// SubmitTeamplayFinished. On timeout it disconnects at once but destroys the object only
		// after the player confirms the message.
		if (m_Summarizing) {
			m_SummarizingWaitingTime += Time.deltaTime;
			if (m_SummarizingWaitingTime >= m_SummarizingTimeout) {
				m_SummarizingWaitingTime = 0f;
				m_Summarizing = false;
				Debug.LogFormat("Team room context dropped after {0} secs", m_SummarizingTimeout);
				GameTeamNetManager.Inst.Disconnect();
				UILobby.Current.ShowMessageBoxOK(Localization.TeamplayReEnterTimeout,
					Localization.MsgBoxOK, Localization.MsgBoxTitle, () => {
						Destroy(gameObject);
					});
			}
		}

		if (m_NetworkWait) {
			m_NetworkWaitingTime += Time.deltaTime;
			// Setting networkWait to false resets the timer. Dismiss works through a coroutine, so
			// destruction happens later.
			if (m_NetworkWaitingTime >= m_NetworkWaitTimeout) {
				UILobby.Current.ShowTips(Localization.TimeoutTips);
				Dismiss();
				networkWait = false;
			}
		}
	}
	
	void OnNetworkInterrupted() {
		UILobby.Current.ShowMessageBoxOK(Localization.TipsDisconnected, Localization.MsgBoxOK,
			Localization.MsgBoxTitle, () => {
				Dismiss();
		});
	}

	/// <summary>
	/// The next time is scheduled before sending, so a heartbeat goes out at most once per
	/// interval.
	/// </summary>
	void Heartbeat() {
		m_NextHeartbeatTime = Time.time + m_HeartbeatInterval;
		GameTeamNetManager.Inst.Send(new CmdTeamHeartbeat());
	}

	/// <summary>
	/// The getter reads the elapsed time, not m_NetworkWait. It stays false right after being set
	/// to true until an Update has added deltaTime.
	/// </summary>
	public bool networkWait {
		get {
			return m_NetworkWaitingTime > 0;
		}
		set {
			m_NetworkWait = value;
			// Setting it to true does not reset the elapsed time; only setting it to false does.
			if (m_NetworkWait) {
				UILobby.Current.ShowWait(false);
			} else {
				m_NetworkWaitingTime = 0;
				UILobby.Current.HideWait();
			}
		}
	}
	
	/// <summary>
	/// Create path. If the server reports a game already running, the player is offered a resume
	/// and no connection is made. Otherwise the local player becomes the leader and the connection
	/// starts.
	/// </summary>
	public void Initiate(UnityAction callback = null) {
		m_InitiateAction = callback;

		var request = new HttpRequestTeamRoomServer();
		networkWait = true;
		GameHttpManager.Inst.Send(request,
			(HttpResponseTeamRoomServer response) => {
			networkWait = false;

			if (response.existGame) {
				var mode = LocalResources.PlayModeTable.Get(1);
				UILobby.Current.ShowMessageBoxYesNo(mode.AlreadyInGameTips,
					Localization.MsgBoxConfirm, Localization.MsgBoxCancel, Localization.MsgBoxTitle, () => {
						EnterMainGame.Inst.StartGame(0, JoinType.NONE, null, 0, 0, GamePlayMode.TEAM, null, null);
					});
			} else {
				m_ServerIP = response.ip;
				m_ServerPort = response.port;
				
				m_AuthKey = response.roomAuthKey;
				m_AuthTimestamp = response.time;
			
				m_TeamID = response.teamID;
				m_InvitorRoleID = 0;
				m_LeaderRoleID = LocalPlayerDatabase.LoginInfo.roleID;
				
				EstablishConnection();
			}
		});
	}

	/// <summary>
	/// Invitation path. Status is refreshed first, and the given data is stored only from the
	/// continue callback passed to TryContinueIngame. If the refresh fails, only the wait indicator
	/// is cleared.
	/// </summary>
	public void Initiate(int teamID, uint invitorRoleID, string ip, int port, string authKey, int timestamp, int unionID, UnityAction callback = null) {
		m_InitiateAction = callback;

		networkWait = true;
		LocalPlayerDatabase.RefreshIngameStatus(() => {
			networkWait = false;

			GameLobbyUI.TryContinueIngame(GamePlayMode.NONE, () => {
				m_ServerIP = ip;
				m_ServerPort = port;
				
				m_AuthKey = authKey;
				m_AuthTimestamp = timestamp;
				
				m_TeamID = teamID;
				m_InvitorRoleID = invitorRoleID;
				m_LeaderRoleID = 0;
				
				m_UnionID = unionID;

				EstablishConnection();
			}, GameLobbyUI.OnAutoStartGame,
			GameLobbyUI.OnAutoMatch, null, null);
		}, () => {
			networkWait = false;
		});
	}
	
	/// <summary>
	/// Reuses the address and auth data stored by an earlier Initiate.
	/// </summary>
	public void Reinitiate(UnityAction callback = null) {
		m_InitiateAction = callback;
		EstablishConnection();
	}
	
	/// <summary>
	/// Checks the static instance, not this object, before starting the coroutine on this object.
	/// </summary>
	public void Dismiss(float seconds = 0f) {
		if (instance != null) {
			StartCoroutine(WaitAndDismiss(seconds));
		}
	}
	
	IEnumerator WaitAndDismiss(float seconds) {
		yield return Yielders.GetWaitForSeconds(seconds);
		if (m_RoomInstance != null) {
			m_RoomInstance.GetComponent<UIPage>().GoBack();
			m_RoomInstance = null;
		}

		GameTeamNetManager.Inst.Disconnect();
		Destroy(gameObject);
	}
	
	/// <summary>
	/// The wait indicator set here is cleared in OnConnected, or dismissed by the Update timeout.
	/// </summary>
	void EstablishConnection() {
		Debug.LogFormat("Establishing connection to team server: {0}:{1}", m_ServerIP, m_ServerPort);
		networkWait = true;
        GameTeamNetManager.Inst.Connect(m_ServerIP, m_ServerPort, 0);
	}

	public void ReConnect(UnityAction callback = null) {
		m_InitiateAction = callback;
		ReEstablishConnection();
	}

	/// <summary>
	/// Takes no address; the reconnect is left to the manager, and OnReConnected clears the wait.
	/// </summary>
	void ReEstablishConnection() {
		networkWait = true;
		GameTeamNetManager.Inst.TriggerReConnect();
	}
	
	public override void OnConnected() {
		networkWait = false;
		
        Debugger.Log("Team server connected", null);
		// Keeps the context alive across scene loads once a connection exists.
		DontDestroyOnLoad(gameObject);

		if (m_InitiateAction != null) {
			m_InitiateAction();
		}
	}

	public override void OnReConnected() {
		base.OnReConnected();

		networkWait = false;

        Debugger.Log("Team server reconnected", null);
        DontDestroyOnLoad(gameObject);

		if (m_InitiateAction != null) {
			m_InitiateAction();
		}
	}

	public override void OnDisconnected() {
		base.OnDisconnected();
        Debug.Log("OnDisconnected");
		m_IsConnected = false;
	}
	
	/// <summary>
	/// Uses the same auth key, timestamp and team ID as EnterTeamRoom but always sends invitor and
	/// leader as 0.
	/// </summary>
	public void ReEnterTeamRoom() {
		var msg = new CmdTeamReEnter();
		msg.authKey = m_AuthKey;
		msg.time = m_AuthTimestamp;
		msg.teamID = m_TeamID;
		
		msg.invitorRoleID = 0;
		msg.leaderRoleID = 0;
		
		msg.roleID = LocalPlayerDatabase.LoginInfo.roleID;
		msg.info = LocalPlayerDatabase.PlayerInfo.publicInfo;
		
		GameTeamNetManager.Inst.Send(msg);
	}

	public void ReEnterTeamRoomFromSummary() {
		ReEnterTeamRoom();

		m_Summarizing = true;
	}

	/// <summary>
	/// Sends the values stored by the Initiate path that was used, so invitor and leader show
	/// whether the room is being created or joined.
	/// </summary>
	public void EnterTeamRoom() {
		var msg = new CmdTeamEnter();
		msg.authKey = m_AuthKey;
		msg.time = m_AuthTimestamp;
		msg.teamID = m_TeamID;
		
		msg.invitorRoleID = m_InvitorRoleID;
		msg.leaderRoleID = m_LeaderRoleID;
		
		msg.roleID = LocalPlayerDatabase.LoginInfo.roleID;
		msg.info = LocalPlayerDatabase.PlayerInfo.publicInfo;

		msg.unionID = m_UnionID;
		
		GameTeamNetManager.Inst.Send(msg);
	}

	public void ExitTeamRoom() {
		var msg = new CmdTeamExit();
		msg.teamID = m_TeamID;
		msg.roleID = LocalPlayerDatabase.LoginInfo.roleID;
		GameTeamNetManager.Inst.Send(msg);

		// The 0.5 second delay gives the exit message time before the disconnect.
		Dismiss(0.5f);

		Debug.LogFormat("{0} exit team room {1}", msg.roleID, msg.teamID);
	}

	public void SubmitTeamplayFinished(UnityAction<TeamplayRoomUI> roomOpen) {
		m_OnRoomUIOpen = roomOpen;

		// Stops the summarizing timeout before reporting the ready state.
		m_Summarizing = false;
		m_SummarizingWaitingTime = 0;
		ReadyFinished();
	}

	public void ReadyFinished() {
		var msg = new CmdTeamSubmitSummarizingState();
		msg.State = 1;
		GameTeamNetManager.Inst.Send(msg);
	}

	/// <summary>
	/// roleID is a slot array where 0 marks an empty slot, while info and SummarizingState are
	/// packed for occupied slots, so j only moves on occupied ones. For example, roleID [5,0,9]
	/// maps 5 to position 0 with info[0], and 9 to position 2 with info[1]. A repeated nonzero role
	/// ID makes Add throw.
	/// </summary>
	public override void OnTeamMemberSync(RpcTeamMemberSync msg) {
		memberLookup.Clear();

		for (int i = 0, j = 0; i < msg.roleID.Length; i++) {
			if (msg.roleID[i] == 0)
				continue;

			memberLookup.Add(msg.roleID[i], new TeamMemberRoleInfo(i, msg.info[j], msg.SummarizingState[j]));
			j++;
		}

		var roleIDs = new List<uint>(msg.roleID);
		// A sync that does not list the local role is treated as a kick.
		if (!roleIDs.Contains(LocalPlayerDatabase.LoginInfo.roleID)) {
			UILobby.Current.ShowMessageBoxOK(Localization.TeamplayKickNotification, Localization.MsgBoxOK,
			Localization.MsgBoxTitle, () => {
				if (m_OnRoomUIOpen != null)
					m_OnRoomUIOpen(null);
				
				if (UILobby.Current.CurrentPopup() != null)
					UILobby.Current.CurrentPopup().GoBack();
				
				Dismiss();
			});
			
			return;
		}
		
		// Only the first sync outside summarizing opens the room page and passes the message to
		// it. Later syncs update only the cached IDs here.
		if (!m_RoomInstance && !m_Summarizing) {
			m_TeamID = msg.teamID;
			m_LeaderRoleID = msg.leaderRoleID;
			m_TeamOwnerRoleID = msg.teamOwnerRoleID;
			
			UILobby.Current.GoToPage(m_TeamRoomView);
			m_RoomInstance = UILobby.Current.CurrentPage().GetComponent<TeamplayRoomUI>();
			m_RoomInstance.OnTeamMemberSync(msg);

			if (m_OnRoomUIOpen != null)
				m_OnRoomUIOpen(m_RoomInstance);
		} else {
			if (msg.teamOwnerRoleID != m_TeamOwnerRoleID) {
				Debug.LogFormat("Team Owner ID changed from {0} to {1} during the same room session",
				                m_TeamOwnerRoleID, msg.teamOwnerRoleID);
				
				m_TeamOwnerRoleID = msg.teamOwnerRoleID;
			}
			
			if (msg.teamID != m_TeamID) {
				Debug.LogFormat("Team ID changed from {0} to {1} during the same room session",
				                m_TeamID, msg.teamID);
				
				m_TeamID = msg.teamID;
				
				// When the team ID changes, an invitation accept is sent for the current owner
				// without waiting for a reply.
				var request = new HttpRequestInvitationAccept();
				request.invitorID = m_TeamOwnerRoleID;
				GameHttpManager.Inst.SendNoWait<HttpResponseBase>(request);
			}
			
			if (msg.leaderRoleID != m_LeaderRoleID) {
				Debug.LogFormat("Leader role ID changed from {0} to {1} during the same room session",
				                m_LeaderRoleID, msg.leaderRoleID);
				
				m_LeaderRoleID = msg.leaderRoleID;
			}
		}
	}

	/// <summary>
	/// Gets a new team ID over HTTP, sends the old and new IDs to the team server, then stores the
	/// new one. The other two callbacks only log.
	/// </summary>
	public override void OnTeamRequireNewID(RpcTeamRequireNewID msg) {
		var request = new HttpRequestTeamRoomServer();
		GameHttpManager.Inst.Send(request,
		(HttpResponseTeamRoomServer response) => {
			var ids = new CmdTeamSubmitNewID();
			ids.prevTeamID = m_TeamID;
			ids.teamID = response.teamID;
			GameTeamNetManager.Inst.Send(ids);
			m_TeamID = response.teamID;
		},
		() => {
			Debugger.Log("Submit new team id success", null);
		},
		() => {
			Debugger.LogError("Submit new team id failure", null);
		}, true);
	}

	public override void OnSystemError(int code) {
		UILobby.Current.ShowMessageBoxOK(LocalResources.ErrorTable.Get(code).Error,
			Localization.MsgBoxOK, Localization.MsgBoxTitle, () => {
			Dismiss();
		});
	}

	public override void OnTeamError(RpcTeamError msg) {
		// Error state 36 returns without a message or a dismissal.
		if (msg.errorState == 36) {
			return;
		}
		UILobby.Current.ShowMessageBoxOK(LocalResources.ErrorTable.Get(msg.errorState).Error,
			Localization.MsgBoxOK, Localization.MsgBoxTitle, () => {
				Dismiss();
			});
	}
	
	public int teamID { get { return m_TeamID; } }
	public uint leaderRoleID { get { return m_LeaderRoleID; }}
	public Dictionary<uint, TeamMemberRoleInfo> memberLookup {
		get { return m_MemberLookup; }
	}
	
	public TeamplayRoomUI roomInstance {
		get { return m_RoomInstance; }
		set { m_RoomInstance = value; }
	}
	
	/// <summary>
	/// position is the slot index from the sync array, not the packed index.
	/// </summary>
	public class TeamMemberRoleInfo {
		public int position;
		public PlayerPublicInfo info;
		public int summarizingState;
        
		public TeamMemberRoleInfo(int position, PlayerPublicInfo info, int summarizingState) {
			this.position = position;
			this.info = info;
			this.summarizingState = summarizingState;
		}
	}
}

public static class TeamplayRoomContextExtensions {
	/// <summary>
	/// Destroys any existing context before cloning. Unity's Destroy is deferred, so the old object
	/// lives until the end of the frame. Copying the name drops Unity's "(Clone)" suffix.
	/// </summary>
	public static TeamplayRoomContext Instantiate(this TeamplayRoomContext prefab) {
		var o = UnityEngine.Object.FindObjectOfType<TeamplayRoomContext>();
		if (o != null) {
			GameObject.Destroy(o.gameObject);
		}
		
		o = GameObject.Instantiate<TeamplayRoomContext>(prefab);
		o.name = prefab.name;
		
		return o;
	}
}
