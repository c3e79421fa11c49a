using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start as the player sets it going: its scene table boots IntroUI, the loading scene's LoadingUI logs in
// as a tourist against the game server stand-in and loads the lobby, whose GameLobbyUI shows the login's answers.
public class PlayerBootTests
{
	[Fact]
	public void TouristLoginThroughLoadingUIReachesGameLobbyUI()
	{
		try
		{
			// A device that has logged in before (what OffLineLoginUI.LoginFromTourist records) logs in at boot.
			UnionTests.Boot();
			string screen = UnityPlayer.Commands.Show();
			Assert.NotNull(GameLobbyUI.Inst);
			Assert.Equal(UnityPlayer.Scenes.Lobby, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.False(OfflineManager.Inst.IsOffline);
			Assert.Contains("m_AccountName \"Tourist\"", screen);   // the player info answer's name
			// The gold comes with a thousands separator: 12345 shows as "12,345".
			Assert.Contains("m_CoinText \"12,345\"", screen);       // and its gold
			Assert.Contains("m_FreeModeButton [button]", screen);
		}
		finally
		{
			// Stopped even on failure, so the next test's Boot starts a fresh server.
			GameServer.Server.Stop();
		}
	}

	[Fact]
	public void AFreshDeviceStartsInTheGuideWithItsSnakeAndScoreAndLeavesItForTheLobby()
	{
		try
		{
			// No device state: the loading scene goes offline into GuideTable's scene, which the player builds as the
			// offline game (its scene machine makes the player's snake; the in-game UI shows the score).
			string server = GameServer.Server.Start(0, Path.Combine(AppContext.BaseDirectory, "Data"));
			PlayerLoopHost.Reset();
			// All prefs are deleted so the device has no login. Without one, the loading scene
			// goes offline into the guide.
			PlayerPrefs.DeleteAll();
			AccountTests.NewStart();
			UnityPlayer.Scenes.Register(server);
			PlayerLoopHost.LoadScene(UnityPlayer.Scenes.Intro);
			// The guide's clock at "00:02" means the game has run for a while, long enough for the
			// snake to score.
			string screen = UnionTests.Until("InGameUI/InGameInfiniteUI/m_Time \"00:02\"");
			Assert.Equal("Guide", SceneManager.GetActiveScene().name);
			Assert.NotNull(PlayerController.Inst);
			Assert.DoesNotContain("InGameInfiniteUI/m_Score \"0\"", screen);   // the snake's score

			// The scene is told to go back to the lobby, and the wait ends on the lobby's button.
			UnionTests.Until("m_FreeModeButton [button]", "send InGameSceneSP OnDoBackToLobby");
			Assert.True(InGameSceneSP.Inst == null);   // the guide's scene (and its offline server) gone
		}
		finally
		{
			PlayerLoopHost.Reset();
			GameServer.Server.Stop();
			// Prefs are cleared again so the guide's device state does not reach later tests.
			PlayerPrefs.DeleteAll();
		}
	}
}
