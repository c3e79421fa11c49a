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
	public void GameEndShowsTheResultPageWithRewardsThenBackToLobby()
	{
		StartOnlineGame(3);

		Run(delegate { return Show().Contains("m_GoBackLobbyButton [button]"); });
		string screen = Show();
		Assert.NotNull(GameRuntimeMP.GameRewards);                           // HttpRequestGameRewards answered first
		Assert.Contains("InGameOverSingle(Clone)/LengthRank/m_SelfRank/m_ItemName \"Tourist\"", screen);
		Assert.Contains("m_ResultItemTemplate(Clone)/m_ItemName \"Tourist\"", screen);

		UnityPlayer.Commands.Run("click m_GoBackLobbyButton");
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_FreeModeButton [button]"); });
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

	// The player booted against a fresh stand-in (a device that has logged in before logs in at boot), then the
	// lobby's free-mode button clicked; returns once the player's snake is in the online game.
	static void StartOnlineGame(int gameSeconds)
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
		string server = GameServer.Server.Start(0, data);
		OfflineManager.Inst.IsHistoryLogined = true;
		OfflineManager.Inst.LastLoginIsFB = false;
		UnityPlayer.Scenes.Register(server);
		PlayerLoopHost.LoadScene(UnityPlayer.Scenes.Intro);
		Run(delegate { return SceneManager.GetActiveScene().name == UnityPlayer.Scenes.Lobby && Show().Contains("m_AccountName \"Tourist\""); });

		// No game area answers a ping here: the game asks whether to play anyway.
		UnityPlayer.Commands.Run("click m_FreeModeButton");
		Run(delegate { return Show().Contains("m_FreeModeNetPromptUI(Clone)/ConfirmButton [button]"); });
		UnityPlayer.Commands.Run("click ConfirmButton");
		Run(delegate
		{
			return InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerID != 0 && InGameSceneMP.Inst.FindSlither(InGameSceneMP.Inst.PlayerID) != null;
		});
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
			Assert.True(clock.ElapsedMilliseconds < 30000, "timed out");
			PlayerLoopHost.Step(1f / 30f);
			Thread.Sleep(5);
		}
	}
}
