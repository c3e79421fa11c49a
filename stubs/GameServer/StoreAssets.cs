// Stand-in for the game server's answer to the player's assets (HttpRequestAssetsInfo, asked after each purchase):
// with no data file of its own, the assets are those the data folder's player-info answer gives (the same fields).
using System.IO;

namespace GameServer
{
	static class StoreAssets
	{
		public static string Answer(Server server, string request)
		{
			if (request != "HttpRequestAssetsInfo" || string.IsNullOrEmpty(server.DataDir)) return null;
			foreach (string name in new[] { "HttpRequestAssetsInfo", "HttpResponseAssetsInfo" })
				if (File.Exists(Path.Combine(server.DataDir, name + ".json"))) return null;
			foreach (string name in new[] { "HttpRequestPlayerInfo", "HttpResponsePlayerInfo" })
			{
				string file = Path.Combine(server.DataDir, name + ".json");
				if (File.Exists(file)) return File.ReadAllText(file);
			}
			return null;
		}
	}
}
