using System;
using System.IO;
using System.Reflection;
using System.Threading;
using GameMessages;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Button = UnityEngine.UI.Button;

// The lobby's jobs as the game joins them, against the game server stand-in: its answers come from a
// --data style folder of JSON files the test writes (DATA/<RequestClass>.json).
[Collection("UILobby.Current")]
public class LobbyTests : IDisposable
{
	// The lobby's objects go as a scene change takes them (OnDisable, OnDestroy: their listeners leave).
	public void Dispose()
	{
		PlayerLoopHost.LoadScene("Lobby");
		GameHttpManager.Inst = null;
		GameMessageRoute.Inst = null;
	}

	// A fresh engine with the shipped tables loaded, a logged-in player, the lobby's UI root and the HTTP
	// manager pointed at a stand-in answering from the given files (name, json, name, json...).
	static void StartLobby(params string[] files)
	{
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		// a reset drops objects without their OnDestroy: forget what the last test's lobby listened to
		LocalPlayerDatabase.OnPlayerInfoChanged = null;
		LocalPlayerDatabase.OnLoginInfoChanged = null;
		PlayerLoopHost.RegisterScene("Lobby", delegate { });
		PlayerLoopHost.LoadScene("Lobby");
		string dir = Path.Combine(Path.GetTempPath(), "lobbytests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		for (int i = 0; i + 1 < files.Length; i += 2)
		{
			File.WriteAllText(Path.Combine(dir, files[i] + ".json"), files[i + 1]);
		}
		string url = GameServer.Server.Start(0, dir);

		OfflinePlayTests.LoadTables();
		// no guide flags asked at login: the stand-in answers HttpRequestGetStorage without a value per field
		LocalResources.GuideTable = new IdBasedList<GuideInfo>();

		var login = new HttpResponseLogin();
		login.roleID = 7;
		LocalPlayerDatabase.LoginInfo = login;
		LocalPlayerDatabase.PlayerInfo = Answer<HttpResponsePlayerInfo>(url, typeof(HttpRequestPlayerInfo));
		LocalPlayerDatabase.Settings = Answer<HttpResponseSettings>(url, typeof(HttpRequestSettings));
		LocalPlayerDatabase.MailParcel = null;
		LocalPlayerDatabase.NoticeInfo = null;

		UiClassesTests.MakeLobby();
		GameHttpManager.Inst = null;
		GameMessageRoute.Inst = null;
		new GameObject("GameHttpManager").AddComponent<GameHttpManager>().URL = url;
	}

	static void Run(Func<bool> until)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(20);
		while (!until())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			PlayerLoopHost.Step(1f / 30f);
			Thread.Sleep(2);
		}
	}

	// The module prefab the ResourcePrefab table names (UI/LoginAwardUI), as the build's Resources hold it:
	// a ResourcePrefab pointing at a popup.
	static void RegisterLoginAwardPrefab()
	{
		var popup = UiClassesTests.UIObject("LoginAwardUI");
		popup.SetActive(false);
		popup.AddComponent<UIPopup>();
		PlayerLoopHost.RegisterResource("UI/LoginAwardUI", delegate
		{
			var handle = new GameObject("LoginAwardUI").AddComponent<ResourcePrefab>();
			handle.m_Prefab = new DynamicPrefab { m_Initial = popup };
			return handle;
		});
		ResourcePrefabsManager.Release(OpenModuleType.LoginAward);
	}

	// The stand-in's answer to a request (its own, or the data file's).
	static T Answer<T>(string url, Type request)
	{
		var form = new System.Collections.Generic.Dictionary<string, string>
		{
			{ "msg_id", LightNet.LightMessageRegister.MessageType2ID[request].ToString() },
			{ "msg", "{}" },
		};
		using (var http = new System.Net.Http.HttpClient())
		{
			string json = http.PostAsync(url, new System.Net.Http.FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
			return JsonUtility.FromJson<T>(json);
		}
	}

	[Fact]
	public void HomeShowsTheNameLevelCoinsAndDiamondsOfThePlayerInfoAnswer()
	{
		var answer = Answer<HttpResponsePlayerInfo>(GameServer.Server.Start(0, null), typeof(HttpRequestPlayerInfo));
		answer.publicInfo.name = "Snake";
		answer.publicInfo.levelInfo.level = 7;
		answer.gold = 12500;
		answer.diamonds = 35;
		StartLobby("HttpRequestPlayerInfo", JsonUtility.ToJson(answer));
		LocalPlayerDatabase.LoginInfo = null;
		LocalPlayerDatabase.PlayerInfo = null;
		bool done = false, failed = false;
		LocalPlayerDatabase.TouristLogin(() => done = true, () => failed = true);
		Run(() => done || failed);
		Assert.True(done);

		var home = UiClassesTests.UIObject("Home");
		home.SetActive(false);
		home.transform.SetParent(UILobby.Current.transform, false);
		var info = home.AddComponent<PlayerInfoUI>();
		info.m_Grade.m_GodlyGrade.AddComponent<Image>();
		info.m_Grade.m_GradeStars.m_ItemTemplate = UiClassesTests.Child<UIStateItem>(info.m_Grade.m_GradeStars.gameObject, "Star");
		var money = home.AddComponent<MoneyItem>();
		// the home bar's money: coins and diamonds (MoneyItem reads a universal-piece count the answer lacks)
		money.m_SugarBeanText = null;
		money.m_UniversalPieceText = null;
		home.SetActive(true);
		PlayerLoopHost.Advance(0.5f);

		Assert.Equal("Snake", info.m_AccountName.text);
		Assert.Equal("7", info.m_LevelTxt.text);
		Assert.Equal(StringUtility.FormatAmount(12500), money.m_CoinText.text);
		Assert.Equal("35", money.m_DiamondText.text);
	}

	// The player's start to its lobby (as PlayerBootTests), the stand-in answering from the player's own Data;
	// the lobby's start-up popups closed. Returns the stand-in's URL.
	static string BootPlayerLobby()
	{
		LocalPlayerDatabase.OnPlayerInfoChanged = null;
		LocalPlayerDatabase.OnLoginInfoChanged = null;
		// the module prefab an earlier test loaded is gone with its engine
		ResourcePrefabsManager.Release(OpenModuleType.LoginAward);
		string server = UnionTests.Boot();
		PlayerLoopHost.Advance(1f);
		UILobby.Current.GoHome();
		return server;
	}

	// Requests sent in one frame go to the server as one batch: an answer in it with an error code runs that
	// request's failure callback, not its handler; the others' handlers still run.
	[Fact]
	public void BatchedAnswerWithAnErrorCodeRunsTheFailureCallbackNotTheHandler()
	{
		StartLobby("HttpRequestLuckyToyInfo", "{\"errorCode\":3,\"errorMsg\":\"\"}");
		bool handled = false, failed = false, settings = false;
		GameHttpManager.Inst.Send<HttpResponseLuckyToyInfo>(new HttpRequestLuckyToyInfo(), delegate { handled = true; }, null, delegate { failed = true; });
		GameHttpManager.Inst.Send<HttpResponseSettings>(new HttpRequestSettings(), delegate { settings = true; });
		Run(() => settings);
		Assert.True(failed);
		Assert.False(handled);
	}

	// ModuleButton (the lobby's login-award button) → JumpModuleManager.JumpModule opens the module it names.
	[Fact]
	public void ModuleButtonOpensTheModuleItNamesAndGoHomeClosesIt()
	{
		try
		{
			BootPlayerLobby();

			Assert.Contains("m_Home/LoginAwardButton [button]", UnityPlayer.Commands.Show());
			UnityPlayer.Commands.Run("click LoginAwardButton");

			UIPopup shown = UILobby.Current.CurrentPopup();
			Assert.NotNull(shown);
			Assert.StartsWith("LoginAwardUI", shown.name);
			Assert.True(shown.gameObject.activeSelf);
			Assert.False(UILobby.Current.InHome);

			UILobby.Current.GoHome();
			Assert.Null(UILobby.Current.CurrentPopup());
			Assert.False(shown.gameObject.activeSelf);
		}
		finally
		{
			GameServer.Server.Stop();
		}
	}

	// The lobby's heartbeat: GameLobbyUI sends HttpRequestHeartbeat every 30 s (seen by a recorder in front of
	// the stand-in, which the game's route is pointed at).
	[Fact]
	public void LobbySendsAHeartbeatEveryThirtySeconds()
	{
		var listener = new System.Net.HttpListener();
		try
		{
			string server = BootPlayerLobby();
			var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			string recorder = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			listener.Prefixes.Add(recorder);
			listener.Start();
			var heartbeats = new System.Collections.Concurrent.ConcurrentQueue<string>();
			var http = new System.Net.Http.HttpClient();
			System.Threading.Tasks.Task.Run(delegate
			{
				while (listener.IsListening)
				{
					System.Net.HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch (Exception) { return; }
					string body = new StreamReader(context.Request.InputStream).ReadToEnd();
					System.Collections.Specialized.NameValueCollection form = System.Web.HttpUtility.ParseQueryString(body);
					if (form["msg_id"] == "30030") heartbeats.Enqueue(form["msg"]);
					var content = new System.Net.Http.StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
					byte[] answer = http.PostAsync(server, content).Result.Content.ReadAsByteArrayAsync().Result;
					context.Response.OutputStream.Write(answer, 0, answer.Length);
					context.Response.Close();
				}
			});
			GameMessageRoute.Inst.BaseUrl = recorder;

			Assert.Empty(heartbeats);
			PlayerLoopHost.Advance(30f, 0.25f);
			Run(() => heartbeats.Count == 1);
			PlayerLoopHost.Advance(30f, 0.25f);
			Run(() => heartbeats.Count == 2);
			Assert.Contains("\"startTime\":" + LocalPlayerDatabase.LoginTime, heartbeats.ToArray()[1]);
		}
		finally
		{
			listener.Close();
			GameServer.Server.Stop();
		}
	}

	// The PC keys: Esc in the lobby opens the settings popup (GameShortcutKey) and closes it again; Alt+Enter
	// (GameSettings.Update) switches the full screen setting and keeps it.
	[Fact]
	public void EscapeOpensTheSettingsAndAltEnterSwitchesFullScreen()
	{
		try
		{
			BootPlayerLobby();

			UnityPlayer.Commands.Run("key Escape");
			PlayerLoopHost.Step(0.05f);
			Assert.StartsWith("SettingsUI", UILobby.Current.CurrentPopup().name);
			Assert.Contains("SettingsUI(Clone)/AdviceButton [button]", UnityPlayer.Commands.Show());
			UnityPlayer.Commands.Run("key Escape");
			PlayerLoopHost.Step(0.05f);
			Assert.Null(UILobby.Current.CurrentPopup());

			bool fullScreen = GameSettings.Inst.FullScreen;
			UnityPlayer.Commands.Run("key LeftAlt");
			UnityPlayer.Commands.Run("key Return");
			PlayerLoopHost.Step(0.05f);
			Assert.Equal(!fullScreen, GameSettings.Inst.FullScreen);
			Assert.Equal(fullScreen ? 0 : 1, PlayerPrefs.GetInt("FullScreen"));
			UnityPlayer.Commands.Run("key Return");
			PlayerLoopHost.Step(0.05f);
			Assert.Equal(!fullScreen, GameSettings.Inst.FullScreen);
		}
		finally
		{
			GameServer.Server.Stop();
		}
	}

	[Fact]
	public void ModuleStatusAnswerShowsTheFansTipAndPopsUpTheLoginAwardBeforeFinishing()
	{
		StartLobby("HttpRequestModuleStatus",
			"{\"errorCode\":0,\"module\":[" + (int)ModuleType.FANS + "," + (int)ModuleType.LOGIN_AWARD + "],\"status\":[3,1],\"subModuleID\":[0,0]}");
		RegisterLoginAwardPrefab();
		var tip = new GameObject("ModuleStatusTip").AddComponent<ModuleStatusTip>();

		bool finished = false;
		tip.RequestModuleStatus(delegate { finished = true; });
		Run(() => UILobby.Current.CurrentPopup() != null);

		Assert.True(tip.m_FansTipContainer.activeSelf);
		Assert.Equal(string.Format(Localization.NewFansFormat, 3), tip.m_FansTipText.text);
		Assert.True(tip.GetRedPoint(ModuleType.FANS));
		Assert.False(tip.GetRedPoint(ModuleType.FLOWERS));
		Assert.StartsWith("LoginAwardUI", UILobby.Current.CurrentPopup().name);
		Assert.False(finished);

		// closing each popup, as the player does, goes on through the rest of the lobby's start-up popups
		Run(delegate
		{
			if (UILobby.Current.CurrentPopup() != null) UILobby.Current.CurrentPopup().GoBack();
			return finished;
		});
	}

	[Fact]
	public void NoticeCenterShowsTheTwoNoticesOfTheAnswer()
	{
		StartLobby("HttpRequestNotice",
			"{\"errorCode\":0,\"noticeTabs\":[{\"tabName\":\"News\",\"notices\":[" +
			"{\"guid\":\"a\",\"type\":0,\"title\":\"Update 1.2\",\"content\":\"New skins<br>New mode\",\"tabBtnName\":\"Update\",\"imagesURL\":[]}," +
			"{\"guid\":\"b\",\"type\":0,\"title\":\"Maintenance\",\"content\":\"Sunday 2:00\",\"tabBtnName\":\"Servers\",\"imagesURL\":[]}]}]}");
		UILobby.Current.Popup(UnityPlayer.Scenes.NoticePrefab());
		var shown = UILobby.Current.CurrentPopup().GetComponent<NoticeCenterPanel>();
		Run(() => shown.m_PageBlockBatching.m_ActiveObjects.Count > 0);
		PlayerLoopHost.Advance(0.2f);

		NoticePageBlock tab = shown.m_PageBlockBatching.m_ActiveObjects[0].GetComponent<NoticePageBlock>();
		Assert.Equal("News", shown.m_MainTabBtnBatching.m_ActiveObjects[0].GetComponent<UITabButton>().m_Text.text);
		Assert.Equal(2, tab.m_PageBatching.m_ActiveObjects.Count);
		Assert.Equal("Update", tab.m_SecondTabBtnBatching.m_ActiveObjects[0].GetComponent<UITabButton>().m_Text.text);
		Assert.Equal("Servers", tab.m_SecondTabBtnBatching.m_ActiveObjects[1].GetComponent<UITabButton>().m_Text.text);
		GameObject first = tab.m_PageBatching.m_ActiveObjects[0];
		Assert.True(first.activeSelf);
		Assert.Equal("New skins\nNew mode", first.transform.Find("m_State/Text/ScrollView/Viewport/Content/Text").GetComponent<Text>().text);
		Assert.Equal("Update 1.2", first.transform.Find("m_State/Text/ScrollView/Viewport/Content/Title").GetComponent<Text>().text);
	}

	[Fact]
	public void MarqueeScrollsTheLinesThePollingNames()
	{
		StartLobby(
			"HttpRequestBeInvitedStatus", "{\"errorCode\":0,\"marqueeIDs\":[11,12],\"specialID\":0,\"pollingInterval\":10,\"unionInfoType\":{\"type\":0}}",
			"HttpRequestMarquee", "{\"errorCode\":0,\"marquees\":[" +
			"{\"marqueeID\":11,\"topic\":\"News\",\"content\":\"Double gold\",\"loops\":1,\"channel\":0}," +
			"{\"marqueeID\":12,\"topic\":\"Event\",\"content\":\"Team cup\",\"loops\":1,\"channel\":0}]}");
		LocalPlayerDatabase.MarqueeRecords.Clear();
		LocalPlayerDatabase.ReadyMarquees.Clear();
		var go = UiClassesTests.UIObject("MarqueeManager");
		go.SetActive(false);
		var marquee = go.AddComponent<MarqueeManager>();
		MarqueeChannel channel = marquee.m_NormalChannel;
		channel.m_UIMask.AddComponent<RectTransform>();
		GameObject line = channel.m_ContentPre;
		line.AddComponent<RectTransform>();
		line.AddComponent<Text>();
		line.AddComponent<Button>();
		line.AddComponent<MarQueeItem>();
		UiClassesTests.Child<SimpleGraphics>(line, "Image");
		go.SetActive(true);
		var polling = new GameObject("FriendInvitePanel").AddComponent<FriendInvitePanel>();

		polling.StartPollingQuery();
		var seen = new System.Collections.Generic.List<string>();
		Run(delegate
		{
			foreach (MarQueeItem item in channel.m_UIMask.GetComponentsInChildren<MarQueeItem>())
			{
				string words = item.GetComponent<Text>().text;
				if (!seen.Contains(words)) seen.Add(words);
			}
			return seen.Count == 2;
		});

		Assert.Equal(new[] { "News:Double gold", "Event:Team cup" }, seen);
	}

	// The polling turns the special channel's notice off (specialID 0): that notice leaves the ready list.
	[Fact]
	public void SpecialMarqueeTurnedOffStopsLooping()
	{
		StartLobby();
		LocalPlayerDatabase.ReadyMarquees.Clear();
		var marquee = UiClassesTests.UIObject("MarqueeManager").AddComponent<MarqueeManager>();
		marquee.SyncSpecialChannel(5);
		var special = new MarqueeInfo { marqueeID = 5, loops = 999999, channel = 1 };
		LocalPlayerDatabase.ReadyMarquees.Add(special);

		marquee.SyncSpecialChannel(0);
		Assert.Equal(0, special.loops);
	}

	[Fact]
	public void MailListShowsTwoMailsAndCollectingClaimsTheAttachment()
	{
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		StartLobby(
			"HttpRequestMailParcel",
			"{\"errorCode\":0,\"systemParcel\":{\"maxID\":2,\"lastTime\":" + now + ",\"typeID\":0,\"mails\":[" +
			"{\"mailID\":1,\"typeID\":0,\"title\":\"Gift\",\"content\":\"\",\"sendTime\":" + now + ",\"expireTime\":" + (now + 3 * 86400) +
			",\"status\":0,\"mailType\":1,\"items\":[{\"itemID\":1,\"itemCount\":1}]}," +
			"{\"mailID\":2,\"typeID\":0,\"title\":\"Hello\",\"content\":\"\",\"sendTime\":" + (now - 60) + ",\"expireTime\":" + (now + 3 * 86400) +
			",\"status\":0,\"mailType\":0,\"items\":[]}]}," +
			"\"privateParcel\":{\"maxID\":0,\"lastTime\":0,\"typeID\":1,\"mails\":[]}}",
			"HttpRequestMailContent",
			"{\"errorCode\":0,\"mailID\":1,\"typeID\":0,\"content\":\"Your gift\",\"status\":1,\"url\":\"\"}");
		var page = UiClassesTests.UIObject("MailUI");
		page.SetActive(false);
		page.AddComponent<UIPage>();
		page.AddComponent<MailUI>();
		var list = page.AddComponent<MailListUI>();
		var mailContent = UiClassesTests.Child<MailContentUI>(page, "MailContent");
		mailContent.m_ItemsGroupContent.gameObject.AddComponent<UIBlockBatching>();
		mailContent.m_CollectButton.gameObject.AddComponent<UIStateItem>().m_Items = new System.Collections.Generic.List<GameObject> { UiClassesTests.UIObject("Collect"), UiClassesTests.UIObject("Collected") };
		CommonRewardPopupUI reward = mailContent.m_RewardPopup;
		reward.gameObject.SetActive(false);
		reward.gameObject.AddComponent<UIPopup>();
		reward.m_ItemTemplate.gameObject.AddComponent<TweenScale>();
		reward.m_ItemTemplate.gameObject.AddComponent<CommonRewardDropItem>();
		mailContent.m_StaticItemPre.AddComponent<DropItemUI>();
		mailContent.m_StaticItemPre.AddComponent<MailStaticItem>();
		UiClassesTests.UIObject("Elements").transform.SetParent(mailContent.m_StaticItemPre.transform, false);
		var rows = UiClassesTests.Child<UIBlockBatching>(list.m_ScrollRect.gameObject, "Content");
		list.m_ScrollRect.content = (RectTransform)rows.transform;
		var entry = UiClassesTests.Child<MailEntry>(page, "MailEntry");
		entry.gameObject.AddComponent<Toggle>();
		UiClassesTests.UIObject("Elements").transform.SetParent(entry.transform, false);
		UnityEngine.Object.DestroyImmediate(entry.m_MailContent.gameObject);
		entry.m_MailContent = mailContent;
		list.m_EntryTemplate = entry.gameObject;

		UILobby.Current.GoToPage(page.GetComponent<UIPage>());
		GameObject shown = UILobby.Current.CurrentPage().gameObject;
		rows = shown.GetComponent<MailListUI>().m_ScrollRect.content.GetComponent<UIBlockBatching>();
		mailContent = shown.GetComponentInChildren<MailContentUI>();
		Run(() => rows.m_ActiveObjects.Count == 2);

		MailEntry gift = rows.m_ActiveObjects[0].GetComponent<MailEntry>();
		Assert.Equal("Gift", gift.m_Title.text);
		Assert.Equal("Hello", rows.m_ActiveObjects[1].GetComponent<MailEntry>().m_Title.text);
		Assert.True(gift.m_RedPoint.activeSelf);

		// the entry's toggle, wired to the entry in the prefab
		gift.GetComponent<Toggle>().onValueChanged.AddListener(gift.OnToggleValueChanged);
		UIInput.Click(gift.gameObject);
		Run(() => mailContent.m_MailContent.text == "Your gift");
		Assert.Equal("Gift", mailContent.m_Title.text);
		Assert.False(gift.m_RedPoint.activeSelf);
		Assert.True(mailContent.m_CollectButton.interactable);
		DropItemUI attachment = mailContent.m_ItemsGroupContent.GetComponent<UIBlockBatching>().m_ActiveObjects[0].GetComponent<DropItemUI>();
		Assert.Equal("DropItem 1", attachment.m_ItemName.text);

		UIInput.Click(mailContent.m_CollectButton.gameObject);
		Run(() => !mailContent.m_CollectButton.interactable);
		Assert.Equal(MailStatus.ReadClaimed, LocalPlayerDatabase.MailParcel.systemParcel.Find(1).status);
		Assert.Equal(1, mailContent.m_CollectButton.GetComponent<UIStateItem>().State);
		var rewardShown = UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>();
		Assert.Equal("DropItem 1", rewardShown.m_ItemContainer.GetComponentInChildren<CommonRewardDropItem>().m_ItemName.text);
	}

	// The system mails of a mail parcel answer (maxID the highest), each a title.
	static string MailParcel(params string[] titles)
	{
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		string mails = "";
		for (int i = 0; i < titles.Length; i++)
			mails += (i > 0 ? "," : "") + "{\"mailID\":" + (i + 1) + ",\"typeID\":0,\"title\":\"" + titles[i] + "\",\"sendTime\":" + now + ",\"expireTime\":" + (now + 86400) + ",\"items\":[]}";
		return "{\"systemParcel\":{\"maxID\":" + titles.Length + ",\"lastTime\":" + now + ",\"mails\":[" + mails + "]},\"privateParcel\":{\"typeID\":1,\"mails\":[]}}";
	}

	// The mail page asks again with the highest ids it has and MailParcel.Update appends the answer: reopened after
	// a new mail came, it lists the new one beside the earlier ones, each once.
	[Fact]
	public void MailPageReopenedAddsTheNewMailOnly()
	{
		try
		{
			UnionTests.Boot("HttpRequestMailParcel", MailParcel("Gift", "Hello"));
			Run(() => LocalPlayerDatabase.MailParcel != null);   // the lobby's own ask at its start, answered
			UnionTests.Until("Content/20/m_Title \"Hello\"", "key Escape", "click m_MailButton");
			File.WriteAllText(Path.Combine(UnionTests.DataDir, "HttpRequestMailParcel.json"), MailParcel("Gift", "Hello", "News"));
			UnionTests.Until("m_MailButton [button]", "key Escape");
			string screen = UnionTests.Until("Content/30/m_Title \"News\"", "click m_MailButton");
			Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(screen, "m_ScrollRect/Content/[0-9]+/m_Title").Count);
		}
		finally
		{
			GameServer.Server.Stop();
			PlayerLoopHost.RegisterScene("Lobby", delegate { });   // the player's lobby goes as Dispose's scene change takes it
		}
	}
}
