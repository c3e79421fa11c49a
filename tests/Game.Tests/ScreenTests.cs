using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using LightUI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The screen-wide helpers through the player's lobby: the localised texts, the region, the reports the start sends, the lobby
// buttons' effects, and a binding script run through PaxScript; in an online game, the debug panel the settings turn on.
public class ScreenTests : IClassFixture<ScreenTests.Lobby>
{
	// One boot of the player to its lobby (logged in as a tourist) shared by the tests here.
	public class Lobby : IDisposable
	{
		public readonly string Screen;
		public readonly string Log;
		public readonly string LockText;
		public readonly bool EffectsPlayed;
		public readonly string EffectsScreen;
		readonly string m_Data;

		public Lobby()
		{
			// A player at level 1 with 40 of 100 experience who gave no area, only an IP; settings that unlock the random
			// store at level 1 (the team play button unlocks at grade 0, the player's); who got how much of a red packet.
			JObject player = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "HttpResponsePlayerInfo.json")));
			// With the area empty, the region comes from the IP lookup.
			player["publicInfo"]["area"] = "";
			// 40 of 100 experience shows as "40%".
			player["publicInfo"]["levelInfo"]["curExp"] = 40;

			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			// The boot's console output is captured into Log. The finally block restores the
			// console even if the boot throws.
			Console.SetOut(output);
			try
			{
				UnionTests.Boot("HttpResponsePlayerInfo", player.ToString(), "HttpResponseSettings", "{\"errorCode\":0,\"randomStoreUnlockLevel\":1}",
					"HttpRequestRedPacketRecords", "{\"records\":[{\"diamond\":88,\"head\":{\"name\":\"Ann\"}}]}");
				m_Data = UnionTests.DataDir;
				Stopwatch clock = Stopwatch.StartNew();
				PlayerLoopHost.Advance(1f, 1f / 30f);
				Thread.Sleep(200);
				Screen = UnityPlayer.Commands.Show();
				// The lobby buttons' unlock effects start when the module status answer comes: the team play button
				// (unlocked at the player's grade) fades its lock out and hides it, the random store button (at its level) drops in.
				ButtonEffectUnLock teamPlay = GameLobbyUI.Inst.m_TeamPlayStartButton.GetComponent<ButtonEffectUnLock>();
				ButtonEffectAppearAndDrop store = GameLobbyUI.Inst.m_RandomStoreButton.GetComponent<ButtonEffectAppearAndDrop>();
				// The text is read before the effect hides the lock. The true argument lets
				// GetComponentInChildren find it while inactive.
				LockText = teamPlay.m_LockRoot.GetComponentInChildren<UnityEngine.UI.Text>(true).text;
				// (They play once the lobby's offers are closed, as a user closes them: Esc; the month card's comes once a day.)
				clock.Restart();
				while (clock.ElapsedMilliseconds < 30000 && !EffectsPlayed)
				{
					// Any open offer is closed with Esc, one per frame, until the effects finish
					// or 30 s pass.
					if (UILobby.Current.CurrentPopup() != null) UnityPlayer.Commands.Run("key Escape");
					Thread.Sleep(5);
					PlayerLoopHost.Step(0.05f);
					// Only the end state of both effects counts: the lock fully faded and hidden,
					// and the store button landed at y 0.
					EffectsPlayed = !teamPlay.m_LockImage.activeSelf && teamPlay.m_LockRoot.alpha == 0f && !teamPlay.m_LockRoot.gameObject.activeSelf
						&& store.m_Root.activeSelf && ((RectTransform)store.m_Root.transform).anchoredPosition.y == 0f;
				}
				EffectsScreen = UnityPlayer.Commands.Show();
			}
			finally
			{
				Console.SetOut(console);
			}
			Log = output.ToString();
		}

		public void Dispose()
		{
			GameServer.Server.Stop();
			PlayerLoopHost.Reset();
			AccountTests.NewStart();
			Directory.Delete(m_Data, true);
		}
	}

	readonly Lobby m_Lobby;

	public ScreenTests(Lobby lobby)
	{
		m_Lobby = lobby;
	}

	[Fact]
	public void LobbyShowsTheShippedLocalisationTable()
	{
		Assert.Equal("Female", Localization.Female);   // the table's row, read by GameSettings.ReLoadLocalization
		Assert.Contains("m_SexText \"Female\"", m_Lobby.Screen);
		Assert.Contains("m_AgeText \"" + string.Format(Localization.AgeFormat, 0) + "\"", m_Lobby.Screen);
	}

	[Fact]
	public void RegionTablesLoadAndAnUnreachableLookupLeavesTheRegionEmpty()
	{
		Assert.Contains(LocalResources.RegionMap, r => r.Type == 1 && r.Id == "CN");   // a country row, as RemoteIPRegionManager reads it
		Assert.NotEmpty(LocalResources.ProvinceTable);
		Assert.Contains("RemoteIPRegionManager:", m_Lobby.Log);      // the IP lookup was tried and failed
		Assert.DoesNotContain("m_RegionText \"", m_Lobby.Screen);     // an empty text, as SetRegionText leaves it
	}

	[Fact]
	public void LobbyStartReportsToTheServer()
	{
		string[] received = GameServer.ReceivedMessages.All.ToArray();
		// The trailing comma stops one event id matching as the prefix of a longer one, such as 1
		// within 12.
		Assert.Contains(received, m => m.StartsWith("HttpRequestReportEvent ") && m.Contains("\"eventID\":" + (int)GameMessages.Event.LOAD_LOBBY_SCENE + ","));
		Assert.Contains(received, m => m.StartsWith("HttpRequestUploadClientAndDeviceInfo ") && m.Contains(SystemInfo.deviceModel));
		Assert.Contains("AdjustTrackEvent(p3yjer)", m_Lobby.Log);   // GameLobbyUI's TrackEvent, through the adapter
	}

	[Fact]
	public void ClickingMoreGameModesReportsTheClick()
	{
		UnityEngine.EventSystems.UIInput.Click(UnityEngine.Object.FindObjectOfType<GameStartButtonsContrllor>().m_MoreGameModeButton_Half);
		string click = "\"eventID\":" + (int)GameMessages.Event.CLICK_COUNT + ",\"param1\":\"55\"";
		Stopwatch clock = Stopwatch.StartNew();
		// Polls for up to 5 s, then leaves the failure to the assertion below.
		while (clock.ElapsedMilliseconds < 5000 && !GameServer.ReceivedMessages.All.Any(m => m.StartsWith("HttpRequestReportEvent ") && m.Contains(click)))
		{
			Thread.Sleep(5);
			PlayerLoopHost.Step(0.05f);
		}
		Assert.Contains(GameServer.ReceivedMessages.All, m => m.StartsWith("HttpRequestReportEvent ") && m.Contains(click));
	}

	[Fact]
	public void HomeExpBarShowsTheLevelAndProgress()
	{
		Assert.Contains("m_ExpBar/m_Level \"" + string.Format(Localization.LevelFormat, 1) + "\"", m_Lobby.Screen);
		Assert.Contains("m_ExpBar/m_ExpProgress \"40%\"", m_Lobby.Screen);
	}

	[Fact]
	public void LobbyButtonsPlayTheirUnlockEffects()
	{
		GradeMappingInfo mapping;
		Assert.Equal(string.Format(Localization.UnlockGradeFormat, LocalResources.GetGradeInfo(0, out mapping).Name), m_Lobby.LockText);
		Assert.True(m_Lobby.EffectsPlayed, m_Lobby.EffectsScreen);
	}

	// The wardrobe shows the selected residence's background behind it (ChangeBackGround, the residence table's
	// ResidenceBg + 1), faded in over its SpriteRendererGroup while the lobby's fades out.
	[Fact]
	public void WardrobeSwitchesTheBackdropToItsResidence()
	{
		GameObject[] backgrounds = ChangeBackGround.Inst.m_ResidentBackGrounds;
		int residence = LocalResources.ResidenceTable.Get(1).ResidenceBg + 1;
		UnionTests.Until("GarderobeUI(Clone)", "click m_SkinPanel");
		PlayerLoopHost.Step(0.05f);
		// Index 0 is the lobby's background, now faded out.
		Assert.Equal(0f, backgrounds[0].GetComponentInChildren<SpriteRenderer>().color.a);
		Assert.Equal(1f, backgrounds[residence].GetComponentInChildren<SpriteRenderer>().color.a);
		// The lobby is shared by this class's tests, so the wardrobe is closed before the test
		// ends.
		UnityPlayer.Commands.Run("key Escape");
		PlayerLoopHost.Step(0.05f);
	}

	// A red packet line reaches the public channel (as the relay hands on another client's line); opened from the chat,
	// its popup's record rows are bound by their script run through PaxScript.
	[Fact]
	public void RedPacketRecordRowsAreBoundThroughPaxScript()
	{
		GameMessages.CustomChat chat = new GameMessages.CustomChat();
		chat.chatType = GameMessages.ChatType.REDPACKET;
		chat.stringParameter = new string[] { JsonUtility.ToJson(new GameMessages.RedPacket { id = "rp1", type = GameMessages.RedPacketType.Group, message = "Lucky" }) };
		GameMessages.RpcRelayChatChannelReceive line = new GameMessages.RpcRelayChatChannelReceive();
		line.roleID = 1000002;
		line.data = chat.ToMessageText();
		// length must match data.
		line.length = line.data.Length;
		line.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
		GameIRCPublicChannelManager.instance.OnChannelReceive(line);

		UnionTests.Until("m_RedPacketItem/m_Message \"Lucky\"", "click RelayChatButton");
		UnionTests.Until("m_NotOpened/m_Message \"Lucky\"", "click m_RedPacketItem");
		string screen = UnionTests.Until("RecordItem(Clone)/Diamond \"88\"", "click OpenButton");
		Assert.Contains("RecordItem(Clone)/HeadItem/m_AccountNameText \"Ann\"", screen);
		Assert.True(UnityEngine.Object.FindObjectOfType<RedPacketUI>().m_Records.Items[0].IsPaxScriptMode);
		// Closed for the same reason: the lobby is shared.
		UnityPlayer.Commands.Run("click CloseButton");
	}
}

// The debug panel in an online game: with the settings' showDebugInfo, key P shows DebugInfoUI's short text, again
// its long one (the player's id, the beans), a third time hides it.
[Collection("UILobby.Current")]
public class ScreenInGameTests : IDisposable
{
	public void Dispose()
	{
		OnlinePlayTests.EndOnlineGame();
		Directory.Delete(UnionTests.DataDir, true);
	}

	[Fact]
	public void KeyPCyclesTheDebugInfoInAnOnlineGame()
	{
		// Cleared so the boot makes new managers rather than finding a previous test's.
		GameNetManager.Inst = null;
		EnterMainGame.Inst = null;
		UnionTests.Boot("HttpResponseSettings", "{\"errorCode\":0,\"showDebugInfo\":true}", "RpcSceneInitialize", "{\"timeTotal\":60}");
		UnionTests.Until("ConfirmButton [button]", "click m_FreeModeButton");
		UnionTests.Until("m_SlitherName \"Tourist\"", "click ConfirmButton");
		// The first P shows the short text.
		Assert.Contains("DebugInfoUI/m_Text \"FPS:", UnionTests.Until("PingGame:", "key P"));
		string screen = UnionTests.Until("RoleID:" + LocalPlayerDatabase.LoginInfo.roleID, "key P");
		Assert.Contains("\nBeans:", screen);
		UnityPlayer.Commands.Run("key P");
		// One frame lets the third P take effect before the screen is read.
		PlayerLoopHost.Step(1f / 30f);
		Assert.DoesNotContain("PingGame:", UnityPlayer.Commands.Show());
	}
}
