// Stand-in for the game's servers: one HTTP port (route XML and message answers) and one LightNet port
// (TCP and UDP on the same number), on 127.0.0.1 only. Started by the player in-process, or alone by Program.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace GameServer
{
	public class Server
	{
		static readonly List<Server> s_Started = new List<Server>();

		internal string BaseUrl;
		internal int NetPort;
		internal string DataDir;

		HttpService m_Http;
		LightNetService m_Net;
		readonly Dictionary<string, uint> m_Roles = new Dictionary<string, uint>();

		// Starts a stand-in on port (0: a free one) answering from dataDir (may be null); returns its base URL.
		public static string Start(int port, string dataDir)
		{
			var server = new Server();
			server.DataDir = dataDir;
			server.m_Net = new LightNetService(server);
			server.NetPort = server.m_Net.Start();
			server.m_Http = new HttpService(server);
			server.BaseUrl = server.m_Http.Start(port);
			lock (s_Started)
			{
				s_Started.Add(server);
			}
			return server.BaseUrl;
		}

		// The LightNet port (TCP and UDP) of the stand-in started at baseUrl, for a ping port a scene sets.
		public static int LightNetPort(string baseUrl)
		{
			lock (s_Started)
			{
				return s_Started.Find(s => s.BaseUrl == baseUrl).NetPort;
			}
		}

		// Stops every stand-in started in this process.
		public static void Stop()
		{
			lock (s_Started)
			{
				foreach (Server server in s_Started)
				{
					server.m_Http.Stop();
					server.m_Net.Stop();
				}
				s_Started.Clear();
			}
		}

		// The role a login account gets: a new one for each account, the same one when it logs in again.
		internal uint RoleFor(string account)
		{
			lock (m_Roles)
			{
				uint roleID;
				if (!m_Roles.TryGetValue(account, out roleID))
				{
					roleID = (uint)(1000001 + m_Roles.Count);
					m_Roles.Add(account, roleID);
				}
				return roleID;
			}
		}

		// The account that got a role on this stand-in, or null.
		internal string AccountOf(uint roleID)
		{
			lock (m_Roles)
			{
				foreach (KeyValuePair<string, uint> role in m_Roles)
				{
					if (role.Value == roleID)
					{
						return role.Key;
					}
				}
				return null;
			}
		}

		internal static int Now
		{
			get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		}

		internal static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}
}
