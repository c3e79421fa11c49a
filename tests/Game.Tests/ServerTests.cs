using System.Threading;
using UnityEngine;
using Xunit;

// The game server stand-in (stubs/GameServer) serving the game's own network classes on 127.0.0.1.
public class ServerTests
{
	static void Run(System.Func<bool> until)
	{
		for (int i = 0; i < 300 && !until(); i++)
		{
			PlayerLoopHost.Step(1f / 30f);
			Thread.Sleep(10);
		}
	}

	[Fact]
	public void UdpPingIsAnsweredByTheStandIn()
	{
		string url = GameServer.Server.Start(0, null);
		PlayerLoopHost.Reset();
		var go = new GameObject("UdpPing");
		go.AddComponent<UdpPingManager>();
		UdpPingBehaviour ping = go.AddComponent<UdpPingBehaviour>();
		ping.m_Port = GameServer.Server.LightNetPort(url);
		ping.m_Interval = 0.05f;
		PlayerLoopHost.Step(1f / 30f);
		UdpPingBehaviour.Delay = -1;

		ping.StartPing("127.0.0.1");
		Run(() => UdpPingBehaviour.Delay >= 0);
		ping.StopPing();

		Assert.True(UdpPingBehaviour.Delay >= 0);
	}
}
