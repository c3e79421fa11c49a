// Stand-in for the game's servers, LightNet part: the framing LightTcpClient and LightUdpClient speak (10-byte
// little-endian header: ushort protocol or message id, int whole length, uint crc or index; JSON or binary body
// through the game's own encoder), one port number for TCP and UDP. Serves the game, team, team-match, jackpot,
// relay-chat and UDP-service managers: accepts each login or register, relays chat and team messages to the
// others of the same channel or room, answers pings and heartbeats. Keeps a sender's role, info and room, and
// private lines until the receiver pulls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
	public class LightNetService
	{
		const int HEADER = 10;

		class Peer
		{
			public Stream Tcp;
			public IPEndPoint Udp;
			public uint UdpIndex;
			public uint RoleID;
			public object Info;
			public string Room;
			public uint Channel;
			public int TeamID;
			public int TeamState;
			public bool PeerChat;
			public GameRoom Game;
		}

		readonly Server m_Server;
		TcpListener m_Tcp;
		UdpClient m_Udp;
		readonly List<Peer> m_Peers = new List<Peer>();
		readonly Dictionary<IPEndPoint, Peer> m_UdpPeers = new Dictionary<IPEndPoint, Peer>();
		readonly Dictionary<uint, List<object>> m_PeerLines = new Dictionary<uint, List<object>>();
		readonly Dictionary<int, uint> m_TeamLeaders = new Dictionary<int, uint>();

		public LightNetService(Server server)
		{
			m_Server = server;
		}

		// Listens for TCP and UDP on one free port number; returns it.
		public int Start()
		{
			while (m_Udp == null)
			{
				m_Tcp = new TcpListener(IPAddress.Loopback, 0);
				m_Tcp.Start();
				int port = ((IPEndPoint)m_Tcp.LocalEndpoint).Port;
				try
				{
					m_Udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
				}
				catch (SocketException)
				{
					m_Tcp.Stop();
				}
			}
			Task.Run(Accept);
			Task.Run(ReceiveUdp);
			return ((IPEndPoint)m_Tcp.LocalEndpoint).Port;
		}

		public void Stop()
		{
			m_Tcp.Stop();
			m_Udp.Close();
			lock (m_Peers)
			{
				foreach (Peer peer in m_Peers)
				{
					peer.Tcp.Close();
				}
			}
		}

		async Task Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = await m_Tcp.AcceptTcpClientAsync();
				}
				catch (Exception)
				{
					return;
				}
				client.NoDelay = true;
				var peer = new Peer { Tcp = client.GetStream() };
				lock (m_Peers)
				{
					m_Peers.Add(peer);
				}
				_ = Task.Run(() => ReceiveTcp(peer));
			}
		}

		async Task ReceiveTcp(Peer peer)
		{
			var header = new byte[HEADER];
			try
			{
				while (await ReadAll(peer.Tcp, header, HEADER))
				{
					int length = BitConverter.ToInt32(header, 2) - HEADER;
					var body = new byte[Math.Max(length, 0)];
					if (!await ReadAll(peer.Tcp, body, body.Length))
					{
						break;
					}
					Receive(peer, BitConverter.ToUInt16(header, 0), body);
				}
			}
			catch (Exception)
			{
			}
			peer.Tcp.Close();
			JackpotMatch.Leave(peer);
			if (peer.Game != null)
			{
				peer.Game.Stop();
			}
			lock (m_Peers)
			{
				m_Peers.Remove(peer);
				if (peer.Room != null && peer.Room.StartsWith("team:", StringComparison.Ordinal))
				{
					peer.Room = null;
					SyncTeam(peer.TeamID);
				}
			}
		}

		static async Task<bool> ReadAll(Stream stream, byte[] buffer, int count)
		{
			for (int read = 0; read < count; )
			{
				int n = await stream.ReadAsync(buffer, read, count - read);
				if (n <= 0)
				{
					return false;
				}
				read += n;
			}
			return true;
		}

		async Task ReceiveUdp()
		{
			while (true)
			{
				UdpReceiveResult result;
				try
				{
					result = await m_Udp.ReceiveAsync();
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				catch (SocketException)
				{
					continue;
				}
				Peer peer;
				lock (m_Peers)
				{
					if (!m_UdpPeers.TryGetValue(result.RemoteEndPoint, out peer))
					{
						peer = new Peer { Udp = result.RemoteEndPoint };
						m_UdpPeers.Add(result.RemoteEndPoint, peer);
					}
				}
				byte[] data = result.Buffer;
				for (int offset = 0; offset + HEADER <= data.Length; )
				{
					int length = BitConverter.ToInt32(data, offset + 2);
					if (length < HEADER || offset + length > data.Length)
					{
						break;
					}
					var body = new byte[length - HEADER];
					Buffer.BlockCopy(data, offset + HEADER, body, 0, body.Length);
					Receive(peer, BitConverter.ToUInt16(data, offset), body);
					offset += length;
				}
			}
		}

		void Receive(Peer peer, ushort protocalID, byte[] body)
		{
			if (!GameTypes.CanPack)
			{
				return;
			}
			object msg = GameTypes.UnPack(protocalID, body);
			Type type = msg != null ? msg.GetType() : GameTypes.ByID(protocalID);
			if (type != null)
			{
				lock (m_Peers)
				{
					Handle(peer, type.Name, msg);
				}
			}
		}

		void Send(Peer peer, object msg)
		{
			if (msg == null)
			{
				return;
			}
			ushort protocalID;
			byte[] body = GameTypes.Pack(msg, out protocalID);
			var packet = new byte[HEADER + body.Length];
			BitConverter.GetBytes(protocalID).CopyTo(packet, 0);
			BitConverter.GetBytes(packet.Length).CopyTo(packet, 2);
			body.CopyTo(packet, HEADER);
			try
			{
				if (peer.Tcp != null)
				{
					lock (peer)
					{
						peer.Tcp.Write(packet, 0, packet.Length);
					}
				}
				else
				{
					BitConverter.GetBytes(peer.UdpIndex++).CopyTo(packet, 6);
					m_Udp.Send(packet, packet.Length, peer.Udp);
				}
			}
			catch (Exception)
			{
			}
		}

		List<Peer> InRoom(string room)
		{
			return m_Peers.FindAll(p => p.Room == room);
		}

		static T Get<T>(object msg, string field)
		{
			return GameTypes.Get<T>(msg, field);
		}

		void Handle(Peer peer, string name, object msg)
		{
			switch (name)
			{
				// relay chat: channels (public, union) and private lines
				case "CmdRelayChatChannelRegister":
					peer.RoleID = Get<uint>(msg, "roleID");
					peer.Info = GameTypes.GetObject(msg, "playerInfo");
					peer.Channel = Get<uint>(msg, "channelID");
					peer.Room = "chat:" + peer.Channel;
					ReceivedMessages.Add(name, "{\"channelID\":" + peer.Channel + ",\"roleID\":" + peer.RoleID + "}");
					break;
				case "CmdRelayChatChannelDeregister":
					peer.Room = null;
					break;
				case "CmdRelayChatChannelForward":
					if (peer.Room != null)
					{
						object line = GameTypes.Make("RpcRelayChatChannelReceive", "channelID", peer.Channel, "roleID", peer.RoleID,
							"isVocal", Get<bool>(msg, "isVocal"), "length", Get<int>(msg, "length"), "data", Get<string>(msg, "data"),
							"timeStamp", Server.Now, "bubbleId", Get<int>(msg, "bubbleId"));
						if (line != null && peer.Info != null)
						{
							line.GetType().GetField("playerInfo").SetValue(line, peer.Info);
						}
						foreach (Peer other in InRoom(peer.Room))
						{
							if (other != peer)
							{
								Send(other, line);
							}
						}
					}
					break;
				case "CmdRelayChatPeerRegister":
					peer.RoleID = Get<uint>(msg, "roleID");
					peer.Info = GameTypes.GetObject(msg, "playerInfo");
					peer.PeerChat = true;
					break;
				case "CmdRelayChatPeerDeregister":
					peer.PeerChat = false;
					break;
				case "CmdRelayChatPeerForward":
					ForwardPeerLine(peer, msg);
					break;
				case "CmdRelayChatPeerPull":
					PullPeerLines(peer);
					break;

				// team room
				case "CmdTeamEnter":
				case "CmdTeamReEnter":
					peer.RoleID = Get<uint>(msg, "roleID");
					peer.Info = GameTypes.GetObject(msg, "info");
					EnterTeam(peer, Get<int>(msg, "teamID"), Get<uint>(msg, "leaderRoleID"));
					break;
				case "CmdTeamExit":
					LeaveTeam(peer);
					break;
				case "CmdTeamKick":
					Peer kicked = m_Peers.Find(p => p.Room == peer.Room && p.Room != null && p.RoleID == Get<uint>(msg, "roleID"));
					if (kicked != null)
					{
						kicked.Room = null;
						Send(kicked, TeamSync(peer.TeamID));
						SyncTeam(peer.TeamID);
					}
					break;
				case "CmdTeamForward":
					object forward = GameTypes.Make("RpcTeamForward", "fromRoleID", peer.RoleID, "buff", Get<string>(msg, "buff"));
					bool includeSelf = Get<bool>(msg, "includeSelf");
					foreach (Peer other in InRoom(peer.Room))
					{
						if (other != peer || includeSelf)
						{
							Send(other, forward);
						}
					}
					break;
				case "CmdTeamSubmitSummarizingState":
					peer.TeamState = Get<int>(msg, "State");
					SyncTeam(peer.TeamID);
					break;
				case "CmdTeamSubmitNewID":
					int newID = Get<int>(msg, "teamID");
					foreach (Peer member in InRoom(peer.Room))
					{
						member.TeamID = newID;
						member.Room = "team:" + newID;
					}
					uint leader;
					if (m_TeamLeaders.TryGetValue(Get<int>(msg, "prevTeamID"), out leader))
					{
						m_TeamLeaders[newID] = leader;
					}
					SyncTeam(newID);
					break;
				case "CmdTeamStartGame":
					List<Peer> team = InRoom(peer.Room);
					foreach (Peer member in team)
					{
						Send(member, GameTypes.Make("RpcTeamStartGame", "teamID", peer.TeamID, "teamNum", team.Count,
							"authKey", "key" + member.RoleID, "time", Server.Now));
					}
					break;

				// team match and jackpot match: matched at once
				case "CmdTeamMatchStart":
					peer.RoleID = Get<uint>(msg, "roleID");
					Send(peer, GameTypes.Make("RpcTeamMatchStart", "startMatchTimestamp", Server.Now));
					Send(peer, GameTypes.Make("RpcTeamMatchResult", "ret", 0, "roleID", peer.RoleID));
					break;
				case "CmdTeamMatchCancel":
					Send(peer, GameTypes.Make("RpcTeamMatchResult", "ret", 1, "roleID", peer.RoleID));
					break;
				case "CmdTeamMatchHeartbeat":
					Send(peer, GameTypes.Make("RpcTeamMatchHeartBeat"));
					break;
				case "CmdJackpotEnter":
					peer.RoleID = Get<uint>(msg, "roleID");
					Send(peer, GameTypes.Make("RpcJackpotSkill", "cancelableTimestamp", Server.Now, "startMatchTimestamp", Server.Now));
					JackpotMatch.Enter(peer, msg, m => Send(peer, m));
					break;
				case "CmdJackpotHeartBeat":
					Send(peer, GameTypes.Make("RpcJackpotHeartBeat"));
					JackpotMatch.HeartBeat(peer);
					break;
				case "CmdJackpotWantCancel":
					JackpotMatch.Leave(peer);
					Send(peer, GameTypes.Make("RpcJackpotCancelled", "ret", 0));
					break;

				// game and UDP service: logins, pings
				case "CmdLogin":
					peer.RoleID = Get<uint>(msg, "roleID");
					peer.Game = GameRoom.Login(m_Server, peer.RoleID, msg, m => Send(peer, m));
					break;
				case "CmdHeartBeat":
					peer.RoleID = Get<uint>(msg, "roleID");
					break;
				case "CmdLoginUdp":
					peer.Game = GameRoom.LinkUdp();
					Send(peer, GameTypes.Make("RpcLoginUdpConfirmed"));
					break;
				case "CmdPing":
					Send(peer, GameTypes.Make("RpcPong", "i", Get<int>(msg, "i")));
					break;
				case "Ping":
					Send(peer, msg);
					break;
				default:
					if (peer.Game == null && peer.Udp != null)
					{
						peer.Game = GameRoom.LinkUdp();   // its CmdLoginUdp came before the game's TCP login
					}
					if (peer.Game != null)
					{
						peer.Game.Handle(name, msg);
					}
					break;
			}
		}

		void ForwardPeerLine(Peer peer, object msg)
		{
			Type receive = GameTypes.ByName("RpcRelayChatPeerReceive");
			if (receive == null)
			{
				return;
			}
			object entry = GameTypes.New(receive.GetField("entryInfo").FieldType.GetElementType(), 0);
			GameTypes.Set(entry, "roleID", peer.RoleID);
			GameTypes.Set(entry, "isVocal", Get<bool>(msg, "isVocal"));
			GameTypes.Set(entry, "length", Get<int>(msg, "length"));
			GameTypes.Set(entry, "data", Get<string>(msg, "data"));
			GameTypes.Set(entry, "timeStamp", Server.Now);
			GameTypes.Set(entry, "bubbleId", Get<int>(msg, "bubbleId"));
			uint to = Get<uint>(msg, "roleID");
			List<object> lines;
			if (!m_PeerLines.TryGetValue(to, out lines))
			{
				lines = new List<object>();
				m_PeerLines.Add(to, lines);
			}
			lines.Add(entry);
			foreach (Peer other in m_Peers.FindAll(p => p.PeerChat && p.RoleID == to))
			{
				Send(other, GameTypes.Make("RpcRelayChatPeerPend"));
			}
		}

		void PullPeerLines(Peer peer)
		{
			List<object> lines;
			if (!m_PeerLines.TryGetValue(peer.RoleID, out lines))
			{
				return;
			}
			m_PeerLines.Remove(peer.RoleID);
			object receive = GameTypes.Make("RpcRelayChatPeerReceive");
			var field = receive.GetType().GetField("entryInfo");
			Array entries = Array.CreateInstance(field.FieldType.GetElementType(), lines.Count);
			for (int i = 0; i < lines.Count; i++)
			{
				entries.SetValue(lines[i], i);
			}
			field.SetValue(receive, entries);
			Send(peer, receive);
		}

		void EnterTeam(Peer peer, int teamID, uint leaderRoleID)
		{
			peer.TeamID = teamID;
			peer.TeamState = 0;
			peer.Room = "team:" + teamID;
			if (!m_TeamLeaders.ContainsKey(teamID) || (leaderRoleID != 0 && InRoom(peer.Room).Count == 1))
			{
				m_TeamLeaders[teamID] = leaderRoleID != 0 ? leaderRoleID : peer.RoleID;
			}
			SyncTeam(teamID);
		}

		void LeaveTeam(Peer peer)
		{
			if (peer.Room != null)
			{
				peer.Room = null;
				SyncTeam(peer.TeamID);
			}
		}

		void SyncTeam(int teamID)
		{
			object sync = TeamSync(teamID);
			foreach (Peer member in InRoom("team:" + teamID))
			{
				Send(member, sync);
			}
		}

		// The members of a team room, in the order they came, as RpcTeamMemberSync lists them.
		object TeamSync(int teamID)
		{
			List<Peer> members = InRoom("team:" + teamID);
			uint leader;
			m_TeamLeaders.TryGetValue(teamID, out leader);
			if (members.Count > 0 && !members.Exists(p => p.RoleID == leader))
			{
				leader = members[0].RoleID;
				m_TeamLeaders[teamID] = leader;
			}
			object sync = GameTypes.Make("RpcTeamMemberSync", "teamID", teamID, "leaderRoleID", leader,
				"teamOwnerRoleID", members.Count > 0 ? members[0].RoleID : 0u);
			if (sync == null)
			{
				return null;
			}
			var infoField = sync.GetType().GetField("info");
			Array info = Array.CreateInstance(infoField.FieldType.GetElementType(), members.Count);
			var roles = new uint[members.Count];
			var states = new int[members.Count];
			for (int i = 0; i < members.Count; i++)
			{
				roles[i] = members[i].RoleID;
				states[i] = members[i].TeamState;
				info.SetValue(members[i].Info ?? GameTypes.New(info.GetType().GetElementType(), 0), i);
			}
			infoField.SetValue(sync, info);
			sync.GetType().GetField("roleID").SetValue(sync, roles);
			sync.GetType().GetField("SummarizingState").SetValue(sync, states);
			return sync;
		}
	}
}
