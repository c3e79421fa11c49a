using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using GameMessages;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Button = UnityEngine.UI.Button;

// The social jobs (friends, personal space, photos, notes, flowers, share) as the lobby joins them: the page
// entered through UILobby, its buttons clicked, its requests answered by the game server stand-in, with the
// items from JSON files in a --data folder.
[Collection("UILobby.Current")]
public class SocialTests : IDisposable
{
	readonly float m_HttpTimeout = GameHttpManager.m_Timeout;

	readonly string m_Data = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid().ToString("N"));

	public SocialTests()
	{
		Directory.CreateDirectory(m_Data);
	}

	public void Dispose()
	{
		GameServer.Server.Stop();
		GameHttpManager.Inst = null;
		GameHttpManager.m_Timeout = m_HttpTimeout;
		OfflineManager.Inst.IsOffline = true;
		PlayerLoopHost.Reset();
		Directory.Delete(m_Data, true);
	}

	// An answer the stand-in gives, as a --data folder holds it.
	void Answer(string message, string json)
	{
		File.WriteAllText(Path.Combine(m_Data, message + ".json"), json);
	}

	// A fresh engine, the lobby, a logged-in player, GameSettings, and the HTTP manager pointed at the stand-in.
	void StartLobby()
	{
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		string url = GameServer.Server.Start(0, m_Data);
		var login = new HttpResponseLogin();
		login.roleID = 7;
		LocalPlayerDatabase.LoginInfo = login;
		var player = new HttpResponsePlayerInfo();
		player.publicInfo = new PlayerPublicInfo();
		player.publicInfo.name = "tester";
		LocalPlayerDatabase.PlayerInfo = player;
		LocalPlayerDatabase.Settings = new HttpResponseSettings();
		LocalPlayerDatabase.Follows = null;
		UiClassesTests.MakeLobby();
		UILobby.Current.m_TipsBox.m_TipsItemTemplate.AddComponent<RectTransform>();
		UILobby.Current.m_TipsBox.m_TipsItemTemplate.AddComponent<Text>();
		OfflineManager.Inst.IsOffline = false; // logged in online
		LoadTables();
		HeadIcons.Inst = null;
		new GameObject("HeadIcons").AddComponent<HeadIcons>();
		GameHttpManager.Inst = null;
		GameHttpManager.m_Timeout = 600f; // the frames below run faster than real time
		new GameObject("GameHttpManager").AddComponent<GameHttpManager>().URL = url;
		GameMessageRoute.Initialize("<route name=\"" + url + "\"><server url=\"" + url + "\" ip=\"127.0.0.1\" /></route>");
	}

	// The shipped tables, loaded as the loading scene does (the player's GameSettings holds them).
	static void LoadTables()
	{
		GameSettings.Inst = null;
		GameSettings settings = new GameObject("GameSettings").AddComponent<GameSettings>();
		foreach (FieldInfo f in typeof(GameSettings).GetFields())
		{
			if (f.FieldType == typeof(DynamicTextAsset))
			{
				var table = new DynamicTextAsset();
				table.m_Initial = Resources.Load<TextAsset>("Tables/" + f.Name.Substring(2));
				f.SetValue(settings, table);
			}
		}
		settings.ReLoadLocalResources();
	}

	static void RunUntil(Func<bool> done)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(10);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			PlayerLoopHost.Step(1f / 30f);
			Thread.Sleep(1);
		}
	}

	// The newest tip the lobby shows (its tips box holds the tips after its empty item template).
	static string LastTip()
	{
		Transform box = UILobby.Current.m_TipsBox.transform;
		for (int i = box.childCount - 1; i >= 0; i--)
		{
			Text tip = box.GetChild(i).GetComponent<Text>();
			if (tip != null && !string.IsNullOrEmpty(tip.text))
			{
				return tip.text;
			}
		}
		return null;
	}

	// A hidden holder for prefabs the pages instantiate (active themselves, as a prefab asset is).
	static GameObject Prefabs()
	{
		var holder = new GameObject("Prefabs");
		holder.SetActive(false);
		return holder;
	}

	static T Page<T>(string name) where T : Component
	{
		var go = UiClassesTests.UIObject(name);
		go.SetActive(false);
		go.AddComponent<UIPage>();
		return go.AddComponent<T>();
	}

	// 1. Follow, fans and search: the fans tab lists the fans the server gives; an empty search is refused;
	// a fan is followed back from its row (a friend then), and the follow is cancelled after the message box.
	[Fact]
	public void SocialFansTabListsFansThatAreFollowedAndCancelledAndAnEmptySearchIsRefused()
	{
		Answer("HttpResponseRelationCount", "{\"errorCode\":0,\"followNum\":0,\"fansNum\":2,\"friendNum\":0}");
		Answer("HttpResponseFansDetails", "{\"errorCode\":0,\"roleID\":[2000011,2000012],\"publicInfos\":[{\"name\":\"ann\"},{\"name\":\"bob\"}],\"flowers\":[3,40000],\"gameMode\":[0,0],\"status\":[\"\",\"\"]}");
		Answer("HttpResponseFollow", "{\"errorCode\":0,\"friend\":true}");
		StartLobby();
		LocalPlayerDatabase.PlayerInfo.fansNum = 2; // as the login's player info gives it
		Localization.TipsInvalidName = "Enter a name";
		Localization.TipsFollowSuccess = "Following {0}";
		Localization.TipsFollowCancel = "Unfollowed {0}";
		SocialUI social = Page<SocialUI>("SocialUI");
		var tab = UiClassesTests.Child<UITabButton>(social.gameObject, "FansTab");
		SocialViewUI fans = UiClassesTests.Child<SocialViewUI>(social.gameObject, "Fans");
		fans.m_FollowType = FollowType.FANS;
		var row = fans.m_ItemTemplate.AddComponent<FansItem>();
		row.m_Grade.m_GodlyGrade.AddComponent<Image>(); // the grade prefab's title image
		tab.m_TabContent = fans.gameObject;
		social.m_TabPage.m_Buttons.Add(tab);

		UILobby.Current.GoToPage(social.GetComponent<UIPage>());
		fans = UILobby.Current.CurrentPage().GetComponentInChildren<SocialViewUI>();
		RunUntil(() => fans.m_Content.childCount == 2 && LocalPlayerDatabase.Follows != null);

		Assert.Equal("ann", fans.m_Content.GetChild(0).GetComponent<FansItem>().m_AccountName.text);
		Assert.Equal("bob", fans.m_Content.GetChild(1).GetComponent<FansItem>().m_AccountName.text);

		fans.m_SearchAccountName.text = "";
		fans.OnClickSearch();
		Assert.Equal("Enter a name", LastTip());
		Assert.Equal(2, fans.m_Content.childCount);

		FollowStateItem follow = fans.m_Content.GetChild(0).GetComponent<FansItem>().m_FollowStatus;
		Assert.True(follow.m_ToFollowStatus.activeSelf);
		follow.OnFollowClicked();
		RunUntil(() => follow.m_MutualStatus.activeSelf);
		Assert.False(follow.m_ToFollowStatus.activeSelf);
		Assert.Equal("Following ann", LastTip());
		Assert.Equal(1, LocalPlayerDatabase.PlayerInfo.friendNum);

		follow.OnCancelFollowClicked();
		UILobby.Current.CurrentPopup().GetComponent<UIMessageBox>().OnConfirm();
		RunUntil(() => follow.m_ToFollowStatus.activeSelf);
		Assert.Equal("Unfollowed ann", LastTip());
		Assert.Equal(0, LocalPlayerDatabase.PlayerInfo.followNum);
	}

	// 1. Proposed friends: the players met in a game come ticked; unticking one leaves one to follow and its
	// bonus. (Confirming sends HttpRequestBatchFollow; its reward popup needs drop item 1 to be the coins, which
	// the shipped DropItemTable lacks.)
	[Fact]
	public void ProposedFriendsCountTheTickedPlayersAndTheirBonus()
	{
		StartLobby();
		ProposedFriendsUI proposed = Page<ProposedFriendsUI>("ProposedFriendsUI");
		var items = new[] { UiClassesTests.Child<ProposedFriendItem>(proposed.gameObject, "Friend0"), UiClassesTests.Child<ProposedFriendItem>(proposed.gameObject, "Friend1") };
		SetField(proposed, "m_FriendItems", items);
		foreach (ProposedFriendItem item in items)
		{
			item.avatar.m_GradeItem.m_GodlyGrade.AddComponent<Image>(); // the grade prefab's title image
		}
		((CommonRewardPopupUI)GetField(proposed, "m_RewardPopupPrefab")).gameObject.SetActive(false); // a popup prefab
		var confirm = (Button)GetField(proposed, "m_ConfirmButton");
		confirm.targetGraphic = confirm.gameObject.AddComponent<Image>();
		UILobby.Current.GoToPage(proposed.page);
		proposed = UILobby.Current.CurrentPage().GetComponent<ProposedFriendsUI>();
		var ann = new PlayerPublicInfo();
		ann.name = "ann";
		var bob = new PlayerPublicInfo();
		bob.name = "bob";

		proposed.Set(new uint[] { 2000011, 2000012 }, new[] { ann, bob });
		Assert.Equal("2", ((Text)GetField(proposed, "m_FollowCountLabel")).text);
		UIInput.Click(proposed.transform.Find("Friend1").gameObject);
		Assert.Equal("1", ((Text)GetField(proposed, "m_FollowCountLabel")).text);
		Assert.Equal("20", ((Text)GetField(proposed, "m_FollowBonusLabel")).text);
	}

	// An inspector value of a private serialized field, as the prefab sets it.
	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static object GetField(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	// 2. Personal space: another player's space button asks the server for that player and opens the space
	// page on that player's home.
	[Fact]
	public void PlayerSpaceButtonOpensTheOtherPlayersSpace()
	{
		Answer("HttpResponsePlayerInfo", "{\"errorCode\":0,\"fansNum\":5,\"followNum\":3,\"publicInfo\":{\"name\":\"ann\"}}");
		StartLobby();
		Localization.PlayerSpaceFormat = "{0}'s space";
		MySpaceUI space = Page<MySpaceUI>("MySpaceUI");
		var tab = UiClassesTests.Child<UITabButton>(space.gameObject, "HomeTab");
		var anchor = UiClassesTests.Child<MySpaceTabPageAnchor>(space.gameObject, "Home");
		// the space's tab page prefab (the home tab's MySpaceHome draws the snake preview, which needs rendering)
		anchor.m_MySpaceTabPage = UiClassesTests.Child<MySpaceTabPage>(Prefabs(), "TabPage");
		tab.m_TabContent = anchor.gameObject;
		space.m_TabPage.m_Buttons.Add(tab);
		var button = UiClassesTests.UIObject("SpaceButton").AddComponent<PlayerSpaceButton>();
		button.m_MySpaceUI = space.GetComponent<UIPage>();
		button.m_PlayerDetailUI = null;
		button.SetPlayerID(2000011); // ids up to 1000000 are the game's NPCs

		UIInput.Click(button.gameObject);
		RunUntil(() => UILobby.Current.CurrentPage() != null);
		PlayerLoopHost.Step(1f / 30f);

		MySpaceUI shown = UILobby.Current.CurrentPage().GetComponent<MySpaceUI>();
		Assert.Equal(2000011u, shown.OtherPlayerID);
		Assert.Equal("ann's space", shown.m_Title.text);
		Assert.NotNull(shown.GetComponentInChildren<MySpaceTabPage>());
	}

	// 4. Notes board: the own board lists the notes; an empty note is refused, a written one is sent and shown,
	// then deleted from its "more" menu; the board's permission is changed.
	[Fact]
	public void NoteBoardListsWritesDeletesAndChangesPermission()
	{
		Answer("HttpResponseNoteBoard", "{\"errorCode\":0,\"msgNum\":2,\"tops\":[],\"hots\":[],\"normals\":[" +
			"{\"id\":1,\"writerID\":11,\"content\":\"first\",\"headInfo\":{\"name\":\"ann\"}}," +
			"{\"id\":2,\"writerID\":12,\"content\":\"second\",\"headInfo\":{\"name\":\"bob\"}}]}");
		Answer("HttpResponseWriteNote", "{\"errorCode\":0,\"normal\":{\"id\":3,\"writerID\":7,\"content\":\"hello\",\"headInfo\":{\"name\":\"tester\"}}}");
		StartLobby();
		Localization.SpaceNoteNum = "{0} notes";
		Localization.SpaceNoteSendEmptyTip = "Write something";
		var tab = UiClassesTests.UIObject("MySpaceNote");
		tab.SetActive(false);
		MySpaceNoteBoardPage board = tab.AddComponent<MySpaceNote>().m_BoardPage;
		// the prefab's send button, scroll view and note row
		UiClassesTests.Child<Text>(board.m_SendBtn.gameObject, "Text");
		UiClassesTests.Child<Text>(UiClassesTests.Child<Image>(board.m_SendBtn.gameObject, "InactiveImage").gameObject, "Text");
		board.m_ScrollRect.viewport = UiClassesTests.Child<RectTransform>(board.m_ScrollRect.gameObject, "Viewport");
		MySpaceNoteItem row = board.m_NoteItemPrefab;
		row.m_AccountNameText.gameObject.AddComponent<ShowVipInfo>();
		Transform quote = UiClassesTests.Child<RectTransform>(row.gameObject, "Quote"); // the row's quote box
		row.m_QuoteText.transform.SetParent(quote, false);
		row.m_RefSex = UiClassesTests.Child<UIStateImage>(quote.gameObject, "RefSex");
		board.m_ReplyPage.gameObject.SetActive(false); // a popup prefab
		board.m_NoteItemPrefab.m_MoreMenu = board.m_MoreMenu; // the rows share the board's "more" menu
		board.m_PermissionMenu.AddComponent<CanvasGroup>();
		board.m_PermissionOptionsText = new[] { PermissionOption(board, "Everyone"), PermissionOption(board, "Friends") };
		tab.SetActive(true);
		tab.GetComponent<MySpaceNote>().UseOtherPlayerInfo(0, null);

		RunUntil(() => board.m_BlockBatching.m_ActiveObjects.Count == 2);
		Assert.Equal("first", board.m_BlockBatching.m_ActiveObjects[0].GetComponent<MySpaceNoteItem>().m_MessageText.text);
		Assert.Equal("2 notes", board.m_NoteNumText.text);

		UIInput.Type(board.m_InputField.gameObject, "   ");
		board.OnSendNote();
		Assert.Equal("Write something", LastTip());

		UIInput.Type(board.m_InputField.gameObject, "hello");
		board.OnSendNote();
		RunUntil(() => board.m_BlockBatching.m_ActiveObjects.Count == 3);
		MySpaceNoteItem written = board.m_BlockBatching.m_ActiveObjects[2].GetComponent<MySpaceNoteItem>();
		Assert.Equal("hello", written.m_MessageText.text);
		Assert.Equal("3 notes", board.m_NoteNumText.text);

		Assert.True(written.gameObject.activeSelf);
		written.OnMoreBtn();
		UIInput.Click(board.m_MoreMenu.m_DeleteBtn.gameObject);
		RunUntil(() => !written.gameObject.activeSelf);
		Assert.Equal("2 notes", board.m_NoteNumText.text);

		board.OnClickSetPermission(1);
		RunUntil(() => board.m_ShowPermissionText.text == "Friends");
	}

	static Text PermissionOption(MySpaceNoteBoardPage board, string words)
	{
		var option = UiClassesTests.Child<Text>(UiClassesTests.Child<RectTransform>(board.m_PermissionMenu, words).gameObject, "Text");
		option.text = words;
		return option;
	}

	// 5. Flowers: the flower button asks for confirmation, sends the flower and takes its coins; without the
	// coins it is refused. The week rank lists the senders the server gives.
	[Fact]
	public void FlowerIsSentAfterConfirmingAndTheRankListsTheSenders()
	{
		Answer("HttpResponseFlowerDetails", "{\"errorCode\":0,\"roleID\":[2000011],\"flowerNum\":[9],\"publicInfo\":[{\"name\":\"ann\"}]}");
		StartLobby();
		PlayerPrefs.SetInt("FlowerAutoConfirm", 0);
		LocalPlayerDatabase.Settings.flowerCostCoin = 10;
		LocalPlayerDatabase.PlayerInfo.gold = 15;
		Localization.TipsFlowerSent = "Sent to {0}";
		Localization.TipsNoEnoughMoney = "Not enough {0}";
		Localization.Coin = "coins";
		var confirm = UiClassesTests.UIObject("FlowerConfirmUI");
		confirm.SetActive(false);
		confirm.AddComponent<UIPopup>();
		confirm.AddComponent<FlowerConfirmUI>();
		var flower = UiClassesTests.UIObject("FlowerButton");
		flower.SetActive(false);
		UiClassesTests.Child<Button>(flower, "Button");
		FlowerButton button = flower.AddComponent<FlowerButton>();
		button.m_FlowerConfirmUI = confirm.GetComponent<UIPopup>();
		flower.SetActive(true);
		button.SetFlowerInfo(2000011, "ann");

		UIInput.Click(flower.transform.GetChild(0).gameObject);
		FlowerConfirmUI shown = UILobby.Current.CurrentPopup().GetComponent<FlowerConfirmUI>();
		shown.OnConfirmedClicked();
		RunUntil(() => LocalPlayerDatabase.PlayerInfo.gold == 5);
		Assert.Equal("Sent to ann", LastTip());

		UIInput.Click(flower.transform.GetChild(0).gameObject);
		Assert.Equal("Not enough coins", LastTip());
		Assert.Null(UILobby.Current.CurrentPopup());

		LocalPlayerDatabase.PlayerInfo.flowerSenderWeekNum = 1;
		var rankObject = UiClassesTests.UIObject("WeekRank");
		rankObject.SetActive(false);
		FlowerRankUI rank = rankObject.AddComponent<FlowerRankUI>();
		rank.m_RankType = FlowerRankUI.RankType.Week;
		rank.m_ItemTemplate.m_AccountName.gameObject.AddComponent<ShowVipInfo>();
		rankObject.SetActive(true);
		RunUntil(() => rank.m_Content.childCount == 1);
		FlowerRankItem row = rank.m_Content.GetChild(0).GetComponent<FlowerRankItem>();
		Assert.Equal("ann", row.m_AccountName.text);
		Assert.EndsWith(" 9", row.m_FlowerNum.text);
	}

	// 6. Share: claiming the share reward for another account refuses a wrong phone number, sends a right one,
	// then refreshes the share info (HttpRequestShareInfo) and closes.
	[Fact]
	public void ReGetShareRewardRefusesAWrongPhoneAndClaimsWithARightOne()
	{
		Answer("HttpResponseShareInfo", "{\"errorCode\":0,\"todayGetShareReward\":1,\"allCanGetShareReward\":3,\"allGetShareReward\":20}");
		StartLobby();
		LocalPlayerDatabase.ShareInfo = null;
		Localization.TipsInvalidPhone = "Wrong phone";
		Localization.TipsReGetRewardSuccess = "Reward claimed";
		var prefab = UiClassesTests.UIObject("ReGetShareRewardUI");
		prefab.SetActive(false);
		prefab.AddComponent<UIPopup>();
		prefab.AddComponent<ReGetShareRewardUI>();
		UILobby.Current.Popup(prefab.GetComponent<UIPopup>());
		ReGetShareRewardUI ui = UILobby.Current.CurrentPopup().GetComponent<ReGetShareRewardUI>();
		ui.m_OtherAccountName.text = "friend";

		ui.m_OtherPhone.text = "123";
		ui.ReGetShareReward();
		Assert.Equal("Wrong phone", LastTip());

		ui.m_OtherPhone.text = "13800138000";
		ui.ReGetShareReward();
		RunUntil(() => LocalPlayerDatabase.ShareInfo != null && LocalPlayerDatabase.ShareInfo.allGetShareReward == 20);
		Assert.Equal("Reward claimed", LastTip());
		Assert.Null(UILobby.Current.CurrentPopup());
	}

	// 3. Photos: the own photo page lists the photos; a picked image is uploaded (start, the two posts to the
	// URLs the answer gives, end) and the list is asked for again.
	[Fact]
	public void PhotoPageListsThePhotosAndUploadsAPickedImage()
	{
		using (var files = new FileHost())
		{
			string photo = "\"" + files.Url + "p1.jpg\"";
			Answer("HttpResponsePhotoList", "{\"errorCode\":0,\"id\":[1,2],\"iconURL\":[" + photo + "," + photo + "],\"fullURL\":[" + photo + "," + photo +
				"],\"reviewState\":[2,2],\"praisedTimes\":[0,0],\"scanedTimes\":[0,0],\"isPraised\":[false,false]}");
			Answer("HttpResponseStartUploadPhoto", "{\"errorCode\":0,\"id\":5,\"sign\":\"signed\",\"uploadIconURL\":\"" + files.Url + "icon\",\"uploadFullURL\":\"" + files.Url + "full\"}");
			StartLobby();
			Localization.TipsPhotoUploaded = "Photo uploaded";
			RemoteTextureManager.Inst = null;
			new GameObject("RemoteTextureManager").AddComponent<RemoteTextureManager>();
			GameUploadManager.Inst = null;
			new GameObject("GameUploadManager").AddComponent<GameUploadManager>();
			var page = UiClassesTests.UIObject("MyPhotoUI");
			page.SetActive(false);
			MyPhotoUI photos = page.AddComponent<MyPhotoUI>();
			photos.m_PrasiedIcon.AddComponent<UIStateImage>();
			UiClassesTests.Child<Text>(photos.m_PrasiedButton, "Text");
			UiClassesTests.Child<Text>(photos.m_ScanedButtom, "Text");
			MyPhotoUI.ItemParams item = photos.m_ItemParams;
			item.m_Template = UiClassesTests.Child<UISelectableButton>(page, "PhotoItem");
			item.m_Icon = UiClassesTests.Child<RemoteTexture>(item.m_Template.gameObject, "Icon");
			photos.m_ItemParams = item;
			photos.UploadPhotoLimitSize = 100;
			page.SetActive(true);
			photos.UseOtherPlayerInfo(0, null);

			RunUntil(() => photos.m_ItemContainer.childCount == 2 && files.Gets.Contains("/p1.jpg"));
			Assert.True(photos.m_NotEmpty.activeSelf);
			RunUntil(() => photos.m_Photo.GetTexture() != null); // the selected photo, loaded from its host

			AndroidImagePicker.OnImageLoad("picked.png", new Texture2D(400, 400));
			RunUntil(() => UILobby.Current.m_TipsBox.transform.childCount > 1 && LastTip() == "Photo uploaded");
			Assert.Equal(new[] { "/icon signed", "/full signed" }, files.Posts.ToArray());
		}
	}

	// 3. Photos of another player: reporting the shown photo needs a reason, then sends the report and closes.
	[Fact]
	public void AnotherPlayersPhotoIsReportedOnlyWithAReason()
	{
		Answer("HttpResponsePhotoList", "{\"errorCode\":0,\"id\":[4],\"iconURL\":[\"\"],\"fullURL\":[\"\"],\"reviewState\":[2],\"praisedTimes\":[0],\"scanedTimes\":[0],\"isPraised\":[false]}");
		StartLobby();
		Localization.HaveToChooseReportPhotoReason = "Choose a reason";
		Localization.TipsReportSuccessed = "Reported";
		var page = UiClassesTests.UIObject("MyPhotoUI");
		page.SetActive(false);
		MyPhotoUI photos = page.AddComponent<MyPhotoUI>();
		photos.m_PrasiedIcon.AddComponent<UIStateImage>();
		MyPhotoUI.ItemParams item = photos.m_ItemParams;
		item.m_Template = UiClassesTests.Child<UISelectableButton>(page, "PhotoItem");
		item.m_Icon = UiClassesTests.Child<RemoteTexture>(item.m_Template.gameObject, "Icon");
		photos.m_ItemParams = item;
		UiClassesTests.Child<Text>(photos.m_PrasiedButton, "Text");
		UiClassesTests.Child<Text>(photos.m_ScanedButtom, "Text");
		photos.m_TopButtonPanel.AddComponent<CanvasGroup>();
		photos.m_ReportBoxUI.gameObject.AddComponent<UIPopup>();
		photos.m_ReportBoxUI.gameObject.SetActive(false); // a popup prefab
		page.SetActive(true);
		var other = new HttpResponsePlayerInfo();
		other.publicInfo = new PlayerPublicInfo();
		other.publicInfo.name = "ann";
		photos.UseOtherPlayerInfo(2000011, other);
		RunUntil(() => photos.m_ItemContainer.childCount == 1);
		Assert.True(photos.m_ReportButton.activeSelf);

		photos.OpenReportBoxUI();
		ReportBoxUI report = UILobby.Current.CurrentPopup().GetComponent<ReportBoxUI>();
		report.SendReportPhotoMsg();
		Assert.Equal("Choose a reason", LastTip());
		report.SelectReportReson(2);
		report.SendReportPhotoMsg();
		RunUntil(() => LastTip() == "Reported");
		Assert.Null(UILobby.Current.CurrentPopup());
	}

	// The photo host the start-upload answer names, on 127.0.0.1: takes the posted images, serves a photo.
	sealed class FileHost : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();

		public readonly List<string> Posts = new List<string>();

		public readonly List<string> Gets = new List<string>();

		public string Url { get; private set; }

		public FileHost()
		{
			var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			new Thread(Listen) { IsBackground = true }.Start();
		}

		void Listen()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				byte[] answer = new byte[] { 1, 2, 3 };
				if (context.Request.HttpMethod == "GET")
				{
					lock (Gets)
					{
						Gets.Add(context.Request.Url.AbsolutePath);
					}
				}
				if (context.Request.HttpMethod == "POST")
				{
					lock (Posts)
					{
						Posts.Add(context.Request.Url.AbsolutePath + " " + context.Request.Headers["Authorization"]);
					}
					answer = System.Text.Encoding.UTF8.GetBytes("{\"code\":0,\"message\":\"\"}");
				}
				context.Response.ContentLength64 = answer.Length;
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			m_Listener.Close();
		}
	}
}
