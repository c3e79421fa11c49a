/*
 * Drives the game's managers frame by frame against a local HTTP listener that answers GET with
 * route XML and POST forms by their msg_id, recording each posted msg. Each test calls SetUpGame
 * to rebuild game state, starts one flow, then steps frames with RunUntil until a condition holds
 * and asserts on what was posted and on game state. Answers must be filled before the request is
 * sent; disposing the server restores the HTTP timeout that SetUpGame raises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameMessages;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game-flow managers as the game joins them: the HTTP answers come from a small server of the test's own
// on 127.0.0.1 (the route XML on GET, the posted form's msg_id/msg answered with the test's JSON).
public class ManagerTests
{
	[Fact]
	public void StartGameSendsTheRequestThenConnectsAndLoadsTheGameScene()
	{
		using (var server = new TestHttpServer())
		{
			// A second listener on a port the OS picks stands for the game server; its port goes
			// into the start-game answer so the client connects here.
			var game = new TcpListener(IPAddress.Loopback, 0);
			game.Start();
			int gamePort = ((IPEndPoint)game.LocalEndpoint).Port;
			server.Answers[Id(typeof(HttpRequestStartGame))] =
				"{\"errorCode\":0,\"gameAuthKey\":\"key-4711\",\"time\":1,\"followID\":0," +
				"\"areaIP\":{\"ip\":\"127.0.0.1\",\"areaID\":3,\"port\":" + gamePort + ",\"portUdp\":0,\"room\":0}}";
			SetUpGame(server);
			PlayerLoopHost.RegisterScene("InGameMP", delegate { });
			var enter = new GameObject("EnterMainGame").AddComponent<EnterMainGame>();

			bool entered = false;
			enter.StartGame(0, JoinType.NONE, null, 0, 0, GamePlayMode.SINGLE, delegate { entered = true; });

			Socket client = null;
			var login = new StringBuilder();
			// Each frame accepts the client's connection at most once and appends whatever bytes
			// have arrived, so a login split over several frames is joined; the loop ends only
			// when the callback ran, the auth key was received and the scene switched.
			RunUntil(delegate
			{
				if (client == null && game.Pending())
				{
					client = game.AcceptSocket();
				}
				if (client != null && client.Available > 0)
				{
					var buffer = new byte[client.Available];
					client.Receive(buffer);
					login.Append(Encoding.UTF8.GetString(buffer));
				}
				return entered && login.ToString().Contains("key-4711") && SceneManager.GetActiveScene().name == "InGameMP";
			});

			Assert.NotNull(server.PostedMessage(Id(typeof(HttpRequestStartGame))));
			Assert.Equal(3, GameRuntimeMP.ResponseStartGame.areaIP.areaID);
			Assert.Contains("key-4711", login.ToString());
			Assert.Equal("InGameMP", SceneManager.GetActiveScene().name);
			client.Close();
			game.Stop();
		}
	}

	[Fact]
	public void ChannelLoginAnswerReachesLocalPlayerDatabaseChannelLogin()
	{
		using (var server = new TestHttpServer())
		{
			SetUpGame(server);
			var adapter = new GameObject("AndroidSDKAdapter").AddComponent<AndroidSDKAdapter>();
			adapter.m_Channel = MZAapter.Name;

			// The result string holds three '&'-separated fields; the test then checks that both
			// text fields reach the posted login message.
			adapter.OnLoginResult("0&meizu-open-id&meizu-open-key");

			RunUntil(delegate { return server.PostedMessage(Id(typeof(HttpRequestLogin))) != null; });
			string login = server.PostedMessage(Id(typeof(HttpRequestLogin)));
			Assert.Contains("meizu-open-id", login);
			Assert.Contains("meizu-open-key", login);
		}
	}

	[Fact]
	public void DoPayEndsUnpaid()
	{
		using (var server = new TestHttpServer())
		{
			// Only the order request is answered; the flow is expected to end in the failure
			// callback without posting either receipt validation.
			server.Answers[Id(typeof(HttpRequestGetCpOrderID))] =
				"{\"errorCode\":0,\"cpOrderID\":\"order-1\",\"goodsID\":200001,\"price\":6,\"count\":1,\"channelProductID\":\"card\"}";
			SetUpGame(server);
			new GameObject("AndroidSDKAdapter").AddComponent<AndroidSDKAdapter>();

			bool failed = false;
			int paid = 0;
			PaymentUtility.DoPay(200001, "month card", delegate { failed = true; }, delegate(int goodsID) { paid = goodsID; });

			// Waiting for either callback means a payment that succeeds also ends the loop, so the
			// asserts fail instead of timing out.
			RunUntil(delegate { return failed || paid != 0; });
			Assert.True(failed);
			Assert.Equal(0, paid);
			Assert.NotNull(server.PostedMessage(Id(typeof(HttpRequestGetCpOrderID))));
			Assert.Null(server.PostedMessage(Id(typeof(HttpRequestValidateReceipt))));
			Assert.Null(server.PostedMessage(Id(typeof(HttpRequestValidateReceiptAndroid))));
		}
	}

	static int Id(Type request)
	{
		// The dictionary indexer throws KeyNotFoundException for a type that is not registered.
		return LightNet.LightMessageRegister.MessageType2ID[request];
	}

	// A fresh engine, the game's static state as a new start has it, a logged-in player, the lobby's UI root
	// (the wait indicator) and the HTTP manager pointed at the server.
	static void SetUpGame(TestHttpServer server)
	{
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		var login = new HttpResponseLogin();
		login.roleID = 7;
		LocalPlayerDatabase.LoginInfo = login;
		var player = new HttpResponsePlayerInfo();
		player.publicInfo = new PlayerPublicInfo();
		player.publicInfo.name = "tester";
		LocalPlayerDatabase.PlayerInfo = player;

		// These objects are created only when absent, so ones left by an earlier test are reused,
		// but their URL is reassigned on every call.
		if (UILobby.Current == null)
		{
			var ui = new GameObject("UILobby");
			ui.AddComponent<UITweenManager>();
			ui.AddComponent<UILobby>();
		}
		if (GameHttpManager.Inst == null)
		{
			new GameObject("GameHttpManager").AddComponent<GameHttpManager>();
		}
		GameHttpManager.Inst.URL = server.Url;
		GameHttpManager.m_Timeout = 600f; // the frames below run faster than real time
		// Routing the messages through this XML sends them to the test server instead of a
		// configured host.
		GameMessageRoute.Initialize(server.RouteXml);
	}

	static void RunUntil(Func<bool> done)
	{
		// Limits the wait to 30 seconds of wall-clock time; each pass advances the engine one 1/30
		// s frame and sleeps 1 ms so the listener thread and sockets can make progress.
		DateTime end = DateTime.UtcNow.AddSeconds(30);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			PlayerLoopHost.Step(1f / 30f);
			Thread.Sleep(1);
		}
	}

	sealed class TestHttpServer : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();

		/// <summary>
		/// Captured when the server is built, before SetUpGame sets 600, so Dispose can give back
		/// the earlier value.
		/// </summary>
		readonly float m_HttpTimeout = GameHttpManager.m_Timeout;

		public readonly Dictionary<int, string> Answers = new Dictionary<int, string>();

		/// <summary>
		/// Guarded by a lock because the listener thread adds to it while the test thread reads it.
		/// </summary>
		readonly List<KeyValuePair<int, string>> m_Posted = new List<KeyValuePair<int, string>>();

		public string Url { get; private set; }

		public string RouteXml { get { return "<route name=\"" + Url + "\"><server url=\"" + Url + "\" ip=\"127.0.0.1\" /></route>"; } }

		public TestHttpServer()
		{
			// The probe reserves a free port and releases it at once; HttpListener then binds that
			// same port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			// A background thread does not keep the process alive after the tests finish.
			new Thread(Listen) { IsBackground = true }.Start();
		}

		// The message posted with that id (the first), or null.
		public string PostedMessage(int id)
		{
			lock (m_Posted)
			{
				foreach (KeyValuePair<int, string> posted in m_Posted)
				{
					if (posted.Key == id)
					{
						// A post without msg yields an empty string, so null means only that
						// nothing with that id was posted.
						return posted.Value ?? string.Empty;
					}
				}
			}
			return null;
		}

		void Listen()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					// GetContext throws once Dispose closes the listener; the catch ends the
					// thread.
					context = m_Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string answer = RouteXml;
				if (context.Request.HttpMethod == "POST")
				{
					Dictionary<string, string> form = ReadForm(context.Request);
					int id = int.Parse(form["msg_id"]);
					string msg;
					form.TryGetValue("msg", out msg);
					lock (m_Posted)
					{
						m_Posted.Add(new KeyValuePair<int, string>(id, msg));
					}
					// An id with no prepared answer gets a bare success JSON with errorCode 0.
					if (!Answers.TryGetValue(id, out answer))
					{
						answer = "{\"errorCode\":0,\"errorMsg\":\"\"}";
					}
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			var form = new Dictionary<string, string>();
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			string type = request.ContentType ?? string.Empty;
			// For multipart bodies the boundary follows "boundary=" (9 characters). With
			// boundary=XyZ the body is split on "--XyZ", and a part containing name="msg_id"
			// followed by a blank line and "12\r\n" yields msg_id = "12".
			int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (b >= 0)
			{
				foreach (string part in body.Split("--" + type.Substring(b + 9).Trim('"')))
				{
					int head = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
					int n = part.IndexOf("name=\"", StringComparison.Ordinal);
					// Parts without a header end, or whose name comes after it, are skipped; this
					// includes the text before the first boundary and the closing "--".
					if (head < 0 || n < 0 || n > head)
					{
						continue;
					}
					string name = part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6);
					string value = part.Substring(head + 4);
					form[name] = value.EndsWith("\r\n", StringComparison.Ordinal) ? value.Substring(0, value.Length - 2) : value;
				}
				return form;
			}
			// Otherwise the body is treated as URL-encoded. Pairs whose '=' is missing or comes
			// first are dropped, and a repeated key keeps its last value.
			foreach (string pair in body.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0)
				{
					form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
				}
			}
			return form;
		}

		public void Dispose()
		{
			m_Listener.Close();
			GameHttpManager.m_Timeout = m_HttpTimeout;
		}
	}
}
