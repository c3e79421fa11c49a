// Stand-in for the game server's game-over results, the part the result pages read beyond the ranks: the player's
// medals of the game (RpcGameOver's medalCurInfos: final length, eaten, kills, destroyed; the length as the game ended,
// no cup: the core counts no kills or eaten beans; RpcGameOver.json in the data folder may give them instead,
// "medalCurInfos": [{"medalType", "value", "cup", "rank"}]) and a jackpot game's summary (its players, the player and
// the snakes RpcNameSync.json makes players, by length; the first takes the others' base chips).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public partial class GameRoom
	{
		const int JACKPOT = 4;    // GamePlayMode.JACKPOT
		const int JACKPOT_BASE_CHIP = 100;

		Array Medals(object self)
		{
			Type type = GameTypes.ByName("RpcGameOver").GetField("medalCurInfos").FieldType.GetElementType();
			List<object> medals = new List<object>();
			string file = m_DataDir == null ? null : Path.Combine(m_DataDir, "RpcGameOver.json");
			if (file != null && File.Exists(file))
			{
				foreach (JsonElement e in JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("medalCurInfos").EnumerateArray())
				{
					object medal = GameTypes.New(type, 0);
					foreach (string field in new string[] { "medalType", "value", "cup", "rank" })
					{
						JsonElement value;
						if (e.TryGetProperty(field, out value))
						{
							GameTypes.Set(medal, field, value.GetInt32());
						}
					}
					medals.Add(medal);
				}
			}
			else
			{
				for (int medalType = 1; medalType <= 4; medalType++)
				{
					object medal = GameTypes.New(type, 0);
					GameTypes.Set(medal, "medalType", medalType);
					if (medalType == 1)
					{
						GameTypes.Set(medal, "value", (int)GameTypes.Get<float>(self, "param"));
					}
					medals.Add(medal);
				}
			}
			Array array = Array.CreateInstance(type, medals.Count);
			for (int i = 0; i < medals.Count; i++)
			{
				array.SetValue(medals[i], i);
			}
			return array;
		}

		object JackpotSummary(List<KeyValuePair<uint, float>> ranked)
		{
			object summary = GameTypes.Make("RpcJackpotGameOverSummary");
			Type rankType = summary.GetType().GetField("ranks").FieldType.GetElementType();
			List<uint> players = new List<uint>();
			foreach (KeyValuePair<uint, float> rank in ranked)
			{
				if (rank.Key == m_PlayerID || m_Players.Contains(rank.Key))
				{
					players.Add(rank.Key);
				}
			}
			if (!players.Contains(m_PlayerID))
			{
				players.Add(m_PlayerID);
			}
			Array ranks = Array.CreateInstance(rankType, players.Count);
			for (int i = 0; i < players.Count; i++)
			{
				object rank = GameTypes.New(rankType, 0);
				GameTypes.Set(rank, "rank", (short)(i + 1));
				GameTypes.Set(rank, "baseChip", JACKPOT_BASE_CHIP);
				GameTypes.Set(rank, "multiplier", 1);
				GameTypes.Set(rank, "sugarBean", i == 0 ? JACKPOT_BASE_CHIP * (players.Count - 1) : -JACKPOT_BASE_CHIP);
				rankType.GetField("nameInfo").SetValue(rank, NameInfo(players[i]));
				ranks.SetValue(rank, i);
			}
			summary.GetType().GetField("ranks").SetValue(summary, ranks);
			return summary;
		}
	}
}
