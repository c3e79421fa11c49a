using System;
using System.Collections.Generic;
using System.IO;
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
	/// <summary>
	/// The static timeout is read when the instance is made, before StartLobby raises it to 600, so
	/// Dispose can put back the value it had.
	/// </summary>
	readonly float m_HttpTimeout = GameHttpManager.m_Timeout;

	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own answer folder.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid().ToString("N"));

	public SocialTests()
	{
		Directory.CreateDirectory(m_Data);
	}

	/// <summary>
	/// The static state StartLobby changes is put back here, because the tests of this collection
	/// share UILobby.Current.
	/// </summary>
	public void Dispose()
	{
		GameServer.Server.Stop();
		GameHttpManager.Inst = null;
		GameHttpManager.m_Timeout = m_HttpTimeout;
		// StartLobby sets this false for the logged-in player, and a later test must not start
		// from that.
		OfflineManager.Inst.IsOffline = true;
		PlayerLoopHost.Reset();
		Directory.Delete(m_Data, true);
	}

	// An answer the stand-in gives, as a --data folder holds it.
	void Answer(string message, string json)
	{
		// The file is named after the response message, so a second answer for the same message
		// replaces the first.
		File.WriteAllText(Path.Combine(m_Data, message + ".json"), json);
	}

	// A fresh engine, the lobby, a logged-in player, GameSettings, and the HTTP manager pointed at the stand-in.
	void StartLobby()
	{
		// The engine is reset first, so no object from an earlier test's lobby is left when this
		// one is built.
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		// The URL returned is used for both the HTTP manager and the message route below.
		string url = GameServer.Server.Start(0, m_Data);
		var login = new HttpResponseLogin();
		// Role 7 is the writerID of the note the write-note answer gives, so that note is the
		// player's own.
		login.roleID = 7;
		LocalPlayerDatabase.LoginInfo = login;
		LocalPlayerDatabase.PlayerInfo = JsonUtility.FromJson<HttpResponsePlayerInfo>("{\"publicInfo\":{\"name\":\"tester\"}}"); // as the login's answer gives it
		LocalPlayerDatabase.Settings = JsonUtility.FromJson<HttpResponseSettings>("{}"); // as the login's answer fills it
		// This is cleared so that a test waiting for Follows to be set knows the follow list
		// answer has come in.
		LocalPlayerDatabase.Follows = null;
		UiClassesTests.MakeLobby();
		// LastTip reads the Text of the tips box's children, so the item template needs a Text and
		// its RectTransform.
		UILobby.Current.m_TipsBox.m_TipsItemTemplate.AddComponent<RectTransform>();
		UILobby.Current.m_TipsBox.m_TipsItemTemplate.AddComponent<Text>();
		OfflineManager.Inst.IsOffline = false; // logged in online
		OfflinePlayTests.LoadTables();
		// Each instance is cleared so that none made on an earlier test's engine is used.
		RemoteTextureManager.Inst = null;
		GameUploadManager.Inst = null;
		GameTeamNetManager.Inst = null;
		UnityPlayer.Scenes.SocialManagers();
		HeadIcons.Inst = null;
		new GameObject("HeadIcons").AddComponent<HeadIcons>();
		GameHttpManager.Inst = null;
		// RunUntil sleeps at least 1 ms per 1/30 s frame over at most 10 s, so up to about 10000
		// frames, or about 333 s of game time, can pass. That is still under 600.
		GameHttpManager.m_Timeout = 600f; // the frames below run faster than real time
		new GameObject("GameHttpManager").AddComponent<GameHttpManager>().URL = url;
		GameMessageRoute.Initialize("<route name=\"" + url + "\"><server url=\"" + url + "\" ip=\"127.0.0.1\" /></route>");
	}

	/// <summary>
	/// The condition is checked before each frame, so one already true steps no frame. After 10 s
	/// of wall time the test fails.
	/// </summary>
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
		// The tips are searched from the last child backwards. Items with no Text or an empty
		// text, such as the template, are skipped, and null is returned when there is no tip.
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

	// 1. Follow, fans and search: the fans tab (opened from the space's fans count) lists the fans the server
	// gives; an empty search is refused; a fan is followed back from its row (a friend then), and the follow is
	// cancelled after the message box.
	[Fact]
	public void SocialFansTabListsFansThatAreFollowedAndCancelledAndAnEmptySearchIsRefused()
	{
		Answer("HttpResponseRelationCount", "{\"errorCode\":0,\"followNum\":0,\"fansNum\":2,\"friendNum\":0}");
		// The arrays go together by index: roleID[0] is ann with 3 flowers, roleID[1] is bob.
		Answer("HttpResponseFansDetails", "{\"errorCode\":0,\"roleID\":[2000011,2000012],\"publicInfos\":[{\"name\":\"ann\"},{\"name\":\"bob\"}],\"flowers\":[3,40000],\"gameMode\":[0,0],\"status\":[\"\",\"\"]}");
		// Because of friend:true, the followed fan becomes mutual, which gives m_MutualStatus and
		// a friendNum of 1.
		Answer("HttpResponseFollow", "{\"errorCode\":0,\"friend\":true}");
		StartLobby();
		LocalPlayerDatabase.PlayerInfo.fansNum = 2; // as the login's player info gives it
		Localization.TipsInvalidName = "Enter a name";
		Localization.TipsFollowSuccess = "Following {0}";
		Localization.TipsFollowCancel = "Unfollowed {0}";
		UIPage social = UnityPlayer.Scenes.SocialPrefab(UnityPlayer.Scenes.MySpacePrefab());
		// The tab is set before the page is entered, so the page opens on it.
		social.GetComponent<SocialUI>().SetActiveTab(1);

		UILobby.Current.GoToPage(social);
		SocialViewUI fans = UILobby.Current.CurrentPage().transform.Find("Fans").GetComponent<SocialViewUI>();
		// Follows was cleared in StartLobby, so its being set shows the follow list has arrived as
		// well as the two rows.
		RunUntil(() => fans.m_Content.childCount == 2 && LocalPlayerDatabase.Follows != null);

		Assert.Equal("ann", fans.m_Content.GetChild(0).GetComponent<FansItem>().m_AccountName.text);
		Assert.Equal("bob", fans.m_Content.GetChild(1).GetComponent<FansItem>().m_AccountName.text);

		UIInput.Type(fans.m_SearchAccountName.gameObject, "");
		fans.OnClickSearch();
		Assert.Equal("Enter a name", LastTip());
		// A refused empty search leaves the two listed fans in place.
		Assert.Equal(2, fans.m_Content.childCount);

		FollowStateItem follow = fans.m_Content.GetChild(0).GetComponent<FansItem>().m_FollowStatus;
		Assert.True(follow.m_ToFollowStatus.activeSelf);
		UIInput.Click(follow.m_ToFollowStatus);
		RunUntil(() => follow.m_MutualStatus.activeSelf);
		Assert.False(follow.m_ToFollowStatus.activeSelf);
		Assert.Equal("Following ann", LastTip());
		Assert.Equal(1, LocalPlayerDatabase.PlayerInfo.friendNum);

		UIInput.Click(follow.m_MutualStatus);
		// The message box is confirmed directly, with no click on its button.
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
		UILobby.Current.GoToPage(UnityPlayer.Scenes.ProposedFriendsPrefab());
		ProposedFriendsUI proposed;
		proposed = UILobby.Current.CurrentPage().GetComponent<ProposedFriendsUI>();
		var ann = new PlayerPublicInfo();
		ann.name = "ann";
		var bob = new PlayerPublicInfo();
		bob.name = "bob";

		proposed.Set(new uint[] { 2000011, 2000012 }, new[] { ann, bob });
		// The count labels are private, so they are read by reflection.
		Assert.Equal("2", ((Text)GetField(proposed, "m_FollowCountLabel")).text);
		UIInput.Click(proposed.transform.Find("Friend1").gameObject);
		// With Friend1 unticked, one player of the two is left to follow.
		Assert.Equal("1", ((Text)GetField(proposed, "m_FollowCountLabel")).text);
		Assert.Equal("20", ((Text)GetField(proposed, "m_FollowBonusLabel")).text);
	}

	/// <summary>
	/// This reads a private instance field. GetField returns null for a wrong name, so GetValue
	/// then throws NullReferenceException.
	/// </summary>
	static object GetField(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	// 2. Personal space: a search row's space button shows that player's detail popup, whose space button asks
	// the server for that player and opens the space page on that player's home, with the counts it gives.
	[Fact]
	public void PlayerSpaceButtonOpensTheOtherPlayersSpace()
	{
		Answer("HttpResponseSearchAccount", "{\"errorCode\":0,\"roleID\":[2000011],\"publicInfos\":[{\"name\":\"ann\"}],\"gameMode\":[0],\"status\":[0]}");
		// The answer has followNum 3 and fansNum 5. The home page's m_Follow and m_Fans are
		// checked against these below.
		Answer("HttpResponsePlayerInfo", "{\"errorCode\":0,\"fansNum\":5,\"followNum\":3,\"publicInfo\":{\"name\":\"ann\"}}");
		StartLobby();
		Localization.PlayerSpaceFormat = "{0}'s space";
		UIPage social = UnityPlayer.Scenes.SocialPrefab(UnityPlayer.Scenes.MySpacePrefab());
		social.GetComponent<SocialUI>().SetActiveTab(2);
		UILobby.Current.GoToPage(social);
		SocialViewUI search = UILobby.Current.CurrentPage().transform.Find("Search").GetComponent<SocialViewUI>();
		UIInput.Type(search.m_SearchAccountName.gameObject, "ann");
		UIInput.Click(search.transform.Find("SearchButton").gameObject);
		RunUntil(() => search.m_Content.childCount == 1);

		UIInput.Click(search.m_Content.GetChild(0).GetComponent<SearchItem>().m_PlayerSpaceButton.gameObject);
		RunUntil(() => UILobby.Current.CurrentPopup() != null);
		PlayerDetailUI detail = UILobby.Current.CurrentPopup().GetComponent<PlayerDetailUI>();
		PlayerLoopHost.Step(1f / 30f);
		Assert.Equal("ann", detail.m_PlayerInfo.m_AccountName.text);
		UIInput.Click(detail.m_PlayerSpaceButton.gameObject);
		RunUntil(() => UILobby.Current.CurrentPage().GetComponent<MySpaceUI>() != null);
		PlayerLoopHost.Step(1f / 30f);

		MySpaceUI shown = UILobby.Current.CurrentPage().GetComponent<MySpaceUI>();
		// This is the role ID the search answer gave ann.
		Assert.Equal(2000011u, shown.OtherPlayerID);
		Assert.Equal("ann's space", shown.m_Title.text);
		MySpaceHome home = shown.GetComponentInChildren<MySpaceHome>();
		Assert.Equal("3", home.m_Follow.text);
		Assert.Equal("5", home.m_Fans.text);
	}

	// 2. The own space's description: typed, it is saved with the server when the edit ends, and shown on coming
	// back to the home tab.
	[Fact]
	public void TheOwnSpaceDescriptionTypedIsSavedAndShownOnComingBack()
	{
		UnionTests.Boot();
		UnionTests.Until("MySpaceHome(Clone)/m_Description [input \"\"]", "click m_AccountIcon");
		UnityPlayer.Commands.Run("type m_Description Hello there");
		UnityPlayer.Commands.Run("click PhotoTab");
		RunUntil(() => Array.Exists(UnionTests.ReceivedSinceBoot(), m => m.StartsWith("HttpRequestChangeDescription ") && m.Contains("Hello there")));
		UnionTests.Until("MySpaceHome(Clone)/m_Description [input \"Hello there\"]", "click HomeTab");
	}

	// 4. Notes board: the own board lists the notes; an empty note is refused, a written one is sent and shown,
	// then deleted from its "more" menu; the board's permission is changed.
	[Fact]
	public void NoteBoardListsWritesDeletesAndChangesPermission()
	{
		// With msgNum 2, the board shows "2 notes".
		Answer("HttpResponseNoteBoard", "{\"errorCode\":0,\"msgNum\":2,\"tops\":[],\"hots\":[],\"normals\":[" +
			"{\"id\":1,\"writerID\":11,\"content\":\"first\",\"headInfo\":{\"name\":\"ann\"}}," +
			"{\"id\":2,\"writerID\":12,\"content\":\"second\",\"headInfo\":{\"name\":\"bob\"}}]}");
		Answer("HttpResponseWriteNote", "{\"errorCode\":0,\"normal\":{\"id\":3,\"writerID\":7,\"content\":\"hello\",\"headInfo\":{\"name\":\"tester\"}}}");
		StartLobby();
		Localization.SpaceNoteNum = "{0} notes";
		Localization.SpaceNoteSendEmptyTip = "Write something";
		MySpaceNoteBoardPage board = OpenSpaceTab<MySpaceNote>(2).m_BoardPage;

		RunUntil(() => board.m_BlockBatching.m_ActiveObjects.Count == 2);
		Assert.Equal("first", board.m_BlockBatching.m_ActiveObjects[0].GetComponent<MySpaceNoteItem>().m_MessageText.text);
		Assert.Equal("2 notes", board.m_NoteNumText.text);

		// A note of spaces only is refused as empty.
		UIInput.Type(board.m_InputField.gameObject, "   ");
		UIInput.Click(board.m_SendBtn.gameObject);
		Assert.Equal("Write something", LastTip());

		UIInput.Type(board.m_InputField.gameObject, "hello");
		UIInput.Click(board.m_SendBtn.gameObject);
		RunUntil(() => board.m_BlockBatching.m_ActiveObjects.Count == 3);
		// The sent note is appended after the two listed ones, at index 2.
		MySpaceNoteItem written = board.m_BlockBatching.m_ActiveObjects[2].GetComponent<MySpaceNoteItem>();
		Assert.Equal("hello", written.m_MessageText.text);
		Assert.Equal("3 notes", board.m_NoteNumText.text);

		Assert.True(written.gameObject.activeSelf);
		UIInput.Click(written.m_MoreBtn.gameObject);
		UIInput.Click(board.m_MoreMenu.m_DeleteBtn.gameObject);
		// A deleted note's item is deactivated, not destroyed, and the count drops back to 2.
		RunUntil(() => !written.gameObject.activeSelf);
		Assert.Equal("2 notes", board.m_NoteNumText.text);

		UIInput.Click(board.m_PermissionBtn);
		UIInput.Click(board.m_PermissionMenu.transform.Find("Friends").gameObject);
		RunUntil(() => board.m_ShowPermissionText.text == "Friends");
	}

	// The own space page, on tab index tab.
	static T OpenSpaceTab<T>(int tab) where T : Component
	{
		UILobby.Current.GoToPage(UnityPlayer.Scenes.MySpacePrefab());
		MySpaceUI space = UILobby.Current.CurrentPage().GetComponent<MySpaceUI>();
		// GetComponentInChildren skips inactive objects by default, so the tab clicked must make
		// its page active.
		UIInput.Click(space.m_TabPage.m_Buttons[tab].gameObject);
		return space.GetComponentInChildren<T>();
	}

	// 5. Flowers: on another player's space the flower button asks for confirmation, sends the flower and takes
	// its coins; without the coins it is refused. The flower panel's week rank lists the senders the server gives.
	[Fact]
	public void FlowerIsSentAfterConfirmingAndTheRankListsTheSenders()
	{
		Answer("HttpResponseFlowerDetails", "{\"errorCode\":0,\"roleID\":[2000012],\"flowerNum\":[9],\"publicInfo\":[{\"name\":\"bob\"}]}");
		StartLobby();
		// This is set to 0 so the flower button asks for confirmation, as the click on
		// ConfirmButton below expects.
		PlayerPrefs.SetInt("FlowerAutoConfirm", 0);
		// The cost is 10 coins and the player has 15. The first flower leaves 5, which is too few
		// for a second.
		LocalPlayerDatabase.Settings.flowerCostCoin = 10;
		LocalPlayerDatabase.PlayerInfo.gold = 15;
		Localization.TipsFlowerSent = "Sent to {0}";
		Localization.TipsNoEnoughMoney = "Not enough {0}";
		Localization.Coin = "coins";
		var ann = JsonUtility.FromJson<HttpResponsePlayerInfo>("{\"publicInfo\":{\"name\":\"ann\"},\"flowerSenderWeekNum\":1}"); // as the server's answer gives it
		UILobby.Current.GoToPage(UnityPlayer.Scenes.MySpacePrefab());
		UILobby.Current.CurrentPage().GetComponent<MySpaceUI>().UseOtherPlayerInfo(2000011, ann);
		PlayerLoopHost.Step(1f / 30f);
		MySpaceHome home = UILobby.Current.CurrentPage().GetComponentInChildren<MySpaceHome>();
		GameObject flower = home.m_FlowerButton.transform.Find("Button").gameObject;

		UIInput.Click(flower);
		UIInput.Click(UILobby.Current.CurrentPopup().transform.Find("ConfirmButton").gameObject);
		RunUntil(() => LocalPlayerDatabase.PlayerInfo.gold == 5);
		Assert.Equal("Sent to ann", LastTip());

		UIInput.Click(flower);
		Assert.Equal("Not enough coins", LastTip());
		// A refused flower opens no confirmation popup.
		Assert.Null(UILobby.Current.CurrentPopup());

		UIInput.Click(home.m_FlowerPanel.m_FlowerToggle.gameObject);
		FlowerRankUI rank = home.m_FlowerPanel.m_WeekRank;
		RunUntil(() => rank.m_Content.childCount == 1);
		FlowerRankItem row = rank.m_Content.GetChild(0).GetComponent<FlowerRankItem>();
		Assert.Equal("bob", row.m_AccountName.text);
		// The rank row ends with bob's 9 flowers.
		Assert.EndsWith(" 9", row.m_FlowerNum.text);
	}

	// 6. Share: the share page shows the share info (HttpRequestShareInfo) and keeps the long link (the link
	// shortener's host is unreachable); claiming the reward for another account refuses a wrong phone number,
	// sends a right one, refreshes the share info and closes.
	[Fact]
	public void SharePageShowsTheShareInfoAndTheRewardIsClaimedOnlyWithARightPhone()
	{
		Answer("HttpResponseShareInfo", "{\"errorCode\":0,\"todayGetShareReward\":1,\"allCanGetShareReward\":3,\"allGetShareReward\":20}");
		StartLobby();
		// With ShareInfo cleared, the page's labels can only show what the answer gives.
		LocalPlayerDatabase.ShareInfo = null;
		Localization.TipsInvalidPhone = "Wrong phone";
		Localization.TipsReGetRewardSuccess = "Reward claimed";
		UILobby.Current.GoToPage(UnityPlayer.Scenes.SharePrefab());
		ShareUI share = UILobby.Current.CurrentPage().GetComponent<ShareUI>();
		// "1/3" is todayGetShareReward over allCanGetShareReward.
		RunUntil(() => share.m_NowShareInfo.text == "1/3");
		Assert.Equal("20", share.m_AllShareInfo.text);

		UIInput.Click(share.transform.Find("Link/ReGetRewardButton").gameObject);
		ReGetShareRewardUI ui = UILobby.Current.CurrentPopup().GetComponent<ReGetShareRewardUI>();
		UIInput.Type(ui.m_OtherAccountName.gameObject, "friend");
		UIInput.Type(ui.m_OtherPhone.gameObject, "123");
		UIInput.Click(ui.transform.Find("ConfirmButton").gameObject);
		// "123" is refused, and the popup stays open for a second try.
		Assert.Equal("Wrong phone", LastTip());

		UIInput.Type(ui.m_OtherPhone.gameObject, "13800138000");
		// This is zeroed so that the refreshed share info is seen when the value returns to 20.
		LocalPlayerDatabase.ShareInfo.allGetShareReward = 0;
		UIInput.Click(ui.transform.Find("ConfirmButton").gameObject);
		RunUntil(() => LocalPlayerDatabase.ShareInfo.allGetShareReward == 20);
		Assert.Equal("Reward claimed", LastTip());
		Assert.Equal(share.GetComponent<UIPage>(), UILobby.Current.CurrentPage());
		Assert.Null(UILobby.Current.CurrentPopup());
		Assert.Equal("", share.m_ShareLink.text);
	}

	// 3. Photos: the own photo tab starts empty; a picked image is uploaded (start, the two posts to the URLs the
	// answer gives, on the stand-in, end), the list asked for again shows it, and the photo loads from its host;
	// it is deleted after the message box.
	[Fact]
	public void PhotoTabUploadsAPickedImageShowsItAndDeletesIt()
	{
		StartLobby();
		Localization.TipsPhotoUploaded = "Photo uploaded";
		Localization.TipsPhotoDeleted = "Photo deleted";
		MyPhotoUI photos = OpenSpaceTab<MyPhotoUI>(1);
		// The empty state is waited for first, so the upload is made on the loaded, empty list.
		RunUntil(() => photos.m_Empty.activeSelf);

		UIInput.Click(photos.m_AddPhotoButton);
		AndroidImagePicker.OnImageLoad("picked.png", new Texture2D(400, 400)); // the device's gallery answers
		RunUntil(() => LastTip() == "Photo uploaded" && photos.m_ItemContainer.childCount == 1);
		Assert.True(photos.m_NotEmpty.activeSelf);
		RunUntil(() => photos.m_Photo.GetTexture() != null); // the photo, loaded from where it was posted

		UIInput.Click(photos.m_DeleteButton);
		UILobby.Current.CurrentPopup().GetComponent<UIMessageBox>().OnConfirm();
		RunUntil(() => LastTip() == "Photo deleted" && photos.m_Empty.activeSelf);
	}

	// 3. Photos of another player: reporting the shown photo needs a reason, then sends the report and closes.
	[Fact]
	public void AnotherPlayersPhotoIsReportedOnlyWithAReason()
	{
		Answer("HttpResponsePhotoList", "{\"errorCode\":0,\"id\":[4],\"iconURL\":[\"\"],\"fullURL\":[\"\"],\"reviewState\":[2],\"praisedTimes\":[0],\"scanedTimes\":[0],\"isPraised\":[false]}");
		StartLobby();
		Localization.HaveToChooseReportPhotoReason = "Choose a reason";
		Localization.TipsReportSuccessed = "Reported";
		var other = new HttpResponsePlayerInfo();
		other.publicInfo = new PlayerPublicInfo();
		other.publicInfo.name = "ann";
		UILobby.Current.GoToPage(UnityPlayer.Scenes.MySpacePrefab());
		UILobby.Current.CurrentPage().GetComponent<MySpaceUI>().UseOtherPlayerInfo(2000011, other, 1);
		MyPhotoUI photos = UILobby.Current.CurrentPage().GetComponentInChildren<MyPhotoUI>();
		RunUntil(() => photos.m_ItemContainer.childCount == 1);
		Assert.True(photos.m_ReportButton.activeSelf);

		UIInput.Click(photos.m_ReportButton);
		ReportBoxUI report = UILobby.Current.CurrentPopup().GetComponent<ReportBoxUI>();
		UIInput.Click(report.transform.Find("SendButton").gameObject);
		// The send is refused with no reason chosen, and the report popup stays open.
		Assert.Equal("Choose a reason", LastTip());
		UIInput.Click(report.transform.Find("Reason2").gameObject);
		UIInput.Click(report.transform.Find("SendButton").gameObject);
		RunUntil(() => LastTip() == "Reported");
		Assert.Null(UILobby.Current.CurrentPopup());
	}
}
