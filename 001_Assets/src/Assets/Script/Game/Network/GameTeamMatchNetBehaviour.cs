/*
 * Base class for team-match listeners: Awake registers the component with
 * GameTeamMatchNetManager.Inst when that manager exists, and each virtual handler does nothing
 * until a subclass overrides it.
 */
using UnityEngine;
using GameMessages;

public class GameTeamMatchNetBehaviour : LightNet.LightNetBehaviour
{
	protected virtual void Awake()
	{
		//add listener
		if (GameTeamMatchNetManager.Inst)
			GameTeamMatchNetManager.Inst.AddListener(this);
	}
	
	public virtual void OnTeamMatchStart(RpcTeamMatchStart msg) { }
	public virtual void OnTeamMatchResult(RpcTeamMatchResult msg) {}
	
	public virtual void OnTeamHeartBeat(RpcTeamMatchHeartBeat msg) { }
	
	public virtual void OnRemoteError(RpcError msg){}
}
