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
			Assert.Contains("m_CoinText \"12,345\"", screen);       // and its gold
			Assert.Contains("m_FreeModeButton [button]", screen);
		}
		finally
		{
			GameServer.Server.Stop();
		}
	}
}
