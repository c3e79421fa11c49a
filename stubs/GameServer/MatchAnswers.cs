// Stand-in for the game server's matchmaking answers (when the data folder gives none): the player is in no
// game and no match queue (the exist-game answer's modes are NONE, -1), and the battle-royale queue fills as
// it is polled: each poll tells how many wait and when to ask again, the third finds a room; a cancel leaves
// the queue.
using System;
using System.Collections.Generic;

namespace GameServer
{
	static class MatchAnswers
	{
		const int PollsToMatch = 3;
		const int RoomPlayers = 30;

		// Per stand-in (by its base URL): the battle-royale polls since the player joined the queue.
		static readonly Dictionary<string, int> s_Polls = new Dictionary<string, int>();

		public static string Answer(Server server, string request, Type response)
		{
			lock (s_Polls)
			{
				int polls;
				s_Polls.TryGetValue(server.BaseUrl, out polls);
				switch (request)
				{
					case "HttpRequestExistGame":
						return Json(response, "gameMode", -1, "matchMode", -1);
					case "HttpRequestBattleRoyale":
						s_Polls[server.BaseUrl] = ++polls;
						if (polls >= PollsToMatch)
						{
							s_Polls.Remove(server.BaseUrl);
							return Json(response, "roomId", 1, "waitingCount", RoomPlayers, "totalCount", RoomPlayers);
						}
						return Json(response, "waitingMS", 2000, "waitingCount", polls * RoomPlayers / PollsToMatch, "totalCount", RoomPlayers);
					case "HttpRequestBattleRoyaleCancelMatch":
						s_Polls.Remove(server.BaseUrl);
						return Json(response, "success", true);
				}
				return null;
			}
		}

		static string Json(Type response, params object[] fieldValues)
		{
			object answer = GameTypes.New(response, 0);
			for (int i = 0; i + 1 < fieldValues.Length; i += 2)
			{
				GameTypes.Set(answer, (string)fieldValues[i], fieldValues[i + 1]);
			}
			return GameTypes.ToJson(answer);
		}
	}
}
