/*
 * Keeps one persistent UDP service connection alive. StartService fetches the server address over
 * HTTP once and caches it, ConnectServer connects through GameUdpServiceNetManager and starts a
 * repeating heartbeat, and OnConnected arms that heartbeat by creating the command and setting
 * m_Connected. Incoming RpcEvent messages are handed to the static OnEventCallback. StopService
 * disconnects and stops the heartbeat timer.
 */
using UnityEngine;
using GameMessages;

public class GameUdpService : GameUdpServiceNetBehaviour
{
	public static Delegates.ObjectCallback<RpcEvent> OnEventCallback;
	
	public int m_HeartBeatInterval = 30;
	
	CmdHeartBeat m_CmdHeartBeat;
	bool m_Connected = false;

	static GameUdpService inst;
	
	public static GameUdpService Inst
	{
		get { 
			
			// Created on first access on a new GameObject kept across scene loads; its inherited
			// Awake registers it as a listener only if GameUdpServiceNetManager.Inst already
			// exists at that moment.
			if (inst == null)
			{
				GameObject go = new GameObject("GameUdpService");
				inst = go.AddComponent<GameUdpService>();
				DontDestroyOnLoad(go);
			}
			return inst;
		}
	}

	HttpResponseUdpServer m_Server;
	public void StartService()
	{
		if(LocalPlayerDatabase.Settings.disableUdpService)
			return;
		if(m_Connected)
			return;
		if(m_Server == null)
		{
			HttpRequestUdpServer request = new HttpRequestUdpServer();
			GameHttpManager.Inst.Send<HttpResponseUdpServer>(request, (HttpResponseUdpServer response) =>
			{
				m_Server = response;
				ConnectServer(m_Server.ip, m_Server.port);
			});
		}
		else
		{
			ConnectServer(m_Server.ip, m_Server.port);
		}
	}

	void ConnectServer(string ip, int port)
	{
		if(string.IsNullOrEmpty(ip) || port == 0)
			return;
        GameUdpServiceNetManager.Inst.Connect(ip, port);
		
		CancelInvoke();
		// Cancelling first keeps repeated connects from stacking heartbeats; ticks that run before
		// OnConnected do nothing because m_Connected is still false.
		InvokeRepeating("UpdateHeartBeat", 0, m_HeartBeatInterval);
	}

	public void StopService()
	{
		if(m_Connected)
		{
			GameUdpServiceNetManager.Inst.Disconnect();
			m_Connected = false;
		}

		CancelInvoke();
	}

	void UpdateHeartBeat()
	{
		if(m_Connected)
		{
			m_CmdHeartBeat.roleID = LocalPlayerDatabase.LoginInfo.roleID;
			GameUdpServiceNetManager.Inst.Send(m_CmdHeartBeat);
		}
	}

	public override void OnConnected()
	{
		m_CmdHeartBeat = new CmdHeartBeat();
		m_Connected = true;
	}

	public override void OnEvent(RpcEvent msg)
	{
		if(OnEventCallback != null)
		{
			OnEventCallback(msg);
		}
	}
}
