using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The game server stand-in (stubs/GameServer) serving the game's own network classes on 127.0.0.1.
public class ServerTests
{
	static void Run(System.Func<bool> until)
	{
		System.DateTime end = System.DateTime.UtcNow.AddSeconds(20);
		while (!until() && System.DateTime.UtcNow < end)
		{
			PlayerLoopHost.Step(1f / 30f);
			Thread.Sleep(10);
		}
	}

	// The loading scene's part: the HTTP manager pointed at the stand-in, then a tourist login.
	static bool TouristLogin(string url)
	{
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		GameHttpManager.Inst = null;
		GameMessageRoute.Inst = null;
		new GameObject("UILobby").AddComponent<UILobby>();
		GameHttpManager http = new GameObject("GameHttpManager").AddComponent<GameHttpManager>();
		http.URL = url;
		LocalResources.GuideTable = new IdBasedList<GuideInfo>();
		LocalPlayerDatabase.LoginInfo = null;
		LocalPlayerDatabase.PlayerInfo = null;
		bool done = false, failed = false;
		LocalPlayerDatabase.TouristLogin(() => done = true, () => failed = true);
		Run(() => done || failed);
		return done;
	}

	[Fact]
	public void TouristLoginGetsThePlayerInfo()
	{
		string url = GameServer.Server.Start(0, null);

		Assert.True(TouristLogin(url));
		Assert.NotEqual(0u, LocalPlayerDatabase.LoginInfo.roleID);
		Assert.NotNull(LocalPlayerDatabase.PlayerInfo.publicInfo);
		GameHttpManager.Inst = null;
	}

	// One client of the public chat channel: its relay-chat manager and its GameIRCChannelManager, which asks
	// the stand-in for the channel server, connects and registers (until the stand-in has taken the registration).
	static GameIRCChannelManager JoinChannel(string name)
	{
		int received = GameServer.ReceivedMessages.All.Count;
		GameRelayChatChannelNetManager.Inst = null;
		new GameObject(name + "Net").AddComponent<GameRelayChatChannelNetManager>();
		GameIRCChannelManager irc = new GameObject(name).AddComponent<GameIRCChannelManager>();
		Run(() => GameServer.ReceivedMessages.All.Skip(received).Any(m => m.StartsWith("CmdRelayChatChannelRegister ")));
		return irc;
	}

	[Fact]
	public void RelayChatLineReachesAnotherClientOfTheChannel()
	{
		string url = GameServer.Server.Start(0, null);
		Assert.True(TouristLogin(url));
		LocalResources.ProvinceTable = new List<ProvinceInfo>();
		LocalResources.AdBlockVocabularyTable = new List<AdBlockVocabularyInfo>();
		LocalResources.SensitiveWordTable = new List<SensitiveWordInfo>();
		uint senderRoleID = LocalPlayerDatabase.LoginInfo.roleID;
		GameIRCChannelManager sender = JoinChannel("SenderChannel");
		GameRelayChatChannelNetManager senderNet = GameRelayChatChannelNetManager.Inst;
		// the other client is another player: the process has one LoginInfo, so it takes another role first
		LocalPlayerDatabase.LoginInfo.roleID = senderRoleID + 1;
		JoinChannel("ReceiverChannel");
		var received = new List<ConversationMessageData>();
		GameIRCChannelManager.onPublicMessageRecieve.AddListener(received.Add);

		GameRelayChatChannelNetManager.Inst = senderNet;
		var line = new ConversationMessageData();
		line.text = "hello";
		line.recording = VoiceRecordingData.Empty;
		sender.ForwardPublicIRCMessage(line);
		Run(() => received.Count > 0);
		GameIRCChannelManager.onPublicMessageRecieve.RemoveListener(received.Add);

		ConversationMessageData got = Assert.Single(received);
		Assert.Equal("hello", got.text);
		Assert.Equal(senderRoleID, got.roleID);
		GameHttpManager.Inst = null;
		GameRelayChatChannelNetManager.Inst = null;
	}
}
