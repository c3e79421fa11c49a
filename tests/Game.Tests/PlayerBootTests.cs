using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The start as the player sets it going: its scene table boots IntroUI, the loading scene's LoadingUI logs in
// as a tourist against the game server stand-in and loads the lobby, whose GameLobbyUI shows the login's answers.
public class PlayerBootTests
{
	[Fact]
	public void TouristLoginThroughLoadingUIReachesGameLobbyUI()
	{
		string server = GameServer.Server.Start(0, Path.Combine(AppContext.BaseDirectory, "Data"));
		try
		{
			PlayerLoopHost.Reset();
			GameMessageRoute.Inst = null;
			// A device that has logged in before (what OffLineLoginUI.LoginFromTourist records) logs in at boot.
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

			string screen = UnityPlayer.Commands.Show();
			Assert.NotNull(GameLobbyUI.Inst);
			Assert.Equal(UnityPlayer.Scenes.Lobby, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.False(OfflineManager.Inst.IsOffline);
			Assert.Contains("m_AccountName \"Tourist\"", screen);   // the player info answer's name
			Assert.Contains("m_CoinText \"12,345\"", screen);       // and its gold
			Assert.Contains("m_FreeModeButton [button]", screen);
		}
		finally
		{
			GameServer.Server.Stop();
		}
	}
}
