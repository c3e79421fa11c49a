/*
 * Keeps one persistent GameTeamMatchNetManager and defines its binary messages. The Cmd types use
 * IDs 6600 to 6602 and the Rpc types use IDs 7700 to 7702. Each Rpc type has a handler on
 * GameTeamMatchNetBehaviour.
 */
using UnityEngine;
using GameMessages;

public class GameTeamMatchNetManager : LightNet.LightNetManager<GameTeamMatchNetBehaviour>
{
	public static GameTeamMatchNetManager	Inst;
	
	/// <summary>
	/// A duplicate destroys itself and returns before base.Awake, so only the first instance is
	/// initialised and kept across scene loads.
	/// </summary>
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
	[System.Serializable, LightNet.MessageID(6600), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamMatchStart : LightNet.CmdOrRpc
	{
		public uint		roleID;
		public int		teamID;
		public int		teamMemberNum;
		public int		grade;
		public int		score;
		public string	authKey;
		public int		areaID;
	}
	
	[System.Serializable, LightNet.MessageID(6601), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamMatchCancel : LightNet.CmdOrRpc
	{
	}
	
	/// <summary>
	/// This heartbeat and RpcTeamMatchHeartBeat carry no fields; the message ID alone identifies
	/// them.
	/// </summary>
	[System.Serializable, LightNet.MessageID(6602), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamMatchHeartbeat : LightNet.CmdOrRpc
	{
	}
	
	[System.Serializable, LightNet.MessageID(7700), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class RpcTeamMatchStart : LightNet.CmdOrRpc
	{
		public int		startMatchTimestamp;
	}
	
	[System.Serializable, LightNet.MessageID(7701), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class RpcTeamMatchResult : LightNet.CmdOrRpc
	{
		public int		ret;
		public uint		roleID;
	}
	
	[System.Serializable, LightNet.MessageID(7702), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class RpcTeamMatchHeartBeat : LightNet.CmdOrRpc
	{
	}
}
