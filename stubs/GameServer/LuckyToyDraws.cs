// Stand-in for the game server's lucky toy draw: the prizes of a draw come from the data folder's
// HttpRequestPlayLuckyToy.json (or HttpResponsePlayLuckyToy.json); a single draw gets the first of its items,
// a ten-draw (Multiple, TenFree) ten of them, taken in turn.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	static class LuckyToyDraws
	{
		const int Multiple = 2;
		const int TenFree = 3;

		public static string Answer(Server server, string request, JsonElement message)
		{
			if (request != "HttpRequestPlayLuckyToy" || string.IsNullOrEmpty(server.DataDir)) return null;
			string file = Path.Combine(server.DataDir, "HttpRequestPlayLuckyToy.json");
			if (!File.Exists(file)) file = Path.Combine(server.DataDir, "HttpResponsePlayLuckyToy.json");
			if (!File.Exists(file)) return null;
			JsonObject answer = JsonNode.Parse(File.ReadAllText(file)).AsObject();
			JsonArray items = answer["items"] as JsonArray;
			if (items == null || items.Count == 0) return answer.ToJsonString();
			JsonElement type;
			int drawType = message.ValueKind == JsonValueKind.Object && message.TryGetProperty("drawType", out type) && type.ValueKind == JsonValueKind.Number ? type.GetInt32() : 0;
			int count = drawType == Multiple || drawType == TenFree ? 10 : 1;
			JsonArray drawn = new JsonArray();
			// Prizes repeat the file's items in a fixed order, so the same request always gets the
			// same prizes, unlike a real draw, which picks them by chance.
			for (int i = 0; i < count; i++) drawn.Add(items[i % items.Count].DeepClone());
			answer["items"] = drawn;
			return answer.ToJsonString();
		}
	}
}
