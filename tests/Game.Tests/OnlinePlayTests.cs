using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Online play as a user starts it from the player: the lobby's free-mode button (GameLobbyUI.OnStartGameClicked ->
// EnterMainGame.StartGame) connects to the game server stand-in, whose game room runs the game on the SnakeCore stand-in
// and sends its Rpcs to InGameSceneMP over LightNet; at the time's end the scene asks for the rewards and shows the
// result page. RpcSceneInitialize.json in the data folder sets the game's length.
[Collection("UILobby.Current")]
public class OnlinePlayTests : IDisposable
{
	// The game's objects go as a scene change takes them (OnDestroy: InGameScene.Inst and the static listeners leave).
	public void Dispose()
	{
		// xUnit makes a new instance for each test and disposes it afterwards, so this cleanup
		// runs after failing tests too.
		EndOnlineGame();
	}

	internal static void EndOnlineGame()
	{
		// Inst may already be null when a test failed before a connection was made.
		if (GameNetManager.Inst != null)
		{
			GameNetManager.Inst.Disconnect();
		}
		// The server is stopped before the scene change, so no Rpcs arrive while the game's
		// objects are torn down.
		GameServer.Server.Stop();
		// A scene with no objects: loading it removes the game's objects. The name is used by no
		// other test.
		PlayerLoopHost.RegisterScene("OnlinePlayTests.End", delegate { });
		PlayerLoopHost.LoadScene("OnlinePlayTests.End");
		// Reset and the static clears come after the scene change, so OnDestroy runs while the
		// instances are still set.
		PlayerLoopHost.Reset();
		GameRuntimeMP.GameLogin = null;
		GameNetManager.Inst = null;
		EnterMainGame.Inst = null;
		GameHttpManager.Inst = null;
		GameMessageRoute.Inst = null;
	}

	[Fact]
	public void FreeModeButtonPlaysAnOnlineGameToItsEnd()
	{
		// A 6 s game ends well within Run's 30 s limit, yet leaves time to turn before
		// RpcGameOver.
		StartOnlineGame(6);
		InGameSceneMP scene = InGameSceneMP.Inst;
		Slither player = scene.FindSlither(scene.PlayerID);

		Assert.Equal(LocalPlayerDatabase.LoginInfo.roleID, scene.PlayerID);  // RpcReSpawn named the player's snake
		Assert.Equal("Tourist", player.name);                                // RpcNameSync gave its name
		Run(delegate { return BeanManager.Inst.BeanCount > 0; });             // RpcBeanSpawned laid the beans
		Run(delegate { return Show().Contains("m_SlitherName \"Tourist\""); }); // RpcRankSync: the rank list has the player

		// Left arrow held: PlayerController sends CmdTurn, the server's snake turns from its start heading (right) upwards.
		float startY = player.Body.m_Head.position.y;
		// The key is pressed again on every step, because it counts as held only while pressed.
		// The head must rise more than one unit above its start.
		Run(delegate
		{
			PlayerLoopHost.PressKey(KeyCode.LeftArrow);
			return player.Body.m_Head.position.y > startY + 1f;
		});

		Run(delegate { return scene.IsGameOver; });                          // RpcGameOver at the time's end
		Assert.Contains(GameRuntimeMP.GameOver.allNameInfos, n => n.name == "Tourist");
	}

	// The player's medals of the game (RpcGameOver): the final length's with a gold cup, the others none.
	const string Medals = "{\"medalCurInfos\":[{\"medalType\":1,\"value\":30,\"cup\":1,\"rank\":1},{\"medalType\":2},{\"medalType\":3},{\"medalType\":4}]}";

	[Fact]
	public void ADeadPlayerIsToldWhyAndRespawns()
	{
		// A small scene: the snake, left alone, meets the border (or another snake) soon.
		StartOnlineGame(60, "RpcSceneInitialize", "{\"timeTotal\":60,\"sceneRadius\":15}");
		Run(delegate { return PlayerController.Inst != null && PlayerController.Inst.SlitherBody.Dead; });
		Run(delegate { return Show().Contains("InGameReSpawnUI/m_Container/m_KillerTips \""); });   // RpcKiller's cause

		// InGameReSpawnUI sends CmdReSpawn after its delay; RpcReSpawn gives the player a new snake.
		Run(delegate { return PlayerController.Inst != null && !PlayerController.Inst.SlitherBody.Dead && PlayerController.Inst.gameObject.activeInHierarchy; });
		Assert.False(InGameSceneMP.Inst.IsGameOver);
		// This is checked only after the respawn, because the killer tips show while the player is
		// dead.
		Assert.DoesNotContain("m_KillerTips", Show());   // gone with the respawn panel
	}

	[Fact]
	public void MiniMapSyncsMarkTheTopSnakesWithoutAnExceptionOnceTheCaptainArrowsMayShow()
	{
		StartOnlineGame(60);
		InGameMiniMap map = InGameMiniMap.Inst;
		GameObject[] top = { map.m_MiniTheFristPlayer, map.m_MiniTheSecondPlayer, map.m_MiniTheThirdPlayer };
		// Console output is captured so that an exception's stack trace through InGameMiniMap can
		// be looked for. The finally block restores the console for later tests.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// The scene's clock past 15 s: a sync (each second) lets the guide arrows point at team-mates 3 s later; then
			// the next syncs mark the top three (not the player itself) while its snake lives.
			PlayerLoopHost.Advance(20f, 1f / 30f);
			for (int pass = 0; pass < 2; pass++)
			{
				// The marks are hidden before each pass, so only a sync after that point can show
				// them. The second pass proves that later syncs do it again.
				foreach (GameObject mark in top) mark.SetActive(false);
				Run(delegate { return top.Any(m => m.activeSelf) && !PlayerController.Inst.SlitherBody.Dead; });
				// 4 s between passes allows several of the once-a-second syncs.
				PlayerLoopHost.Advance(4f, 1f / 30f);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		// A stack trace line reads "at InGameMiniMap.<method>", so this fails if any exception
		// passed through the minimap.
		Assert.DoesNotContain("at InGameMiniMap.", log.ToString());
	}

	[Fact]
	public void GameEndShowsTheResultPageWithTheRewardBoxToUnlockAndOpenThenBackToLobby()
	{
		// The game's rewards: a box, locked; unlocking it starts its time (here over at once); opened, one item. A cup won
		// shows the box on the self-analysis page.
		StartOnlineGame(3, "RpcGameOver", Medals,
			"HttpResponseGameRewards", "{\"errorCode\":0,\"box\":{\"boxID\":2,\"boxPosition\":0,\"cdEndTimestamp\":0},\"medalHisInfos\":[{\"medalType\":1},{\"medalType\":2},{\"medalType\":3},{\"medalType\":4}]}",
			"HttpResponseBoxUnlock", "{\"errorCode\":0,\"cdEndTimestamp\":1}",
			"HttpResponseBoxOpenByPosition", "{\"errorCode\":0,\"itemList\":[{\"itemID\":1,\"itemCount\":3}]}");

		// The result page comes up only after RpcGameOver and the rewards answer, so this wait
		// covers both.
		Run(delegate { return Show().Contains("InGameOverSingle(Clone)/SelfAnalysis/BoxFrame/BoxItem/m_BoxName \"Box 2\""); });  // HttpRequestGameRewards' box
		UnityPlayer.Commands.Run("click BoxItem");
		Run(delegate { return Show().Contains("m_BoxUnLockInfoUI(Clone)/m_UnlockButton [button]"); });
		UnityPlayer.Commands.Run("click m_UnlockButton");
		// Unlocking closes the info panel. A second click on the box reopens it, now with the open
		// button, because cdEndTimestamp 1 lies long in the past.
		Run(delegate { return !Show().Contains("m_BoxUnLockInfoUI"); });
		UnityPlayer.Commands.Run("click BoxItem");
		Run(delegate { return Show().Contains("m_BoxUnLockInfoUI(Clone)/m_OpenButton [button]"); });
		UnityPlayer.Commands.Run("click m_OpenButton");
		Run(delegate { return Show().Contains("m_BoxOpenUI(Clone)/m_ItemBatching/m_ItemTemplate(Clone)/m_ItemName \"DropItem 1\""); });
		Assert.Contains("m_ItemTemplate(Clone)/m_Amount \"x3\"", Show());
		// The box panel is closed before paging, so the next click reaches the result page's
		// button.
		UnityPlayer.Commands.Run("click CloseButton");

		// The next page, the length ranks, is the last: its button goes back to the lobby.
		UnityPlayer.Commands.Run("click m_RightButton");
		Run(delegate { return Show().Contains("InGameOverSingle(Clone)/LengthRank/m_SelfRank/m_ItemName \"Tourist\""); });
		Assert.Contains("m_ResultItemTemplate(Clone)/m_ItemName \"Tourist\"", Show());
		Assert.Contains("InGameOverSingle(Clone)/m_GoBackLobbyButton [button]", Show());
		UnityPlayer.Commands.Run("click m_GoBackLobbyButton");
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_FreeModeButton [button]"); });
	}

	[Fact]
	public void SelfAnalysisShowsTheMedalsAndCoinsAndOffersNoDoubleGoldWithoutAnAd()
	{
		// One double-gold ad left today (HttpResponseBoxList's ad data); the ad service has no ad to show. The season's
		// medal records come with the rewards (the player's default data: length average 20, best 60).
		StartOnlineGame(3, "RpcGameOver", Medals,
			"HttpResponseBoxList", "{\"errorCode\":0,\"adDataInfos\":[{\"type\":6,\"adCntTdy\":1,\"awardMultiple\":2}]}");
		// Gold is read before the result page, so any later change could only come from a
		// doubling.
		int gold = LocalPlayerDatabase.PlayerInfo.gold;

		Run(delegate { return Show().Contains("SelfAnalysis/m_CoinItem/m_AdMultipleStr \"" + string.Format(Localization.SummaryGoldAdMultipleStr, 2) + "\""); });
		string screen = Show();
		Assert.Contains("SelfAnalysis/m_CoinItem/m_CoinText \"" + StringUtility.FormatAmountX(100) + "\"", screen);  // the rewards' coins
		Assert.Contains("SelfAnalysis/m_CupsLayout/Medal1/m_CurValue/State0 \"30\"", screen);   // the game's length, under the best (60)
		Assert.Contains("SelfAnalysis/m_CupsLayout/Medal1/m_AvgText \"" + string.Format(Localization.AnalysisAvgFormat, 20) + "\"", screen);

		// The offer was looked at (reported), but with no ad its button stays hidden and no gold is doubled.
		Run(delegate { return GameServer.ReceivedMessages.All.Any(m => m.StartsWith("HttpRequestReportEvent ") && m.Contains("\"" + (int)GameMessages.Button.SUMMARY_GOLD_MULTIPLE + "\"")); });
		// One more second gives a late ad button or doubling request time to show.
		PlayerLoopHost.Advance(1f, 1f / 30f);
		Assert.DoesNotContain("m_AdButton [button]", Show());
		Assert.DoesNotContain(GameServer.ReceivedMessages.All, m => m.StartsWith("HttpRequestAdGoldMultiple "));
		Assert.Equal(gold, LocalPlayerDatabase.PlayerInfo.gold);
	}

	[Fact]
	public void APlayerMetInTheGameGetsAFlowerFromTheResultsAndIsProposedAsAFriendInTheLobby()
	{
		// One of the other snakes (the SnakeCore stand-in's first, 0xF0000000) is a player, not an NPC; the lobby's proposed
		// friends page asks for the player's info.
		StartOnlineGame(3, "RpcNameSync", "{\"names\":[{\"name\":\"Viper\",\"npc\":false}]}",
			"HttpResponseBatchPlayerInfo", "{\"errorCode\":0,\"requestedRoleID\":[4026531840],\"info\":[{\"name\":\"Viper\",\"icon\":\"\",\"levelInfo\":{\"level\":5}}]}");
		PotentialFriends friends = UnityEngine.Object.FindObjectOfType<PotentialFriends>();
		Assert.NotNull(friends);
		Run(delegate { return Show().Contains("m_RightButton [button]"); });
		// Only the one other player met is proposed.
		Assert.Equal(1, friends.count);
		UnityPlayer.Commands.Run("click m_RightButton");
		Run(delegate { return Show().Contains("m_ResultItemTemplate(Clone)/m_ItemName \"Viper\""); });

		// The player's result row has a flower button (an NPC's has none): confirmed, the flower goes (HttpRequestSendFlower).
		FlowerButton flower = UnityEngine.Object.FindObjectsOfType<FlowerButton>().First(f => f.transform.parent.GetComponentsInChildren<Text>().Any(t => t.text == "Viper"));
		// The click goes by object, since a command by name cannot tell the rows apart.
		UnityEngine.EventSystems.UIInput.Click(flower.GetComponentInChildren<Button>().gameObject);
		Run(delegate { return Show().Contains("FlowerConfirmUI(Clone)/ConfirmButton [button]"); });
		UnityPlayer.Commands.Run("click FlowerConfirmUI(Clone)/ConfirmButton");
		Run(delegate { return Show().Contains("\"" + string.Format(Localization.TipsFlowerSent, "Viper") + "\""); });

		UnityPlayer.Commands.Run("click m_GoBackLobbyButton");
		Run(delegate { return Show().Contains("ProposedFriendsUI(Clone)/Friend0/") && Show().Contains("\"Viper\""); });
	}

	[Fact]
	public void EmptyCustomWordsAreRefused()
	{
		StartOnlineGame(60);
		// past the panel's 5 s between sends (counted from time 0), which it checks before the empty text
		Run(delegate { return Time.time > 6f; });
		int gold = LocalPlayerDatabase.PlayerInfo.gold;

		UnityPlayer.Commands.Run("click SendButton");

		Assert.Contains("\"" + Localization.BulletScreenEmpty + "\"", Show());
		Assert.Equal(gold, LocalPlayerDatabase.PlayerInfo.gold);          // nothing paid for words never sent
	}

	[Fact]
	public void VoiceMessageIsPaidForRecordedAndSent()
	{
		StartOnlineGame(60, "HttpResponseSettings", "{\"errorCode\":0,\"voiceChatCostCoin\":10}");
		// The device grants the microphone (it records silence); CmdWantVoiceChat is allowed, the coins go.
		UnityPlayer.Commands.Run("send PermissionListener OnAudioPermission true");
		// Written after Boot, since the data folder and server address come from it. The upload
		// goes to the server's own photos path.
		File.WriteAllText(Path.Combine(s_Data, "HttpResponseAudioUploadInfo.json"), "{\"uploadUrl\":\"" + s_Server + "photos/voice1\",\"sign\":\"sign1\"}");
		int gold = LocalPlayerDatabase.PlayerInfo.gold;

		UnityPlayer.Commands.Run("click m_RecordButton");
		Run(delegate { return Show().Contains("m_CountdownLabel \"" + string.Format(Localization.YouAreSpeaking, 3) + "\""); });
		// Gold falls by exactly the voiceChatCostCoin of 10.
		Run(delegate { return LocalPlayerDatabase.PlayerInfo.gold == gold - 10; });
		InGameVoiceMessageUI voice = UnityEngine.Object.FindObjectOfType<InGameVoiceMessageUI>();
		Assert.True(voice.IsPlayerSpeaking);                                 // RpcVoiceChatStatus: the player speaks

		// After its 3 s the record is uploaded (to the host HttpRequestAudioUploadInfo names) and sent (CmdVoiceChat); CmdEndVoiceChat frees the channel again.
		Run(delegate { return Show().Contains("\"" + Localization.VoiceSend + "\""); });
		Run(delegate { return !voice.IsPlayerSpeaking; });
	}

	[Fact]
	public void FlowersSentInTheGameShowTheSendersCountOnceItPassesFive()
	{
		StartOnlineGame(60);
		// The player's snake shown (at its first head sync) and started: the flower button knows its receiver.
		Run(delegate { return PlayerController.Inst != null && PlayerController.Inst.gameObject.activeInHierarchy; });
		// A few frames more, so the flower button has its receiver before the first click.
		PlayerLoopHost.Advance(0.1f, 1f / 30f);
		// The quick words' flower button, each flower confirmed; each sent flower goes as the word 0 (CmdSendWords), which
		// the server echoes (RpcWitnessWords) to InGameFlowerPanel. A sender's row waits hidden for its first five.
		UnityPlayer.Commands.Run("click BulletScreenButton");
		// Six flowers: the first five keep the sender's row hidden, and the sixth moves it to the
		// shown list.
		for (int sent = 1; sent <= 6; sent++)
		{
			UnityPlayer.Commands.Run("click m_SendFlowers/Button");
			Run(delegate { return Show().Contains("FlowerConfirmUI(Clone)/ConfirmButton [button]"); });
			UnityPlayer.Commands.Run("click FlowerConfirmUI(Clone)/ConfirmButton");
			Run(delegate
			{
				InGameFlowerItem row = InGameFlowerPanel.Inst.m_HideContent.GetComponentInChildren<InGameFlowerItem>(true);
				// On the sixth send the row has left m_HideContent, so there is nothing to wait
				// for there; the check after the loop waits for it instead.
				return sent == 6 || (row != null && row.m_Num == sent);
			});
		}

		Run(delegate { return Show().Contains("InGameFlowerPanel/m_ShowContent/m_FlowerItem(Clone)/m_NumText \"6\""); });
		Assert.Contains("InGameFlowerPanel/m_ShowContent/m_FlowerItem(Clone)/m_NameText \"Tourist\"", Show());
	}

	[Fact]
	public void BattleRoyaleSkillGoesOffAndItsResultPageShowsTheRankAndAwardBox()
	{
		// The battle royale open all day (server time, UTC-5); the award box one game of three on.
		Boot(8, "HttpResponseSettings", "{\"errorCode\":0,\"messTime\":{\"beginDate\":18000,\"endDate\":104399}}",
			"HttpResponseMessInfo", "{\"errorCode\":0,\"awards\":[{\"boxID\":1,\"currentRound\":1,\"totalRound\":3,\"awardType\":0}]}");
		UnityPlayer.Commands.Run("click m_MessStartButton");
		Run(delegate { return Show().Contains("MessRoomsUI(Clone)/JoinButton"); });
		UnityPlayer.Commands.Run("click JoinButton");
		WaitForPlayerSnake();
		Assert.True(GameRuntimeMP.BattleRoyaleMode);

		// RpcActiveSkillsSync gave the snake its skill; pressed, CmdSendSkill goes and its answer starts the cool-down.
		InGameActiveSkillItem skill = UnityEngine.Object.FindObjectOfType<InGameActiveSkillItem>();
		Run(delegate { return skill.m_Icon.gameObject.activeSelf && PlayerController.Inst != null && PlayerController.Inst.SlitherBody != null; });
		UnityPlayer.Commands.Run("click SkillItem");
		// The cool-down starts at 10 s, the skill's answer.
		Run(delegate { return Show().Contains("InGameActiveSkillSlots/m_CdButton/m_CdText \"10\""); });

		Run(delegate { return Show().Contains("InGameBattleRoyaleOver(Clone)/BackButton [button]"); });
		string screen = Show();
		Assert.Contains("InGameBattleRoyaleOver(Clone)/m_ResultItem/m_ItemName \"Tourist\"", screen);
		// The title depends on the rank the server gave: Win only for rank 1.
		Assert.Contains("m_Title \"" + (GameRuntimeMP.BattleRoyaleOver.rank == 1 ? Localization.BattleRoyaleWin : Localization.BattleRoyaleLose) + "\"", screen);
		// currentRound 1 of totalRound 3 shows as "1 / 3".
		Assert.Contains("InGameBattleRoyaleOver(Clone)/m_BoxAwardItem/m_ProgressValue \"1 / 3\"", screen);
		UnityPlayer.Commands.Run("click BackButton");
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_FreeModeButton [button]"); });
	}

	[Fact]
	public void TeamGameEndShowsTheTeamsRankThenBackToLobby()
	{
		StartTeamGame(3);
		Assert.True(GameRuntimeMP.TeamMode);

		Run(delegate { return Show().Contains("InGameTeamOver(Clone)/ContinueButton [button]"); });
		int rank = GameRuntimeMP.TeamRank;                                    // RpcTeamGameOverSummary's
		// The self-rank image has children Rank1 to Rank9 only.
		Assert.InRange(rank, 1, 9);
		Assert.Contains("InGameTeamOver(Clone)/m_SelfRank/m_CupImage/Rank" + rank + " \"" + rank + "\"", Show());
		UnityPlayer.Commands.Run("click ContinueButton");
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_FreeModeButton [button]"); });
	}

	[Fact]
	public void TeamCommandButtonsSendTheCommandAndTheTeamGameShowsIt()
	{
		StartTeamGame(60);
		Assert.Equal(1, InGameSceneMP.Inst.PlayerNameInfo.teamOrderID);      // the server's team number for the player

		// Gather (CmdTeamCommand 1), echoed by the server (RpcTeamCommandSync): the system words name the commander in the
		// team's colour, and the team game's slogan for it comes up.
		UnityPlayer.Commands.Run("click GatherButton/m_Button");
		// Row 32 is the gather words, filled with the team's colour and the commander's name.
		string gather = string.Format(LocalResources.BulletScreenTable.Get(32).ContentOther, LocalResources.TeamLocalTable.Get(1).Color, "Tourist");
		Run(delegate { return Show().Contains("InGameSysInfo/m_Content/Text \"" + gather + "\""); });
		Image slogan = InGameSlogans.Inst.m_Efrfect.GetComponentInChildren<Image>();
		Assert.Equal(InGameSlogans.Inst.m_TeamModeTopSlogans[0].msgSprite, slogan.sprite);

		// Attack the third team (its button; the player's own team's hides once the snake is shown): the words name the
		// team attacked.
		Run(delegate { return !Show().Contains("AttackButton1/"); });
		UnityPlayer.Commands.Run("click AttackButton3/m_Button");
		TeamLocalInfo team3 = LocalResources.TeamLocalTable.Get(3);
		string attack = string.Format(LocalResources.BulletScreenTable.Get(33).ContentOther, LocalResources.TeamLocalTable.Get(1).Color, "Tourist", team3.Color, team3.Name);
		Run(delegate { return Show().Contains("InGameSysInfo/m_Content/Text \"" + attack + "\""); });
	}

	[Fact]
	public void JackpotGameEndShowsTheJackpotRanksThenBackToLobby()
	{
		// The jackpot open from an hour ago for a day (server time), its intro seen before; the room entered, the match
		// server matches on the client's third beat (20 s), and the game starts.
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// The opening runs from 3600 s before now to 86400 s after it, so the jackpot is open at
		// every step of the test.
		Boot(3, "HttpRequestJackpotInfo", "{\"errorCode\":0,\"beginTime\":" + (now - 3600) + ",\"endTime\":" + (now + 86400) + "}");
		LocalPlayerDatabase.SetPrefValue("JackpotIntro", true);
		GameRuntimeMP.JackpotCancelledTime = 0;   // no match cancelled in this run (an earlier test's may linger)
		UnityPlayer.Commands.Run("click JackpotStartButton");
		Run(delegate { return Show().Contains("JackpotRoomsUI(Clone)/m_Container/Room1/EnterButton") && LocalPlayerDatabase.JackpotInfo != null; });
		UnityPlayer.Commands.Run("click Room1/EnterButton");
		Run(delegate { return Show().Contains("JackpotMatchUI(Clone)/m_CostTipsTxt"); });
		// 20.5 s at 0.1 s per step passes the third beat at 20 s.
		PlayerLoopHost.Advance(20.5f, 0.1f);
		WaitForPlayerSnake();
		Assert.True(GameRuntimeMP.JackpotMode);

		// RpcJackpotGameOverSummary: the player alone among players here, neither winning nor losing beans.
		Run(delegate { return Show().Contains("InGameJackpotOver(Clone)/JackpotRanks/Rank1/avatar/m_AccountNameText \"Tourist\""); });
		string screen = Show();
		Assert.Contains("InGameJackpotOver(Clone)/JackpotRanks/m_BaseChip \"" + StringUtility.FormatAmount(100) + "\"", screen);
		// With no other players there is no second rank row.
		Assert.DoesNotContain("JackpotRanks/Rank2/", screen);
		UnityPlayer.Commands.Run("click m_GoBackLobbyButton");
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_FreeModeButton [button]"); });
	}

	// The player booted against a fresh stand-in (a device that has logged in before logs in at boot), then the
	// lobby's free-mode button clicked; returns once the player's snake is in the online game.
	static void StartOnlineGame(int gameSeconds, params string[] answers)
	{
		Boot(gameSeconds, answers);
		// No game area answers a ping here: the game asks whether to play anyway.
		UnityPlayer.Commands.Run("click m_FreeModeButton");
		Run(delegate { return Show().Contains("m_FreeModeNetPromptUI(Clone)/ConfirmButton [button]"); });
		UnityPlayer.Commands.Run("click ConfirmButton");
		WaitForPlayerSnake();
	}

	// A team game matched on the match server (the team intro seen before), until the player's snake is there.
	static void StartTeamGame(int gameSeconds)
	{
		Boot(gameSeconds, "HttpResponseSettings", "{\"errorCode\":0,\"isTeamplayMatch\":true}");
		LocalPlayerDatabase.SetPrefValue("TeamplayIntro", true);
		UnityPlayer.Commands.Run("click m_TeamPlayStartButton");
		Run(delegate { return Show().Contains("m_JoinTeamplayButton"); });
		UnityPlayer.Commands.Run("click m_JoinTeamplayButton");
		WaitForPlayerSnake();
	}

	static void WaitForPlayerSnake()
	{
		Run(delegate
		{
			// PlayerID stays 0 until RpcReSpawn names the snake, so both checks are needed.
			return InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerID != 0 && InGameSceneMP.Inst.FindSlither(InGameSceneMP.Inst.PlayerID) != null;
		});
	}

	// The player booted to the lobby against a fresh stand-in whose data folder has the player's files, the game's length
	// and the given answers (name, JSON pairs).
	static void Boot(int gameSeconds, params string[] answers)
	{
		// With this key cleared, every flower asks for confirmation, which the flower tests click
		// through.
		PlayerPrefs.DeleteKey("FlowerAutoConfirm");   // flowers confirmed one by one, as the device's first time
		GameNetManager.Inst = null;
		EnterMainGame.Inst = null;
		// RpcSceneInitialize with the length goes first, then the given answers. Answers come in
		// name and JSON pairs, so their count must be even.
		s_Server = UnionTests.Boot(new[] { "RpcSceneInitialize", "{\"timeTotal\":" + gameSeconds + "}" }.Concat(answers).ToArray());
		s_Data = UnionTests.DataDir;
	}

	static string s_Data, s_Server;

	static string Show()
	{
		return UnityPlayer.Commands.Show();
	}

	/// <summary>
	/// The condition is checked before the first step, so a wait that is already met costs no
	/// frame.
	/// </summary>
	static void Run(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			// The limit is 30 s of real time. A timeout fails with the whole screen dump in the
			// message.
			Assert.True(clock.ElapsedMilliseconds < 30000, "timed out:\n" + Show());
			PlayerLoopHost.Step(1f / 30f);
			// The short sleep gives the server's threads time to answer between frames.
			Thread.Sleep(5);
		}
	}
}
