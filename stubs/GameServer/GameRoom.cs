// Stand-in for the game's servers, game room part: one game for each CmdLogin on the game's LightNet port, run on the
// SnakeCore stand-in as LocalServerSP runs the offline one, and sent over LightNet as the Rpcs LocalServerSP builds
// (birth and death, heads, bodies, the player's info, beans, ranks, the mini map, the killer); besides, what the online
// scene waits for: the scene's initialisation, the player's (re)spawn and the names, answers to its asks (names,
// medals), its quick and custom words (to its witnesses too) and team commands echoed back, its voice chat's turn to speak, and at the time's
// end the game-over ranks (and a match game's summary, a team game's team rank, a battle royale's result) and
// RpcGameOver; in the skill modes (mess, battle royale) the snake's skill slots and, on CmdSendSkill, its cool-down. RpcSceneInitialize.json in the data folder
// may set the game's length ("timeTotal", seconds; 180 without it) and "sceneRadius"; RpcNameSync.json may name the
// other snakes ("names": [{"name", "npc"}], in their order; "npc": false makes one a player, not an NPC).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;
using UnityEngine;

namespace GameServer
{
	public partial class GameRoom
	{
		const int AI_COUNT = 8;
		const uint RANK_COUNT = 10;
		const int MATCH = 2;   // GamePlayMode.MATCH
		const int TEAM = 1;    // GamePlayMode.TEAM
		const int MESS = 5;    // GamePlayMode.MESS
		const int BATTLEROYALE = 6;
		// The skill a snake of the skill modes carries (SkillTable's Magnet) and its cool-down, seconds.
		const int SKILL_ID = 1;
		const float SKILL_CD = 10f;

		static readonly List<GameRoom> s_Rooms = new List<GameRoom>();
		// The core's scenes are one table for the process: one room at a time calls it.
		static readonly object s_Core = new object();

		readonly Action<object> m_Send;
		readonly uint m_PlayerID;
		readonly string m_PlayerName;
		readonly object m_Login;
		readonly string m_DataDir;
		readonly Dictionary<uint, string> m_AINames = new Dictionary<uint, string>();
		// The other snakes that are players, not NPCs (RpcNameSync.json's "names" with "npc": false, in the snakes' order).
		readonly HashSet<uint> m_Players = new HashSet<uint>();
		readonly List<KeyValuePair<string, bool>> m_DataNames = new List<KeyValuePair<string, bool>>();
		readonly byte[] m_Buffer = new byte[1 << 20];
		SnakeCore.SceneParams m_Params;
		uint m_SceneID;
		uint m_ViewID;
		bool m_PlayerAlive;
		bool m_UdpLinked;
		bool m_Over;
		bool m_Stop;
		float m_TimeTotal = 180f;
		int m_PlayMode;
		Thread m_Thread;
		System.Diagnostics.Stopwatch m_Time = new System.Diagnostics.Stopwatch();

		GameRoom(Server server, uint playerID, object login, Action<object> send)
		{
			m_Send = send;
			m_PlayerID = playerID;
			m_Login = login;
			m_DataDir = server.DataDir;
			m_PlayerName = GameTypes.Get<string>(login, "name");
			m_PlayMode = GameTypes.Get<int>(login, "playMode");

			m_Params = new SnakeCore.SceneParams();
			m_Params.radius = 50f;
			m_Params.physicsTimeStep = 0.05f;
			m_Params.frameStep = 1f;
			m_Params.collisionThreshold = 0.8f;
			m_Params.initialBeanSigma = 2f;
			m_Params.initialBeanMin = 0.8f;
			m_Params.initialBeanMax = 1.2f;
			m_Params.initialBeanCount = 500;
			m_Params.baseScore = 0.2f;
			m_Params.scoreScale = 100f;
			m_Params.scoreVisualScale = 0.7f;
			m_Params.accelarateScoreInterval = 0.2f;
			m_Params.accelarateScoreLost = 0.1f;
			m_Params.accelarateScoreRatio = 1f;
			m_Params.dieScoreBase = 2.5f;
			m_Params.dieScoreCountRatio = 3f;
			m_Params.dieScorePercent = 0.6f;
			m_Params.linearAccelartion = 10f;
			m_Params.linearDeccelartion = 10f;
			m_Params.linearSpeedNormal = 3f;
			m_Params.linearSpeedFast = 5.3f;
			m_Params.killBeanCount = 10;
			m_Params.killBeanMaxPoint = 30;
			m_Params.killBeanScoreRatio = 0.1f;
			m_Params.compensateBeanCount = 2;
			m_Params.compensateBeanThreshold = 30f;
			m_Params.aiAccelarateMinScore = 10f;
			m_Params.aiKillMinScore = 30f;
			m_Params.randSeed = Environment.TickCount;

			string file = server.DataDir == null ? null : Path.Combine(server.DataDir, "RpcSceneInitialize.json");
			if (file != null && File.Exists(file))
			{
				JsonElement root = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
				JsonElement value;
				if (root.TryGetProperty("timeTotal", out value)) m_TimeTotal = value.GetSingle();
				if (root.TryGetProperty("sceneRadius", out value)) m_Params.radius = value.GetSingle();
			}
			file = server.DataDir == null ? null : Path.Combine(server.DataDir, "RpcNameSync.json");
			if (file != null && File.Exists(file))
			{
				foreach (JsonElement name in JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("names").EnumerateArray())
				{
					JsonElement npc;
					m_DataNames.Add(new KeyValuePair<string, bool>(name.GetProperty("name").GetString(),
						name.TryGetProperty("npc", out npc) && npc.ValueKind == JsonValueKind.False));
				}
			}
		}

		// A game for the player who logged in; the thread that runs it starts at once.
		internal static GameRoom Enter(Server server, uint playerID, object login, Action<object> send)
		{
			GameRoom room = new GameRoom(server, playerID, login, send);
			lock (s_Rooms)
			{
				s_Rooms.Add(room);
			}
			room.Start();
			return room;
		}

		// The newest game whose player's UDP has not come yet: CmdLoginUdp carries nothing that names it here.
		internal static GameRoom LinkUdp()
		{
			lock (s_Rooms)
			{
				for (int i = s_Rooms.Count - 1; i >= 0; i--)
				{
					if (!s_Rooms[i].m_UdpLinked)
					{
						s_Rooms[i].m_UdpLinked = true;
						return s_Rooms[i];
					}
				}
			}
			return null;
		}

		void Start()
		{
			lock (s_Core)
			{
				m_SceneID = SnakeCore.CreateScene(m_Params);
				for (int i = 0; i < AI_COUNT; i++)
				{
					AddAI(i);
				}
			}
			m_Send(SceneInitialize());
			m_Thread = new Thread(Run);
			m_Thread.IsBackground = true;
			m_Thread.Start();
		}

		internal void Stop()
		{
			m_Stop = true;
			lock (s_Rooms)
			{
				s_Rooms.Remove(this);
			}
		}

		float TimeLeft
		{
			get { return Math.Max(0f, m_TimeTotal - (float)m_Time.Elapsed.TotalSeconds); }
		}

		object SceneInitialize()
		{
			return GameTypes.Make("RpcSceneInitialize", "sceneRadius", m_Params.radius, "timeTotal", (int)m_TimeTotal,
				"timeLeft", (int)Math.Ceiling(TimeLeft), "collisionDistance", m_Params.collisionThreshold, "playMode", m_PlayMode,
				"frameStep", m_Params.frameStep);
		}

		void AddAI(int index)
		{
			SnakeCore.AIParams ai = new SnakeCore.AIParams();
			ai.agile = 0.5f;
			ai.agressive = 0.3f;
			ai.aHeadDist = 3f;
			ai.avoidRadius = 3f;
			ai.findBeanDist = 10f;
			ai.eatBeanFactor = 1f;
			ai.minThinkInterval = 0.2f;
			ai.maxThinkInterval = 0.5f;
			ai.minWanderInterval = 1f;
			ai.maxWanderInterval = 3f;
			Vector2 pos;
			SnakeCore.FindBestFitPosition(m_SceneID, 3f, 10, true, Vector2.zero, out pos);
			uint id = SnakeCore.CreateSlitherAI(m_SceneID, 0.2f, (uint)SkinID, ai, pos, Vector2.right);
			m_AINames[id] = "Snake " + (index + 1);
			if (index < m_DataNames.Count)
			{
				m_AINames[id] = m_DataNames[index].Key;
				if (m_DataNames[index].Value)
				{
					m_Players.Add(id);
				}
			}
		}

		int SkinID
		{
			get { return GameTypes.Get<int>(GameTypes.GetObject(m_Login, "inGameSkinInfo"), "skinID"); }
		}

		object NameInfo(uint id)
		{
			string name;
			bool npc;
			lock (s_Core)
			{
				npc = m_AINames.TryGetValue(id, out name) && !m_Players.Contains(id);
			}
			if (name == null)
			{
				name = m_PlayerName;
			}
			object info = GameTypes.New(GameTypes.ByName("RpcNameSync").GetField("names").FieldType.GetElementType(), 0);
			GameTypes.Set(info, "id", id);
			GameTypes.Set(info, "name", name);
			GameTypes.Set(info, "npc", npc);
			GameTypes.Set(info, "skinID", SkinID);
			if (id == m_PlayerID)
			{
				// The player is in the first team (in any game: the room's other snakes are no team-mates of the player).
				GameTypes.Set(info, "teamOrderID", 1);
				object skin = GameTypes.GetObject(m_Login, "inGameSkinInfo");
				foreach (string field in new string[] { "hangWidgetID", "decorationID", "tailPipeID", "wingsID" })
				{
					GameTypes.Set(info, field, GameTypes.Get<int>(skin, field));
				}
				object publicInfo = GameTypes.GetObject(m_Login, "publicInfo");
				if (publicInfo != null)
				{
					info.GetType().GetField("publicInfo").SetValue(info, publicInfo);
				}
			}
			return info;
		}

		// The names of every snake in the game, as RpcNameSync or RpcGameOver list them.
		Array AllNames()
		{
			List<uint> ids;
			lock (s_Core)
			{
				ids = new List<uint>(m_AINames.Keys);
			}
			ids.Insert(0, m_PlayerID);
			Array names = Array.CreateInstance(GameTypes.ByName("RpcNameSync").GetField("names").FieldType.GetElementType(), ids.Count);
			for (int i = 0; i < ids.Count; i++)
			{
				names.SetValue(NameInfo(ids[i]), i);
			}
			return names;
		}

		object WithArray(object msg, string field, Array value)
		{
			if (msg != null)
			{
				msg.GetType().GetField(field).SetValue(msg, value);
			}
			return msg;
		}

		bool SkillMode
		{
			get { return m_PlayMode == MESS || m_PlayMode == BATTLEROYALE; }
		}

		// The skill modes' skill slots: the snake's skill, its cool-down started when the last one went off.
		object Skills(bool used)
		{
			object msg = GameTypes.Make("RpcActiveSkillsSync", "cdMax", SKILL_CD, "lastSkillSuccess", used, "maxSkillNum", (ushort)1);
			return WithArray(msg, "skillIDs", new int[] { SKILL_ID });
		}

		// The player's messages on the game's port (TCP, or UDP for CmdTurn).
		internal void Handle(string name, object msg)
		{
			if (m_Watched != null)
			{
				Witness(name, msg);
				return;
			}
			switch (name)
			{
				case "CmdSceneLoadComplete":
				case "CmdReSpawn":
					if (!m_Over)
					{
						ReSpawn(name == "CmdSceneLoadComplete");
					}
					break;
				case "CmdTurn":
					object dir = GameTypes.GetObject(msg, "targetDir");
					lock (s_Core)
					{
						SnakeCore.SetSlitherPlayerCmd(m_SceneID, m_PlayerID, dir is Vector2 ? (Vector2)dir : Vector2.zero, GameTypes.Get<bool>(msg, "accelarating"));
					}
					break;
				case "CmdWantNameInfo":
					m_Send(WithArray(GameTypes.Make("RpcNameSync"), "names", AllNames()));
					break;
				case "CmdWantMedalInfo":
					m_Send(GameTypes.Make("RpcMedalInfo"));
					break;
				case "CmdSendWords":
				case "CmdSendCustomWords":
					Words(name, msg);
					break;
				case "CmdSendSkill":
					if (SkillMode)
					{
						m_Send(Skills(true));
					}
					break;
				case "CmdWantVoiceChat":
					// The game's one voice channel is free: the player may speak, and is its speaker until CmdEndVoiceChat
					// (a voice's data, CmdVoiceChat, goes to the other players: none here).
					m_Send(GameTypes.Make("RpcWantVoiceChat", "isAllow", true));
					m_Send(GameTypes.Make("RpcVoiceChatStatus", "roldID", m_PlayerID));
					break;
				case "CmdEndVoiceChat":
					m_Send(GameTypes.Make("RpcVoiceChatStatus", "roldID", 0u));
					break;
				case "CmdTeamCommand":
					// A gather (cmdID 1) is at its commander's snake; an attack names the team attacked.
					int cmdID = GameTypes.Get<int>(msg, "cmdID");
					m_Send(GameTypes.Make("RpcTeamCommandSync", "cmdID", cmdID, "fromID", m_PlayerID,
						"to", cmdID == 1 ? (int)m_PlayerID : GameTypes.Get<int>(msg, "teamOrderID"), "cdTimestamp", Server.Now));
					break;
			}
		}

		// Quick or custom words (a flower is the word 0) said in a game, by its player or a witness: to its player and
		// each of its witnesses.
		void Words(string name, object msg)
		{
			object words = name == "CmdSendWords"
				? GameTypes.Make("RpcWitnessWords", "type", 1, "id", m_PlayerID, "name", m_PlayerName, "wordID", GameTypes.Get<int>(msg, "wordID"))
				: GameTypes.Make("RpcCustomWitnessWords", "id", m_PlayerID, "name", m_PlayerName, "words", GameTypes.Get<string>(msg, "words"));
			GameRoom game = m_Watched ?? this;
			lock (s_Rooms)
			{
				foreach (GameRoom room in s_Rooms)
				{
					if (room == game || room.m_Watched == game)
					{
						room.m_Send(words);
					}
				}
			}
		}

		// The player's snake, new or again after a death, inside the scene (centred at radius, radius) heading inward:
		// the first on its left side, a later one where the core finds room; RpcReSpawn goes before the new view's first
		// news (the core's lock keeps the order).
		void ReSpawn(bool first)
		{
			lock (s_Core)
			{
				if (m_PlayerAlive)
				{
					return;
				}
				Vector2 pos;
				Vector2 center = first ? new Vector2(m_Params.radius * 0.3f, m_Params.radius) : Vector2.zero;
				SnakeCore.FindBestFitPosition(m_SceneID, 3f, 10, true, center, out pos);
				SnakeCore.CreateSlitherPlayer(m_SceneID, m_PlayerID, 0.2f, (uint)SkinID, pos, (new Vector2(m_Params.radius, m_Params.radius) - pos).normalized);
				m_Send(WithArray(GameTypes.Make("RpcNameSync"), "names", AllNames()));
				object respawn = GameTypes.Make("RpcReSpawn", "playerID", m_PlayerID);
				respawn.GetType().GetField("playerNameInfo").SetValue(respawn, NameInfo(m_PlayerID));
				respawn.GetType().GetField("initialPos").SetValue(respawn, pos);
				m_Send(respawn);
				SnakeCore.DeleteView(m_SceneID, m_ViewID);
				m_ViewID = SnakeCore.CreateView(m_SceneID, m_PlayerID);
				m_PlayerAlive = true;
				if (SkillMode)
				{
					m_Send(Skills(false));
				}
			}
		}

		void Run()
		{
			float lastPos = 0f, lastRank = 0f, lastRefresh = 0f;
			m_Time.Start();
			while (!m_Stop)
			{
				float time = (float)m_Time.Elapsed.TotalSeconds;
				lock (s_Core)
				{
					SnakeCore.UpdateScene(m_SceneID, time);
					Tick();
					if (QuerySyncs(time, ref lastPos, ref lastRank) && SnakeCore.GetAICount(m_SceneID) < AI_COUNT)
					{
						AddAI(m_AINames.Count);
					}
					if (time - lastRefresh >= 5f)
					{
						lastRefresh = time;
						Query("RpcBeanRefresh", SnakeCore.QueryPlayerBeanRefreshData(m_SceneID, m_ViewID, m_Buffer, (uint)m_Buffer.Length));
					}
				}
				if (TimeLeft <= 0f)
				{
					GameOver();
					break;
				}
				Thread.Sleep(16);
			}
			lock (s_Core)
			{
				SnakeCore.DeleteScene(m_SceneID);
			}
		}

		// One frame's news, as LocalServerSP's Update sends it.
		void Tick()
		{
			if (m_PlayerAlive && !SnakeCore.IsPlayerAlive(m_SceneID, m_PlayerID))
			{
				m_PlayerAlive = false;
				SnakeCore.SlitherInfo info;
				SnakeCore.GetSlitherInfo(m_SceneID, m_PlayerID, out info);
				m_Send(GameTypes.Make("RpcKiller", "killer", info.lastKillerID));
			}
			QueryFrame();
		}

		// The view's births, deaths and beans of the frame.
		void QueryFrame()
		{
			Query("RpcSlitherBirthDeathSync", SnakeCore.QueryPlayerBirthDeath(m_SceneID, m_ViewID, m_Buffer, (uint)m_Buffer.Length));
			Query("RpcBeanSpawned", SnakeCore.QueryPlayerBeanSpawnData(m_SceneID, m_ViewID, m_Buffer, (uint)m_Buffer.Length));
			Query("RpcBeanDevoured", SnakeCore.QueryPlayerBeanDevouredData(m_SceneID, m_ViewID, true, m_Buffer, (uint)m_Buffer.Length));
			Query("RpcBeanDevoured", SnakeCore.QueryPlayerBeanDevouredData(m_SceneID, m_ViewID, false, m_Buffer, (uint)m_Buffer.Length));
		}

		// The view's positions every 0.05 s, the ranks and the mini map every second (then true).
		bool QuerySyncs(float time, ref float lastPos, ref float lastRank)
		{
			if (time - lastPos >= 0.05f)
			{
				lastPos = time;
				Query("RpcSlitherHeadSync", SnakeCore.QueryPlayerHeadSyncData(m_SceneID, m_ViewID, m_Buffer, (uint)m_Buffer.Length));
				Query("RpcPlayerInfoSync", SnakeCore.QueryPlayerInfoSyncData(m_SceneID, m_ViewID, m_Buffer, (uint)m_Buffer.Length));
				Query("RpcSlitherBodySync", SnakeCore.QueryPlayerBodySyncData(m_SceneID, m_ViewID, m_Buffer, (uint)m_Buffer.Length));
			}
			if (time - lastRank < 1f)
			{
				return false;
			}
			lastRank = time;
			Query("RpcRankSync", SnakeCore.QueryRankSyncData(m_SceneID, RANK_COUNT, m_Buffer, (uint)m_Buffer.Length));
			Query("RpcMiniMapSync", SnakeCore.QueryMiniMapSyncData(m_SceneID, RANK_COUNT, m_Buffer, (uint)m_Buffer.Length));
			return true;
		}

		// The core's bytes are the Rpc's binary body: read as the game's decoder reads them, then sent.
		void Query(string rpc, int length)
		{
			if (length <= 0)
			{
				return;
			}
			byte[] body = new byte[length];
			Buffer.BlockCopy(m_Buffer, 0, body, 0, length);
			Type type = GameTypes.ByName(rpc);
			object msg = type == null ? null : GameTypes.UnPack(MessageID(type), body);
			if (msg != null)
			{
				m_Send(msg);
			}
		}

		static ushort MessageID(Type type)
		{
			foreach (object attr in type.GetCustomAttributes(false))
			{
				if (attr.GetType().FullName == "LightNet.MessageID")
				{
					return Convert.ToUInt16(attr.GetType().GetField("id").GetValue(attr));
				}
			}
			return 0;
		}

		// A match game's summary: the ranks by length, the player's own among them (after the snakes alive if dead).
		object MatchSummary(List<KeyValuePair<uint, float>> ranked)
		{
			object summary = GameTypes.Make("RpcMatchGameOverSummary");
			Type rankType = summary.GetType().GetField("self").FieldType;
			Array ranks = Array.CreateInstance(rankType, ranked.Count);
			object self = GameTypes.New(rankType, 0);
			GameTypes.Set(self, "rank", (short)(ranked.Count + 1));
			rankType.GetField("nameInfo").SetValue(self, NameInfo(m_PlayerID));
			for (int i = 0; i < ranked.Count; i++)
			{
				object rank = GameTypes.New(rankType, 0);
				GameTypes.Set(rank, "rank", (short)(i + 1));
				GameTypes.Set(rank, "length", ranked[i].Value);
				rankType.GetField("nameInfo").SetValue(rank, NameInfo(ranked[i].Key));
				ranks.SetValue(rank, i);
				if (ranked[i].Key == m_PlayerID)
				{
					self = rank;
				}
			}
			summary.GetType().GetField("self").SetValue(summary, self);
			summary.GetType().GetField("ranks").SetValue(summary, ranks);
			return summary;
		}

		// The time is up: the ranks by score (length), the player's own, then RpcGameOver with every name.
		void GameOver()
		{
			m_Over = true;
			List<KeyValuePair<uint, float>> ranked = new List<KeyValuePair<uint, float>>();
			lock (s_Core)
			{
				int n = SnakeCore.QueryRankSyncData(m_SceneID, 255, m_Buffer, (uint)m_Buffer.Length);
				int count = n > 0 ? BitConverter.ToUInt16(m_Buffer, 0) : 0;
				for (int i = 0; i < count; i++)
				{
					int offset = 2 + i * 14;
					ranked.Add(new KeyValuePair<uint, float>(BitConverter.ToUInt32(m_Buffer, offset), BitConverter.ToSingle(m_Buffer, offset + 4)));
				}
			}
			Type rankType = GameTypes.ByName("RpcGameOverRanks").GetField("lengthRanks").FieldType.GetElementType();
			Array lengthRanks = Array.CreateInstance(rankType, Math.Min(ranked.Count, (int)RANK_COUNT));
			// A player dead at the end comes after the snakes alive.
			object self = GameTypes.New(rankType, 0);
			GameTypes.Set(self, "id", m_PlayerID);
			GameTypes.Set(self, "rank", (short)(ranked.Count + 1));
			for (int i = 0; i < ranked.Count; i++)
			{
				object rank = GameTypes.New(rankType, 0);
				GameTypes.Set(rank, "param", ranked[i].Value);
				GameTypes.Set(rank, "id", ranked[i].Key);
				GameTypes.Set(rank, "rank", (short)(i + 1));
				if (i < lengthRanks.Length)
				{
					lengthRanks.SetValue(rank, i);
				}
				if (ranked[i].Key == m_PlayerID)
				{
					self = rank;
				}
			}
			object ranks = WithArray(GameTypes.Make("RpcGameOverRanks"), "lengthRanks", lengthRanks);
			if (ranked.Count > 0)
			{
				object mvp = ranks.GetType().GetField("mvp").GetValue(ranks);
				GameTypes.Set(mvp, "id", ranked[0].Key);
				GameTypes.Set(mvp, "length", ranked[0].Value);
			}
			m_Send(ranks);
			object selfRank = GameTypes.Make("RpcGameOverSelfRank");
			selfRank.GetType().GetField("lengthRank").SetValue(selfRank, self);
			m_Send(selfRank);
			if (m_PlayMode == MATCH)
			{
				m_Send(MatchSummary(ranked));
			}
			if (m_PlayMode == TEAM)
			{
				// The player's team is the player alone here: its rank is the player's.
				m_Send(GameTypes.Make("RpcTeamGameOverSummary", "rank", (byte)GameTypes.Get<short>(self, "rank")));
			}
			if (m_PlayMode == BATTLEROYALE)
			{
				object over = GameTypes.Make("RpcBattleRoyaleOver", "rank", (ushort)GameTypes.Get<short>(self, "rank"),
					"score", (int)GameTypes.Get<float>(self, "param"));
				over.GetType().GetField("nameInfo").SetValue(over, NameInfo(m_PlayerID));
				m_Send(over);
			}
			if (m_PlayMode == JACKPOT)
			{
				m_Send(JackpotSummary(ranked));
			}
			m_Send(WithArray(WithArray(GameTypes.Make("RpcGameOver"), "allNameInfos", AllNames()), "medalCurInfos", Medals(self)));
			Stop();
		}
	}
}
