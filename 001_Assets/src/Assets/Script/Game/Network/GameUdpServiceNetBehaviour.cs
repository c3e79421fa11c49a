/*
 * Base listener for UDP service messages: it registers with GameUdpServiceNetManager.Inst on Awake
 * when that exists, and OnEvent does nothing unless overridden.
 */
using UnityEngine;
using GameMessages;

public class GameUdpServiceNetBehaviour : LightNet.LightNetBehaviour
{
	protected virtual void Awake()
	{
		//add listener
		if (GameUdpServiceNetManager.Inst)
			GameUdpServiceNetManager.Inst.AddListener(this);
	}
	
	public virtual void OnEvent(RpcEvent msg) { }
}
