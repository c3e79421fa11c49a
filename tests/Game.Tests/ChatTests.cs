using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The chat from the player's lobby: its public channel manager gets the channel server from the HTTP answer and
// registers over LightNet with the server stand-in; the chat button opens RelayChatUI, whose channel list shows
// the lines another client sent.
[Collection("UILobby.Current")]
public class ChatTests : IDisposable
{
	/// <summary>
	/// Each test leaves the frame loop, the relay manager's Inst, the shield list and the running
	/// server behind. Clearing them here keeps the next test of the collection from seeing this
	/// one's manager or shielded role.
	/// </summary>
	public void Dispose()
	{
		PlayerLoopHost.Reset();
		GameRelayChatChannelNetManager.Inst = null;
		LocalPlayerDatabase.ShieldChatRoleID.Clear();
		GameServer.Server.Stop();
	}

	/// <summary>
	/// Steps the frame loop at 30 frames a second until the condition holds. The sleep gives
	/// network threads time to answer between frames, and 20 s without success fails the test
	/// instead of hanging it.
	/// </summary>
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

	// Whether the server stand-in has taken a registration of that role in that channel (the area channel is 0,
	// the union's 1) since the boot.
	static bool Registered(uint roleID, int channel = 0)
	{
		// The logged text must match exactly: channelID before roleID, no spaces. If the command's
		// fields are reordered or serialized differently, this never becomes true and Run times
		// out.
		return UnionTests.ReceivedSinceBoot().Contains("CmdRelayChatChannelRegister {\"channelID\":" + channel + ",\"roleID\":" + roleID + "}");
	}

	// Another client of the player's channel: its own relay connection and channel manager, registered as
	// another role (the process has one LoginInfo: the other takes its role while it registers), once the player
	// is in the channel; returns when the stand-in has both in the channel.
	static GameIRCChannelManager AnotherClient(out GameRelayChatChannelNetManager otherNet)
	{
		GameRelayChatChannelNetManager playerNet = GameRelayChatChannelNetManager.Inst;
		uint roleID = LocalPlayerDatabase.LoginInfo.roleID;
		// The player must be registered before LoginInfo's role is swapped, or the player's own
		// manager could register under the other role.
		Run(() => Registered(roleID));
		LocalPlayerDatabase.LoginInfo.roleID = 1000002;
		// Inst is emptied so the component added next can take it; the player's manager is put
		// back only after the other has registered.
		GameRelayChatChannelNetManager.Inst = null;
		otherNet = new GameObject("OtherNet").AddComponent<GameRelayChatChannelNetManager>();
		GameIRCChannelManager other = new GameObject("OtherChannel").AddComponent<GameIRCChannelManager>();
		// The limit is private and a component added in code has no prefab to set it, so it is set
		// by reflection; 50 leaves room for the lines these tests send.
		typeof(GameIRCChannelManager).GetField("m_MaxChannelMessagesCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(other, 50);
		Run(() => Registered(1000002));
		// Role and Inst go back together, so later lines leave under the player's role and through
		// the player's connection.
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
		// Inst points at the other client's manager only around this send, so the line leaves from
		// the other connection. The player's manager is back before the wait.
		GameRelayChatChannelNetManager.Inst = otherNet;
		other.ForwardPublicIRCMessage(line);
		GameRelayChatChannelNetManager.Inst = playerNet;
		Run(() => GameIRCPublicChannelManager.instance.channelConversation.messagesData.Count > 0);
	}

	// A line typed in the player's chat and entered reaches the other client of the channel.
	[Fact]
	public void ALineEnteredInTheChannelReachesAnotherClient()
	{
		UnionTests.Boot();
		GameRelayChatChannelNetManager otherNet;
		GameIRCChannelManager other = AnotherClient(out otherNet);
		// Until waits for its first argument on screen after running the commands that follow it.
		UnionTests.Until("InputBox/m_InputField", "click RelayChatButton");
		UnionTests.Until("InputBox/m_InputField [input \"hi\"]", "type InputBox/m_InputField hi");

		// the other client takes its own role before the line can reach it (the process has one LoginInfo, and a
		// line of one's own role is not shown); the line goes out under the role the player registered
		LocalPlayerDatabase.LoginInfo.roleID = 1000002;
		UnityPlayer.Commands.Run("click ChannelInputPane/m_EnterButton");
		// This is the other client's own list, not the player's.
		Run(() => other.channelConversation.messagesData.Count > 0);
		Assert.Equal("hi", other.channelConversation.messagesData[0].text);
	}

	[Fact]
	public void ALineAnotherClientSendsShowsInTheChannelList()
	{
		UnionTests.Boot();
		AnotherClientSends("hello");

		// Until returns the screen it matched, so the tab button is checked on that same screen.
		string screen = UnionTests.Until("States/Other/message \"hello\"", "click RelayChatButton");
		Assert.Contains("ChannelUITab [button]", screen);
	}

	// A friend's client on the peer chat relay: registered as the friend's role, it pulls the lines pended for it.
	class FriendPeer : GameRelayChatPeerNetBehaviour
	{
		public GameRelayChatPeerNetManager m_Net;
		public readonly System.Collections.Generic.List<string> m_Lines = new System.Collections.Generic.List<string>();

		/// <summary>
		/// A pend notice only says lines are waiting; the friend pulls them, and they arrive in
		/// OnPeerReceive.
		/// </summary>
		public override void OnPeerPend(GameMessages.RpcRelayChatPeerPend msg) { m_Net.Send(new GameMessages.CmdRelayChatPeerPull()); }

		public override void OnPeerReceive(GameMessages.RpcRelayChatPeerReceive msg) { foreach (GameMessages.RelayChatPeerEntryInfo entry in msg.entryInfo) m_Lines.Add(entry.data); }

		public override void OnPeerServerReassign(GameMessages.RpcRelayChatPeerServerReassign msg) { }
	}

	// A friend's detail, opened from their chat line, starts a private chat: its whisper button opens the chat's
	// peer tab on the conversation with them, and a line entered there reaches the friend's client.
	[Fact]
	public void AFriendsWhisperButtonStartsAPrivateChatThatReachesThem()
	{
		// The follow list answer makes role 1000002 a friend, which the whisper path needs.
		string server = UnionTests.Boot("HttpResponseFollowList", "{\"followIDs\":[1000002],\"friendIDs\":[1000002]}");
		AnotherClientSends("hello");
		GameRelayChatPeerNetManager playerNet = GameRelayChatPeerNetManager.Inst;
		// This is the same Inst swap as AnotherClient, done for the peer relay: the friend gets a
		// manager of its own, and the player's is restored before anything connects.
		GameRelayChatPeerNetManager.Inst = null;
		GameObject friendObject = new GameObject("FriendPeer");
		GameRelayChatPeerNetManager.Inst = friendObject.AddComponent<GameRelayChatPeerNetManager>();
		FriendPeer friend = friendObject.AddComponent<FriendPeer>();
		friend.m_Net = GameRelayChatPeerNetManager.Inst;
		GameRelayChatPeerNetManager.Inst = playerNet;
		friend.m_Net.Connect("127.0.0.1", GameServer.Server.LightNetPort(server));
		Run(() => friend.m_Net.IsConnected);
		// The friend registers as role 1000002, the role whose conversation the whisper button
		// selects.
		friend.m_Net.Send(new GameMessages.CmdRelayChatPeerRegister { roleID = 1000002, authKey = "key1000002", playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo });

		UnionTests.Until("States/Other/message \"hello\"", "click RelayChatButton");
		UnionTests.Until("m_FollowChatBtn [button]", "click States/Other/m_SpaceButton");
		UnionTests.Until("m_PeerUI/m_InputPane/m_InputField", "click m_FollowChatBtn");
		Assert.Equal(1000002u, GameIRCPeerManager.instance.selectedPeerConversation.roleID);
		// Typing and entering happen in one Until. The line shows under Mine before it has reached
		// the friend, hence the separate wait.
		UnionTests.Until("m_PeerUI/m_DisplayPane/m_ContentRect/Content/Mine/message \"hi\"", "type m_PeerUI/m_InputPane/m_InputField hi", "click m_PeerUI/m_InputPane/m_EnterButton");
		Run(() => friend.m_Lines.Contains("hi"));
	}

	// A line's player button opens that player's detail popup as from the chat, with the shield button: shielding
	// keeps the player's lines out of the channel from then on and reports their last lines to the server.
	[Fact]
	public void ShieldingAPlayerFromAChatLineReportsAndDropsTheirLines()
	{
		UnionTests.Boot();
		AnotherClientSends("spam");
		UnionTests.Until("States/Other/message \"spam\"", "click RelayChatButton");

		UnionTests.Until("m_ShieldChatButton [button]", "click States/Other/m_SpaceButton");
		UnionTests.Until("\"" + Localization.TipsShieldSuccess + "\"", "click m_ShieldChatButton");
		Assert.Contains(1000002u, LocalPlayerDatabase.ShieldChatRoleID);
		// The report goes out asynchronously, so it is waited for and not asserted at once.
		Run(() => UnionTests.ReceivedSinceBoot().Any(m => m.StartsWith("HttpRequestShieldChatInfo ") && m.Contains("spam")));
	}

	// A red packet line as RedPacketContext.SendRedPacketToChat makes it: shown in the list with its message; the
	// player opens it from its popup (RedPacketUI) and sees the diamonds the server's answer gave.
	[Fact]
	public void ARedPacketAnotherClientSendsIsOpenedAndShowsTheDiamondsGot()
	{
		// The first answer says the packet is unopened (state 0); the open answer gives 8
		// diamonds, the number expected on screen.
		UnionTests.Boot("HttpRequestRedPacketState", "{\"state\":0}", "HttpRequestOpenRedPacket", "{\"state\":1,\"diamond\":8}");
		GameMessages.RedPacket packet = new GameMessages.RedPacket();
		packet.id = "rp1";
		packet.type = GameMessages.RedPacketType.Group;
		packet.message = "Lucky";
		GameMessages.CustomChat chat = new GameMessages.CustomChat();
		chat.chatType = GameMessages.ChatType.REDPACKET;
		// The packet travels as JSON in the chat's first string parameter.
		chat.stringParameter = new string[] { JsonUtility.ToJson(packet) };
		AnotherClientSends(chat.ToMessageText());

		UnionTests.Until("m_RedPacketItem/m_Message \"Lucky\"", "click RelayChatButton");
		UnionTests.Until("m_NotOpened/m_Message \"Lucky\"", "click m_RedPacketItem");
		UnionTests.Until("m_Opened/m_Diamond \"8\"", "click OpenButton");
	}

	// Buying a red packet from the chat's red packet button asks the server for an order and pays through the
	// channel; the device never answers: unpaid, so no red packet is fetched or sent and the popup stays.
	[Fact]
	public void ARedPacketBoughtInTheChatIsNotSentUnpaid()
	{
		UnionTests.Boot();
		UnionTests.Until("RedPacketSendUI(Clone)/SendButton", "click RelayChatButton", "click RedPacketButton");
		UnionTests.Until("m_Message [input \"Lucky\"]", "type RedPacketSendUI(Clone)/m_Message Lucky", "click SendButton");
		// The order request proves the buy has started before the device is left silent.
		Run(() => UnionTests.ReceivedSinceBoot().Any(m => m.StartsWith("HttpRequestGetCpOrderID ")));

		// 61 s of game time pass in half-second steps with no payment answer; the popup must still
		// be up and no red packet request sent.
		PlayerLoopHost.Advance(61f, 0.5f);
		string screen = UnionTests.Until("RedPacketSendUI(Clone)/SendButton");
		Assert.DoesNotContain(UnionTests.ReceivedSinceBoot(), m => m.StartsWith("HttpRequestUsableRedPackets ") || m.StartsWith("HttpRequestSendRedPacket "));
		Assert.Empty(GameIRCPublicChannelManager.instance.channelConversation.messagesData);
	}

	// The own space's recording popup (MySpaceHome's record button, ConfirmCtrl's recording popup): recorded from
	// the microphone (silence), uploaded to the voice host the stand-in names and saved with the server.
	[Fact]
	public void ASpaceVoiceMessageIsRecordedAndUploaded()
	{
		string server = UnionTests.Boot();
		// The upload URL names the server itself (photos/voice2), so both the upload and the saved
		// record can be seen in what it received.
		System.IO.File.WriteAllText(System.IO.Path.Combine(UnionTests.DataDir, "HttpResponseAudioUploadInfo.json"),
			"{\"uploadUrl\":\"" + server + "photos/voice2\",\"sign\":\"sign2\"}");
		// Audio permission is granted first, so the record button can record.
		UnionTests.Until("MySpaceHome(Clone)/m_AuditionNumTxt", "send PermissionListener OnAudioPermission true", "click m_AccountIcon");

		UnionTests.Until("m_RecordingUI(Clone)/RecordButton", "send MySpaceHome(Clone) OnRecordClick", "click RecordButton");
		// 3 s of recording is what makes the timer read "00:03".
		PlayerLoopHost.Advance(3f);
		UnionTests.Until("m_RecordingUI(Clone)/m_TimeTxt \"00:03\"", "click StopButton");
		UnionTests.Until("\"" + Localization.UploadSucces + "\"", "click UploadButton");
		Assert.Contains(UnionTests.ReceivedSinceBoot(), m => m.StartsWith("HttpRequestSaveAudioInfo ") && m.Contains("voice2"));
	}

	// The union chat: in a union, the union chat manager gets its server (the union's own channel) from the HTTP
	// answer and registers; a line another member sends on that channel reaches it, and not the public channel,
	// and the closed chat's union tab gets its unread dot.
	[Fact]
	public void AUnionLineAnotherMemberSendsReachesTheUnionChatOnly()
	{
		string server = UnionTests.Boot("HttpResponsePlayerInfo", UnionTests.Player(3003));
		uint roleID = LocalPlayerDatabase.LoginInfo.roleID;
		// The area channel (0) and the union channel (1) must both be registered before the other
		// member sends.
		Run(() => Registered(roleID) && Registered(roleID, 1));
		UnionTests.Until("m_RetractButton", "click RelayChatButton");
		// The chat is closed so that the unread dot has a reason to show.
		UnityPlayer.Commands.Run("click m_RetractButton");

		// the other member: a relay connection of its own, registered on the union's channel
		GameRelayChatChannelNetManager playerNet = GameRelayChatChannelNetManager.Inst;
		GameRelayChatChannelNetManager.Inst = null;
		GameRelayChatChannelNetManager other = new GameObject("OtherMemberNet").AddComponent<GameRelayChatChannelNetManager>();
		GameRelayChatChannelNetManager.Inst = playerNet;
		other.Connect("127.0.0.1", GameServer.Server.LightNetPort(server));
		Run(() => other.IsConnected);
		GameMessages.CmdRelayChatChannelRegister register = new GameMessages.CmdRelayChatChannelRegister();
		// The other member joins the union's channel as the player's union manager knows it.
		register.channelID = GameIRCUnionManager.instance.channelID;
		register.roleID = 1000002;
		register.authKey = "key1000002";
		register.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
		other.Send(register);
		GameMessages.CmdRelayChatChannelForward line = new GameMessages.CmdRelayChatChannelForward();
		line.data = "rally";
		// The length must match the data.
		line.length = line.data.Length;
		other.Send(line);

		Run(() => GameIRCUnionManager.instance.channelConversation.messagesData.Count > 0);
		Assert.Equal("rally", GameIRCUnionManager.instance.channelConversation.messagesData[0].text);
		// If both managers shared a channel, the empty public list below would prove nothing.
		Assert.NotEqual(GameIRCPublicChannelManager.instance.channelID, GameIRCUnionManager.instance.channelID);
		Assert.Empty(GameIRCPublicChannelManager.instance.channelConversation.messagesData);
		Assert.True(RelayChatUI.instance.unionUnreadDot.gameObject.activeSelf);
	}

	// The channel input masks a listed word as it is typed, and takes an emoji picked from the emoji panel.
	[Fact]
	public void TheChannelInputMasksAListedSensitiveWordAndTakesAPickedEmoji()
	{
		UnionTests.Boot();
		UnionTests.Until("InputBox/m_InputField", "click RelayChatButton");

		UnionTests.Until("InputBox/m_InputField [input \"you " + Localization.SensitiveReplacement + "\"]", "type InputBox/m_InputField you badword");
		UnionTests.Until("m_EmojiItem(Clone)/m_EmojiText \"[smile]\"", "click RelayChatUI(Clone)/EmojiButton");
		UnionTests.Until("InputBox/m_InputField [input \"you " + Localization.SensitiveReplacement + "[smile]\"]", "click m_EmojiItem(Clone)");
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
		// The true argument finds the hold button even while it is inactive.
		UIHoldButton record = RelayChatUI.instance.GetComponentInChildren<RelayChatInputPane>().GetComponentInChildren<UIHoldButton>(true);

		record.onPointerDown.Invoke();
		PlayerLoopHost.Advance(2f);
		record.onPointerUp.Invoke();
		// The line is in the list as soon as the button is released, before the upload ends.
		ConversationMessageData line = GameIRCPublicChannelManager.instance.channelConversation.messagesData[0];
		// The button was held for 2 s, so the recording's length is 2.
		Assert.Equal(2, line.recording.length);
		// Once the line stops translating, its recording id holds the upload URL.
		Run(() => !line.translating);
		Assert.Equal(server + "photos/voice1", line.recording.id);

		// This fresh recording carries only the id and length, as a received line does, so playing
		// it has to download the file first.
		VoiceRecordingData received = VoiceRecordingData.Empty;
		received.id = line.recording.id;
		received.length = line.recording.length;
		bool played = false;
		RelayChatUI.instance.StartPlayingRecordedVoice(ref received, delegate { played = true; });
		Run(() => played);
		Assert.True(System.IO.File.Exists(received.path));
	}

	// A chat line's time (RelayChatMessageItem): one sent in another year shows its year, month and day.
	[Fact]
	public void AChatLineFromAnotherYearShowsItsDate()
	{
		OfflinePlayTests.LoadTables();
		// 400 days back always falls in an earlier calendar year.
		int lastYear = UtcTimeStamp.Now - 400 * 24 * 3600;
		DateTime date = UtcTimeStamp.GetDate(lastYear, -18000);
		Assert.StartsWith(string.Format(Localization.YearMonthDayFormat, date.Year, date.Month, date.Day), UITimeText.GetFormatTime2(lastYear));
	}
}
