/*
 * Sets Inst to the most recently awakened UdpPingManager, then runs base setup.
 */
using UnityEngine;

public class UdpPingManager : LightNet.LightNetManager<UdpPingBehaviour>
{
	public static UdpPingManager	Inst;
	
	void Awake()
	{
		Inst = this;
		base.Awake();
	}
}
