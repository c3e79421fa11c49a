using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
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
		if (GameNetManager.Inst != null)
		{
			GameNetManager.Inst.Disconnect();
		}
		GameServer.Server.Stop();
		PlayerLoopHost.RegisterScene("OnlinePlayTests.End", delegate { });
		PlayerLoopHost.LoadScene("OnlinePlayTests.End");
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
		StartOnlineGame(6);
		InGameSceneMP scene = InGameSceneMP.Inst;
		Slither player = scene.FindSlither(scene.PlayerID);

		Assert.Equal(LocalPlayerDatabase.LoginInfo.roleID, scene.PlayerID);  // RpcReSpawn named the player's snake
		Assert.Equal("Tourist", player.name);                                // RpcNameSync gave its name
		Run(delegate { return BeanManager.Inst.BeanCount > 0; });             // RpcBeanSpawned laid the beans
		Run(delegate { return Show().Contains("m_SlitherName \"Tourist\""); }); // RpcRankSync: the rank list has the player

		// Left arrow held: PlayerController sends CmdTurn, the server's snake turns from its start heading (right) upwards.
		float startY = player.Body.m_Head.position.y;
		Run(delegate
		{
			PlayerLoopHost.PressKey(KeyCode.LeftArrow);
			return player.Body.m_Head.position.y > startY + 1f;
		});

		Run(delegate { return scene.IsGameOver; });                          // RpcGameOver at the time's end
		Assert.Contains(GameRuntimeMP.GameOver.allNameInfos, n => n.name == "Tourist");
	}

	[Fact]
	public void GameEndShowsTheResultPageWithTheRewardBoxToUnlockAndOpenThenBackToLobby()
	{
		// The game's rewards: a box, locked; unlocking it starts its time (here over at once); opened, one item.
		StartOnlineGame(3, "HttpResponseGameRewards", "{\"errorCode\":0,\"box\":{\"boxID\":2,\"boxPosition\":0,\"cdEndTimestamp\":0}}",
			"HttpResponseBoxUnlock", "{\"errorCode\":0,\"cdEndTimestamp\":1}",
			"HttpResponseBoxOpenByPosition", "{\"errorCode\":0,\"itemList\":[{\"itemID\":1,\"itemCount\":3}]}");

		Run(delegate { return Show().Contains("m_GoBackLobbyButton [button]"); });
		string screen = Show();
		Assert.Contains("InGameOverSingle(Clone)/LengthRank/m_SelfRank/m_ItemName \"Tourist\"", screen);
		Assert.Contains("m_ResultItemTemplate(Clone)/m_ItemName \"Tourist\"", screen);
		Assert.Contains("InGameOverSingle(Clone)/BoxItem/m_BoxName \"Box 2\"", screen);   // HttpRequestGameRewards' box

		UnityPlayer.Commands.Run("click BoxItem");
		Run(delegate { return Show().Contains("m_BoxUnLockInfoUI(Clone)/m_UnlockButton [button]"); });
		UnityPlayer.Commands.Run("click m_UnlockButton");
		Run(delegate { return !Show().Contains("m_BoxUnLockInfoUI"); });
		UnityPlayer.Commands.Run("click BoxItem");
		Run(delegate { return Show().Contains("m_BoxUnLockInfoUI(Clone)/m_OpenButton [button]"); });
		UnityPlayer.Commands.Run("click m_OpenButton");
		Run(delegate { return Show().Contains("m_BoxOpenUI(Clone)/m_ItemBatching/m_ItemTemplate(Clone)/m_ItemName \"DropItem 1\""); });
		Assert.Contains("m_ItemTemplate(Clone)/m_Amount \"x3\"", Show());

		UnityPlayer.Commands.Run("click CloseButton");
		UnityPlayer.Commands.Run("click m_GoBackLobbyButton");
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_FreeModeButton [button]"); });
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
		Run(delegate { return Show().Contains("m_GoBackLobbyButton [button]"); });
		Assert.Equal(1, friends.count);

		// The player's result row has a flower button (an NPC's has none): confirmed, the flower goes (HttpRequestSendFlower).
		UnityPlayer.Commands.Run("click m_FlowerButton/Button");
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
		Run(delegate { return Show().Contains("InGameActiveSkillSlots/m_CdButton/m_CdText \"10\""); });

		Run(delegate { return Show().Contains("InGameBattleRoyaleOver(Clone)/BackButton [button]"); });
		string screen = Show();
		Assert.Contains("InGameBattleRoyaleOver(Clone)/m_ResultItem/m_ItemName \"Tourist\"", screen);
		Assert.Contains("m_Title \"" + (GameRuntimeMP.BattleRoyaleOver.rank == 1 ? Localization.BattleRoyaleWin : Localization.BattleRoyaleLose) + "\"", screen);
		Assert.Contains("InGameBattleRoyaleOver(Clone)/m_BoxAwardItem/m_ProgressValue \"1 / 3\"", screen);
		UnityPlayer.Commands.Run("click BackButton");
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_FreeModeButton [button]"); });
	}

	[Fact]
	public void TeamGameEndShowsTheTeamsRankThenBackToLobby()
	{
		// Team games matched on the match server; the team intro seen before.
		Boot(3, "HttpResponseSettings", "{\"errorCode\":0,\"isTeamplayMatch\":true}");
		LocalPlayerDatabase.SetPrefValue("TeamplayIntro", true);
		UnityPlayer.Commands.Run("click m_TeamPlayStartButton");
		Run(delegate { return Show().Contains("m_JoinTeamplayButton"); });
		UnityPlayer.Commands.Run("click m_JoinTeamplayButton");
		WaitForPlayerSnake();
		Assert.True(GameRuntimeMP.TeamMode);

		Run(delegate { return Show().Contains("InGameTeamOver(Clone)/ContinueButton [button]"); });
		int rank = GameRuntimeMP.TeamRank;                                    // RpcTeamGameOverSummary's
		Assert.InRange(rank, 1, 9);
		Assert.Contains("InGameTeamOver(Clone)/m_SelfRank/m_CupImage/Rank" + rank + " \"" + rank + "\"", Show());
		UnityPlayer.Commands.Run("click ContinueButton");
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

	static void WaitForPlayerSnake()
	{
		Run(delegate
		{
			return InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerID != 0 && InGameSceneMP.Inst.FindSlither(InGameSceneMP.Inst.PlayerID) != null;
		});
	}

	// The player booted to the lobby against a fresh stand-in whose data folder has the player's files, the game's length
	// and the given answers (name, JSON pairs).
	static void Boot(int gameSeconds, params string[] answers)
	{
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		GameNetManager.Inst = null;
		EnterMainGame.Inst = null;
		string data = Path.Combine(Path.GetTempPath(), "onlineplay-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data"), "*.json"))
		{
			File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
		}
		File.WriteAllText(Path.Combine(data, "RpcSceneInitialize.json"), "{\"timeTotal\":" + gameSeconds + "}");
		for (int i = 0; i + 1 < answers.Length; i += 2)
		{
			File.WriteAllText(Path.Combine(data, answers[i] + ".json"), answers[i + 1]);
		}
		string server = GameServer.Server.Start(0, data);
		OfflineManager.Inst.IsHistoryLogined = true;
		OfflineManager.Inst.LastLoginIsFB = false;
		UnityPlayer.Scenes.Register(server);
		PlayerLoopHost.LoadScene(UnityPlayer.Scenes.Intro);
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_AccountName \"Tourist\""); });
	}

	static string Show()
	{
		return UnityPlayer.Commands.Show();
	}

	static void Run(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(clock.ElapsedMilliseconds < 30000, "timed out:\n" + Show());
			PlayerLoopHost.Step(1f / 30f);
			Thread.Sleep(5);
		}
	}
}
