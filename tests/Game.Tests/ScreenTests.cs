using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using LightUI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Issue 25 through the player's lobby: the localised texts, the region, the reports the start sends, the debug
// panel the settings turn on, and a binding script run through PaxScript.
public class ScreenTests : IClassFixture<ScreenTests.Lobby>
{
	// One boot of the player to its lobby (logged in as a tourist) shared by the tests here.
	public class Lobby : IDisposable
	{
		public readonly string Screen;
		public readonly string Log;
		readonly string m_Data;

		public Lobby()
		{
			m_Data = Path.Combine(Path.GetTempPath(), "screen-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_Data);
			foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data"), "*.json"))
				File.Copy(f, Path.Combine(m_Data, Path.GetFileName(f)));
			string info = Path.Combine(m_Data, "HttpResponsePlayerInfo.json");
			// A player at level 1 with 40 of 100 experience who gave no area, only an IP; settings that show the debug
			// panel and unlock the random store at level 1 (the team play button unlocks at grade 0, the player's).
			JObject player = JObject.Parse(File.ReadAllText(info));
			player["publicInfo"]["area"] = "";
			player["publicInfo"]["levelInfo"]["curExp"] = 40;
			File.WriteAllText(info, player.ToString());
			File.WriteAllText(Path.Combine(m_Data, "HttpResponseSettings.json"), "{\"errorCode\":0,\"showDebugInfo\":true,\"randomStoreUnlockLevel\":1}");

			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				string server = GameServer.Server.Start(0, m_Data);
				PlayerLoopHost.Reset();
				AccountTests.NewStart();
				OfflineManager.Inst.IsHistoryLogined = true;
				OfflineManager.Inst.LastLoginIsFB = false;
				UnityPlayer.Scenes.Register(server);
				PlayerLoopHost.LoadScene(UnityPlayer.Scenes.Intro);
				Stopwatch clock = Stopwatch.StartNew();
				while (clock.ElapsedMilliseconds < 30000 && !UnityPlayer.Commands.Show().Contains("m_AccountName \"Tourist\""))
				{
					Thread.Sleep(5);
					PlayerLoopHost.Step(1f / 30f);
				}
				PlayerLoopHost.Advance(1f, 1f / 30f);
				Thread.Sleep(200);
				Screen = UnityPlayer.Commands.Show();
				PlayerLoopHost.Advance(3f, 0.05f);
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
		while (clock.ElapsedMilliseconds < 5000 && !GameServer.ReceivedMessages.All.Any(m => m.StartsWith("HttpRequestReportEvent ") && m.Contains(click)))
		{
			Thread.Sleep(5);
			PlayerLoopHost.Step(0.05f);
		}
		Assert.Contains(GameServer.ReceivedMessages.All, m => m.StartsWith("HttpRequestReportEvent ") && m.Contains(click));
	}

	[Fact]
	public void SettingsShowDebugInfoShowsTheDebugPanel()
	{
		Assert.True(LocalPlayerDatabase.Settings.showDebugInfo);
		Assert.NotNull(GameObject.Find("DebugInfoUI"));   // DebugInfoUI.Awake left it active
	}

	[Fact]
	public void HomeExpBarShowsTheLevelAndProgress()
	{
		Assert.Contains("m_ExpBar/m_Level \"" + string.Format(Localization.LevelFormat, 1) + "\"", m_Lobby.Screen);
		Assert.Contains("m_ExpBar/m_ExpProgress \"40%\"", m_Lobby.Screen);
	}

	[Fact]
	public void RecordRowBindingScriptRunsThroughPaxScript()
	{
		UIDataBinder row = UnityPlayer.Scenes.RedPacketRecordRow();
		CommonDataCollection args = new CommonDataCollection();
		args["Record"] = JsonUtility.ToJson(new GameMessages.RedPacketRecord { diamond = 88, head = new GameMessages.HeadInfo { name = "Ann" } });
		row.Args = args;
		PlayerLoopHost.Step(0.05f);
		Assert.True(row.IsPaxScriptMode);
		Assert.Equal("88", row.transform.Find("Diamond").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Ann", row.GetComponentInChildren<HeadItem>().m_AccountNameText.text);
	}
}
