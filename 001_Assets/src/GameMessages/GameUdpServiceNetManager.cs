/*
 * Keeps one persistent UDP net manager for the service connection and defines its two messages,
 * both built on UdpCmdOrRpc rather than CmdOrRpc.
 */
using UnityEngine;
using LightNet;
using GameMessages;

public class GameUdpServiceNetManager : LightNet.LightUdpNetManager<GameUdpServiceNetBehaviour>
{
	public static GameUdpServiceNetManager	Inst;
	
	private void Awake()
	{
		if (Inst != null)
		{
			Destroy(gameObject);
			return; 
		}
		
        Inst = this;
        DontDestroyOnLoad(gameObject);
		
		base.Awake();
	}
}

namespace GameMessages
{
	[System.Serializable, MessageID(8001), Protocal(ProtocalKind.Binary)]
	public class CmdHeartBeat : UdpCmdOrRpc
	{
		/// <summary>
		/// GameUdpService fills this from the login info on every heartbeat tick, just before
		/// sending.
		/// </summary>
		public uint		roleID;
	}
	
	[System.Serializable, MessageID(9001), Protocal(ProtocalKind.Binary)]
	public class RpcEvent : UdpCmdOrRpc
	{
		public UdpEvent	eventID;
		public int		param;
	}
}
