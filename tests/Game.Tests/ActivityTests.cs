/*
 * The lottery and activity panels are driven through their own buttons and handlers, mostly after
 * StartGame, which resets the engine, writes one answer file per request type into a fresh temp
 * folder, serves it with GameServer.Server and logs a tourist in. Run steps PlayerLoopHost frame
 * by frame until a condition holds, or fails after 20 seconds of wall time, so HTTP answers,
 * tweens and spins can finish. Pages and popups come from UnityPlayer.Scenes builders, and results
 * are read back from UILobby.Current's current page or popup, with Shown and Prizes listing what a
 * reward shows. Tests change table rows in memory, and Dispose reloads the tables and deletes the
 * last answer folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using GameMessages;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The lotteries and activities as the game joins them: the panels' own buttons and handlers, their requests
// answered by the game server stand-in (an activity's items and state from --data-style JSON files), no ad to show.
[Collection("UILobby.Current")]
public class ActivityTests : IDisposable
{
	// The tests change some table rows in memory: the shipped tables come back for the tests after.
	public void Dispose()
	{
		// Static and set to true by the weekend-gift test, so it is put back here; otherwise later
		// reward popups would start with the ad button offered.
		CommonRewardPopupUI.CanShowAdButton = false;
		// s_DataDir is static and keeps the last StartGame's folder even after that folder is
		// deleted, so a later test that boots through UnionTests.Boot would find a path that no
		// longer exists; the Exists check keeps a second Delete from throwing.
		if (s_DataDir != null && Directory.Exists(s_DataDir))
		{
			Directory.Delete(s_DataDir, true);
		}
		// Reloading restores the rows the tests edit (DropItemTable types, the LotteryTable list,
		// a LoginAwardTable row); it is skipped when no GameSettings instance exists to reload
		// from.
		if (GameSettings.Inst != null)
		{
			GameSettings.Inst.ReLoadLocalResources();
		}
	}

	// A fresh engine, the stand-in answering from files (name, json, name, json...), the shipped tables,
	// the lobby's UI root, a tourist logged in.
	static void StartGame(params string[] files)
	{
		// Both resets come before anything is built, so objects and static login state from an
		// earlier test are not seen by this one.
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		string dir = Path.Combine(Path.GetTempPath(), "activity-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		// The arguments are read in pairs, and a trailing name without JSON is ignored;
		// ("HttpRequestA", "{...}", "HttpRequestB") writes only HttpRequestA.json.
		for (int i = 0; i + 1 < files.Length; i += 2)
		{
			File.WriteAllText(Path.Combine(dir, files[i] + ".json"), files[i + 1]);
		}
		// Kept so Dispose can delete the folder and a test can rewrite one answer part-way through
		// (the carnival test does).
		s_DataDir = dir;
		string url = GameServer.Server.Start(0, dir);
		// These singletons are cleared before the new objects below are made, so no instance left
		// by an earlier test is reused.
		GameHttpManager.Inst = null;
		GameMessageRoute.Inst = null;
		GameSettings.Inst = null;
		// The Canvas with UILobby is the root every test reads through UILobby.Current (current
		// page, current popup, tips box).
		var ui = new GameObject("UILobby", typeof(RectTransform), typeof(Canvas));
		ui.AddComponent<UITweenManager>();
		ui.AddComponent<UILobby>();
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("ConfirmCtrl").AddComponent<ConfirmCtrl>();
		OfflinePlayTests.LoadTables();
		// An empty GuideTable replaces the shipped guide rows.
		LocalResources.GuideTable = new IdBasedList<GuideInfo>();
		// Every test's prize uses this id, so its name reads "Diamonds" and Shown returns
		// "Diamonds;" for a single prize.
		LocalResources.DropItemTable.Add(new DropItem { Id = Gems, Type = DropItemType.Diamond, Name = "Diamonds", Icon = "Icon_Gems", Frame = "Frame_Gems" });
		GameHttpManager http = new GameObject("GameHttpManager").AddComponent<GameHttpManager>();
		http.URL = url;
		// A long HTTP timeout leaves Run's 20-second wall-clock limit as the only one; m_Timeout
		// is static and is not restored by Dispose.
		GameHttpManager.m_Timeout = 600f;
		bool done = false;
		LocalPlayerDatabase.TouristLogin(() => done = true, null);
		// Waits for the login callback, so LocalPlayerDatabase.PlayerInfo and Settings are filled
		// before a test touches them.
		Run(() => done);
		// the lobby's red-point keeper, without the lobby widgets it also names (not under test here)
		var tips = new GameObject("ModuleStatusTip");
		// The object stays inactive while its component is added, so ModuleStatusTip's Awake and
		// OnEnable do not run until the widgets below are gone.
		tips.SetActive(false);
		ModuleStatusTip tip = tips.AddComponent<ModuleStatusTip>();
		// DestroyImmediate rather than Destroy, because Destroy only takes effect at the end of a
		// frame and the component would still see these widgets when SetActive(true) enables it.
		UnityEngine.Object.DestroyImmediate(tip.m_MoneyItem.gameObject);
		UnityEngine.Object.DestroyImmediate(tip.m_TreasureBox.gameObject);
		UnityEngine.Object.DestroyImmediate(tip.m_DailyMedalAwardButton.gameObject);
		UnityEngine.Object.DestroyImmediate(tip.m_MonthCardAwardButton.gameObject);
		UnityEngine.Object.DestroyImmediate(tip.m_FriendInvitePanel.gameObject);
		tips.SetActive(true);
	}

	/// <summary>
	/// Static, so it is shared by every test of the class; the collection attribute keeps these
	/// tests from running at the same time.
	/// </summary>
	static string s_DataDir;

	/// <summary>
	/// Each step advances game time by frame seconds, 1/30 by default; tests that wait on spins or
	/// reveal animations pass 0.1 to reach the end in fewer steps. The 2 ms sleep gives the
	/// server's threads time to answer between steps.
	/// </summary>
	static void Run(Func<bool> until, float frame = 1f / 30f)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(20);
		while (!until())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			PlayerLoopHost.Step(frame);
			Thread.Sleep(2);
		}
	}

	/// <summary>
	/// Walks a slash path under parent, creating each missing part with a RectTransform and reusing
	/// parts that exist; "a/b" finds a, and creates b under it only if it is not already there.
	/// </summary>
	static GameObject Child(GameObject parent, string path)
	{
		GameObject go = parent;
		foreach (string name in path.Split('/'))
		{
			Transform t = go.transform.Find(name);
			if (t == null)
			{
				var child = new GameObject(name, typeof(RectTransform));
				child.transform.SetParent(go.transform, false);
				t = child.transform;
			}
			go = t.gameObject;
		}
		return go;
	}

	// The prize item of these tests (an id the shipped tables leave free).
	const int Gems = 1901;

	/// <summary>
	/// Builds a JSON array of count items of one id, with counts 1, 2, 3 and so on; Items(2, 1901)
	/// gives [{"itemID":1901,"itemCount":1,"skillID":0},{"itemID":1901,"itemCount":2,"skillID":0}],
	/// and a count of 0 gives [].
	/// </summary>
	static string Items(int count, int itemID)
	{
		string items = string.Empty;
		for (int i = 0; i < count; i++)
		{
			items += (i > 0 ? "," : string.Empty) + "{\"itemID\":" + itemID + ",\"itemCount\":" + (i + 1) + ",\"skillID\":0}";
		}
		return "[" + items + "]";
	}

	// The prizes the open page shows: the active copies of its item template beside it.
	static System.Collections.Generic.List<LuckyToyOpenItem> Prizes(LuckyToyOpenUI ui)
	{
		// The template's siblings include the template itself, so rows without a LuckyToyOpenItem
		// or not active are skipped and only the shown copies count.
		var shown = new System.Collections.Generic.List<LuckyToyOpenItem>();
		foreach (Transform t in ui.m_ItemTemplate.transform.parent)
		{
			LuckyToyOpenItem item = t.GetComponent<LuckyToyOpenItem>();
			if (item != null && t.gameObject.activeSelf)
			{
				shown.Add(item);
			}
		}
		return shown;
	}

	[Fact]
	public void LuckyToyDrawsTenAndOnceFromTheMachineAndShowsThePrizes()
	{
		StartGame("HttpRequestLuckyToyInfo",
			"{\"errorCode\":0,\"infos\":[{\"id\":1,\"singlePrice\":10,\"multiplePrice\":90,\"coinPrice\":100,\"ticketCount\":2,\"buyMore\":1}]}",
			"HttpRequestPlayLuckyToy", "{\"errorCode\":0,\"awards\":[],\"items\":" + Items(10, Gems) + "}",
			"HttpRequestAssetsInfo", "{\"errorCode\":0,\"diamonds\":1000,\"skinsOwned\":[],\"skinsOwnedPiece\":[],\"ornaments\":[],\"pendants\":[]," +
				"\"wings\":[],\"tailPipes\":[],\"clothMaterialOwned\":[],\"clothOwned\":[],\"headBoxesOwned\":[],\"bubbleBoxesOwned\":[],\"renewTicketOwned\":[]}");
		// The button exists before the info is asked for, and the red point is checked once the
		// info arrives.
		var button = new GameObject("LuckyToyButton").AddComponent<LuckyToyButton>();
		PlayerLoopHost.Step(1f / 30f);

		LocalPlayerDatabase.RefreshLuckyToyInfo();
		Run(() => LocalPlayerDatabase.LuckyToyInfo != null);
		Assert.True(button.m_RedPoint.activeSelf);

		// Enough diamonds for the multiplePrice of 90 answered above.
		LocalPlayerDatabase.PlayerInfo.diamonds = 1000;
		// the machine's page: a ten-draw, its prizes shown on the open page, whose own button draws ten again
		UILobby.Current.GoToPage(UnityPlayer.Scenes.LuckyToyPage(UnityPlayer.Scenes.LuckyToyOpenPrefab()));
		UnityPlayer.Scenes.LuckyToyMachine machine = UILobby.Current.CurrentPage().GetComponent<UnityPlayer.Scenes.LuckyToyMachine>();
		UIInput.Click(machine.m_TenButton.gameObject);
		LuckyToyOpenUI ui = null;
		// The open page is ready once its buttons show and ten prizes are listed, one per item in
		// the Items(10, Gems) answer.
		Run(() => (ui = UILobby.Current.CurrentPage().GetComponent<LuckyToyOpenUI>()) != null && ui.m_Buttons.activeSelf && Prizes(ui).Count == 10, 0.1f);
		// The first prize is kept so the second ten-draw can be told apart from the first.
		LuckyToyOpenItem first = Prizes(ui)[0];

		UIInput.Click(ui.m_MultipleBtn.gameObject);
		// Unity's == reports a destroyed object as null, so first == null shows the first draw's
		// prizes were destroyed and replaced rather than left on the page.
		Run(() => first == null && ui.m_Buttons.activeSelf && Prizes(ui).Count == 10, 0.1f);
		Assert.Contains("Diamonds", Prizes(ui)[0].GetComponent<DropItemUI>().m_ItemName.text);

		// back on the machine, one draw (a ticket's): one prize
		UIInput.Click(ui.transform.Find("Back").gameObject);
		// The same answer file, with ten items, serves this draw as well.
		UIInput.Click(machine.m_OnceButton.gameObject);
		// The open page's own UIPage is the current page again, so the same page object is reused
		// for the single draw.
		Run(() => UILobby.Current.CurrentPage() == ui.GetComponent<UIPage>() && ui.m_Buttons.activeSelf && Prizes(ui).Count == 1, 0.1f);
		// After a single draw only the single-draw button shows, and the ten-draw one is hidden.
		Assert.True(ui.m_SingleBtn.gameObject.activeSelf);
		Assert.False(ui.m_MultipleBtn.gameObject.activeSelf);
	}

	// A pendant drawn comes up in the pendant popup with the skill it brings.
	[Fact]
	public void LuckyToyPendantDrawnShowsThePendantPopup()
	{
		// Item 23 is the drawn item, the one whose popup shows the skill row below.
		StartGame("HttpRequestLuckyToyInfo", "{\"errorCode\":0,\"infos\":[{\"id\":1,\"singlePrice\":10,\"multiplePrice\":90,\"ticketCount\":2}]}",
			"HttpRequestPlayLuckyToy", "{\"errorCode\":0,\"awards\":[],\"items\":" + Items(1, 23) + "}");
		LocalPlayerDatabase.RefreshLuckyToyInfo();
		Run(() => LocalPlayerDatabase.LuckyToyInfo != null);
		UILobby.Current.GoToPage(UnityPlayer.Scenes.LuckyToyPage(UnityPlayer.Scenes.LuckyToyOpenPrefab()));
		UIInput.Click(UILobby.Current.CurrentPage().GetComponent<UnityPlayer.Scenes.LuckyToyMachine>().m_OnceButton.gameObject);
		CommonHangWidgetPopupUI popup = null;
		// The popup is found anywhere in the scene, and the wait lasts until its tips text is
		// filled.
		Run(() => (popup = UnityEngine.Object.FindObjectOfType<CommonHangWidgetPopupUI>()) != null && popup.m_Tips.text != "", 0.1f);
		Assert.Equal(LocalResources.SkillTable.Find(300061).DescObtain, popup.m_Tips.text);
	}

	/// <summary>
	/// Each shown item name is followed by ";", so two prizes give "Diamonds;Diamonds;" and a popup
	/// with no items gives an empty string.
	/// </summary>
	static string Shown(CommonRewardPopupUI popup)
	{
		string names = string.Empty;
		foreach (CommonRewardItem item in popup.AllItems)
		{
			names += item.GetComponent<DropItemUI>().m_ItemName.text + ";";
		}
		return names;
	}

	/// <summary>
	/// An activity time span that the tests use to mark an activity as open, against the 0-to-0
	/// span named Closed in the activity-lobby test.
	/// </summary>
	const string Forever = "{\"beginDate\":0,\"endDate\":2000000000}";

	[Fact]
	public void TurnTableSpinSentStopsOnTheAnsweredGridAndShowsItsPrize()
	{
		StartGame("HttpRequestSettings", "{\"errorCode\":0,\"turnTableTime\":" + Forever + ",\"turnTableAwardTime\":" + Forever + "}",
			"HttpRequestWheelInfo", "{\"errorCode\":0,\"luckyCoin\":5,\"type\":1,\"remainTimes\":1}",
			"HttpRequestWheelTurn", "{\"errorCode\":0,\"gridID\":2,\"type\":1,\"rewardInfo\":[{\"itemID\":" + Gems + ",\"itemCount\":50}]}");
		// The table is replaced by three activity rows, grids 0 to 2, with only grid 2 paying
		// Gems, so the answered gridID 2 is the only row that gives "Diamonds".
		LocalResources.LotteryTable = new System.Collections.Generic.List<LotteryItem>();
		for (int grid = 0; grid < 3; grid++)
		{
			LocalResources.LotteryTable.Add(new LotteryItem { ItemID = grid == 2 ? Gems : 1, ItemCount = 1, Grid = grid, Type = (int)TurnTable.TableType.Activity });
		}

		UILobby.Current.GoToPage(UnityPlayer.Scenes.TurnTablePrefab().GetComponent<UIPage>());
		TurnTableActivityUI ui = UILobby.Current.CurrentPage().GetComponent<TurnTableActivityUI>();
		Run(() => LocalPlayerDatabase.CarnivalInfo != null);

		// The single-lottery button's "Free" child is clicked; the wheel info answers remainTimes
		// 1.
		UIInput.Click(ui.m_SingleLotteryBtn.transform.Find("Free").gameObject);
		Run(() => UILobby.Current.CurrentPopup() != null);

		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
		// Only the answered grid is marked Selected, and grid 1 is checked to stay unmarked.
		Assert.True(ui.m_TurnTable.m_WheelItemDict[2].transform.Find("Selected").gameObject.activeSelf);
		Assert.False(ui.m_TurnTable.m_WheelItemDict[1].transform.Find("Selected").gameObject.activeSelf);
		// eulerAngles gives z in the range 0 to 360, and the wheel must have stopped inside this
		// band after landing on grid 2.
		float angle = ui.m_TurnTable.m_Wheel.rotation.eulerAngles.z;
		Assert.InRange(angle, 100f, 116f);
	}

	[Fact]
	public void WeekendGiftAdAndDoubleGoldOfferTakeTheNoAdAnswer()
	{
		StartGame("HttpRequestBoxList", "{\"errorCode\":0,\"boxList\":[],\"adDataInfos\":[" +
			"{\"type\":" + (int)ADawardType.AD_WEEKEND_GOLD + ",\"adCntTdy\":2,\"awardValue\":300}," +
			"{\"type\":" + (int)ADawardType.AD_BATTLE_BUFF_BY_GOLD + ",\"adCntTdy\":1,\"awardValue\":50}," +
			"{\"type\":" + (int)ADawardType.AD_DOUBLE_GOLD + ",\"adCntTdy\":3,\"awardMultiple\":2}]}");
		LocalPlayerDatabase.RefreshBoxList();
		Run(() => LocalPlayerDatabase.BoxListInfo != null);

		// the weekend gift offer: watching the ad gives 300 gold; with no ad to show it closes and gives nothing
		ConfirmCtrl.Inst.m_AdWeekendGiftsUI = UnityPlayer.Scenes.AdWeekendGiftsPrefab().GetComponent<UIPopup>();
		// Set by the cancel callback, so the test can check that the no-ad close does not count as
		// a cancel.
		bool cancelled = false;
		ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.AdWeekendGifts, null, null, delegate { cancelled = true; });
		AdWeekendGiftsUI shown = UILobby.Current.CurrentPopup().GetComponent<AdWeekendGiftsUI>();
		// 300 is the awardValue answered for AD_WEEKEND_GOLD, and 50 the one answered for
		// AD_BATTLE_BUFF_BY_GOLD.
		Assert.Equal("300", shown.m_AdText.text);
		Assert.Equal("50", shown.m_Text.text);

		shown.OnConfirmAD();
		// Advancing past the adapter's answer timeout lets the wait for an ad end with no answer.
		PlayerLoopHost.Advance(AndroidSDKAdapter.Instance.m_AnswerTimeout + 1f);
		Assert.Null(UILobby.Current.CurrentPopup());
		// The popup closed without running the cancel callback, and the day's ad count stays at
		// the answered 2.
		Assert.False(cancelled);
		Assert.Equal(2, LocalPlayerDatabase.GetADdataInfo(ADawardType.AD_WEEKEND_GOLD).adCntTdy);

		// the double-gold button on a reward: offered while the ad is asked for, hidden on the no-ad answer
		CommonRewardPopupUI.CanShowAdButton = true;
		// With CanShowAdButton set just above, adding an item offers the double-gold button while
		// the ad query is pending.
		CommonRewardPopupUI reward = CommonRewardPopupUI.Show(UnityPlayer.Scenes.ActivityRewardPopup());
		reward.AddDropItem(Gems, 100);
		Assert.True(reward.m_AdButton.gameObject.activeSelf);
		// Past the query timeout with no answer, the button is hidden.
		PlayerLoopHost.Advance(AndroidSDKAdapter.Instance.m_QueryTimeout + 1f);
		Assert.False(reward.m_AdButton.gameObject.activeSelf);
	}

	[Fact]
	public void InfiniteStartAsksForTheStrengtheningAdAndOnTheNoAdAnswerStartsWithoutTheOffer()
	{
		UnionTests.Boot("HttpRequestBoxList", "{\"errorCode\":0,\"boxList\":[],\"adDataInfos\":[{\"type\":" + (int)ADawardType.AD_BATTLE_BUFF + ",\"adCntTdy\":2}]}");
		// UnionTests.Until waits until the screen shows the infinite button before the click is
		// sent.
		UnionTests.Until("m_InfiniteButton");
		try
		{
			// the lobby's infinite button: an ad is asked for first (the offer shows only if there is one); no ad, the game starts
			UnityPlayer.Commands.Run("click m_InfiniteButton");
			// At most 300 frames of 1/30 s, ten seconds of game time, are allowed for the scene to
			// change.
			for (int frame = 0; frame < 300 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "InGameSP"; frame++)
			{
				PlayerLoopHost.Step(1f / 30f);
			}
			Assert.Equal("InGameSP", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Null(UnityEngine.Object.FindObjectOfType<AdCompetitionStrengtheningUI>());
			// No ad was watched, so the count stays at the answered 2.
			Assert.Equal(2, LocalPlayerDatabase.GetADdataInfo(ADawardType.AD_BATTLE_BUFF).adCntTdy);
		}
		finally
		{
			// The engine is reset in finally, so the loaded InGameSP scene is gone for the next
			// test even when an assertion fails.
			PlayerLoopHost.Reset();
		}
	}

	[Fact]
	public void AdBottleStaysHiddenAndUnopenedOnTheNoAdAnswer()
	{
		StartGame("HttpRequestBoxList", "{\"errorCode\":0,\"boxList\":[],\"adDataInfos\":[{\"type\":" + (int)ADawardType.AD_BOTTLE + ",\"adCntTdy\":2}]}");
		// The bottle's animation is marked as already shown.
		PlayerPrefs.SetInt("AdBottleAnimationShowed", 1);
		// A grade above the unlock grade takes the grade rule out of the way, so the bottle being
		// hidden depends only on the ad answer.
		LocalPlayerDatabase.PlayerInfo.publicInfo.grade = LocalPlayerDatabase.Settings.adBottleUnlockGrade + 1;
		LocalPlayerDatabase.RefreshBoxList();
		Run(() => LocalPlayerDatabase.BoxListInfo != null);

		// the lobby's bottle asks whether an ad is to be had: no ad, it stays hidden
		BottleAdButton bottle = UnityPlayer.Scenes.ActivityBottle(UILobby.Current.gameObject);
		// Past the query timeout with no ad answer, the bottle stays hidden.
		PlayerLoopHost.Advance(AndroidSDKAdapter.Instance.m_QueryTimeout + 1f);
		Assert.False(bottle.gameObject.activeSelf);

		// its popup (as the button opens it when shown): the open button's ad is not shown, no bottle opened or counted
		bottle.OnBottleClicked();
		// The popup is opened directly, as the button would open it once shown.
		BottleAdUI popup = UILobby.Current.CurrentPopup().GetComponent<BottleAdUI>();
		UIInput.Click(popup.transform.Find("Open").gameObject);
		PlayerLoopHost.Advance(AndroidSDKAdapter.Instance.m_AnswerTimeout + 1f);
		// The same popup is still current after the answer timeout, so clicking Open neither
		// closed it nor opened a bottle.
		Assert.Equal(popup, UILobby.Current.CurrentPopup().GetComponent<BottleAdUI>());
		Assert.Equal(2, LocalPlayerDatabase.GetADdataInfo(ADawardType.AD_BOTTLE).adCntTdy);
	}

	[Fact]
	public void LoginAwardShowsTheDayAndClaimsItsReward()
	{
		StartGame("HttpRequestGetLoginAward", "{\"errorCode\":0,\"loginCount\":2,\"isReceive\":false}");
		// Row 2, the answered loginCount, now pays Gems, so the claimed reward reads "Diamonds";
		// Dispose reloads the table.
		LocalResources.LoginAwardTable.Get(2).ItemID = Gems;
		UILobby.Current.Popup(UnityPlayer.Scenes.LoginAwardPrefab().GetComponent<UIPopup>());
		LoginAwardUI ui = UILobby.Current.CurrentPopup().GetComponent<LoginAwardUI>();
		Run(() => LocalPlayerDatabase.LoginAwardInfo != null);
		// One more frame lets the popup refresh from the info that just arrived.
		PlayerLoopHost.Step(1f / 30f);
		Assert.Equal(0, ui.GetComponent<UIStateItem>().State);
		// The popup lists one award cell per table row.
		Assert.Equal(LocalResources.LoginAwardTable.Count, ui.m_AwardContent.childCount);

		UIInput.Click(ui.transform.Find("Receive").gameObject);
		// isReceive turns true once the claim's answer is in.
		Run(() => LocalPlayerDatabase.LoginAwardInfo.isReceive);

		// Instantiate appends "(Clone)" to the copy's name, so it is removed before comparing.
		Assert.Equal("CommonRewardPopupUI", UILobby.Current.CurrentPopup().name.Replace("(Clone)", string.Empty));
		Assert.Equal("Diamonds;",
			Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
	}

	[Fact]
	public void EncourageLoginIconOpensTheLoginPopupWhoseReceiveButtonClaimsTheAward()
	{
		UnionTests.Boot("HttpRequestencourageLoginAward", "{\"errorCode\":0,\"awardItems\":[{\"itemID\":15,\"itemCount\":9}]}");
		try
		{
			// today's award is a reward of type 2 (no skin to pick): the lobby's icon opens the login popup, which claims it
			LocalPlayerDatabase.PlayerInfo.encourageLoginAwardType = 2;
			// Each Until call runs the command and then waits until the screen text contains the
			// given text; the second returns that screen for the assertion below.
			UnionTests.Until("ReceiveAward", "click EncourageLoginAwardIcon");
			// x9 is the itemCount answered for item 15.
			string screen = UnionTests.Until("m_Amount \"x9\"", "click ReceiveAward");
			Assert.Contains("CommonRewardPopupUI(Clone)/m_ItemContainer/m_ItemTemplate(Clone)/m_ItemName \"Sugar bean\"", screen);
			// Claiming puts the award type back to 0.
			Assert.Equal(0, LocalPlayerDatabase.PlayerInfo.encourageLoginAwardType);
		}
		finally
		{
			PlayerLoopHost.Reset();
		}
	}

	[Fact]
	public void ActivityLobbyListsTheOpenActivityAndItsGoldTreeTabRocksForGold()
	{
		const string Closed = "{\"beginDate\":0,\"endDate\":0}";
		StartGame("HttpRequestSettings", "{\"errorCode\":0,\"goldTreeTime\":" + Forever + ",\"collectActivityTime\":" + Closed +
				",\"cumulationRechargeTime\":" + Closed + ",\"microPaymentTime\":" + Closed + ",\"groupBuyTime\":" + Closed +
				",\"weekMonthTime\":" + Closed + ",\"diamondShootTime\":" + Closed + ",\"timeLimitedTaskTime\":[],\"exchangeTaskTime\":[]}",
			"HttpRequestGoldTreeActivityInfos", "{\"errorCode\":0,\"residueTimes\":3,\"totalTimes\":5,\"oncePrice\":0,\"multipleTimes\":10,\"multiplePrice\":100}",
			"HttpRequestRockGoldTree", "{\"errorCode\":0,\"critTimes\":0,\"items\":[{\"itemID\":1,\"itemCount\":300},{\"itemID\":1,\"itemCount\":200}]}");
		// the tree pays gold, item 1
		LocalResources.DropItemTable.Get(1).Type = DropItemType.Special;
		// the gold tree page's prefab, loaded by the path its ResourcePrefab row names
		UnityPlayer.Scenes.ActivityModule(OpenModuleType.GoldTree, UnityPlayer.Scenes.GoldTreePrefab().gameObject);
		// the activity lobby popup's prefab, with its inspector list of tab pages
		UnityPlayer.Scenes.ActivityModule(OpenModuleType.ActivityLobby, UnityPlayer.Scenes.ActivityLobbyPrefab(OpenModuleType.GoldTree).gameObject);

		// a jump to the gold tree (as a task's "go" button does) opens the lobby on its tab
		new GameObject("JumpModuleManager").AddComponent<JumpModuleManager>();
		// The jump opens the activity lobby popup on the gold tree's tab.
		JumpModuleManager.Inst.JumpModule(OpenModuleType.GoldTree);
		ActivityLobby lobby = UILobby.Current.CurrentPopup().GetComponent<ActivityLobby>();
		Run(() => LocalPlayerDatabase.GoldTreeInfo != null);
		// One frame after the info arrives lets the tab page fill its texts.
		PlayerLoopHost.Step(1f / 30f);

		// All the other activity spans are answered as Closed, so the gold tree is the only tab
		// listed.
		GameObject tab = Assert.Single(lobby.m_BlockBatching.m_ActiveObjects);
		Assert.Equal("Gold tree", tab.GetComponent<ActivityLobbyTabItem>().m_TabName.text);
		Assert.Equal("Gold tree", lobby.m_Title.text);
		GoldTreeActvityUI page = tab.GetComponent<UITabButton>().m_TabContent.GetComponent<GoldTreeActvityUI>();
		Assert.True(page.gameObject.activeSelf);
		// residueTimes over totalTimes, from the answer 3 and 5.
		Assert.Equal("3/5", page.m_ResidueTimes.text);
		// The multiplePrice answered.
		Assert.Equal("100", page.m_MultiCost_text.text);

		// one free rock, confirmed in the message box: the gold of the answer shown
		UIInput.Click(page.transform.Find("Once").gameObject);
		// The Once button asks for confirmation in a message box before the rock is sent; the
		// answered oncePrice is 0.
		UIInput.Click(UILobby.Current.CurrentPopup().GetComponent<UIMessageBox>().m_ButtonYes.gameObject);
		Run(() => UILobby.Current.CurrentPopup() != null && UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>() != null);
		// With critTimes 0, the two answered items of 300 and 200 gold show as one line of 500 in
		// the RockGoldTreeAwardNoCtri format; TrimEnd drops Shown's trailing ";" so the whole
		// string is that one line.
		Assert.Equal(string.Format(Localization.RockGoldTreeAwardNoCtri, StringUtility.FormatAmount(500)),
			Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()).TrimEnd(';'));
	}

	[Fact]
	public void TimeLimitedTaskTabListsTheTaskAndClaimsItsAward()
	{
		StartGame("HttpRequestSettings", "{\"errorCode\":0,\"timeLimitedTaskTime\":[{\"beginDate\":0,\"endDate\":2000000000,\"moduleID\":1}],\"exchangeTaskTime\":[]}",
			"HttpRequestTimeLimitedTaskActivityInfos", "{\"errorCode\":0,\"infoList\":[{\"taskID\":7,\"taskType\":1,\"awardItems\":" + Items(1, Gems) +
				",\"completedTimes\":3,\"targetTimes\":3,\"receiveStatus\":1}]}",
			"HttpRequestTimeLimitedTaskActivityReceive", "{\"errorCode\":0,\"success\":0,\"items\":[{\"itemID\":" + Gems + ",\"itemCount\":30}]}");
		// The task page is registered for its module first, then the lobby that lists it as its
		// only tab.
		UnityPlayer.Scenes.ActivityModule(OpenModuleType.TimeLimitedTask, UnityPlayer.Scenes.TimeLimitedTaskPrefab().gameObject);
		UnityPlayer.Scenes.ActivityModule(OpenModuleType.ActivityLobby, UnityPlayer.Scenes.ActivityLobbyPrefab(OpenModuleType.TimeLimitedTask).gameObject);

		// the activity lobby's button: the open task list's tab, its task and award
		new GameObject("JumpModuleManager").AddComponent<JumpModuleManager>();
		// moduleID 1 in the settings' timeLimitedTaskTime is the span that opens this task list.
		JumpModuleManager.Inst.JumpModule(OpenModuleType.ActivityLobby);
		GameObject tab = Assert.Single(UILobby.Current.CurrentPopup().GetComponent<ActivityLobby>().m_BlockBatching.m_ActiveObjects);
		Transform row = null;
		// Rows are copies of m_RewardItem made after the task info arrives, so the wait is for the
		// first copy.
		Run(() => (row = tab.GetComponent<UITabButton>().m_TabContent.transform.Find("m_RewardItem(Clone)")) != null);
		Assert.Equal("Task 1", row.GetComponent<TimeLimitedTaskItem>().m_Target.text);
		Assert.Equal("Diamonds", row.Find("Award").GetComponent<DropItemUI>().m_ItemName.text);

		// The answered task has completedTimes equal to targetTimes and receiveStatus 1, and Get
		// sends the receive request.
		UIInput.Click(row.Find("Get").gameObject);
		Run(() => UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>() != null);
		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
	}

	// The activity lobby as its button opens it, with the one tab page given (shown first); that tab's page.
	static GameObject OpenActivityTab(OpenModuleType module, GameObject page)
	{
		// The page is registered for its module, and the activity lobby is built with that one
		// tab; index 0 is then the first active tab and throws if none is listed.
		UnityPlayer.Scenes.ActivityModule(module, page);
		UnityPlayer.Scenes.ActivityModule(OpenModuleType.ActivityLobby, UnityPlayer.Scenes.ActivityLobbyPrefab(module).gameObject);
		new GameObject("JumpModuleManager").AddComponent<JumpModuleManager>();
		JumpModuleManager.Inst.JumpModule(OpenModuleType.ActivityLobby);
		GameObject tab = UILobby.Current.CurrentPopup().GetComponent<ActivityLobby>().m_BlockBatching.m_ActiveObjects[0];
		return tab.GetComponent<UITabButton>().m_TabContent;
	}

	[Fact]
	public void CollectWordTabCountsTheWordsAndExchangesACompleteSet()
	{
		StartGame("HttpRequestSettings", "{\"errorCode\":0,\"collectActivityTime\":" + Forever + "}",
			"HttpRequestSpringActivity", "{\"errorCode\":0,\"collectdWords\":[{\"itemID\":1001,\"itemCount\":1},{\"itemID\":4,\"itemCount\":3}]," +
				"\"wordsRewards\":[{\"itemID\":" + Gems + ",\"itemCount\":88}],\"dailyRewards\":[{\"itemID\":" + Gems + ",\"itemCount\":5}],\"isReceive\":true}");
		SpringActivityUI page = OpenActivityTab(OpenModuleType.SpringActivity, UnityPlayer.Scenes.SpringActivityPrefab().gameObject).GetComponent<SpringActivityUI>();
		// The wait ends once the info is in and the first word reward has a name.
		Run(() => LocalPlayerDatabase.SpringActivityInfo != null && page.m_WordRewards[0].m_ItemName.text.Length > 0);
		// The 3 is the itemCount answered for item 4, the second word of row 0.
		Assert.Equal("3/2", page.m_WordRows[0].items[1].GetComponentInChildren<Text>().text);
		Assert.Equal(0, page.m_ExchangeWordButtons[0].State);
		// The daily button's state differs from the exchange button's; the answer says isReceive
		// true.
		Assert.Equal(1, page.m_DailyButton.State);

		// Exchanging a complete set shows the answered wordsRewards.
		UIInput.Click(page.m_ExchangeWordButtons[0].transform.Find("ExchangeButton").gameObject);
		Run(() => UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>() != null);
		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
	}

	[Fact]
	public void MicroPaymentTabListsTheOffersAndItsPurchaseEndsUnpaid()
	{
		// All three offers are the same offer, each with two Gems items from Items(2, Gems) and
		// the Crown added below as its main item.
		string offer = "{\"goodsId\":1,\"mainName\":\"Crown pack\",\"mainItemId\":" + (Gems + 1) + ",\"items\":" + Items(2, Gems) + ",\"isPay\":false}";
		StartGame("HttpRequestSettings", "{\"errorCode\":0,\"microPaymentTime\":" + Forever + "}",
			"HttpRequestMicroPaymentActivityInfos", "{\"errorCode\":0,\"expiredTimeStamp\":2000000000,\"infos\":[" + offer + "," + offer + "," + offer + "]}");
		LocalResources.DropItemTable.Add(new DropItem { Id = Gems + 1, Type = DropItemType.Decoration, Name = "Crown", Icon = "Icon_Crown", Frame = "GreenFrame" });
		LocalPlayerDatabase.InitSkuDetails();
		MicroPaymentActivityUI page = OpenActivityTab(OpenModuleType.MicroPayment, UnityPlayer.Scenes.MicroPaymentPrefab().gameObject).GetComponent<MicroPaymentActivityUI>();
		Run(() => page.m_Container.activeSelf);
		Assert.Equal("Crown pack", page.m_Item1.m_NameTxt.text);
		Assert.Equal(0, page.m_Item1.m_Btns.State);
		// Two item cells, one per item of the offer.
		Assert.Equal(2, page.m_Item1.m_ItemContent.GetComponentsInChildren<DropItemUI>().Length);

		// the buy button asks the server for an order and the billing stand-in: unpaid, the offer stays unbought
		UIInput.Click(page.m_Item1.m_Btns.transform.Find("Buy").gameObject);
		// Past the answer timeout the purchase gets no paid answer, so the offer keeps state 0 and
		// no reward popup shows.
		PlayerLoopHost.Advance(AndroidSDKAdapter.Instance.m_AnswerTimeout + 1f);
		Assert.Equal(0, page.m_Item1.m_Btns.State);
		Assert.Null(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>());
	}

	[Fact]
	public void ExchangeTaskTabListsTheTaskAndExchangesForItsAward()
	{
		StartGame("HttpRequestSettings", "{\"errorCode\":0,\"timeLimitedTaskTime\":[],\"exchangeTaskTime\":[{\"beginDate\":0,\"endDate\":2000000000,\"moduleID\":4}]}",
			"HttpRequestExchangeTaskActivityInfos", "{\"errorCode\":0,\"infoList\":[{\"taskID\":9,\"questItems\":" + Items(1, Gems) +
				",\"itemRequestCount\":[5],\"awardItem\":{\"itemID\":" + Gems + ",\"itemCount\":20},\"receivedTimes\":1,\"totalTimes\":3,\"receiveStatus\":1}]}",
			"HttpRequestExchangeTaskActivityTextMessage", "{\"errorCode\":0,\"moduleID\":[4],\"descriptionText\":[\"Trade gems\"],\"helpTitleText\":[\"\"],\"helpText\":[\"\"]}",
			"HttpRequestExchangeTaskActivityReceive", "{\"errorCode\":0,\"success\":0,\"items\":[{\"itemID\":" + Gems + ",\"itemCount\":20}]}");
		GameObject page = OpenActivityTab(OpenModuleType.ExchangeTask, UnityPlayer.Scenes.ExchangeTaskPrefab().gameObject);
		Transform row = null;
		// The task row is a copy of m_RewardItem, and the wait lasts until it is both made and
		// shown.
		Run(() => (row = page.transform.Find("m_RewardItem(Clone)")) != null && row.gameObject.activeSelf);
		// moduleID 4 ties this description to the exchange task span set in the settings answer.
		Assert.Equal("Trade gems", page.GetComponent<ExchangeTaskActivityUI>().m_DescriptionText.text);
		// Owned over requested: the row's questItems from Items(1, Gems) have itemCount 1, and
		// itemRequestCount is 5.
		Assert.Equal("1/5", row.Find("Target").GetComponent<ExchangeTaskTargetItem>().count.text);
		Assert.Equal(1, row.GetComponent<ExchangeTaskItem>().m_Buttons.State);

		UIInput.Click(row.GetComponent<ExchangeTaskItem>().m_Buttons.transform.Find("Get").gameObject);
		Run(() => UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>() != null);
		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
	}

	[Fact]
	public void DiamondShootTabShowsTheAwardsAndAShotPaysTheAnsweredLevel()
	{
		StartGame("HttpRequestSettings", "{\"errorCode\":0,\"diamondShootTime\":" + Forever + "}",
			"HttpRequestDiamondShootInfo", "{\"errorCode\":0,\"totalAward\":900,\"oncePrice\":10,\"residueTimes\":2,\"awardArray\":[5,20,50,100,200,1200]}",
			"HttpRequestDiamondShootAward", "{\"errorCode\":0,\"awardLevel\":3}");
		// Enough diamonds for the answered oncePrice of 10.
		LocalPlayerDatabase.PlayerInfo.diamonds = 100;
		LocalResources.DropItemTable.Get(2).Type = DropItemType.Diamond;
		DiamondShootActivityUI page = OpenActivityTab(OpenModuleType.DiamondShoot, UnityPlayer.Scenes.DiamondShootPrefab().gameObject).GetComponent<DiamondShootActivityUI>();
		Run(() => page.m_Text_Cost.text == "10");
		// The maximum award shown is the last entry of the answered awardArray.
		Assert.Equal("1200", page.m_Text_Max_Award.text);
		Assert.True(page.m_btn_shoot.activeSelf);
		Assert.True(page.m_Award_Nums[5].transform.Find("1000").gameObject.activeSelf);
		Assert.False(page.m_Award_Nums[2].transform.Find("100").gameObject.activeSelf);

		// the shot flies to the answered target, then the reward shows that target's diamonds (item 2)
		UIInput.Click(page.m_btn_shoot);
		// The shot's flight is animated, so larger 0.1 s steps are used.
		Run(() => UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>() != null, 0.1f);
		CommonRewardItem prize = Assert.Single(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>().AllItems);
		Assert.Equal("DropItem 2", prize.GetComponent<DropItemUI>().m_ItemName.text);
		// The answered awardLevel 3 picks the third entry of awardArray, 5, 20, then 50, paid as
		// item 2.
		Assert.Contains("50", prize.GetComponent<DropItemUI>().m_Amount.text);
	}

	[Fact]
	public void GradeActivityOpensTheDailyBoxAndAnAccumulatedStarBox()
	{
		StartGame("HttpRequestGradeActivity", "{\"errorCode\":0,\"recivedRewards\":[],\"canRecivedRewards\":[1],\"count\":1,\"isRecive\":1}",
			"HttpRequestGradeDailyRewards", "{\"errorCode\":0,\"awards\":[{\"itemID\":" + Gems + ",\"itemCount\":8}]}",
			"HttpRequestReceiveAward", "{\"errorCode\":0,\"awards\":[{\"itemID\":" + Gems + ",\"itemCount\":3}]}");
		// The info is fetched before the page opens, so the page shows it from the first frame.
		LocalPlayerDatabase.RefreshGradeActivityInfo();
		Run(() => LocalPlayerDatabase.GradeActivityInfo != null);

		UILobby.Current.GoToPage(UnityPlayer.Scenes.GradeActivityPrefab().GetComponent<UIPage>());
		GradeActivityUI ui = UILobby.Current.CurrentPage().GetComponent<GradeActivityUI>();
		PlayerLoopHost.Step(1f / 30f);
		// One star, the answered count.
		Assert.Equal("1", ui.m_StarCount.text);
		Assert.True(ui.m_OpenBoxBtn.activeSelf);
		// the progress marks show the stars each box needs
		Assert.True(ui.m_ProgressIconList[0].activeSelf);
		// The first progress mark shows the Progress of row 1 of the grade activity table.
		Assert.Equal(LocalResources.m_GradeActivityTable.Find(1).Progress.ToString(), ui.m_ProgressIconList[0].GetComponentInChildren<Text>().text);

		// the day's box (the table's row 0), then the first accumulated-star box the answer lets open
		UIInput.Click(ui.m_OpenBoxBtn);
		Run(() => UILobby.Current.CurrentPopup() != null);
		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
		// The first reward popup is closed so the next one can be found as the current popup.
		UIInput.Click(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>().m_OK.gameObject);
		Run(() => UILobby.Current.CurrentPopup() == null);
		// The first box in the list is the one the answer's canRecivedRewards [1] lets open; it is
		// claimed through HttpRequestReceiveAward.
		UIInput.Click(ui.m_List[0].m_Box.gameObject);
		Run(() => UILobby.Current.CurrentPopup() != null);
		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
	}

	[Fact]
	public void GloryRoadShowsTheReachedGradesAndReceivesAGradesReward()
	{
		StartGame("HttpRequestSettings", "{\"errorCode\":0,\"isOpenGloryRoad\":true}",
			"HttpRequestGloryRoadInfo", "{\"errorCode\":0,\"receivedGrades\":[],\"bestGrade\":2,\"currentGrade\":2,\"notYetReceiveGrades\":[2]}",
			"HttpRequestGradeReward", "{\"errorCode\":0,\"receiveGrade\":2,\"itemID\":" + Gems + ",\"itemCount\":200}");
		LocalPlayerDatabase.PlayerInfo.publicInfo.grade = 2;
		// The old instance is cleared and a new HeadIcons is made for this page.
		HeadIcons.Inst = null;
		new GameObject("HeadIcons").AddComponent<HeadIcons>();
		UILobby.Current.GoToPage(UnityPlayer.Scenes.GradeRewardPrefab().GetComponent<UIPage>());
		GradeRewardUI page = UILobby.Current.CurrentPage().GetComponent<GradeRewardUI>();
		GloryRoadUI road = page.GetComponentInChildren<GloryRoadUI>();
		// Rewards are added to the scroll view's content after the info arrives, and the wait is
		// for both of them.
		Run(() => road != null && road.m_ScrollView.content.GetComponentsInChildren<GloryRoadReward>().Length == 2);
		Assert.Equal("Glory road", page.m_Title.text);

		// the rewards of grades 2 and 3 (the first grade has none): 2 (Silver) reached and not yet received, 3 not reached
		GloryRoadReward[] rewards = road.m_ScrollView.content.GetComponentsInChildren<GloryRoadReward>();
		// A reached grade that is not yet received shows its Bg, and the unreached one does not.
		Assert.True(rewards[0].transform.Find("Bg").gameObject.activeSelf);
		Assert.False(rewards[1].transform.Find("Bg").gameObject.activeSelf);
		UIInput.Click(rewards[0].m_ItemButton.gameObject);
		Run(() => UILobby.Current.CurrentPopup() != null);
		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
		// Once received, the grade's reward row is hidden.
		Assert.False(rewards[0].gameObject.activeSelf);
	}

	[Fact]
	public void UpdateRebateShowsTheRebateAndReceivesIt()
	{
		StartGame("HttpRequestGetUpdateRebateInfo", "{\"errorCode\":0,\"diamondsSkinNum\":2,\"rebateDiamondsNum\":60,\"goldSkinNum\":1,\"rebateGoldNum\":500}");
		// the rebate pays gold as item 1 and diamonds as item 2
		LocalResources.DropItemTable.Get(1).Type = DropItemType.Special;
		// Item 1 is already set above; with item 2 set here the two rebate items keep these types
		// for this test only, until Dispose reloads the table.
		LocalResources.DropItemTable.Get(2).Type = DropItemType.Diamond;
		// The balance before receiving, so the gain can be checked.
		int diamonds = LocalPlayerDatabase.PlayerInfo.diamonds;
		UILobby.Current.Popup(UnityPlayer.Scenes.UpdateRebatePrefab().GetComponent<UIPopup>());
		UpdateRebateUI ui = UILobby.Current.CurrentPopup().GetComponent<UpdateRebateUI>();
		// The texts fill once the rebate info arrives.
		Run(() => ui.m_GoldText.text.Length > 0);
		Assert.Equal("60", ui.m_DiamondsText.text);
		Assert.Equal("2", ui.m_DiamondsSkinNumText.text);

		UIInput.Click(ui.transform.Find("Receive").gameObject);
		Run(() => UILobby.Current.CurrentPopup() != null && UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>() != null);
		// Receiving adds the answered rebateDiamondsNum; a balance of 1000 would become 1060.
		Assert.Equal(diamonds + 60, LocalPlayerDatabase.PlayerInfo.diamonds);
		// Gold first, then diamonds, by their shipped row names.
		Assert.Equal("DropItem 1;DropItem 2;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
	}

	[Fact]
	public void BoxActivityShowsTheKeysOfTheAnsweredBox()
	{
		StartGame("HttpRequestBoxActivity", "{\"errorCode\":0,\"boxID\":" + Gems + ",\"selfKeys\":3,\"totalKeysTdy\":10,\"maxKeysTdy\":10}");
		// The answered boxID is this row, so its name and NeedKeys are shown.
		LocalResources.BoxTable.Add(new BoxInfo { Id = Gems, Name = "Key box", Icon = "box_key", BoxType = BoxType.Activity, NeedKeys = 5 });
		LocalResources.BoxTable.Add(new BoxInfo { Id = Gems + 1, Name = "Top box", Icon = "box_top", BoxType = BoxType.Activity, NeedKeys = 9 });
		UILobby.Current.GoToPage(UnityPlayer.Scenes.BoxActivityPrefab().GetComponent<UIPage>());
		BoxActivityUI ui = UILobby.Current.CurrentPage().GetComponent<BoxActivityUI>();
		Run(() => ui.m_BoxOpenButton.interactable);

		Assert.Equal("Key box", ui.m_BoxNameText.text);
		// selfKeys from the answer.
		Assert.Equal("3", ui.m_OwnedKeys.text);
		Assert.Equal("5", ui.m_NeedKeys.text);
		// totalKeysTdy equals maxKeysTdy, 10 each.
		Assert.True(ui.m_MaxLimit.activeSelf);
		Assert.Equal(0, ui.m_BoxOpenButton.transform.parent.GetComponent<UIStateItem>().State);
	}

	[Fact]
	public void CarnivalSpinShowsTheAnsweredPrizeAndRefusesOnceTheTimesAreSpent()
	{
		StartGame("HttpRequestWheelInfo", "{\"errorCode\":0,\"luckyCoin\":0,\"type\":1,\"remainTimes\":1,\"startTime\":0,\"endTime\":2000000000}",
			"HttpRequestWheelClick", "{\"errorCode\":0,\"gridID\":1,\"itemID\":" + Gems + ",\"itemCount\":50,\"remainTimes\":0}",
			"HttpRequestWheelFlushRewardPublic", "{\"errorCode\":0,\"rewardList\":[" + Winner + "]}");
		// The row is added to the shipped table rather than replacing it, with grid 1 matching the
		// answered gridID.
		LocalResources.LotteryTable.Add(new LotteryItem { ItemID = Gems, ItemCount = 50, Grid = 1, Type = (int)TurnTable.TableType.Carnival });
		LocalPlayerDatabase.RefreshCarnivalInfo();
		Run(() => LocalPlayerDatabase.CarnivalInfo != null);
		UILobby.Current.GoToPage(UnityPlayer.Scenes.CarnivalPrefab().GetComponent<UIPage>());
		CarnivalUI ui = UILobby.Current.CurrentPage().GetComponent<CarnivalUI>();
		// The answered remainTimes.
		Assert.Equal("1", ui.m_LotteryTimesText.text);
		// the first records tab lists the winners the server answers
		Run(() => Records(ui.m_Pages[0]).Length == 1);
		Assert.Equal("Ann", Records(ui.m_Pages[0])[0].m_AccountNameText.text);
		// Winner's item id is Gems and its count 7.
		Assert.Equal("Diamonds (7)", Records(ui.m_Pages[0])[0].m_RewardText.text);

		UIInput.Click(ui.transform.Find("Lottery").gameObject);
		Run(() => UILobby.Current.CurrentPopup() != null);
		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));

		// the times left come back with the refreshed wheel info: none left, the next spin is refused
		File.WriteAllText(Path.Combine(s_DataDir, "HttpRequestWheelInfo.json"),
			"{\"errorCode\":0,\"type\":1,\"remainTimes\":0,\"startTime\":0,\"endTime\":2000000000}");
		UIInput.Click(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>().m_OK.gameObject);
		// The refresh reads the answer file just rewritten, with remainTimes 0.
		LocalPlayerDatabase.RefreshCarnivalInfo();
		Run(() => ui.m_LotteryTimesText.text == "0");
		// Child reuses the template's "Text" child if present, and the Text added here makes the
		// refusal tip readable.
		Child(UILobby.Current.m_TipsBox.m_TipsItemTemplate, "Text").AddComponent<Text>();
		// Called directly, bypassing the button.
		ui.OnLottery();
		PlayerLoopHost.Advance(1f);
		Assert.Null(UILobby.Current.CurrentPopup());
		// The newest tip is the tips box's last child.
		Text tip = UILobby.Current.m_TipsBox.transform.GetChild(UILobby.Current.m_TipsBox.transform.childCount - 1).GetComponentInChildren<Text>();
		Assert.Equal(Localization.LotteryTimesEmptyTips, tip.text);
	}

	/// <summary>
	/// A winner record shared by the carnival and jackpot records pages.
	/// </summary>
	static readonly string Winner = "{\"roleID\":5,\"roleName\":\"Ann\",\"itemID\":" + Gems + ",\"itemCount\":7,\"time\":100,\"isSuperReward\":false}";

	// The rows a wheel's records page shows.
	static LotteryRecordItem[] Records(RewardPageUI page)
	{
		// Only active rows count, since inactive rows also sit in the container.
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(page.m_Container.GetComponentsInChildren<LotteryRecordItem>(), r => r.gameObject.activeSelf));
	}

	[Fact]
	public void JackpotWheelOpensFromItsEntrySpinsToTheAnsweredGridAndShowsThePrize()
	{
		StartGame("HttpRequestJackpotWheelInfo", "{\"errorCode\":0,\"normalStatus\":1,\"normalNeedRound\":3,\"normalRemainRound\":0}",
			"HttpRequestJackpotWheelClick", "{\"errorCode\":0,\"gridID\":2,\"itemID\":" + Gems + ",\"itemCount\":7}",
			"HttpRequestJackpotWheelFlushRewardPublic", "{\"errorCode\":0,\"rewardList\":[" + Winner + "]}");
		LocalResources.LotteryTable.Add(new LotteryItem { ItemID = Gems, ItemCount = 7, Grid = 2, Type = (int)TurnTable.TableType.Normal });
		var page = new GameObject("JackpotRoomsUI", typeof(RectTransform));
		// The page is kept inactive while its parts are added, and GoToPage shows it.
		page.SetActive(false);
		page.AddComponent<UIPage>();
		UnityPlayer.Scenes.JackpotAwardEntryParts(page);
		UILobby.Current.GoToPage(page.GetComponent<UIPage>());
		JackpotAwardEntry entry = UILobby.Current.CurrentPage().GetComponentInChildren<JackpotAwardEntry>();
		// The entry's normal wheel reaches state 1 after the info answering normalStatus 1
		// arrives.
		Run(() => entry.m_Normal.State == 1);

		// the open normal wheel: its records, then a spin that stops on the answered grid and shows its prize
		UIInput.Click(entry.m_Normal.gameObject);
		JackpotAwardUI ui = UILobby.Current.CurrentPopup().GetComponent<JackpotAwardUI>();
		// The popup's first records page lists the single answered winner.
		Run(() => Records(ui.m_RewardPages[0]).Length == 1, 0.1f);
		Assert.Equal("Ann", Records(ui.m_RewardPages[0])[0].m_AccountNameText.text);
		UIInput.Click(ui.transform.Find("Lottery").gameObject);
		Run(() => UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>() != null, 0.1f);
		Assert.Equal("Diamonds;", Shown(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>()));
		// The answered gridID 2 is the grid marked Selected.
		Assert.True(ui.m_TurnTable.m_WheelItemDict[2].transform.Find("Selected").gameObject.activeSelf);
	}

	[Fact]
	public void LuckyToyNoticeListsTheAnsweredWinnings()
	{
		StartGame("HttpRequestLuckyToyNotice", "{\"errorCode\":0,\"datas\":[{\"roleID\":5,\"roleName\":\"Ann\",\"itemID\":" + (Gems + 1) +
			",\"itemCount\":1,\"time\":100,\"isSuperReward\":false,\"type\":1}]}");
		// The noticed item is this Crown row, so the notice names "Crown".
		LocalResources.DropItemTable.Add(new DropItem { Id = Gems + 1, Type = DropItemType.Decoration, Name = "Crown", Icon = "Icon_Crown", Frame = "GreenFrame" });
		UILobby.Current.GoToPage(UnityPlayer.Scenes.LuckyToyNoticePrefab().GetComponent<UIPage>());
		LuckyToyNoticeUI ui = UILobby.Current.CurrentPage().GetComponent<LuckyToyNoticeUI>();
		// Notice rows are added once the answer arrives.
		Run(() => ui.m_Content.childCount > 0);

		Assert.Equal("Ann", ui.m_Content.GetChild(0).GetComponentInChildren<LuckyToyNoticeItemUI>().m_Data.roleName);
		// a short line takes its type on a line of its own
		Assert.Equal(string.Format(Localization.LuckyToyNoticeStr, "Ann", Localization.LuckyToyNoticeStr2 + "\n", "00ff00", "Crown"), ui.m_Txt.text);
	}
}
