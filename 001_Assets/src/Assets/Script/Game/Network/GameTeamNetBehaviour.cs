/*
 * Base class for team listeners: Awake registers the component with GameTeamNetManager.Inst only
 * if that manager already exists, so a listener that wakes before it is never registered, and the
 * virtual handlers do nothing until overridden.
 */
using UnityEngine;
using GameMessages;

public class GameTeamNetBehaviour : LightNet.LightNetBehaviour
{
	protected virtual void Awake()
	{
		//add listener
		if (GameTeamNetManager.Inst)
			GameTeamNetManager.Inst.AddListener(this);
	}
	
	public virtual void OnTeamMemberSync (RpcTeamMemberSync msg) { }
	public virtual void OnTeamStartGame	 (RpcTeamStartGame msg)	 { }
	
	public virtual void OnTeamError(RpcTeamError msg){}
	
	public virtual void OnTeamForward(RpcTeamForward msg){}
	
	public virtual void OnTeamRequireNewID(RpcTeamRequireNewID msg){}
}
