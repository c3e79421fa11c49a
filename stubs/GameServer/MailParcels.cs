// Stand-in for the game server's mailbox: the data folder's mail parcel answer holds every mail; a request gets
// only the mails above the ids it already has (sMaxID for the system parcel, pMaxID for the private one), as
// MailParcel.Update appends what comes.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	static class MailParcels
	{
		public static string Answer(string request, JsonElement message, string json)
		{
			if (request != "HttpRequestMailParcel") return json;
			JsonObject answer = JsonNode.Parse(json).AsObject();
			Above(answer["systemParcel"], message, "sMaxID");
			Above(answer["privateParcel"], message, "pMaxID");
			return answer.ToJsonString();
		}

		static void Above(JsonNode parcel, JsonElement message, string maxID)
		{
			JsonArray mails = parcel == null ? null : parcel["mails"] as JsonArray;
			JsonElement asked;
			if (mails == null || message.ValueKind != JsonValueKind.Object || !message.TryGetProperty(maxID, out asked)) return;
			for (int i = mails.Count - 1; i >= 0; i--)
				if ((uint)mails[i]["mailID"] <= asked.GetUInt32()) mails.RemoveAt(i);
		}
	}
}
