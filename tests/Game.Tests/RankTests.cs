using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GameMessages;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Ranks, the season's grade summary, the free and battle-royale games, team play, the scheduled match and
// spectating as a user reaches them from the player's lobby (its scene table: stubs/UnityPlayer/Scenes.Rank.cs),
// against the game server stand-in answering from a --data style folder; each ends where the game scene loads.
[Collection("UILobby.Current")]
public class RankTests : IDisposable
{
	string m_Data;
	string m_Url;

	LightNet.LightTcpClient m_OtherPlayer;

	public void Dispose()
	{
		if (m_OtherPlayer != null) m_OtherPlayer.Close(false);
		if (GameNetManager.Inst != null) GameNetManager.Inst.Disconnect();
		GameServer.Server.Stop();
		PlayerLoopHost.RegisterScene("RankTests.End", delegate { });   // the game's objects go as a scene change takes them
		PlayerLoopHost.LoadScene("RankTests.End");
		// This reset comes after the scene change, so the game's objects are already gone when the
		// loop host is cleared.
		PlayerLoopHost.Reset();
		PlayerPrefs.DeleteAll();   // the guide keys and unlock effects seen here
		AccountTests.NewStart();
		GameRuntimeMP.GameLogin = null;   // the games joined here, as a new start has none
		GameNetManager.Inst = null;
		EnterMainGame.Inst = null;
		Directory.Delete(m_Data, true);
	}

	// The player booted to the lobby as the union tests boot it (the player's data folder plus the given files, the
	// stand-in on it, logged in at boot), from no guide keys seen and no match info.
	void Boot(params string[] files)
	{
		PlayerPrefs.DeleteAll();
		// Tests wait for MatchInfo to turn non-null. A value left from an earlier test would end
		// that wait before this boot's answer arrives.
		LocalPlayerDatabase.MatchInfo = null;
		m_Url = UnionTests.Boot(files);
		m_Data = UnionTests.DataDir;
	}

	static string Screen()
	{
		return UnityPlayer.Commands.Show();
	}

	/// <summary>
	/// Steps the player loop in 1/30 s frames until done holds. It fails after 30 s of wall-clock
	/// time and shows the screen in the failure message.
	/// </summary>
	static void RunUntil(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(clock.ElapsedMilliseconds < 30000, "timed out:\n" + Screen());
			PlayerLoopHost.Step(1f / 30f);
			// The short sleep gives network answers that arrive outside the loop time to come in
			// between frames.
			Thread.Sleep(2);
		}
	}

	static void Click(string name)
	{
		UnityPlayer.Commands.Run("click " + name);
	}

	// Another player in a free game on the stand-in's game server, logged in through the game's own LightNet client
	// (as that player's device would): the game room of the player to watch.
	void OtherPlayerInAGame(uint roleID, string name)
	{
		m_OtherPlayer = new LightNet.LightTcpClient();
		bool connected = false;
		m_OtherPlayer.OnConnected = delegate { connected = true; };
		// This runs before Connect, as LightNet needs its buffers set first.
		m_OtherPlayer.Initialize(8192, 131072);
		m_OtherPlayer.Connect(System.Net.IPAddress.Loopback, GameServer.Server.LightNetPort(m_Url));
		// OnConnected fires only while Run is called, so the client is pumped here on the test
		// thread.
		RunUntil(() => { m_OtherPlayer.Run(); return connected; });
		// The roleID must be the one in the list file the test watches from (the witness list, the
		// fans details). The watch then finds this room.
		m_OtherPlayer.Send(LightNet.LightMessageEncoder.PackMessage(new CmdLogin { roleID = roleID, name = name, inGameSkinInfo = new InGameSkinInfo() }));
		m_OtherPlayer.Send(LightNet.LightMessageEncoder.PackMessage(new CmdSceneLoadComplete()));
		m_OtherPlayer.Send(LightNet.LightMessageEncoder.PackMessage(new CmdTurn { targetDir = Vector2.left }));   // away from the near border
	}

	// The stand-in's settings answer with the battle royale open all day (server time, UTC-5) and team games
	// matched on the match server or not.
	string SettingsOpenAllDay(bool teamplayMatch = false)
	{
		var form = new System.Collections.Generic.Dictionary<string, string>
		{
			{ "msg_id", LightNet.LightMessageRegister.MessageType2ID[typeof(HttpRequestSettings)].ToString() },
			{ "msg", "{}" },
		};
		string json;
		using (var http = new System.Net.Http.HttpClient())
			json = http.PostAsync(GameServer.Server.Start(0, null), new System.Net.Http.FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
		HttpResponseSettings settings = JsonUtility.FromJson<HttpResponseSettings>(json);
		// beginDate is 5 * 3600 = 18000 s and endDate is 18000 + 86399 = 104399 s. That covers
		// every second of the day but the last.
		settings.messTime.beginDate = 5 * 3600;
		settings.messTime.endDate = 5 * 3600 + 86399;
		settings.isTeamplayMatch = teamplayMatch;
		// Returned as the HttpResponseSettings file content that Boot is given.
		return JsonUtility.ToJson(settings);
	}

	[Fact]
	public void RanksButtonListsTheRankedPlayersInOrderAndMyOwnRank()
	{
		// The player's own entry (1000001, "Tourist") is in infos too. It must show only in the
		// self row, never as a listed row.
		Boot("HttpRequestNewRanks", "{\"errorCode\":0,\"selfRank\":42,\"infos\":[" +
			"{\"roleID\":1000101,\"param1\":980,\"headInfo\":{\"roleID\":1000101,\"name\":\"Viper\",\"icon\":\"\"}}," +
			"{\"roleID\":1000102,\"param1\":760,\"headInfo\":{\"roleID\":1000102,\"name\":\"Cobra\",\"icon\":\"\"}}," +
			"{\"roleID\":1000103,\"param1\":555,\"headInfo\":{\"roleID\":1000103,\"name\":\"Mamba\",\"icon\":\"\"}}," +
			"{\"roleID\":1000001,\"param1\":12,\"headInfo\":{\"roleID\":1000001,\"name\":\"Tourist\",\"icon\":\"\"}}]}");

		Click("RanksButton");
		// Mamba is the last listed row, so once it shows, all the rows before it are there.
		RunUntil(() => Screen().Contains("SelfRankItem/m_Account") && Screen().Contains("m_Account \"Mamba\""));

		string screen = Screen();
		int viper = screen.IndexOf("RankItem(Clone)/m_Account \"Viper\"");
		int cobra = screen.IndexOf("RankItem(Clone)/m_Account \"Cobra\"");
		int mamba = screen.IndexOf("RankItem(Clone)/m_Account \"Mamba\"");
		// The check viper >= 0 guards against IndexOf's -1. Without it, three missing rows would
		// still pass the ordering checks.
		Assert.True(viper >= 0 && viper < cobra && cobra < mamba, screen);
		// "3" is Mamba's place in the list's order. The answer gives no rank per row.
		Assert.Contains("RankItem(Clone)/m_Rank/m_Text1 \"3\"", screen);
		Assert.Contains("RankItem(Clone)/m_Param1 \"555\"", screen);
		Assert.Contains("SelfRankItem/m_Rank/m_Text1 \"42\"", screen);
		Assert.Contains("SelfRankItem/m_Account \"Tourist\"", screen);
		Assert.DoesNotContain("RankItem(Clone)/m_Account \"Tourist\"", screen);
	}

	[Fact]
	public void MatchRankListShowsTodaysRanksInOrderAndMeNotInRank()
	{
		// selfRank 0 is how the answer says the player is not ranked. It shows as
		// Localization.NotInRank.
		Boot("HttpRequestMatchInfo", "{\"errorCode\":0,\"matchLevel\":1}",
			"HttpRequestRanks", "{\"errorCode\":0,\"selfRank\":0,\"roleID\":[1000301,1000302,1000001],\"param1\":[3200,2100,0],\"param2\":[0,0,0]," +
			"\"headInfos\":[{\"name\":\"Boa\",\"icon\":\"\"},{\"name\":\"Adder\",\"icon\":\"\"},{\"name\":\"Tourist\",\"icon\":\"\"}]}");
		RunUntil(() => LocalPlayerDatabase.MatchInfo != null);
		// One more frame after the match info arrives, so the lobby applies it before the button
		// is clicked.
		PlayerLoopHost.Step(1f / 30f);
		Click("m_MatchButton");
		RunUntil(() => Screen().Contains("MatchUI(Clone)/RankCollapsed/ExpandButton"));

		Click("ExpandButton");
		RunUntil(() => Screen().Contains("SelfRankItem/Parts/m_Account"));
		string screen = Screen();
		Assert.True(screen.IndexOf("RankItem(Clone)/Parts/m_Account \"Boa\"") >= 0, screen);
		Assert.True(screen.IndexOf("RankItem(Clone)/Parts/m_Account \"Boa\"") < screen.IndexOf("RankItem(Clone)/Parts/m_Account \"Adder\""), screen);
		Assert.Contains("RankItem(Clone)/Parts/m_Param1 \"2100\"", screen);
		Assert.Contains("SelfRankItem/Parts/m_Rank/m_Text \"" + Localization.NotInRank + "\"", screen);
		Assert.DoesNotContain("RankItem(Clone)/Parts/m_Account \"Tourist\"", screen);
	}

	[Fact]
	public void ReloginShowsAValidSeasonGradeSummaryUntilTheNewSeasonButton()
	{
		Boot("HttpRequestGradeSummary", "{\"errorCode\":0,\"isValid\":1,\"lastGrade\":5,\"newGrade\":3,\"boxID\":0,\"rank\":{\"value\":87}}");
		// The first login of a start asks no summary (the game counts itself offline until that login ends);
		// a relogin (the relogin box's button) does, and the lobby it loads opens the summary.
		GameHttpManager.Inst.OnRelogin();

		RunUntil(() => Screen().Contains("m_OpenNewSeasonButton [button]"));
		Assert.Contains("GradeSummaryUI(Clone)/Evaluation/m_EvaluationTxt \"87%\"", Screen());

		Click("m_OpenNewSeasonButton");
		RunUntil(() => !Screen().Contains("GradeSummaryUI"));
	}

	[Fact]
	public void FreeGameButtonStartsTheSingleGame()
	{
		Boot();
		// The game scene is registered empty, so the test sees the load without running a game.
		PlayerLoopHost.RegisterScene("InGameMP", delegate { });

		Click("m_FreeModeButton");
		// With no game area answering a ping the game asks first (here pings reach only this machine).
		RunUntil(() => Screen().Contains("m_FreeModeNetPromptUI(Clone)/ConfirmButton") || SceneManager.GetActiveScene().name == "InGameMP");
		Click("ConfirmButton");
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");
		Assert.Equal((int)GamePlayMode.SINGLE, GameRuntimeMP.GameLogin.playMode);
	}

	[Fact]
	public void BattleRoyaleJoinPollsTheQueueUntilMatchedThenLoadsTheGameScene()
	{
		Boot("HttpResponseSettings", SettingsOpenAllDay());
		PlayerLoopHost.RegisterScene("InGameMP", delegate { });

		Click("m_MessStartButton");
		RunUntil(() => Screen().Contains("MessRoomsUI(Clone)/JoinButton"));
		Click("JoinButton");
		RunUntil(() => Screen().Contains("m_TotalNumber \" / 30\""));
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");

		Assert.Equal((int)GamePlayMode.BATTLEROYALE, GameRuntimeMP.GameLogin.playMode);
		Assert.Equal(1, GameRuntimeMP.GameLogin.room);   // the room the stand-in's queue found
	}

	[Fact]
	public void BattleRoyaleCloseCancelsTheMatchAndGoesBack()
	{
		// roomId 0 with a 60 s wait keeps the queue unmatched while the test closes it.
		Boot("HttpResponseSettings", SettingsOpenAllDay(), "HttpRequestBattleRoyale", "{\"errorCode\":0,\"roomId\":0,\"waitingMS\":60000,\"waitingCount\":3,\"totalCount\":30}");

		Click("m_MessStartButton");
		RunUntil(() => Screen().Contains("MessRoomsUI(Clone)/JoinButton"));
		Click("JoinButton");
		RunUntil(() => Screen().Contains("BattleRoyaleMatchUI(Clone)/m_CloseButton [button]"));
		Click("m_CloseButton");
		RunUntil(() => !Screen().Contains("BattleRoyaleMatchUI"));

		Assert.Contains(Localization.MatchCancelledTips, Screen());
		Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TeamRoomFromTheLobbyInvitesChatsAndStartsTheTeamGame()
	{
		// The one followed role is the friend that shows in the invite list.
		Boot("HttpRequestFollowDetails", "{\"errorCode\":0,\"roleID\":[1000201]}",
			"HttpRequestBatchPlayerInfo", "{\"errorCode\":0,\"requestedRoleID\":[1000201],\"status\":[1],\"gameMode\":[-1]," +
			"\"info\":[{\"name\":\"Python\",\"icon\":\"\",\"levelInfo\":{\"level\":5}}]}");
		PlayerLoopHost.RegisterScene("InGameMP", delegate { });

		// The first time, the start button shows the intro; skipping it records that it was seen.
		Click("m_TeamPlayStartButton");
		RunUntil(() => Screen().Contains("TeamplayIntroUI(Clone)/m_SkipButton"));
		Click("m_SkipButton");
		RunUntil(() => !Screen().Contains("TeamplayIntroUI"));
		Click("m_TeamPlayStartButton");
		RunUntil(() => Screen().Contains("m_CreateTeamplayButton"));
		Click("m_CreateTeamplayButton");
		RunUntil(() => Screen().Contains("FriendsView/Content/1000201/m_HeadItem/m_AccountNameText \"Python\""));
		// The inviting player takes the first member slot.
		Assert.Contains("Member0/Occupied/m_HeadItem/m_AccountNameText \"Tourist\"", Screen());

		Click("FriendsView/Content/1000201/m_InviteButton");
		UnityPlayer.Commands.Run("type m_InputField hello team");
		Click("m_EnterButton");
		RunUntil(() => Screen().Contains("m_DisplayView/Content/Tourist/m_Message \"hello team\""));   // relayed by the team server
		Assert.Contains("FriendsView/Content/1000201/m_InvitingTime", Screen());

		Click("m_ConfirmButton");
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");
		Assert.Equal((int)GamePlayMode.TEAM, GameRuntimeMP.GameLogin.playMode);
	}

	[Fact]
	public void TeamQuickJoinIsMatchedOnTheMatchServerThenStartsTheTeamGame()
	{
		Boot("HttpResponseSettings", SettingsOpenAllDay(true));
		LocalPlayerDatabase.SetPrefValue("TeamplayIntro", true);   // the intro seen before
		PlayerLoopHost.RegisterScene("InGameMP", delegate { });

		Click("m_TeamPlayStartButton");
		RunUntil(() => Screen().Contains("m_JoinTeamplayButton"));
		Click("m_JoinTeamplayButton");
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");
		Assert.Equal((int)GamePlayMode.TEAM, GameRuntimeMP.GameLogin.playMode);
	}

	[Fact]
	public void MatchButtonShowsMyMatchRanksTheDaysSummaryAndTheTopPlayersThenStartsTheMatchGame()
	{
		// The dates 1700000000 to 2000000000 bracket the present, so the match is open now.
		Boot("HttpRequestMatchInfo", "{\"errorCode\":0,\"preStartDate\":1700000000,\"preEndDate\":2000000000,\"finalDate\":2000000000," +
				"\"openHour\":1700000000,\"closeHour\":2000000000,\"matchTimes\":2,\"matchTimesTotal\":10,\"matchLevel\":1}",
			"HttpRequestMatchRankInfo", "{\"errorCode\":0,\"beansToday\":320,\"rankToday\":5,\"beansTotal\":900,\"rankTotal\":12," +
				"\"maxRank\":100,\"maxRankToday\":100,\"topRanks\":[{\"roleID\":1000301,\"accountName\":\"Boa\"},{\"roleID\":1000302,\"accountName\":\"Adder\"}]}",
			"HttpRequestMatchSummary", "{\"errorCode\":0,\"statusShow\":true,\"status\":2,\"coinsReward\":50,\"totalBeans\":880}");
		PlayerLoopHost.RegisterScene("InGameMP", delegate { });

		RunUntil(() => LocalPlayerDatabase.MatchInfo != null);   // the button opens at the level the match info gives
		PlayerLoopHost.Step(1f / 30f);
		Click("m_MatchButton");
		RunUntil(() => Screen().Contains("MatchUI(Clone)/MyInfoAll/m_Rank") && Screen().Contains("m_BeansNum"));
		string screen = Screen();
		Assert.Contains("m_TimeCountdown \"" + string.Format(Localization.MatchTimes, 2, 10) + "\"", screen);
		// The totals (rank 12, 900 beans) show, not today's (rank 5, 320 beans).
		Assert.Contains("MyInfoAll/m_Rank \"12\"", screen);
		Assert.Contains("MyInfoAll/m_Bean \"900\"", screen);
		// The day's result reported (into the final): its summary popup with the day's beans and the coins won.
		Assert.Contains("m_MatchSummaryUI(Clone)/m_BeansNum \"880\"", screen);
		Assert.Contains("m_MatchSummaryUI(Clone)/m_CoinsNum \"50\"", screen);
		Assert.True(screen.IndexOf("m_AccountName \"Boa\"") < screen.IndexOf("m_AccountName \"Adder\""), screen);

		Click("m_StartButton");
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");
		Assert.Equal((int)GamePlayMode.MATCH, GameRuntimeMP.GameLogin.playMode);
	}

	[Fact]
	public void WitnessButtonListsARunningGameAndWatchJoinsItAsWitness()
	{
		Boot("HttpRequestWitnessList", "{\"errorCode\":0,\"witnessList\":[{\"roleID\":1000401,\"publicInfo\":{\"name\":\"Cobra\",\"icon\":\"\"}," +
			"\"maxAccelerateSecTdy\":40,\"witnessCount\":7,\"gameOverTime\":2000000000}]}");
		PlayerLoopHost.RegisterScene("InGameMP", delegate { });
		// The watched player must already be in a game when Watch is clicked, or there is no room
		// to join.
		OtherPlayerInAGame(1000401, "Cobra");

		Click("m_WitnessButton");
		RunUntil(() => Screen().Contains("WitnessUI(Clone)/m_Container/m_WitnessItemPrefab(Clone)/m_HeadItem/m_AccountNameText \"Cobra\""));
		Assert.Contains("m_TdyDataNumText \"40" + Localization.Second + "\"", Screen());

		Click("WatchButton");
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");
		Assert.True(GameRuntimeMP.WitnessMode);
		Assert.Equal((int)JoinType.JOIN_WITNESS, GameRuntimeMP.GameLogin.join);
	}
	// The jackpot open from an hour ago for a day (server time), its intro seen before.
	void BootJackpot()
	{
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Boot("HttpRequestJackpotInfo", "{\"errorCode\":0,\"beginTime\":" + (now - 3600) + ",\"endTime\":" + (now + 86400) + "}");
		LocalPlayerDatabase.SetPrefValue("JackpotIntro", true);
		PlayerLoopHost.RegisterScene("InGameMP", delegate { });
		Click("JackpotStartButton");
		// The enter button needs JackpotInfo loaded as well as shown.
		RunUntil(() => Screen().Contains("JackpotRoomsUI(Clone)/m_Container/Room1/EnterButton") && LocalPlayerDatabase.JackpotInfo != null);
		Click("Room1/EnterButton");
		RunUntil(() => Screen().Contains("JackpotMatchUI(Clone)/m_CostTipsTxt"));   // entered: the skills drawn, the ticket shown
	}

	[Fact]
	public void JackpotRoomEntersTheMatchServerAndIsMatchedIntoTheJackpotGame()
	{
		BootJackpot();
		// The client beats at once and every 10 s; the stand-in matches the waiting players on the third beat,
		// shows the partners, then starts the game.
		PlayerLoopHost.Advance(20.5f, 0.1f);
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");
		Assert.Equal((int)GamePlayMode.JACKPOT, GameRuntimeMP.GameLogin.playMode);
	}

	[Fact]
	public void JackpotCancelLeavesTheMatchAndGoesBackToTheRooms()
	{
		BootJackpot();
		UtcTimeStamp.Now += 12;   // the skills' draw over: the match may be cancelled
		// The clock was moved forward 12 s. The finally block puts it back even when an assertion
		// fails, so later tests are not ahead.
		try
		{
			RunUntil(() => Screen().Contains("JackpotMatchUI(Clone)/m_CancelBtn [button]"));
			Click("m_CancelBtn");
			RunUntil(() => Screen().Contains("JackpotRoomsUI(Clone)/m_Container/Room1/EnterButton"));
			Assert.Contains(Localization.MatchCancelledTips, Screen());
			PlayerLoopHost.Advance(21f, 0.1f);   // past the beat that would have matched
			Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
		}
		finally
		{
			UtcTimeStamp.Now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();   // the server's clock again
		}
	}

	// A fan in a free game (its game room on the stand-in), from the own space's fans count: the fan's row, the fan's
	// detail popup and the fan's space each have a watch button that joins the fan's game as a witness.
	void BootFanInAFreeGame(params string[] more)
	{
		// This relies on the shipped file's exact spacing. If it changes, Replace silently leaves
		// fansNum at 0.
		string me = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "HttpResponsePlayerInfo.json")).Replace("\"fansNum\": 0", "\"fansNum\": 1");
		Boot(new[] { "HttpResponsePlayerInfo", me, "HttpResponseRelationCount", "{\"errorCode\":0,\"followNum\":0,\"fansNum\":1,\"friendNum\":0}",
			"HttpResponseFansDetails", "{\"errorCode\":0,\"roleID\":[1000501],\"publicInfos\":[{\"name\":\"Krait\",\"icon\":\"\"}],\"flowers\":[3],\"gameMode\":[0],\"status\":[\"playing\"]}",
			"HttpRequestPlayerDetaiInfo", "{\"errorCode\":0,\"gamePlayMode\":0,\"iconURL\":[]}"}.Concat(more).ToArray());
		// roleID 1000501 is the fan listed in the fans details.
		OtherPlayerInAGame(1000501, "Krait");
		Click("m_AccountIcon");
		RunUntil(() => Screen().Contains("MySpaceHome(Clone)/m_Fans"));
		Click("MySpaceHome(Clone)/m_Fans");
		RunUntil(() => Screen().Contains("m_AccountName \"Krait\""));
	}

	[Fact]
	public void FansRowWatchButtonJoinsTheFansGameAsWitness()
	{
		BootFanInAFreeGame();
		Click("m_ButtonStatus/WatchButton");
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");
		Assert.True(GameRuntimeMP.WitnessMode);
		Assert.Equal((int)JoinType.JOIN_WITNESS, GameRuntimeMP.GameLogin.join);
	}

	[Fact]
	public void PlayerDetailWatchButtonJoinsTheFansGameAsWitness()
	{
		BootFanInAFreeGame();
		Click("m_PlayerSpaceButton");
		RunUntil(() => Screen().Contains("PlayerDetailUI(Clone)/m_WatchStates/WatchButton"));
		Click("m_WatchStates/WatchButton");
		RunUntil(() => SceneManager.GetActiveScene().name == "InGameMP");
		Assert.True(GameRuntimeMP.WitnessMode);
		Assert.Equal((int)JoinType.JOIN_WITNESS, GameRuntimeMP.GameLogin.join);
	}

	// The fan's own space (from the detail popup) has the watch button too: the game scene follows the fan's snake in
	// the fan's running game; the switch panel lists the game's other players and follows the one chosen.
	[Fact]
	public void SpaceWatchButtonWatchesTheFansGameAndSwitchesToAnotherPlayerInIt()
	{
		string players = "";
		foreach (string name in new[] { "Viper", "Adder", "Boa", "Cobra", "Mamba", "Python", "Asp", "Taipan" })
			players += (players.Length > 0 ? "," : "") + "{\"name\":\"" + name + "\",\"npc\":false}";
		BootFanInAFreeGame("RpcNameSync", "{\"names\":[" + players + "]}", "RpcSceneInitialize", "{\"timeTotal\":120,\"sceneRadius\":150}");
		Click("m_PlayerSpaceButton");
		RunUntil(() => Screen().Contains("PlayerDetailUI(Clone)/m_PlayerSpaceButton"));
		Click("PlayerDetailUI(Clone)/m_PlayerSpaceButton");
		RunUntil(() => Screen().Contains("m_Watch/WatchButton"));
		Click("m_Watch/WatchButton");
		// Both texts are needed: the followed name, and a rank row showing the game's players have
		// loaded.
		RunUntil(() => Screen().Contains("InGameSwitchPanel/m_WitnessNameText \"Krait\"") && Screen().Contains("InGameRankUI/m_Rank/"));
		Assert.Equal(1000501u, InGameSceneMP.Inst.PlayerID);   // the fan's snake followed
		Assert.True(GameRuntimeMP.WitnessMode);

		Click("m_SwitchPanelBtn");
		string row = "m_SwitchItemPrefab(Clone)/m_NameText \"";
		RunUntil(() => Screen().Contains(row));
		string screen = Screen();
		// at points just past the row's opening quote. The name runs to the next quote.
		int at = screen.IndexOf(row) + row.Length;
		string other = screen.Substring(at, screen.IndexOf('"', at) - at);   // the first row: the best ranked other player
		Assert.NotEqual("Krait", other);
		// This clicks the first row, the one read above.
		Click("m_SwitchItemPrefab(Clone)");
		RunUntil(() => Screen().Contains("InGameSwitchPanel/m_WitnessNameText \"" + other + "\""));
		Assert.Equal(other, InGameSceneMP.Inst.FindSlither(InGameSceneMP.Inst.PlayerID).name);
	}
}
