using System;
using System.IO;
using System.Reflection;
using System.Threading;
using GameMessages;
using PendantInfo = GameMessages.PendantInfo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Xunit;

// The stores, purchases, VIP and real-name jobs as the game joins them: the panels' own buttons and handlers,
// their requests answered by the game server stand-in (items from --data-style JSON files), billing unpaid.
[Collection("UILobby.Current")]
public class StoreTests : IDisposable
{
	/// <summary>
	/// The static timeout is read before StartGame raises it, so Dispose can restore it.
	/// </summary>
	readonly float m_HttpTimeout = GameHttpManager.m_Timeout;

	/// <summary>
	/// This is set by StartGame or taken from UnionTests.DataDir. It stays null when neither ran,
	/// and then nothing is deleted.
	/// </summary>
	string m_DataDir;

	public void Dispose()
	{
		GameHttpManager.Inst = null;
		GameHttpManager.m_Timeout = m_HttpTimeout;
		if (m_DataDir != null)
		{
			Directory.Delete(m_DataDir, true);
		}
	}

	// A fresh engine, the stand-in answering from files (name, json, name, json...), the shipped tables,
	// the lobby's UI root, a tourist logged in.
	void StartGame(params string[] files)
	{
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		// the panels of an earlier test are gone with the engine's reset: so are their listeners
		LocalPlayerDatabase.OnPlayerInfoChanged = null;
		LocalPlayerDatabase.OnSugarBeanRecharged = null;
		LocalPlayerDatabase.OnRandomStoreUpdated = null;
		LocalPlayerDatabase.OnRandomGoodsBought = null;
		LocalPlayerDatabase.OnCommonGoodsBought = null;
		string dir = Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		m_DataDir = dir;
		// The arguments are taken in pairs. A trailing name with no JSON is ignored: ("a", "{}",
		// "b") writes a.json only.
		for (int i = 0; i + 1 < files.Length; i += 2)
		{
			File.WriteAllText(Path.Combine(dir, files[i] + ".json"), files[i + 1]);
		}
		string url = GameServer.Server.Start(0, dir);
		GameHttpManager.Inst = null;
		GameMessageRoute.Inst = null;
		GameSettings.Inst = null;
		var ui = new GameObject("UILobby");
		ui.AddComponent<UITweenManager>();
		ui.AddComponent<UILobby>();
		UILobby.Current.m_TipsBox.m_TipsItemTemplate.AddComponent<RectTransform>();
		UILobby.Current.m_TipsBox.m_TipsItemTemplate.AddComponent<Text>();
		// The template is inactive, so Tips, which reads only active Text, does not count it.
		UILobby.Current.m_TipsBox.m_TipsItemTemplate.SetActive(false);
		ConfirmCtrl.Inst = null;
		new GameObject("ConfirmCtrl").AddComponent<ConfirmCtrl>();
		OfflinePlayTests.LoadTables();
		LocalResources.GuideTable = new IdBasedList<GuideInfo>(); // no guide: the login's guide step is not these jobs'
		GameHttpManager http = new GameObject("GameHttpManager").AddComponent<GameHttpManager>();
		http.URL = url;
		// With 2 ms sleeps over at most 20 s, Run steps up to about 10000 frames, about 333 s of
		// game time, which is under this timeout.
		GameHttpManager.m_Timeout = 600f;
		AndroidSDKAdapter.Instance.Initialize(); // the loading scene's part
		LocalPlayerDatabase.InitSkuDetails();
		bool done = false;
		// Run waits until the login callback has set done.
		LocalPlayerDatabase.TouristLogin(() => done = true, null);
		Run(() => done);
	}

	static void Run(Func<bool> until)
	{
		// After 20 s of wall time the test fails. Each frame sleeps 2 ms so HTTP answers can come
		// in.
		DateTime end = DateTime.UtcNow.AddSeconds(20);
		while (!until())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			PlayerLoopHost.Step(1f / 30f);
			Thread.Sleep(2);
		}
	}

	// The items the reward popup on top shows.
	static int RewardsShown()
	{
		UIPopup popup = UILobby.Current.CurrentPopup();
		// The result is 0 when there is no popup or the top popup is not a reward popup. Only
		// active reward items are counted.
		CommonRewardPopupUI rewards = popup == null ? null : popup.GetComponent<CommonRewardPopupUI>();
		return rewards == null ? 0 : rewards.m_ItemContainer.GetComponentsInChildren<CommonRewardItem>().Length;
	}

	// What the game writes (Debug.Log, the device calls the Android stand-in logs) while act runs; act is
	// handed what has been written so far.
	static string Output(Action<Func<string>> act)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		// Console output is captured, and it is restored in finally, so an assertion failing
		// inside act leaves the console as it was.
		Console.SetOut(output);
		try
		{
			// act is given ToString itself, so it can poll what has been written so far.
			act(output.ToString);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// Frames for that much game time, and real time enough for an HTTP answer to come in between.
	static void Wait(float seconds)
	{
		// Steps are 0.25 s. The first four sleep 50 ms each, and the rest 1 ms. Wait(61f) is 244
		// steps, about 200 + 240 = 440 ms of real time.
		for (float t = 0; t < seconds; t += 0.25f)
		{
			PlayerLoopHost.Step(0.25f);
			Thread.Sleep(t < 1f ? 50 : 1);
		}
	}

	// The lobby's month-card page; billing is the stand-in's: a payment the device does not answer is unpaid.
	static BuyMonthCardUI MonthCardPage()
	{
		UILobby.Current.Popup(UnityPlayer.Scenes.BuyMonthCardPrefab().GetComponent<UIPopup>());
		return UILobby.Current.CurrentPopup().GetComponent<BuyMonthCardUI>();
	}

	/// <summary>
	/// The Payment( assertions look for channelProductID. The pendant gift test swaps month_card
	/// for its own product.
	/// </summary>
	const string Order = "{\"errorCode\":0,\"cpOrderID\":\"order-7\",\"goodsID\":200001,\"price\":5,\"count\":1,\"channelProductID\":\"month_card\"}";

	// The words of the tips the lobby shows (its tips box's items).
	static string Tips()
	{
		// Each active Text gives one line. The tests check the lines with Contains.
		string tips = string.Empty;
		foreach (Text t in UILobby.Current.m_TipsBox.GetComponentsInChildren<Text>())
		{
			tips += t.text + "\n";
		}
		return tips;
	}

	// The player's lobby (booted as PlayerBootTests does, answers from the player's own Data and a random store): its random-store
	// button, the sugar-bean counter's add button and the month-card button open their pages.
	[Fact]
	public void TheLobbysButtonsOpenTheStoresAndTheMonthCard()
	{
		try
		{
			UnionTests.Boot("HttpRequestRandomStore", RandomStore);
			// The folder of the boot is taken, so Dispose deletes it.
			m_DataDir = UnionTests.DataDir;
			UILobby.Current.GoHome();

			UnityPlayer.Commands.Run("click m_RandomStoreButton");
			Assert.NotNull(UILobby.Current.CurrentPage().GetComponent<RandomStoreUI>());
			Run(() => LocalPlayerDatabase.RandomStoreInfo != null);
			UILobby.Current.GoHome();
			UnityPlayer.Commands.Run("click AddSugarBean");
			Assert.NotNull(UILobby.Current.CurrentPage().GetComponent<SugarBeanStoreUI>());
			UILobby.Current.GoHome();
			UnityPlayer.Commands.Run("click m_MonthCardAwardButton");
			Assert.NotNull(UILobby.Current.CurrentPopup().GetComponent<BuyMonthCardUI>());
		}
		finally
		{
			GameServer.Server.Stop();
		}
	}

	// The lobby's pendant gift button, shown while the settings sell the gifts, opens the gift page: the answer's gifts
	// priced from the shipped goods; buying one asks for its order and pays through the channel, unanswered: unpaid.
	[Fact]
	public void PendantGiftButtonListsTheGiftsAndItsPurchaseEndsUnpaid()
	{
		try
		{
			UnionTests.Boot("HttpResponseSettings", "{\"errorCode\":0,\"rechargeStatus\":1,\"isOpenHangWidgetGift\":true,\"HangWidgetGiftEndTime\":2000000000}",
				"HttpRequestHangWidgetGifts", "{\"errorCode\":0,\"gifts\":[" +
				"{\"giftID\":1,\"goodsID\":500003,\"itemID\":13,\"awards\":[{\"itemID\":1,\"itemCount\":1}],\"boxID\":1}," +
				"{\"giftID\":2,\"goodsID\":500004,\"itemID\":13,\"awards\":[{\"itemID\":15,\"itemCount\":500}],\"boxID\":1}]}",
				"HttpRequestGetCpOrderID", Order.Replace("month_card", "pendant_gift_2"));
			m_DataDir = UnionTests.DataDir;
			UILobby.Current.GoHome();
			string screen = UnionTests.Until("$9.99", "click m_HangWidgetGiftButton");
			Assert.Contains("m_HangWidgetName \"Star pendant\"", screen);
			HangWidgetGiftUI page = UILobby.Current.CurrentPage().GetComponent<HangWidgetGiftUI>();

			string output = Output(delegate(Func<string> written)
			{
				// Row 1 is gift 2, whose order answer carries the product pendant_gift_2.
				UIInput.Click(page.m_BlockBatching.m_ActiveObjects[1].transform.Find("m_BtnState/BuyButton").gameObject);
				Run(() => written().Contains("Payment("));
				// This lets 61 game seconds pass with no payment answer before the page is checked
				// again.
				Wait(61f);
			});
			Assert.Contains("Payment(pendant_gift_2", output);
			Assert.Same(page, UILobby.Current.CurrentPage().GetComponent<HangWidgetGiftUI>()); // no gift box opened
		}
		finally
		{
			GameServer.Server.Stop();
		}
	}

	const string RandomStore = "{\"errorCode\":0,\"refreshTime\":100,\"nextRefreshTime\":2000000000,\"leftRefreshTimes\":3,\"nextRefreshCost\":0," +
		"\"refrshTimePoints\":[\"12:00\",\"18:00\"],\"items\":[" +
		"{\"pos\":0,\"id\":1,\"type\":1,\"count\":1,\"price\":100,\"realPrice\":100,\"priceType\":1,\"sold\":false}," +
		"{\"pos\":1,\"id\":2,\"type\":1,\"count\":1,\"price\":200,\"realPrice\":150,\"priceType\":1,\"sold\":false}]}";

	[Fact]
	public void RandomStoreShowsTheGoodsRefreshesAndBuys()
	{
		// Replace changes only the first item, the one with realPrice 100, to 80, and refreshTime
		// goes to 101 so the refresh can be waited on.
		StartGame("HttpRequestRandomStore", RandomStore,
			"HttpRequestRefreshRandomStore", RandomStore.Replace("\"refreshTime\":100", "\"refreshTime\":101").Replace("\"realPrice\":100", "\"realPrice\":80"),
			"HttpResponseBuyRandomGoods", "{\"errorCode\":0,\"id\":1,\"item\":{\"itemID\":1,\"itemCount\":1}}");
		LocalPlayerDatabase.PlayerInfo.gold = 1000;
		RandomStoreUI store = UnityPlayer.Scenes.RandomStorePrefab();
		UILobby.Current.GoToPage(store.GetComponent<UIPage>());
		// The page is read again from the lobby, so the assertions are made on the page shown.
		store = UILobby.Current.CurrentPage().GetComponent<RandomStoreUI>();
		Run(() => store.m_BlockBatching.m_ActiveObjects.Count == 2);
		// Item 1's price is 200, but its realPrice 150 is what is shown.
		Assert.Equal("150", store.m_BlockBatching.m_ActiveObjects[1].GetComponent<RandomGoodsItem>().m_PriceText.text);

		UIInput.Click(store.transform.Find("RefreshButton").gameObject);
		Run(() => LocalPlayerDatabase.RandomStoreInfo.refreshTime == 101);
		RandomGoodsItem first = store.m_BlockBatching.m_ActiveObjects[0].GetComponent<RandomGoodsItem>();
		Assert.Equal("80", first.m_PriceText.text);

		UIInput.Click(first.gameObject);
		RandomGoodsConfirmUI confirm = UILobby.Current.CurrentPopup().GetComponent<RandomGoodsConfirmUI>();
		UIInput.Click(confirm.m_BuyBtn.gameObject);
		Run(() => LocalPlayerDatabase.RandomStoreInfo.items[0].sold);
		Assert.True(first.transform.Find("Sold").gameObject.activeSelf);
		// The buy answer holds one item, so one reward is shown.
		Assert.Equal(1, RewardsShown());
	}

	// The common store as the turntable's lucky-coin store button opens it.
	[Fact]
	public void CommonStoreBuysAfterConfirmAndRefusesTooFewCoins()
	{
		StartGame("HttpRequestCommonStore", "{\"errorCode\":0,\"items\":[" +
			"{\"id\":5,\"tableID\":14,\"price\":300,\"priceType\":1,\"count\":1,\"stock\":-1,\"canBuy\":true}]}",
			"HttpRequestBuyCommonGoods", "{\"errorCode\":0,\"info\":{\"itemID\":14,\"itemCount\":1}}",
			"HttpRequestSettings", "{\"errorCode\":0,\"turnTableTime\":{\"beginDate\":0,\"endDate\":2000000000}}");
		UILobby.Current.GoToPage(UnityPlayer.Scenes.TurnTablePrefab().GetComponent<UIPage>());
		UIInput.Click(UILobby.Current.CurrentPage().transform.Find("LuckyStoreButton").gameObject);
		CommonStoreUI store = UILobby.Current.CurrentPage().GetComponent<CommonStoreUI>();
		Run(() => store.m_BlockBatching.m_ActiveObjects.Count == 1);
		GameObject goods = store.m_BlockBatching.m_ActiveObjects[0];
		Assert.Equal("300", goods.GetComponent<CommonGoodsItem>().m_PriceText.text);
		int bought = 0;
		// bought stays 0 until the buy handler fires with the goods id.
		LocalPlayerDatabase.OnCommonGoodsBought += (id, info) => bought = id;

		// The player has 299 coins against a price of 300. One coin short is refused, while
		// exactly 300 is enough below.
		LocalPlayerDatabase.PlayerInfo.gold = 299;
		UIInput.Click(goods);
		CommonGoodsConfirmUI confirm = UILobby.Current.CurrentPopup().GetComponent<CommonGoodsConfirmUI>();
		UIInput.Click(confirm.m_BuyBtn.gameObject);
		PlayerLoopHost.Advance(0.5f, 1f / 30f);
		Assert.Equal(0, bought);
		Assert.Contains("Tips no enough money: Coin", Tips());

		LocalPlayerDatabase.PlayerInfo.gold = 300;
		UIInput.Click(confirm.m_BuyBtn.gameObject);
		Run(() => bought == 5);
		Assert.Equal(1, RewardsShown()); // the confirm closed, the reward shown
	}

	[Fact]
	public void RewardAddressRefusesAnEmptyField()
	{
		StartGame("HttpRequestWheelInfo", "{\"errorCode\":0,\"luckyCoin\":0,\"type\":1,\"remainTimes\":1,\"startTime\":0,\"endTime\":2000000000}",
			"HttpRequestWheelClick", "{\"errorCode\":0,\"gridID\":3,\"itemID\":34,\"itemCount\":1,\"remainTimes\":0}");
		// the carnival's prize is a thing to send (its lottery row's Entity) and no address is known: the address popup
		LocalPlayerDatabase.RefreshCarnivalInfo();
		Run(() => LocalPlayerDatabase.CarnivalInfo != null);
		UILobby.Current.GoToPage(UnityPlayer.Scenes.CarnivalPrefab().GetComponent<UIPage>());
		UIInput.Click(UILobby.Current.CurrentPage().transform.Find("Lottery").gameObject);
		Run(() => RewardsShown() == 1);
		UIInput.Click(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>().m_OK.gameObject);
		RewardAddressUI address = UILobby.Current.CurrentPopup().GetComponent<RewardAddressUI>();
		bool sent = false;
		// The handler is static, so it is cleared at the end of the test.
		RewardAddressUI.OnRewardAddressSended = delegate { sent = true; };
		// All fields are filled except the address, and the send is refused.
		UIInput.Type(address.m_SenderField.gameObject, "Ann");
		UIInput.Type(address.m_PhoneField.gameObject, "555");
		UIInput.Type(address.m_QQField.gameObject, "1234");
		GameObject send = address.transform.Find("SendButton").gameObject;
		UIInput.Click(send);
		PlayerLoopHost.Advance(0.5f, 1f / 30f);
		Assert.False(sent);
		Assert.Contains("Invalid input tips", Tips());

		UIInput.Type(address.m_AddressField.gameObject, "1 Main St");
		UIInput.Click(send);
		Run(() => sent);
		Assert.Equal("1 Main St", LocalPlayerDatabase.RewardAddress.address);
		RewardAddressUI.OnRewardAddressSended = null;
	}

	[Fact]
	public void SugarBeansBoughtWithDiamondsAndTheDiamondStoreGatedByEnableRecharge()
	{
		StartGame("HttpRequestRechargeSugarBean", "{\"errorCode\":0,\"goodsID\":3,\"count\":1000}");
		// The player has 100 diamonds, enough for the pack of goods 3 priced 10.
		LocalPlayerDatabase.PlayerInfo.diamonds = 100;
		SugarBeanStoreUI store = UnityPlayer.Scenes.SugarBeanStorePrefab();
		UILobby.Current.GoToPage(store.GetComponent<UIPage>());
		PlayerLoopHost.Step(1f / 30f);
		store = UILobby.Current.CurrentPage().GetComponent<SugarBeanStoreUI>();
		Transform buy = store.m_Container.Find("3/Container/BuyBtn");
		Assert.Equal("10", buy.GetComponentInChildren<Text>().text);

		UIInput.Click(buy.gameObject);
		Run(() => RewardsShown() == 1);
		// This closes the reward popup and goes back to the store.
		UILobby.Current.GoBack();

		GameObject addDiamond = store.transform.Find("DiamondPanel/AddDiamond").gameObject;
		LocalPlayerDatabase.Settings.rechargeStatus = 0; // the server says recharge is closed
		UIInput.Click(addDiamond);
		Assert.Contains("Recharge not open tips", Tips());
		// With recharge closed, the click leaves the store page in place.
		Assert.NotNull(UILobby.Current.CurrentPage().GetComponent<SugarBeanStoreUI>());
		LocalPlayerDatabase.Settings.rechargeStatus = 1;
		UIInput.Click(addDiamond);
		Assert.Null(UILobby.Current.CurrentPage().GetComponent<SugarBeanStoreUI>());
	}

	[Fact]
	public void LuckyToyStoreBuysUniversalDebrisWithDiamonds()
	{
		StartGame("HttpRequestBuyUniversalDebris", "{\"errorCode\":0,\"debris\":[{\"itemID\":1,\"itemCount\":1}],\"tickets\":[{\"itemID\":2,\"itemCount\":1}]}");
		// The player has 50 diamonds. Ten costs 280 and is refused, while one costs 30 and is
		// bought.
		LocalPlayerDatabase.PlayerInfo.diamonds = 50;
		LuckyToyStoreUI prefab = UnityPlayer.Scenes.LuckyToyStorePrefab();
		var theme = new LuckyToyInfo();
		theme.singlePrice = 30;
		theme.multiplePrice = 280;
		LuckyToyStoreUI store = LuckyToyStoreUI.Show(prefab, theme);
		Assert.Equal("280", store.m_MultiplePriceText.text);

		UIInput.Click(store.transform.Find("BuyTenButton").gameObject);
		PlayerLoopHost.Advance(0.5f, 1f / 30f);
		Assert.Equal(0, RewardsShown());
		Assert.Contains("Your diamond is not enough", Tips());

		UIInput.Click(store.transform.Find("BuyOneButton").gameObject);
		// The answer's debris and tickets are two reward items.
		Run(() => RewardsShown() == 2);
	}

	[Fact]
	public void MonthCardPurchaseAsksForAnOrderAndComesBackUnpaid()
	{
		StartGame("HttpRequestGetCpOrderID", Order);
		// This is cleared so that an unpaid purchase can be shown to leave no VIP info.
		LocalPlayerDatabase.MyVipInfo = null;
		BuyMonthCardUI card = null;
		string output = Output(delegate(Func<string> written)
		{
			card = MonthCardPage();
			Wait(1f); // Start: RestorePay asks the device for purchases left unconsumed; none come
			UIInput.Click(card.transform.Find("BuyButton").gameObject);
			Run(() => written().Contains("Payment("));
			Wait(61f); // the device never answers: unpaid
		});

		Assert.Contains("GetPurchases", output);
		Assert.Contains("Payment(month_card", output); // the order's product reached the channel's payment call
		Assert.Same(card, UILobby.Current.CurrentPopup().GetComponent<BuyMonthCardUI>()); // no VIP award page
		Assert.Null(LocalPlayerDatabase.MyVipInfo);
	}

	// The player's month card with no order in the data folder: the stand-in makes one as the server does, so
	// PaymentUtility.DoPay hands the channel a new order and the product the goods table gives goods 200001.
	[Fact]
	public void MonthCardButtonPaysANewOrderForTheGoodsProduct()
	{
		try
		{
			UnionTests.Boot();
			m_DataDir = UnionTests.DataDir;
			UILobby.Current.GoHome();
			string output = Output(delegate(Func<string> written)
			{
				UnionTests.Until("BuyMonthCardUI(Clone)/BuyButton", "click m_MonthCardAwardButton", "click BuyButton");
				Run(() => written().Contains("Payment("));
			});
			Assert.Contains("Payment(month_card, order-", output);
		}
		finally
		{
			GameServer.Server.Stop();
		}
	}

	// The activity lobby's week and month card tab: its buy button pays through the channel, unanswered: unpaid.
	[Fact]
	public void WeekMonthCardTabBuysTheMonthCardUnpaid()
	{
		StartGame("HttpRequestGetCpOrderID", Order, "HttpRequestGetMyVipInfo", "{\"errorCode\":0,\"monthCardExpireTime\":0,\"weekCardExpireTime\":0}");
		// The tab is made outside the lobby, so no page is current unless the purchase opens one.
		GameObject tab = UnityEngine.Object.Instantiate(UnityPlayer.Scenes.WeekMonthCardPrefab().gameObject);
		tab.SetActive(true);
		WeekMonthCardActivityUI card = tab.GetComponent<WeekMonthCardActivityUI>();
		// The buy button appears once the VIP info answer has come in.
		Run(() => card.m_BuyMonthCard.activeSelf);
		string output = Output(delegate(Func<string> written)
		{
			UIInput.Click(card.m_BuyMonthCard);
			Run(() => written().Contains("Payment("));
			Wait(61f);
		});
		Assert.Contains("Payment(month_card", output);
		Assert.Null(UILobby.Current.CurrentPage()); // no VIP award page
		Assert.True(card.m_BuyMonthCard.activeSelf);
	}

	[Fact]
	public void RealNameRegistrationComesBeforePayingAndRefusesAWrongCheckDigit()
	{
		StartGame("HttpRequestGetCpOrderID", Order,
			"HttpRequestRealNameInit", "{\"errorCode\":0,\"awards\":[{\"itemID\":1,\"itemCount\":1}]}");
		// Settings require real-name registration before paying, and the player is not registered.
		LocalPlayerDatabase.Settings.isNeedNameRegisterRecharge = true;
		LocalPlayerDatabase.PlayerInfo.isRealName = false;
		BuyMonthCardUI card = MonthCardPage();
		UnityPlayer.Scenes.StoreConfirmParts(ConfirmCtrl.Inst, null);

		string beforeRegistering = Output(delegate(Func<string> written)
		{
			UIInput.Click(card.transform.Find("BuyButton").gameObject);
			Wait(1f);
		});
		Assert.Contains("Need real name recharge", Tips());
		Assert.DoesNotContain("Payment(", beforeRegistering);
		RealNameRegister register = UILobby.Current.CurrentPopup().GetComponent<RealNameRegister>();

		UIInput.Type(register.m_NameTxt.gameObject, "Wang");
		UIInput.Type(register.m_ID_Txt.gameObject, "110105194912310021");
		UIInput.Click(register.transform.Find("RegisterButton").gameObject);
		Wait(1f);
		Assert.Contains("Real name register verification error", Tips());
		Assert.False(LocalPlayerDatabase.PlayerInfo.isRealName);

		// The two ID numbers differ only in the last character. The first was refused, and this
		// one is accepted.
		UIInput.Type(register.m_ID_Txt.gameObject, "11010519491231002X");
		string afterRegistering = Output(delegate(Func<string> written)
		{
			UIInput.Click(register.transform.Find("RegisterButton").gameObject);
			Run(() => LocalPlayerDatabase.PlayerInfo.isRealName);
			Assert.Equal(1, RewardsShown());
			UIInput.Click(UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>().m_OK.gameObject); // its OK goes on with the purchase
			Run(() => written().Contains("Payment("));
			Wait(61f);
		});
		Assert.Contains("Payment(month_card", afterRegistering);
		Assert.Same(card, UILobby.Current.CurrentPopup().GetComponent<BuyMonthCardUI>());
	}

	// The lobby's panel the expiry reminders are put under.
	static Transform ExpireTipsPanel()
	{
		new GameObject("ExpireTipsPanel", typeof(RectTransform)).AddComponent<ExpireTipsPanelUI>();
		// One frame lets the panel set the static transform read below.
		PlayerLoopHost.Step(1f / 30f);
		return ExpireTipsPanelUI.m_ExpireTipsPanelTransform;
	}

	[Fact]
	public void VipRemindersLeadToTheMonthCard()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// The month card is set to expire two days from now.
		StartGame("HttpRequestGetMyVipInfo", "{\"errorCode\":0,\"monthCardExpireTime\":" + (now + 2 * 86400) + ",\"weekCardExpireTime\":0}");
		uint role = LocalPlayerDatabase.LoginInfo.roleID;
		// PlayerPrefs keep which reminders were shown, so they are cleared for the reminders to
		// show again.
		foreach (string key in new[] { role + "_VipSoonExpiredthreeDays", role + "_VipSoonExpiredsevenDays", role + "_VipExpireTime", "SHOWED_VIP_EXPIRE_TIPS" + role })
		{
			PlayerPrefs.DeleteKey(key);
		}
		Transform panel = ExpireTipsPanel();
		UnityPlayer.Scenes.StoreConfirmParts(ConfirmCtrl.Inst, UnityPlayer.Scenes.BuyMonthCardPrefab().GetComponent<UIPopup>());
		LocalPlayerDatabase.GetMyVipInfo();
		Run(() => LocalPlayerDatabase.MyVipInfo != null);
		ShowVipInfo name = new GameObject("PlayerName").AddComponent<ShowVipInfo>();
		name.UpdateVipInfo(role, LocalPlayerDatabase.PlayerInfo.publicInfo);
		Assert.True(name.m_VipGameObject.activeSelf); // the VIP mark beside the name

		// under 3 days left
		new GameObject("VipButton").AddComponent<CheckVipInfo>();
		PlayerLoopHost.Step(1f / 30f);
		VipSoonExpireConfirm reminder = panel.GetComponentInChildren<VipSoonExpireConfirm>();
		Assert.Equal("Vip soon expire confirm str: 3", reminder.m_ExpireTxt.text);
		UIInput.Click(reminder.transform.Find("RenewButton").gameObject);
		Assert.NotNull(UILobby.Current.CurrentPopup().GetComponent<BuyMonthCardUI>());
		UILobby.Current.GoBack();
		PlayerLoopHost.Step(1f / 30f);

		// under 7 days left, then expired: once each a day
		var texts = new System.Collections.Generic.List<string>();
		// There are three rounds: 5 days left gives the 7-day reminder, and the two rounds one day
		// after expiry give the expired tip only once. That makes two texts in all.
		foreach (int left in new[] { 5 * 86400, -86400, -86400 })
		{
			LocalPlayerDatabase.PlayerInfo.publicInfo.vipExpireTime = (int)(UtcTimeStamp.Now + left);
			new GameObject("VipButton").AddComponent<CheckVipInfo>();
			PlayerLoopHost.Step(1f / 30f);
			foreach (VipSoonExpireConfirm shown in panel.GetComponentsInChildren<VipSoonExpireConfirm>())
			{
				texts.Add(shown.m_ExpireTxt.text);
				// Each reminder is closed, so the next round finds only new ones.
				shown.CloseNow();
			}
			PlayerLoopHost.Step(1f / 30f);
		}
		Assert.Equal(new[] { "Vip soon expire confirm str: 7", "Vip expire tips" }, texts);
		name.UpdateVipInfo(role, LocalPlayerDatabase.PlayerInfo.publicInfo);
		Assert.False(name.m_VipGameObject.activeSelf);
	}

	[Fact]
	public void OwnedItemsExpiringAreShownByTheLobby()
	{
		StartGame();
		int now = UtcTimeStamp.Now;
		HttpResponsePlayerInfo player = LocalPlayerDatabase.PlayerInfo;
		// as the player-info answer gives them: skin 1 expired, skin 2 ending within the day, pendant 1 expired
		player.skinsOwned = new[]
		{
			new GameMessages.SkinInfo { skinID = 1, expiredTimeStamp = now - 10 },
			new GameMessages.SkinInfo { skinID = 2, expiredTimeStamp = now + 3600 },
			new GameMessages.SkinInfo { skinID = 3, expiredTimeStamp = -1 },
		};
		player.currentSkin = player.skinsOwned[2];
		player.pendants = new[] { new PendantInfo { pendantID = 1, expiredTimeStamp = now - 10 } };
		// The list is static, so entries from an earlier test are removed.
		StoreData.SoonExpiredList.Clear();
		Transform panel = ExpireTipsPanel();
		UnityPlayer.Scenes.StoreConfirmParts(ConfirmCtrl.Inst, null);
		var lobby = new GameObject("GameLobbyUI", typeof(RectTransform));
		// While the object is inactive, the added lobby's Awake does not run. The check is run
		// once, by hand, below.
		lobby.SetActive(false);
		lobby.AddComponent<GameLobbyUI>();

		lobby.SendMessage("ValidateLocalOwned"); // what the lobby repeats each second

		Assert.Equal("Msg box skin expired: Classic", panel.GetComponentInChildren<ExpireConfirm>().m_ExpireText.text);
		Assert.Equal("Ocean", panel.GetComponentInChildren<SoonExpireConfirm>().m_SkinName.text);
		Assert.Equal("HangWidget 1", panel.GetComponentInChildren<PendanExpireUI>().m_NameTxt.text);
		// The expired skin 1 is removed from the owned skins.
		Assert.DoesNotContain(player.skinsOwned, skin => skin.skinID == 1);
	}
}
