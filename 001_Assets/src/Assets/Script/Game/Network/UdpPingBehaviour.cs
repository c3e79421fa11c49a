/*
 * Measures UDP round-trip delay. StartPing connects through UdpPingManager and then sends a Ping
 * that carries the send time every m_Interval seconds, with each DoPing scheduling the next one.
 * OnPing turns the time carried back into a millisecond delay stored in the static Delay.
 */
using UnityEngine;
using LightNet;

public class UdpPingBehaviour : LightNetBehaviour
{
	[System.Serializable, MessageID(1000), Protocal(ProtocalKind.Binary), Discardable]
	public class Ping : UdpCmdOrRpc
	{
		public float	time;
	}
	
	public static int	Delay;
	
	public float	m_Interval = 1.0f;
	public int		m_Port = 10000;
	
	Ping			m_Ping = new Ping();
	
	private void Start()
	{
		//add listener
		if (UdpPingManager.Inst)
			UdpPingManager.Inst.AddListener(this);
	}
	
	public void StartPing(string ip)
	{
		StopPing();
		UdpPingManager.Inst.Connect(ip, 0, m_Port);
		Invoke("DoPing", m_Interval);
	}
	
	public void StopPing()
	{
		CancelInvoke("DoPing");
		UdpPingManager.Inst.Disconnect();
	}
	
	void DoPing()
	{
		m_Ping.time = Time.realtimeSinceStartup;
		UdpPingManager.Inst.Send(m_Ping);
		Invoke("DoPing", m_Interval);
	}
	
	public virtual void OnPing(Ping msg)
	{
		// Floors the elapsed seconds times 1000: a Ping sent at 12.500 and received at 12.5427
		// gives 42.
		Delay = Mathf.FloorToInt((Time.realtimeSinceStartup - msg.time) * 1000);
	}
}
