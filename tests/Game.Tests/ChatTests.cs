using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// The chat from the player's lobby: its public channel manager gets the channel server from the HTTP answer and
// registers over LightNet with the server stand-in; the chat button opens RelayChatUI, whose channel list shows
// the lines another client sent.
[Collection("UILobby.Current")]
public class ChatTests : IDisposable
{
	public void Dispose()
	{
		PlayerLoopHost.Reset();
		GameRelayChatChannelNetManager.Inst = null;
		GameServer.Server.Stop();
	}

	static void Run(Func<bool> until)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!until())
		{
			Assert.True(clock.ElapsedMilliseconds < 20000, "timed out");
			Thread.Sleep(5);
			PlayerLoopHost.Step(1f / 30f);
		}
	}

	// Another client of the player's channel: its own relay connection and channel manager, registered as
	// another role.
	static GameIRCChannelManager AnotherClient(out GameRelayChatChannelNetManager otherNet)
	{
		GameRelayChatChannelNetManager playerNet = GameRelayChatChannelNetManager.Inst;
		Run(() => playerNet.IsConnected);
		PlayerLoopHost.Advance(0.2f);
		uint roleID = LocalPlayerDatabase.LoginInfo.roleID;
		LocalPlayerDatabase.LoginInfo.roleID = 1000002;
		GameRelayChatChannelNetManager.Inst = null;
		otherNet = new GameObject("OtherNet").AddComponent<GameRelayChatChannelNetManager>();
		GameIRCChannelManager other = new GameObject("OtherChannel").AddComponent<GameIRCChannelManager>();
		typeof(GameIRCChannelManager).GetField("m_MaxChannelMessagesCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(other, 50);
		GameRelayChatChannelNetManager net = otherNet;
		Run(() => net.IsConnected);
		// its registration reaches the stand-in before anything is sent
		Stopwatch registering = Stopwatch.StartNew();
		Run(() => registering.ElapsedMilliseconds > 300);
		LocalPlayerDatabase.LoginInfo.roleID = roleID;
		GameRelayChatChannelNetManager.Inst = playerNet;
		return other;
	}

	// Another client sends a line; the player's public channel manager receives it.
	static void AnotherClientSends(string text)
	{
		GameRelayChatChannelNetManager otherNet;
		GameIRCChannelManager other = AnotherClient(out otherNet);
		GameRelayChatChannelNetManager playerNet = GameRelayChatChannelNetManager.Inst;
		ConversationMessageData line = new ConversationMessageData();
		line.text = text;
		line.recording = VoiceRecordingData.Empty;
		GameRelayChatChannelNetManager.Inst = otherNet;
		other.ForwardPublicIRCMessage(line);
		GameRelayChatChannelNetManager.Inst = playerNet;
		Run(() => GameIRCPublicChannelManager.instance.channelConversation.messagesData.Count > 0);
	}

	[Fact]
	public void ALineAnotherClientSendsShowsInTheChannelList()
	{
		UnionTests.Boot();
		AnotherClientSends("hello");

		string screen = UnionTests.Until("States/Other/message \"hello\"", "click RelayChatButton");
		Assert.Contains("ChannelUITab [button]", screen);
	}

	// A red packet line as RedPacketContext.SendRedPacketToChat makes it: shown in the list with its message; the
	// player opens it from its popup (RedPacketUI) and sees the diamonds the server's answer gave.
	[Fact]
	public void ARedPacketAnotherClientSendsIsOpenedAndShowsTheDiamondsGot()
	{
		UnionTests.Boot("HttpRequestRedPacketState", "{\"state\":0}", "HttpRequestOpenRedPacket", "{\"state\":1,\"diamond\":8}");
		GameMessages.RedPacket packet = new GameMessages.RedPacket();
		packet.id = "rp1";
		packet.type = GameMessages.RedPacketType.Group;
		packet.message = "Lucky";
		GameMessages.CustomChat chat = new GameMessages.CustomChat();
		chat.chatType = GameMessages.ChatType.REDPACKET;
		chat.stringParameter = new string[] { JsonUtility.ToJson(packet) };
		AnotherClientSends(chat.ToMessageText());

		UnionTests.Until("m_RedPacketItem/m_Message \"Lucky\"", "click RelayChatButton");
		UnionTests.Until("m_NotOpened/m_Message \"Lucky\"", "click m_RedPacketItem");
		UnionTests.Until("m_Opened/m_Diamond \"8\"", "click OpenButton");
	}

	// The union chat: in a union, the union chat manager gets its server (the union's own channel) from the HTTP
	// answer and registers; a line another member sends on that channel reaches it, and not the public channel,
	// and the closed chat's union tab gets its unread dot.
	[Fact]
	public void AUnionLineAnotherMemberSendsReachesTheUnionChatOnly()
	{
		string server = UnionTests.Boot("HttpResponsePlayerInfo", UnionTests.Player(3003));
		Run(() => GameRelayChatUnionNetManager.Inst != null && GameRelayChatUnionNetManager.Inst.IsConnected && GameRelayChatChannelNetManager.Inst.IsConnected);
		PlayerLoopHost.Advance(0.2f);
		UnionTests.Until("m_RetractButton", "click RelayChatButton");
		UnityPlayer.Commands.Run("click m_RetractButton");

		// the other member: a relay connection of its own, registered on the union's channel
		GameRelayChatChannelNetManager playerNet = GameRelayChatChannelNetManager.Inst;
		GameRelayChatChannelNetManager.Inst = null;
		GameRelayChatChannelNetManager other = new GameObject("OtherMemberNet").AddComponent<GameRelayChatChannelNetManager>();
		GameRelayChatChannelNetManager.Inst = playerNet;
		other.Connect("127.0.0.1", GameServer.Server.LightNetPort(server));
		Run(() => other.IsConnected);
		GameMessages.CmdRelayChatChannelRegister register = new GameMessages.CmdRelayChatChannelRegister();
		register.channelID = GameIRCUnionManager.instance.channelID;
		register.roleID = 1000002;
		register.authKey = "key1000002";
		register.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
		other.Send(register);
		GameMessages.CmdRelayChatChannelForward line = new GameMessages.CmdRelayChatChannelForward();
		line.data = "rally";
		line.length = line.data.Length;
		other.Send(line);

		Run(() => GameIRCUnionManager.instance.channelConversation.messagesData.Count > 0);
		Assert.Equal("rally", GameIRCUnionManager.instance.channelConversation.messagesData[0].text);
		Assert.NotEqual(GameIRCPublicChannelManager.instance.channelID, GameIRCUnionManager.instance.channelID);
		Assert.Empty(GameIRCPublicChannelManager.instance.channelConversation.messagesData);
		Assert.True(RelayChatUI.instance.unionUnreadDot.gameObject.activeSelf);
	}

	[Fact]
	public void TheChannelInputMasksAListedSensitiveWord()
	{
		UnionTests.Boot();
		UnionTests.Until("ChannelInputPane/m_InputField", "click RelayChatButton");

		UnionTests.Until("ChannelInputPane/m_InputField [input \"you " + Localization.SensitiveReplacement + "\"]", "type ChannelInputPane/m_InputField you badword");
	}

	// A voice message through the channel's input pane and RelayChatUI over the voice message service: the held
	// record button records (the microphone hears silence), the line is uploaded to the voice host the stand-in
	// names and forwarded with its URL; played from there, it is downloaded and played.
	[Fact]
	public void AVoiceMessageIsRecordedUploadedDownloadedAndPlayed()
	{
		string server = UnionTests.Boot();
		System.IO.File.WriteAllText(System.IO.Path.Combine(UnionTests.DataDir, "HttpResponseAudioUploadInfo.json"),
			"{\"uploadUrl\":\"" + server + "photos/voice1\",\"sign\":\"sign1\"}");
		UnionTests.Until("ChannelInputPane", "send PermissionListener OnAudioPermission true", "click RelayChatButton");
		UIHoldButton record = RelayChatUI.instance.GetComponentInChildren<RelayChatInputPane>().GetComponentInChildren<UIHoldButton>(true);

		record.onPointerDown.Invoke();
		PlayerLoopHost.Advance(2f);
		record.onPointerUp.Invoke();
		ConversationMessageData line = GameIRCPublicChannelManager.instance.channelConversation.messagesData[0];
		Assert.Equal(2, line.recording.length);
		Run(() => !line.translating);
		Assert.Equal(server + "photos/voice1", line.recording.id);

		VoiceRecordingData received = VoiceRecordingData.Empty;
		received.id = line.recording.id;
		received.length = line.recording.length;
		bool played = false;
		RelayChatUI.instance.StartPlayingRecordedVoice(ref received, delegate { played = true; });
		Run(() => played);
		Assert.True(System.IO.File.Exists(received.path));
	}
}
