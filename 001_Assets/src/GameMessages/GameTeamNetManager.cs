/*
 * Keeps one persistent GameTeamNetManager and defines the binary team messages: Cmd types with IDs
 * from 6001 to 6010 and Rpc types with IDs from 7001 to 7005. Every Rpc type here has a matching
 * handler on GameTeamNetBehaviour. Awake uses the same singleton pattern as
 * GameTeamMatchNetManager: a duplicate destroys its GameObject before base.Awake runs, and the
 * kept instance survives scene loads.
 */
using UnityEngine;
using GameMessages;

public class GameTeamNetManager : LightNet.LightNetManager<GameTeamNetBehaviour>
{
	public static GameTeamNetManager	Inst;
	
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
	/// <summary>
	/// CmdTeamReEnter carries the same fields as this message except unionID.
	/// </summary>
	[System.Serializable, LightNet.MessageID(6001), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamEnter : LightNet.CmdOrRpc
	{
		public int				teamID;
		public uint				roleID;
		public PlayerPublicInfo	info;
		public string			authKey;
		public int				time;
		public uint				invitorRoleID;
		public uint				leaderRoleID;
		public int				unionID;
	}
	
	[System.Serializable, LightNet.MessageID(6002), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamKick : LightNet.CmdOrRpc
	{
		public uint				roleID;
	}
	
	[System.Serializable, LightNet.MessageID(6004), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamStartGame : LightNet.CmdOrRpc
	{
	}
	
	[System.Serializable, LightNet.MessageID(6005), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamForward : LightNet.CmdOrRpc
	{
		/// <summary>
		/// The payload is an opaque string; the incoming RpcTeamForward carries a buff string of
		/// the same kind together with fromRoleID.
		/// </summary>
		public string			buff;
		/// <summary>
		/// Starts as true, so a sender must clear it explicitly to send false.
		/// </summary>
		public bool				includeSelf = true;
	}
	
	[System.Serializable, LightNet.MessageID(6006), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamHeartbeat : LightNet.CmdOrRpc
	{
	}
	
	[System.Serializable, LightNet.MessageID(6007), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamReEnter : LightNet.CmdOrRpc
	{
		public int				teamID;
		public uint				roleID;
		public PlayerPublicInfo	info;
		public string			authKey;
		public int				time;
		public uint				invitorRoleID;
		public uint				leaderRoleID;
	}
	
	/// <summary>
	/// Carries teamID together with prevTeamID, while RpcTeamRequireNewID carries only prevTeamID.
	/// </summary>
	[System.Serializable, LightNet.MessageID(6008), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamSubmitNewID : LightNet.CmdOrRpc
	{
		public int				teamID;
		public int				prevTeamID;
	}
	
	[System.Serializable, LightNet.MessageID(6009), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamSubmitSummarizingState : LightNet.CmdOrRpc
	{
		/// <summary>
		/// A single int here; the team sync message returns these states as the int array
		/// SummarizingState.
		/// </summary>
		public int				State;
	}
	
	[System.Serializable, LightNet.MessageID(6010), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class CmdTeamExit : LightNet.CmdOrRpc
	{
		public int				teamID;
		public uint				roleID;
	}
	
	/// <summary>
	/// Member data arrives as three separate arrays, roleID, info and SummarizingState, next to the
	/// single leaderRoleID and teamOwnerRoleID values.
	/// </summary>
	[System.Serializable, LightNet.MessageID(7001), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class RpcTeamMemberSync : LightNet.CmdOrRpc
	{
		public int					teamID;
		public uint					leaderRoleID;
		public uint[]				roleID;
		public PlayerPublicInfo[]	info;
		public int[]				SummarizingState;
		public uint					teamOwnerRoleID;
	}
	
	[System.Serializable, LightNet.MessageID(7002), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class RpcTeamStartGame : LightNet.CmdOrRpc
	{
		public int				teamID;
		public int				teamNum;
		public string			authKey;
		public int				time;
	}
	
	[System.Serializable, LightNet.MessageID(7003), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class RpcTeamError : LightNet.CmdOrRpc
	{
		public int				errorState;
	}
	
	[System.Serializable, LightNet.MessageID(7004), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class RpcTeamForward : LightNet.CmdOrRpc
	{
		public uint				fromRoleID;
		public string			buff;
	}
	
	[System.Serializable, LightNet.MessageID(7005), LightNet.Protocal(LightNet.ProtocalKind.Binary)]
	public class RpcTeamRequireNewID : LightNet.CmdOrRpc
	{
		public int				prevTeamID;
	}
}
