// Stand-in for the game's servers, spectating part: a start-game request names the player to follow and its answer
// gives that back (followID); a game login that joins as a witness (join JOIN_WITNESS) watches the running game room
// of the player it follows: the scene's initialisation, the names, the followed snake as its view's player
// (RpcReSpawn) and the game's news from a view of its own, until that game ends (RpcGameOver with its names);
// CmdSwitchWitness follows another snake of the same game; its words go to the game's player and witnesses. A start
// request to watch a player who is in no game here is answered with an error (errorCode 1).
using System;
using System.Threading;

namespace GameServer
{
	public partial class GameRoom
	{
		const int JOIN_WITNESS = 3;   // JoinType.JOIN_WITNESS

		// A witness's room: the game it watches and the snake it follows there.
		GameRoom m_Watched;
		uint m_Following;
		bool m_FollowingAlive;

		// The start request's followID, given back; a witness's start refused while the followed player is in no game.
		internal static string StartAnswer(string request, int join, uint followID, object response)
		{
			if (request != "HttpRequestStartGame")
			{
				return null;
			}
			if (join == JOIN_WITNESS && Find(followID) == null)
			{
				return "{\"errorCode\":1,\"errorMsg\":\"the player is in no game\"}";
			}
			GameTypes.Set(response, "followID", followID);
			return null;
		}

		static GameRoom Find(uint playerID)
		{
			lock (s_Rooms)
			{
				return s_Rooms.Find(r => r.m_Watched == null && r.m_PlayerID == playerID && !r.m_Over && !r.m_Stop);
			}
		}

		// A game login: a witness's watches the followed player's game, another's gets a game of its own.
		internal static GameRoom Login(Server server, uint playerID, object login, Action<object> send)
		{
			if (GameTypes.Get<int>(login, "join") != JOIN_WITNESS)
			{
				return Enter(server, playerID, login, send);
			}
			GameRoom witness = new GameRoom(server, playerID, login, send);
			witness.m_Watched = Find(GameTypes.Get<uint>(login, "followID"));
			if (witness.m_Watched == null)
			{
				send(GameTypes.Make("RpcGameOver"));
				return null;
			}
			witness.m_Following = GameTypes.Get<uint>(login, "followID");
			witness.m_SceneID = witness.m_Watched.m_SceneID;
			witness.m_TimeTotal = witness.m_Watched.m_TimeTotal;
			witness.m_Time = witness.m_Watched.m_Time;
			witness.m_PlayMode = witness.m_Watched.m_PlayMode;
			witness.m_Params = witness.m_Watched.m_Params;
			lock (s_Rooms)
			{
				s_Rooms.Add(witness);   // its UDP links here
			}
			send(witness.SceneInitialize());
			return witness;
		}

		// A witness's messages: the scene loaded (the view starts), names asked, another snake to follow, words said.
		void Witness(string name, object msg)
		{
			switch (name)
			{
				case "CmdSceneLoadComplete":
					if (m_Thread == null)
					{
						Follow(m_Following);
						m_Thread = new Thread(Watch);
						m_Thread.IsBackground = true;
						m_Thread.Start();
					}
					break;
				case "CmdSwitchWitness":
					Follow(unchecked((uint)GameTypes.Get<int>(msg, "followID")));   // an Int32 here
					break;
				case "CmdWantNameInfo":
					m_Send(WithArray(GameTypes.Make("RpcNameSync"), "names", m_Watched.AllNames()));
					break;
				case "CmdWantMedalInfo":
					m_Send(GameTypes.Make("RpcMedalInfo"));
					break;
				case "CmdSendWords":
				case "CmdSendCustomWords":
					Words(name, msg);
					break;
			}
		}

		// The snake followed: its name (RpcReSpawn, before the view names it), a view around it; the snakes followed
		// before and now leave the old view and come into the new one, the followed as the witness's own.
		void Follow(uint id)
		{
			lock (s_Core)
			{
				uint before = m_Following;
				m_Following = id;
				m_FollowingAlive = SnakeCore.IsPlayerAlive(m_SceneID, id);
				m_Send(WithArray(GameTypes.Make("RpcNameSync"), "names", m_Watched.AllNames()));
				object respawn = GameTypes.Make("RpcReSpawn", "playerID", id);
				respawn.GetType().GetField("playerNameInfo").SetValue(respawn, m_Watched.NameInfo(id));
				m_Send(respawn);
				if (m_ViewID != 0)
				{
					byte[] exits = { 2, 2, 0, 0, 0, 0, 2, 0, 0, 0, 0 };   // two slithers, each ExitView and its id
					BitConverter.GetBytes(before).CopyTo(exits, 2);
					BitConverter.GetBytes(id).CopyTo(exits, 7);
					m_Send(GameTypes.UnPack(MessageID(GameTypes.ByName("RpcSlitherBirthDeathSync")), exits));
				}
				SnakeCore.DeleteView(m_SceneID, m_ViewID);
				m_ViewID = SnakeCore.CreateView(m_SceneID, id);
			}
		}

		// The watched game's news from the witness's view, at the rates the room sends them, until it ends.
		void Watch()
		{
			float lastPos = 0f, lastRank = 0f;
			while (!m_Stop && !m_Watched.m_Over && !m_Watched.m_Stop)
			{
				float time = (float)m_Time.Elapsed.TotalSeconds;
				lock (s_Core)
				{
					bool alive = SnakeCore.IsPlayerAlive(m_SceneID, m_Following);
					if (alive && !m_FollowingAlive)
					{
						Follow(m_Following);   // the followed player is back in the game
					}
					m_FollowingAlive = alive;
					QueryFrame();
					QuerySyncs(time, ref lastPos, ref lastRank);
				}
				Thread.Sleep(16);
			}
			if (!m_Stop)
			{
				m_Send(WithArray(GameTypes.Make("RpcGameOver"), "allNameInfos", m_Watched.AllNames()));
			}
			lock (s_Core)
			{
				SnakeCore.DeleteView(m_SceneID, m_ViewID);
			}
			Stop();
		}
	}
}
