using System;
using System.IO;
using System.Threading;
using GameMessages;
using PlatformID = GameMessages.PlatformID;
using QQGameHall;
using UnityEngine;
using Xunit;

// The SDK channel adapters as a channel's build runs them: AndroidSDKAdapter creates the build's adapter (the
// channel as the scene sets m_Channel), initialises it from Resources/SDKConfigs.xml as the loading scene does,
// forwards the game's calls to the device (the Android stand-in logs them) and hands the device's answers
// (UnitySendMessage) to OnLoginParamsParse / OnPaymentParamsParse. Logins go to the game server stand-in;
// payments end unpaid.
[Collection("UILobby.Current")]
public class AdapterTests : IDisposable
{
	const string Activity = "[Android] com.unity3d.player.UnityPlayer.currentActivity.";

	const string Order = "{\"errorCode\":0,\"cpOrderID\":\"order-1\",\"goodsID\":200001,\"price\":6,\"count\":1," +
		"\"channelProductID\":\"product-1\",\"payCallbackURL\":\"http://127.0.0.1/cb\"}";

	/// <summary>
	/// Each test gets its own data directory, so one test's server answers never leak into
	/// another's; Dispose deletes it.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "adapter-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// These statics are shared by every test in the collection, so their values are kept here and
	/// restored in Dispose.
	/// </summary>
	readonly float m_HttpTimeout = GameHttpManager.m_Timeout;
	readonly int m_AreaID = GameRuntimeMP.AreaID;
	StringWriter m_Output;

	public AdapterTests()
	{
		Directory.CreateDirectory(m_Data);
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
		{
			File.Copy(file, Path.Combine(m_Data, Path.GetFileName(file))); // the player's answers a login goes on with
		}
		File.WriteAllText(Path.Combine(m_Data, "HttpResponseGetCpOrderID.json"), Order);
	}

	public void Dispose()
	{
		// The collection shares static state (the server, the player loop, the singletons,
		// LocalPlayerDatabase and the adapter's IDs), so all of it is reset for the next test.
		GameServer.Server.Stop();
		PlayerLoopHost.Reset();
		GameHttpManager.Inst = null;
		GameMessageRoute.Inst = null;
		GameHttpManager.m_Timeout = m_HttpTimeout;
		GameRuntimeMP.AreaID = m_AreaID;
		LocalPlayerDatabase.LoginInfo = null;
		LocalPlayerDatabase.PlayerInfo = null;
		LocalPlayerDatabase.LoginPlatformID = PlatformID.Official;
		AndroidSDKAdapter.OpenID = string.Empty;
		AndroidSDKAdapter.OpenKey = string.Empty;
		AndroidSDKAdapter.PlatformID = 0;
		Directory.Delete(m_Data, true);
	}

	// A channel's build at the loading scene: the lobby's UI root, the HTTP manager on the server stand-in, the
	// adapter object with the build's channel, initialised as LoadingUI.Awake does (HUAWEI's waits 0.5 s).
	AndroidSDKAdapter StartBuild(string channel, out string output)
	{
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		var ui = new GameObject("UILobby");
		ui.AddComponent<UITweenManager>();
		ui.AddComponent<UILobby>();
		new GameObject("GameHttpManager").AddComponent<GameHttpManager>().URL = GameServer.Server.Start(0, m_Data);
		GameHttpManager.m_Timeout = 600f;
		var adapter = new GameObject("AndroidSDKAdapter").AddComponent<AndroidSDKAdapter>();
		adapter.m_Channel = channel;
		output = Output(delegate
		{
			adapter.Initialize();
			// One second in 0.05 s frames covers HUAWEI's 0.5 s wait before it initialises.
			PlayerLoopHost.Advance(1f, 0.05f);
		});
		return adapter;
	}

	[Theory]
	[InlineData("", "Initialize()")] // the channel from SDKConfigs' <channel>: OFFICIAL
	[InlineData("MI", "Initialize(UnityEngine.AndroidJavaObject, 2882303761500000001, 5000000000001)")]
	[InlineData("MEIZU", "Initialize(UnityEngine.AndroidJavaObject, 3000001, MEIZU_APP_KEY)")]
	[InlineData("HUAWEI", "Initialize(UnityEngine.AndroidJavaObject, 10000001, 890000000000000001, 890000000000000001, HUAWEI_BUOY_SECRET, HUAWEI_PRIVATE_KEY, HUAWEI_PUBLIC_KEY)")]
	[InlineData("GIONEE", "Initialize(UnityEngine.AndroidJavaObject, GIONEE_API_KEY, GIONEE_PRIVATE_KEY)")]
	[InlineData("OPPO", "Initialize(UnityEngine.AndroidJavaObject, OPPO_APP_SECRET)")]
	[InlineData("M4399", "Initialize(UnityEngine.AndroidJavaObject, M4399_APP_KEY, Snake)")]
	[InlineData("BAIDU", "Initialize(UnityEngine.AndroidJavaObject)")]
	[InlineData("QQGAME", "Initialize(1100000001, 1100000001)")]
	[InlineData("COOLPAD", null)] // reads its settings, tells the device nothing (LESHI has no Initialize)
	public void InitializeHandsTheChannelsSDKConfigsToTheDevice(string channel, string expected)
	{
		string output;
		AndroidSDKAdapter adapter = StartBuild(channel, out output);

		Assert.Equal(channel == "" ? OfficialAdapter.Name : channel, adapter.Adapter.ChannelName);
		if (expected == null)
		{
			Assert.DoesNotContain("Initialize(", output);
		}
		else
		{
			// The trailing newline makes the match a whole logged line, so a call that only begins
			// with the expected text does not pass.
			Assert.Contains(Activity + expected + Environment.NewLine, output);
		}
		Assert.DoesNotContain("Can't find", output);
	}

	// The device's login answer: logged in through LocalPlayerDatabase.ChannelLogin (the server stand-in names the
	// account after the openID) or refused. OFFICIAL stands for the channels without a login of their own (BAIDU,
	// COOLPAD, GIONEE, LESHI, M4399, OPPO): any answer is refused. MEIZU's success is ManagerTests'.
	[Theory]
	[InlineData("HUAWEI", "0&huawei-open-id", "huawei-open-id")]
	[InlineData("HUAWEI", "1&huawei-open-id", null)]
	[InlineData("MI", "0&mi-session", "")]
	[InlineData("MI", "-1&cancelled", null)]
	[InlineData("MEIZU", "1", null)]
	[InlineData("OFFICIAL", "0&open-id&open-key", null)]
	public void LoginAnswerLogsInThroughChannelLoginOrIsRefused(string channel, string answer, string account)
	{
		string output;
		AndroidSDKAdapter adapter = StartBuild(channel, out output);

		output = Output(delegate
		{
			adapter.Login();
			adapter.OnLoginResult(answer);
			// A success may take up to 20 s for the server round trip; a refusal sends nothing, so
			// 1 s without a LoginInfo is enough to show none came.
			RunAtMost(account == null ? 1 : 20, () => LocalPlayerDatabase.LoginInfo != null); // a refusal sends nothing
		});

		if (channel != "OFFICIAL")
		{
			Assert.Contains(Activity + "Login()", output);
		}
		if (account == null)
		{
			Assert.Null(LocalPlayerDatabase.LoginInfo);
		}
		else
		{
			// MI's login leaves accountName null, which is compared as "".
			Assert.Equal(account, LocalPlayerDatabase.LoginInfo.accountName ?? "");
		}
	}

	// A purchase in a channel's build: the order from the server stand-in reaches the device's payment call with
	// the channel's arguments; the device's refusal (in the channel's form) ends it unpaid at once. GIONEE stands
	// for the channels without a payment of their own (COOLPAD, LESHI): nothing is asked, unanswered it ends unpaid.
	// OFFICIAL's payment is StoreTests', QQGAME's below.
	[Theory]
	[InlineData("MI", "Payment(order-1, product-1, 6, 120, tester, 7, 3)", "1&cancelled")]
	[InlineData("HUAWEI", "Payment(order-1, 6, month card, product-1)", "30000&cancelled")]
	[InlineData("MEIZU", "Payment(3000001, MEIZU_APP_SECRET, order-1, product-1, month card, month card, 6, 7)", "-1")]
	[InlineData("OPPO", "Payment(order-1, product-1, 6, month card, http://127.0.0.1/cb)", "1&cancelled")]
	[InlineData("BAIDU", "Payment(product-1, 6, month card, 7)", "1&cancelled")]
	[InlineData("M4399", "Payment(6, month card, order-1|product-1)", "1")]
	[InlineData("GIONEE", null, null)]
	public void PaymentReachesTheDeviceAndARefusalEndsItUnpaid(string channel, string expected, string refusal)
	{
		string output;
		AndroidSDKAdapter adapter = StartBuild(channel, out output);
		// Its role 7, name tester, 120 diamonds and area 3 appear in MI's Payment arguments.
		LoggedIn();

		bool failed = false;
		int paid = 0;
		output = Output(delegate
		{
			PaymentUtility.DoPay(200001, "month card", delegate { failed = true; }, delegate(int goodsID) { paid = goodsID; });
			// Channels without a payment fail without ever calling the device, so either outcome
			// ends the wait.
			RunUntil(() => failed || Seen(Activity + "Payment("));
			if (refusal != null)
			{
				// Only channels that reached the device get its refusal.
				adapter.OnPaymentResult(refusal);
			}
		});

		Assert.True(failed);
		Assert.Equal(0, paid);
		if (expected == null)
		{
			Assert.DoesNotContain("Payment(", output);
		}
		else
		{
			Assert.Contains(Activity + expected + Environment.NewLine, output);
		}
	}

	// The device's paid answer still ends unpaid: the receipt goes to the server (Google Play's purchase data for
	// OFFICIAL, the order for the other channels), which never validates one here; the player sees its refusal.
	[Theory]
	[InlineData("OFFICIAL", "0&200001&purchase-data&signature")]
	[InlineData("MI", "0&mi-order")]
	public void PaidAnswerIsCheckedByTheServerAndEndsUnpaid(string channel, string answer)
	{
		string output;
		AndroidSDKAdapter adapter = StartBuild(channel, out output);
		// Without the tables the refusal's text could not be looked up.
		OfflinePlayTests.LoadTables(); // the server's refusal is looked up in the error table
		LoggedIn();

		int paid = 0;
		Output(delegate
		{
			PaymentUtility.DoPay(200001, "month card", null, delegate(int goodsID) { paid = goodsID; });
			RunUntil(() => Seen(Activity + "Payment("));
			adapter.OnPaymentResult(answer);
			// The server's refusal arrives asynchronously and shows as a popup.
			RunUntil(() => UILobby.Current.CurrentPopup() != null);
		});

		Assert.Contains("Unknown error", UILobby.Current.CurrentPopup().GetComponent<UIMessageBox>().m_Message.text);
		Assert.Equal(0, paid);
	}

	// The game's other calls to the device, where a channel has them. MI's SwitchPayType is OFFICIAL's; GIONEE's
	// and OPPO's Exit are MI's; HUAWEI's Exit is also MEIZU's, QQGAME's, COOLPAD's, LESHI's and M4399's: the
	// lobby asks whether to quit.
	[Theory]
	[InlineData("OFFICIAL", "TrackEvent", "AdjustTrackEvent(lyym3n)")]
	[InlineData("OFFICIAL", "SwitchPayType", "SwitchPayType()")]
	[InlineData("OFFICIAL", "Exit", "onQuit()")]
	[InlineData("MI", "Exit", "Exit()")]
	[InlineData("OPPO", "ShowAd", "ShowAD()")]
	[InlineData("HUAWEI", "Exit", null)]
	public void GameCallsReachTheDevice(string channel, string call, string expected)
	{
		string output;
		AndroidSDKAdapter adapter = StartBuild(channel, out output);

		output = Output(delegate
		{
			switch (call)
			{
			case "TrackEvent":
				LocalPlayerDatabase.TrackEvent("lyym3n");
				break;
			case "SwitchPayType":
				adapter.Adapter.SwitchPayType();
				break;
			case "Exit":
				adapter.Exit();
				break;
			case "ShowAd":
				adapter.ShowAd("pause", null, null);
				break;
			}
			// One frame lets the call, or the lobby's quit prompt, take effect.
			PlayerLoopHost.Step(0.05f);
		});

		if (expected == null)
		{
			// HUAWEI's Exit calls nothing on the device; the lobby's message box asks instead.
			Assert.NotNull(UILobby.Current.CurrentPopup().GetComponent<UIMessageBox>());
		}
		else
		{
			Assert.Contains(Activity + expected + Environment.NewLine, output);
		}
	}

	// The QQ game hall: the ticket answer's login result gives openid, openkey and pf; the login is the QQGame
	// platform's; a payment carries them and the hall's refusal ends it unpaid. An expired ticket is refused.
	[Fact]
	public void QQGameHallTicketLogsInAndPaysWithOpenIdOpenKeyAndPf()
	{
		string output;
		AndroidSDKAdapter adapter = StartBuild(QQGameAdapter.Name, out output);
		var expired = new LoginTicketResponse();
		expired.resultCode = 1;
		expired.resultMsg = "ticket expired";
		var result = new LoginResult();
		result.openid = "qq-open-id";
		result.openkey = "qq-open-key";
		result.pf = "qqgame";
		var ticket = new LoginTicketResponse();
		ticket.loginType = LoginType.QQ;
		ticket.resultCode = ResultCode.SUCCESS;
		ticket.loginResult = result.ToString();

		// An expired ticket must leave the player logged out before the valid one is tried.
		adapter.OnLoginResult(expired.ToString());
		RunAtMost(1, () => LocalPlayerDatabase.LoginInfo != null);
		Assert.Null(LocalPlayerDatabase.LoginInfo);

		adapter.OnLoginResult(ticket.ToString());
		RunUntil(() => LocalPlayerDatabase.LoginInfo != null);
		Assert.Equal("qq-open-id", LocalPlayerDatabase.LoginInfo.accountName);
		Assert.Equal(PlatformID.QQGame, LocalPlayerDatabase.LoginPlatformID);
		Assert.Equal("qqgame", adapter.Adapter.Pf);

		// This replaces the QQ login's LoginInfo with the role a payment reads; openid and openkey
		// still come from the adapter.
		LoggedIn();
		bool failed = false;
		output = Output(delegate
		{
			PaymentUtility.DoPay(200001, "month card", delegate { failed = true; }, null);
			RunUntil(() => Seen(Activity + "Payment("));
			adapter.OnPaymentResult("{\"resultCode\":-1,\"resultMsg\":\"cancelled\"}");
		});
		Assert.Contains(Activity + "Payment(qq-open-id, qq-open-key, order-1)", output);
		Assert.True(failed);
	}

	// The player's role and info a payment reads, as a login leaves them.
	static void LoggedIn()
	{
		var login = new HttpResponseLogin();
		login.roleID = 7;
		LocalPlayerDatabase.LoginInfo = login;
		var player = new HttpResponsePlayerInfo();
		player.publicInfo = new PlayerPublicInfo();
		player.publicInfo.name = "tester";
		player.diamonds = 120;
		LocalPlayerDatabase.PlayerInfo = player;
		GameRuntimeMP.AreaID = 3;
	}

	void RunUntil(Func<bool> done)
	{
		// The output so far is added to the failure message to show where the run stopped.
		Assert.True(RunAtMost(20, done), "timed out" + (m_Output == null ? "" : ": " + m_Output));
	}

	// Frames until done or that many seconds have passed, the HTTP answers coming in between.
	static bool RunAtMost(int seconds, Func<bool> done)
	{
		// Each 0.05 s frame is followed by a 1 ms sleep, so the server's answers can come in
		// between frames.
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		while (!done() && DateTime.UtcNow < end)
		{
			PlayerLoopHost.Step(0.05f);
			Thread.Sleep(1);
		}
		// This is checked again after the deadline, so a condition met on the last frame still
		// counts.
		return done();
	}

	// What the game writes (Debug.Log, the device calls the Android stand-in logs) while act runs.
	string Output(Action act)
	{
		TextWriter console = Console.Out;
		// The writer is kept in a field so Seen and RunUntil can read it while act is still
		// running.
		m_Output = new StringWriter();
		Console.SetOut(m_Output);
		try
		{
			act();
		}
		finally
		{
			// The console is restored even when act throws, so a failing assertion never leaves it
			// redirected for the next test.
			Console.SetOut(console);
		}
		return m_Output.ToString();
	}

	bool Seen(string text)
	{
		return m_Output.ToString().Contains(text);
	}
}
