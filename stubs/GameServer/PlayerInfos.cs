// Stand-in for the game server's answer about another player (HttpRequestPlayerInfo whose requestRoleID is not the
// asker's): a role that logged in on this stand-in (another player process) gets the name it logged in with; any
// other role gets the player info answer as it stands (the data folder's, or the stand-in's own).
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	static class PlayerInfos
	{
		public static string Answer(Server server, string request, JsonElement message, string json)
		{
			JsonElement asked, asker;
			if (request != "HttpRequestPlayerInfo" || message.ValueKind != JsonValueKind.Object || !message.TryGetProperty("requestRoleID", out asked)
				|| !message.TryGetProperty("roleID", out asker) || asked.GetUInt32() == asker.GetUInt32()) return json;
			string account = server.AccountOf(asked.GetUInt32());
			JsonObject answer = JsonNode.Parse(json).AsObject();
			if (account == null || !(answer["publicInfo"] is JsonObject info)) return json;
			info["name"] = account;
			return answer.ToJsonString();
		}
	}
}
