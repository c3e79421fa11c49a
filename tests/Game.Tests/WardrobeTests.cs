using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

// The wardrobe's jobs as the game joins them, on the player's page recipes (stubs/UnityPlayer/Scenes.Wardrobe.cs):
// skins, adornments, clothes, evolution and head icons against the game server stand-in, and a pendant's rope
// simulated over frames.
[Collection("UILobby.Current")]
public class WardrobeTests
{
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

	static readonly float s_HttpTimeout = GameHttpManager.m_Timeout;

	// the data folder the stand-in answers from
	static string s_DataDir;

	// the engine reset and the HTTP timeout given back, after a test that logged in
	static void End()
	{
		PlayerLoopHost.Reset();
		GameHttpManager.m_Timeout = s_HttpTimeout;
	}

	// The loading scene's part against the game server stand-in, its answers from a data folder of
	// <Class>.json files as --data gives them: the tables, the HTTP manager, a tourist login that fetches
	// the player's info; then the lobby's UI root and confirm popups.
	static void Login(params string[] files)
	{
		string dir = s_DataDir = Path.Combine(Path.GetTempPath(), "wardrobe-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		for (int i = 0; i < files.Length; i += 2)
			File.WriteAllText(Path.Combine(dir, files[i] + ".json"), files[i + 1]);
		string url = GameServer.Server.Start(0, dir);
		PlayerLoopHost.Reset();
		AccountTests.NewStart();
		OfflinePlayTests.LoadTables();
		LocalResources.GuideTable = new IdBasedList<GuideInfo>(); // no guide steps stored: the stand-in keeps none
		GameHttpManager.Inst = null;
		GameMessageRoute.Inst = null;
		UiClassesTests.MakeLobby();
		UILobby.Current.m_TipsBox.m_TipsItemTemplate = new GameObject("Tip", typeof(RectTransform), typeof(Text)); // a tip's line, as the player's lobby has it
		new GameObject("GameHttpManager").AddComponent<GameHttpManager>().URL = url;
		GameHttpManager.m_Timeout = 600f; // the frames below run faster than real time
		ConfirmCtrl.Inst = null;
		new GameObject("ConfirmCtrl").AddComponent<ConfirmCtrl>();
		LocalPlayerDatabase.LoginInfo = null;
		LocalPlayerDatabase.PlayerInfo = null;
		bool done = false, failed = false;
		LocalPlayerDatabase.TouristLogin(() => done = true, () => failed = true);
		Run(() => done || failed);
		Assert.True(done);
	}

	// The owned lists of a player's info or assets answer, empty unless given (JSON: "name":[...]); the universal
	// pieces' row the server always sends.
	const string NoAssets = "\"ornaments\":[],\"wings\":[],\"tailPipes\":[],\"clothOwned\":[],\"clothMaterialOwned\":[]," +
		"\"skinsOwnedPiece\":[{\"skinID\":0}],\"headBoxesOwned\":[],\"bubbleBoxesOwned\":[],\"renewTicketOwned\":[]";

	// A player's info as the stand-in hands it from the data folder: skin 1 owned and in use, coins and
	// diamonds as given, dress level 1, no adornments.
	static string PlayerInfo(int gold, int diamonds)
	{
		return "{\"errorCode\":0,\"gold\":" + gold + ",\"diamonds\":" + diamonds + ",\"publicInfo\":{\"name\":\"tester\",\"reservedParams\":[1,5]}," +
			"\"skinsOwned\":[{\"skinID\":1}],\"currentSkin\":{\"skinID\":1},\"skinRelation\":[{\"skinID\":1}],\"pendants\":[]," + NoAssets + "}";
	}

	// The lobby's wardrobe page (the player's recipe) opened as its lobby buttons open it, on the given tab.
	static GarderobeUI OpenWardrobe(GarderobeTabIndex tab)
	{
		Scenes.Backdrop();
		GarderobeUI.JumpToPage(tab);
		UILobby.Current.GoToPage(Scenes.GarderobePage());
		PlayerLoopHost.Step(1f / 30f);
		return UILobby.Current.CurrentPage().GetComponent<GarderobeUI>();
	}

	// The wardrobe's skin tab on the store's rows (StoreTable through InitStoreInfoData): the snakes' slider moves to
	// an unowned skin whose card offers Buy, refused as the code checks when the coins fall short (the
	// gold-not-enough popup, nothing bought); then to an owned one, whose Use changes the skin on the server and
	// shows it in use.
	[Fact]
	public void SkinTabRefusesBuyingWithTooFewCoinsAndUsesAnOwnedSkin()
	{
		Login("HttpResponsePlayerInfo", PlayerInfo(10, 0).Replace("\"skinsOwned\":[{\"skinID\":1}]", "\"skinsOwned\":[{\"skinID\":1},{\"skinID\":3}]"),
			"HttpResponseChangeSkin", "{\"errorCode\":0,\"skinID\":3}");
		WardrobeUI skins = OpenWardrobe(GarderobeTabIndex.Skin).m_WardrobeUI;
		WardrobeSkinButtons card = skins.m_WardrobeSkinButtons;
		Run(() => card.m_SkinName.text == "Classic");

		skins.NextSlither();
		Run(() => card.m_SkinName.text == "Ocean");
		Assert.True(card.m_BuyBtn.activeSelf);
		Assert.Equal("1000", card.m_CostNum.GetComponentInChildren<Text>().text);
		Assert.False(card.m_UseBtn.activeSelf);
		Assert.True(UIInput.Click(card.m_BuyBtn));
		Assert.Equal("m_GoldNotenoughConfirmUI(Clone)", UILobby.Current.CurrentPopup().name);
		Assert.False(LocalPlayerDatabase.IsSkinOwned(2));
		Assert.Equal(10, LocalPlayerDatabase.PlayerInfo.gold);
		UILobby.Current.GoBack();

		skins.NextSlither();
		Run(() => card.m_SkinName.text == "Dragon");
		Assert.True(UIInput.Click(card.m_UseBtn));
		Run(() => LocalPlayerDatabase.PlayerInfo.currentSkin.skinID == 3);
		PlayerLoopHost.Step(1f / 30f);
		Assert.True(card.m_UsingIcon.activeSelf);
		Assert.False(card.m_UseBtn.activeSelf);
		End();
	}

	// The store's rows as the wardrobe reads them (StoreTable through InitStoreInfoData): each skin sold for ever has
	// its row and drop item under the id skinID * 10 + 4 (the ornament tab's lookup) and a seven-day row (the piece exchange's).
	[Fact]
	public void EachSoldSkinHasItsForeverRowByIdAndASevenDayRow()
	{
		OfflinePlayTests.LoadTables();
		LocalPlayerDatabase.SkinStoreInfo = null;
		LocalPlayerDatabase.InitStoreInfoData();
		foreach (StoreItem row in LocalResources.StoreTable.FindAll(r => r.expiredTime == StoreData.BuyForeverSec))
		{
			Assert.Equal(row.skinID, LocalPlayerDatabase.FindSkinStoreItemInfoFromID(row.skinID * 10 + 4).skinID);
			Assert.Equal(row.skinID * 10 + 4, LocalPlayerDatabase.GetSkinForeverDropItem(row.skinID).Id);
			Assert.NotNull(LocalPlayerDatabase.FindSkinStoreItemInfo(row.skinID, StoreData.BuySevenDaySec));
		}
	}

	// A skin composed from its pieces on the skin tab's card (BuySkin by pieces) shows the got-a-new-skin popup; once it is
	// closed, the dress value the skin raised (DressLevelManager, on the refreshed assets) asks for the ranks near the
	// player (HttpRequestDressLevelRanksNearMe), and the lobby's level-up show plays: the value got, the level's rise,
	// the ranks near the player; pressing its mask at the end closes it.
	[Fact]
	public void ComposedSkinPlaysTheDressLevelUpShowWithTheRanksNearMe()
	{
		Func<uint, string, int, string> rank = (id, name, place) => "{\"roleID\":" + id + ",\"rank\":" + place +
			",\"headInfo\":{\"roleID\":" + id + ",\"name\":\"" + name + "\",\"reservedParams\":[2," + place + "]}}";
		Login("HttpResponsePlayerInfo", PlayerInfo(0, 0).Replace("\"skinsOwnedPiece\":[{\"skinID\":0}]", "\"skinsOwnedPiece\":[{\"skinID\":3,\"pieceNum\":30},{\"skinID\":0}]"),
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"skinsOwned\":[{\"skinID\":1},{\"skinID\":3}],\"currentSkin\":{\"skinID\":1},\"skinRelation\":[{\"skinID\":1},{\"skinID\":3}]," +
			"\"pendants\":[],\"charmValue\":20,\"charmLevel\":2,\"charmRank\":3," + NoAssets + "}",
			"HttpResponseDressLevelRanksNearMe", "{\"errorCode\":0,\"ranks\":[" + rank(1000001, "tester", 3) + "," + rank(2000001, "Viper", 4) + "]}");
		DressLevelUpAnimationUI show = Scenes.DressLevelUpShow(UILobby.Current.transform);
		UILobby.Current.gameObject.AddComponent<ModuleStatusTip>(); // the lobby's status bar, refreshed on a level up
		WardrobeUI skins = OpenWardrobe(GarderobeTabIndex.Skin).m_WardrobeUI;
		WardrobeSkinButtons card = skins.m_WardrobeSkinButtons;
		skins.NextSlither();
		skins.NextSlither();
		Run(() => card.m_SkinName.text == "Dragon");
		Assert.True(UIInput.Click(card.m_ComposeBtn));
		Run(() => UILobby.Current.CurrentPopup() != null && UILobby.Current.CurrentPopup().GetComponent<GainNewRoleUI>() != null);
		Run(() => LocalPlayerDatabase.IsSkinOwned(3)); // the refreshed assets, before the popup is closed

		Assert.True(UIInput.Click(UILobby.Current.CurrentPopup().transform.Find("m_CloseButton").gameObject));
		Run(() => show.m_AddValueContent.activeSelf);
		Assert.True(show.m_Bg.gameObject.activeSelf);
		Assert.Equal("20", show.m_AddValueText.text);
		PlayerLoopHost.Advance(4f);
		Assert.True(show.m_LevelUp.activeSelf);
		Assert.Equal("1", show.m_LevelOld.text);
		Assert.Equal("2", show.m_LevelNew.text);
		PlayerLoopHost.Advance(4f);
		Assert.True(show.m_RankUp.gameObject.activeSelf);
		Assert.Equal("3", show.m_RankUp.m_RankText.GetComponent<Text>().text);
		DressLevelRankAnimatItemUI[] rows = show.m_RankUp.GetComponentsInChildren<DressLevelRankAnimatItemUI>();
		Assert.Equal(new[] { "Viper", "tester" }, Array.ConvertAll(rows, r => r.m_NameText.text));
		Assert.Equal("3", rows[1].m_RankText.text);

		PlayerLoopHost.Advance(2f); // the ranks moved
		Assert.True(UIInput.Click(show.m_Bg.gameObject));
		Assert.False(show.m_Bg.gameObject.activeSelf);
		End();
	}

	// The wardrobe's pendant tab (AdornmentStoreUI): its list of pendant cards (AdornmentTemplate); one bought with
	// coins through its confirm popup (HttpRequestBuyAdornment), the refreshed assets show it owned and the reward
	// popup shows it, then it is worn on the selected skin (ChangePendant).
	[Fact]
	public void PendantTabBuysAPendantAndWearsIt()
	{
		Login("HttpResponsePlayerInfo", PlayerInfo(500, 0),
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"gold\":300,\"skinsOwned\":[{\"skinID\":1}],\"currentSkin\":{\"skinID\":1}," +
			"\"skinRelation\":[{\"skinID\":1}],\"pendants\":[{\"pendantID\":2,\"expiredTimeStamp\":2000000000}]," + NoAssets + "}");
		LocalPlayerDatabase.Settings.isOpenHangWidget = true;
		AdornmentStoreUI store = OpenWardrobe(GarderobeTabIndex.Pendant).m_AdornmentStoreUI;
		AdornmentTemplate card = null;
		Run(() => (card = Array.Find(store.GetComponentsInChildren<AdornmentTemplate>(), c => c.m_ItemID == 2)) != null);
		Assert.Equal("HangWidget 2", card.m_ItemName.text);
		Assert.False(card.m_UseButton.gameObject.activeSelf);

		Assert.True(UIInput.Click(card.m_CoinBuyButton.gameObject));
		var confirm = UILobby.Current.CurrentPopup().GetComponent<AdornmentBuyConfirmUI>();
		Assert.Equal("200", confirm.m_Price.text);
		Assert.True(UIInput.Click(confirm.transform.Find("m_BuyButton").gameObject));
		Run(() => LocalPlayerDatabase.PlayerInfo.pendants.Length == 1);
		Assert.Equal(300, LocalPlayerDatabase.PlayerInfo.gold);
		Assert.True(LocalPlayerDatabase.IsPendantOwnedAndCanUse(2));
		var reward = UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>();
		Assert.Equal(23, Assert.Single(reward.AllItems).GetComponent<CommonRewardDropItem>().ItemID);
		reward.OnOKClicked();

		Run(() => card.m_UseButton.gameObject.activeSelf);
		Assert.True(UIInput.Click(card.m_UseButton.gameObject));
		Run(() => AdornmentStoreUI.m_NowUsingPendantID == 2);
		Assert.Equal(2, LocalPlayerDatabase.FindSkinRelationFromSkinID(1).pendantID);
		Assert.True(card.m_Using.activeSelf);
		End();
	}

	// The head panel's head box tab (MyHeadBoxPage): the boxes of its table listed, the one in use selected; picking
	// an owned box and using it changes the player's icon box on the server (HttpRequestChangePlayerIcon) and shows
	// it in use.
	[Fact]
	public void HeadBoxPageChangesTheIconBoxInUse()
	{
		Login("HttpResponsePlayerInfo", "{\"errorCode\":0,\"publicInfo\":{\"name\":\"tester\",\"curHeadBox\":1}," +
			"\"headBoxesOwned\":[{\"id\":1,\"expiredTimeStamp\":-1},{\"id\":2,\"expiredTimeStamp\":-1}]}");
		UILobby.Current.GoToPage(Scenes.HeadBoxPage());
		Assert.True(UIInput.Click(UILobby.Current.CurrentPage().transform.Find("m_HeadBoxTab").gameObject));
		var page = UILobby.Current.CurrentPage().GetComponentInChildren<MyHeadBoxPage>();
		PlayerLoopHost.Step(1f / 30f);

		MyHeadBoxPageItem[] items = page.m_Content.GetComponentsInChildren<MyHeadBoxPageItem>();
		Assert.Equal(LocalResources.m_HeadBoxTable.Count, items.Length);
		Assert.Equal("HeadBoxTable 1", page.m_NameTxt.text);
		Assert.Equal(1, page.m_State.State); // in use

		Assert.True(UIInput.Click(items[1].gameObject));
		Assert.Equal("HeadBoxTable 2", page.m_NameTxt.text);
		Assert.Equal(0, page.m_State.State); // owned: Use
		Assert.True(UIInput.Click(page.m_State.m_Items[0]));
		Run(() => LocalPlayerDatabase.PlayerInfo.publicInfo.curHeadBox == 2);
		PlayerLoopHost.Step(1f / 30f);
		Assert.Equal(1, page.m_State.State);
		Assert.Equal(1, items[1].m_State.State);
		End();
	}

	// The lobby's evolution button on an owned skin with the pieces and coins its next level costs (EvolutionTable)
	// shows its red point and opens the wardrobe's evolution tab (EvolutionUI); the point its level reached is
	// activated (HttpRequestEvolutionPoint: its ornament, owned in the refreshed info, keeps it active); the coin
	// button levels up (HttpRequestLevelUpper), the refreshed assets give the skin its new level and the tab shows it.
	[Fact]
	public void EvolutionButtonOpensTheTabThatLevelsUpAnOwnedSkin()
	{
		// the player's info and assets answers: skin 1 at the level given, its pieces, the ornaments owned
		Func<int, int, string, string> answer = (level, gold, ornaments) => "{\"errorCode\":0,\"gold\":" + gold + ",\"bestGrade\":100," +
			"\"publicInfo\":{\"name\":\"tester\",\"reservedParams\":[1,5]},\"skinsOwned\":[{\"skinID\":1,\"level\":" + level + "}]," +
			"\"currentSkin\":{\"skinID\":1,\"level\":" + level + "},\"skinRelation\":[{\"skinID\":1}],\"pendants\":[]," +
			NoAssets.Replace("\"skinsOwnedPiece\":[{\"skinID\":0}]", "\"skinsOwnedPiece\":[{\"skinID\":1,\"pieceNum\":" + (level == 1 ? 200 : 0) + "},{\"skinID\":0}]")
			.Replace("\"ornaments\":[]", "\"ornaments\":[" + ornaments + "]") + "}";
		const string pointOrnament = "{\"ornamentID\":1001}";
		Login("HttpResponsePlayerInfo", answer(1, 500, ""), "HttpResponseLevelUpper", "{\"errorCode\":0,\"skinID\":1,\"level\":2}");
		LocalPlayerDatabase.SkinStoreInfo = null;
		LocalPlayerDatabase.InitStoreInfoData();
		Scenes.Backdrop();
		var lobbyButton = new GameObject("m_EvolutionButton", typeof(RectTransform));
		EvolutionButton button = Scenes.EvolutionLobbyButton(lobbyButton, Scenes.GarderobePage());
		PlayerLoopHost.Step(1f / 30f);
		Assert.True(button.m_RedPoint.activeSelf);

		Assert.True(UIInput.Click(lobbyButton));
		EvolutionUI evolution = UILobby.Current.CurrentPage().GetComponent<GarderobeUI>().m_EvolutionUI;
		Run(() => evolution.gameObject.activeInHierarchy);
		Assert.Equal(string.Format(Localization.LevelFormat2, 1), evolution.m_LevelText.text);
		Assert.Equal("200/200", evolution.m_PieceText.text);

		// the server's answers once the point is active
		File.WriteAllText(Path.Combine(s_DataDir, "HttpResponsePlayerInfo.json"), answer(1, 500, pointOrnament));
		File.WriteAllText(Path.Combine(s_DataDir, "HttpResponseAssetsInfo.json"), answer(1, 500, pointOrnament));
		ActivePointItem point = Array.Find(evolution.GetComponentsInChildren<ActivePointItem>(), p => p.m_ActivateBtn.gameObject.activeSelf);
		GameMessages.HttpResponsePlayerInfo before = LocalPlayerDatabase.PlayerInfo;
		Assert.True(UIInput.Click(point.m_ActivateBtn.gameObject));
		Run(() => LocalPlayerDatabase.PlayerInfo != before); // the assets, then the player's info (a new answer), refreshed after it
		PlayerLoopHost.Step(1f / 30f);
		Assert.True(LocalPlayerDatabase.CheckEvolutionPointActiveStatus(1));
		Assert.False(point.m_ActivateBtn.gameObject.activeSelf);

		File.WriteAllText(Path.Combine(s_DataDir, "HttpResponseAssetsInfo.json"), answer(2, 400, pointOrnament));
		Assert.True(UIInput.Click(evolution.m_CostCoinBtn));
		Run(() => evolution.m_LevelText.text == string.Format(Localization.LevelFormat2, 2));
		Assert.Equal(2, LocalPlayerDatabase.PlayerInfo.skinsOwned[0].level);
		Assert.Equal(400, LocalPlayerDatabase.PlayerInfo.gold);
		End();
	}

	// My clothes (MyClothUI) listing an owned cloth's card (MyClothTemplate): the cloth prefab loaded by name
	// (ClothLoader, a Resources prefab with its SlitherCloth); Dress asks the server (HttpRequestDressCloth),
	// the refreshed assets put it on and the card shows it in use; Undress takes it off again.
	[Fact]
	public void ClothCardDressesAndUndressesAnOwnedCloth()
	{
		string owned = "\"clothOwned\":[{\"clothID\":5,\"expiredTimeStamp\":-1}]";
		Login("HttpResponsePlayerInfo", PlayerInfo(0, 0).Replace("\"clothOwned\":[]", owned),
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"skinsOwned\":[{\"skinID\":1}],\"currentSkin\":{\"skinID\":1},\"currentCloth\":5," +
			"\"pendants\":[]," + NoAssets.Replace("\"clothOwned\":[]", owned) + "}");
		MyClothUI clothes = Scenes.MyClothPage();
		clothes.gameObject.SetActive(true);
		PlayerLoopHost.Step(1f / 30f);
		MyClothTemplate card = Array.Find(clothes.GetComponentsInChildren<MyClothTemplate>(), c => c.m_ClothID == 5);
		Assert.Equal("Sailor cloth", card.m_ClothName.text);
		Assert.True(card.m_DressButton.activeSelf);

		Assert.True(UIInput.Click(card.m_DressButton));
		Run(() => LocalPlayerDatabase.PlayerInfo.currentCloth == 5);
		card.OnRefreshPage();
		Assert.True(card.m_Using.activeSelf);
		Assert.True(card.m_UndressButton.activeSelf);
		Assert.NotNull(card.m_ClothHead.GetComponentInChildren<SlitherCloth>(true));

		File.WriteAllText(Path.Combine(s_DataDir, "HttpResponseAssetsInfo.json"), File.ReadAllText(Path.Combine(s_DataDir, "HttpResponseAssetsInfo.json")).Replace("\"currentCloth\":5", "\"currentCloth\":0"));
		Assert.True(UIInput.Click(card.m_UndressButton));
		Run(() => LocalPlayerDatabase.PlayerInfo.currentCloth == 0);
		card.OnRefreshPage();
		Assert.False(card.m_Using.activeSelf);
		Assert.True(card.m_DressButton.activeSelf);
		End();
	}

	// The cloth rules the summon page rests on: the highest star of a cloth type owned for ever, and a forever
	// cloth item, numbered as its store item (cloth ID * 10 + 4).
	[Fact]
	public void ClothRulesTakeTheHighestStarOwnedAndTheForeverItemByItsNumber()
	{
		string owned = "\"clothOwned\":[{\"clothID\":71,\"expiredTimeStamp\":-1},{\"clothID\":72,\"expiredTimeStamp\":-1}]";
		Login("HttpResponsePlayerInfo", PlayerInfo(0, 0).Replace("\"clothOwned\":[]", owned));
		Assert.Equal(2, ClothManager.GetSummonedClothMaxStar(71));
		Assert.True(new DropItem { Id = ClothManager.GetClothForeverStoreID(72), Type = DropItemType.Cloth }.IsForeverCloth());
		End();
	}

	// The wardrobe's ornament tab (AdornmentStoreUI on decorations): an owned ornament's card offers Use, which dresses
	// the selected skin in it on the server (HttpRequestChangeDress) and shows it in use.
	[Fact]
	public void OrnamentTabDressesTheSkinInAnOwnedOrnament()
	{
		Login("HttpResponsePlayerInfo", PlayerInfo(0, 0).Replace("\"ornaments\":[]", "\"ornaments\":[{\"ornamentID\":1,\"count\":1}]"));
		AdornmentStoreUI store = OpenWardrobe(GarderobeTabIndex.Ornament).m_AdornmentStoreUI;
		AdornmentTemplate card = null;
		Run(() => (card = Array.Find(store.GetComponentsInChildren<AdornmentTemplate>(), c => c.m_ItemID == 1 && c.m_AdornmentType == AdornmentType.Decoration)) != null);
		Assert.Equal("Decoration 1", card.m_ItemName.text);
		Assert.True(card.m_UseButton.gameObject.activeSelf);

		Assert.True(UIInput.Click(card.m_UseButton.gameObject));
		Run(() => LocalPlayerDatabase.FindSkinRelationFromSkinID(1).ornamentID == 1);
		PlayerLoopHost.Step(1f / 30f);
		Assert.True(card.m_Using.activeSelf);
		Assert.False(card.m_UseButton.gameObject.activeSelf);
		End();
	}

	// The pendant tab's card of an owned pendant whose time ran out offers Renew: its confirm popup (RenewPendantUI)
	// shows the renew row's price, and renewing asks the server (HttpRequestRenewPendant); the refreshed assets give
	// it time again and the card offers Use.
	[Fact]
	public void PendantTabRenewsAnExpiredPendant()
	{
		string expired = "\"pendants\":[{\"pendantID\":1,\"expiredTimeStamp\":1}]";
		Login("HttpResponsePlayerInfo", PlayerInfo(500, 0).Replace("\"pendants\":[]", expired),
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"gold\":400,\"skinsOwned\":[{\"skinID\":1}],\"currentSkin\":{\"skinID\":1}," +
			"\"skinRelation\":[{\"skinID\":1}],\"pendants\":[{\"pendantID\":1,\"expiredTimeStamp\":2000000000}]," + NoAssets + "}");
		Scenes.RenewPendantPopup(ConfirmCtrl.Inst.m_RenewPendantUI);
		LocalPlayerDatabase.Settings.isOpenHangWidget = true;
		AdornmentStoreUI store = OpenWardrobe(GarderobeTabIndex.Pendant).m_AdornmentStoreUI;
		AdornmentTemplate card = null;
		Run(() => (card = Array.Find(store.GetComponentsInChildren<AdornmentTemplate>(), c => c.m_ItemID == 1)) != null);
		Assert.True(card.m_RenewButton.gameObject.activeSelf);
		Assert.False(card.m_UseButton.gameObject.activeSelf);

		Assert.True(UIInput.Click(card.m_RenewButton.gameObject));
		RenewPendantUI renew = UILobby.Current.CurrentPopup().GetComponent<RenewPendantUI>();
		Assert.Equal("HangWidget 1", renew.m_NameLable.text);
		Assert.Equal("100", renew.m_CostNum1.text);
		Assert.True(UIInput.Click(renew.transform.Find("m_RenewOneButton").gameObject));
		Run(() => LocalPlayerDatabase.PlayerInfo.gold == 400);
		Assert.True(LocalPlayerDatabase.IsPendantOwnedAndCanUse(1));
		Run(() => (card = Array.Find(store.GetComponentsInChildren<AdornmentTemplate>(), c => c.m_ItemID == 1)).m_UseButton.gameObject.activeSelf);
		Assert.False(card.m_RenewButton.gameObject.activeSelf);
		End();
	}

	// The piece exchange page (ExchangePieceUI): the pieces of a skin owned for ever listed; choosing them all offers
	// Exchange, which asks first (ExChangedPieceTipsUI) and then exchanges them on the server (HttpRequestExchangePiece):
	// the reward popup shows the universal pieces got and the refreshed assets empty the list.
	[Fact]
	public void ExchangePiecePageTradesChosenSkinPiecesForUniversalPieces()
	{
		string pieces = "\"skinsOwnedPiece\":[{\"skinID\":1,\"pieceNum\":10},{\"skinID\":0}]";
		Login("HttpResponsePlayerInfo", PlayerInfo(0, 0).Replace("\"skinsOwned\":[{\"skinID\":1}]", "\"skinsOwned\":[{\"skinID\":1,\"expiredTimeStamp\":-1}]")
			.Replace("\"skinsOwnedPiece\":[{\"skinID\":0}]", pieces),
			"HttpResponseExchangePiece", "{\"errorCode\":0,\"num\":10}",
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"skinsOwned\":[{\"skinID\":1,\"expiredTimeStamp\":-1}],\"currentSkin\":{\"skinID\":1}," +
			"\"skinRelation\":[{\"skinID\":1}],\"pendants\":[]," + NoAssets.Replace("\"skinsOwnedPiece\":[{\"skinID\":0}]", "\"skinsOwnedPiece\":[{\"skinID\":1,\"pieceNum\":0},{\"skinID\":0,\"pieceNum\":10}]") + "}");
		UILobby.Current.GoToPage(Scenes.ExchangePiecePage());
		ExchangePieceUI exchange = UILobby.Current.CurrentPage().GetComponent<ExchangePieceUI>();
		PlayerLoopHost.Step(1f / 30f);
		ExchangePieceSkinItem row = Assert.Single(exchange.m_Content.GetComponentsInChildren<ExchangePieceSkinItem>());
		Assert.Equal("Classic", row.m_SkinName.text);
		Assert.False(exchange.m_ExchangeBtn.activeSelf);

		Assert.True(UIInput.Click(exchange.m_AllChoseBtn.m_Items[0]));
		Assert.True(row.m_ChoseToggle.isOn);
		Assert.True(exchange.m_ExchangeBtn.activeSelf);
		Assert.True(UIInput.Click(exchange.m_ExchangeBtn));
		Assert.True(UIInput.Click(UILobby.Current.CurrentPopup().transform.Find("m_ExChangedButton").gameObject));
		Run(() => UILobby.Current.CurrentPopup() != null && UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>() != null);
		var reward = UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>();
		Assert.Equal(4, Assert.Single(reward.AllItems).GetComponent<CommonRewardDropItem>().ItemID);
		Run(() => LocalPlayerDatabase.FindSkinPieceInfo(1).pieceNum == 0);
		PlayerLoopHost.Step(1f / 30f);
		Assert.Empty(exchange.m_Content.GetComponentsInChildren<ExchangePieceSkinItem>());
		End();
	}

	// A pendant got that is no better than one owned is offered for sale by its popup (CommonHangWidgetPopupUI sends
	// ConfirmType.Sell with "item|skill"): the sell confirm popup (ConfirmSell) shows its price, and selling asks the
	// server (HttpRequestSellDropItem); the refreshed assets no longer hold it and add its price.
	[Fact]
	public void SellConfirmSellsAPendantGot()
	{
		Login("HttpResponsePlayerInfo", PlayerInfo(500, 0).Replace("\"pendants\":[]", "\"pendants\":[{\"pendantID\":2,\"expiredTimeStamp\":-1}]"),
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"gold\":700,\"skinsOwned\":[{\"skinID\":1}],\"currentSkin\":{\"skinID\":1}," +
			"\"skinRelation\":[{\"skinID\":1}],\"pendants\":[]," + NoAssets + "}");
		Scenes.SellConfirmPopup(ConfirmCtrl.Inst.m_SellConfirmUI);
		ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.Sell, 23 + "|" + 2);
		ConfirmSell sell = UILobby.Current.CurrentPopup().GetComponent<ConfirmSell>();
		Assert.Equal("200", sell.m_CostNum.text);

		Assert.True(UIInput.Click(sell.transform.Find("m_SellButton").gameObject));
		Run(() => LocalPlayerDatabase.PlayerInfo.gold == 700);
		Assert.Empty(LocalPlayerDatabase.PlayerInfo.pendants);
		Assert.Null(UILobby.Current.CurrentPopup());
		End();
	}

	// The skin tab's dress level badge opens the dress level awards (a module, JumpModuleManager): a row a level with
	// awards (DressLevelTable), the one the server says can be received (HttpRequestDressLevelAwards) offering Receive;
	// receiving (HttpRequestReceiveDressLevelAwards) shows the awards and, once closed, the row as received.
	[Fact]
	public void DressLevelBadgeOpensAwardsThatAreReceived()
	{
		Login("HttpResponsePlayerInfo", PlayerInfo(0, 0),
			"HttpResponseDressLevelAwards", "{\"errorCode\":0,\"canReceiveLevels\":[1]}",
			"HttpResponseReceiveDressLevelAwards", "{\"errorCode\":0,\"awards\":[{\"itemID\":4,\"itemCount\":5}]}");
		new GameObject("JumpModuleManager").AddComponent<JumpModuleManager>();
		Scenes.ActivityModule(GameMessages.OpenModuleType.DressLevelAwards, Scenes.DressLevelAwardsPage().gameObject);
		WardrobeUI skins = OpenWardrobe(GarderobeTabIndex.Skin).m_WardrobeUI;
		Assert.True(UIInput.Click(skins.m_DressLevelAndRankItemUI.gameObject));
		DressLevelAwardsUI awards = UILobby.Current.CurrentPage().GetComponent<DressLevelAwardsUI>();
		DressLevelAwardItem[] rows = null;
		Run(() => (rows = awards.GetComponentsInChildren<DressLevelAwardItem>()).Length == 3 && rows[0].m_Button.State == 0);
		Assert.Equal("1", rows[0].m_DressLevelText.text);
		Assert.Equal(2, rows[1].m_Button.State); // not reached

		Assert.True(UIInput.Click(rows[0].m_Button.m_Items[0]));
		Run(() => UILobby.Current.CurrentPopup() != null);
		var reward = UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>();
		Assert.Equal(4, Assert.Single(reward.AllItems).GetComponent<CommonRewardDropItem>().ItemID);
		Assert.True(UIInput.Click(reward.m_OK.gameObject));
		PlayerLoopHost.Step(1f / 30f);
		Assert.Equal(1, rows[0].m_Button.State);
		End();
	}

	// a snake lying along the x axis with its head at x
	static List<Vector2> Points(float x)
	{
		return new List<Vector2> { new Vector2(x, 0), new Vector2(x - 1, 0), new Vector2(x - 2, 0) };
	}

	// A snake with the pendant prefab (HangSimulation, HangRenderer, mesh, handle sprite) set by SetHangWidget:
	// as the head moves the rope's masses follow under the constraints, the mesh follows the masses, and
	// once the head stops the rope settles hanging from it.
	[Fact]
	public void PendantRopeSwingsWithTheHeadAndSettles()
	{
		PlayerLoopHost.Reset();
		OfflinePlayTests.LoadTables();
		var snake = new GameObject("Slither");
		var body = snake.AddComponent<SlitherBody>();
		body.m_HangWidgetPrefabs = new[] { Scenes.HangWidgetPrefab() };
		body.SetBody(new Vector2(1, 0), 0.5f, Points(0));
		body.SetHangWidget(1);

		HangRenderer hang = body.HangInstance;
		Assert.NotNull(hang);
		PlayerLoopHost.Step(1f / 30f);
		List<HangMass> masses = hang.Simulation.Masses;
		Assert.Equal(hang.Simulation.m_NumOfMasses, masses.Count);
		HangMass end = masses[masses.Count - 1];

		// the head moves right: the rope's end is dragged along behind it
		for (int i = 0; i < 10; i++)
		{
			body.SetBody(Points(0.1f * (i + 1)));
			PlayerLoopHost.Step(1f / 30f);
		}
		Assert.Equal((Vector2)body.m_Head.position, masses[0].pos);
		Assert.True(end.pos.x < body.m_Head.position.x - 0.1f, "the rope trails behind the head: " + end.pos);
		Assert.True(end.vel.magnitude > 0.1f, "the rope swings");
		Mesh mesh = hang.GetComponent<MeshFilter>().mesh;
		Assert.True(mesh.vertexCount > 0);
		Assert.Equal(end.pos, (Vector2)hang.m_Handle.position);

		// the head stops: the rope settles hanging straight down from it
		PlayerLoopHost.Advance(5f);
		float length = (masses.Count - 1) * hang.Simulation.m_IntervalLength * hang.Simulation.Scale;
		Assert.True(end.vel.magnitude < 0.01f, "the rope comes to rest: " + end.vel);
		Assert.True((end.pos - new Vector2(body.m_Head.position.x, body.m_Head.position.y - length)).magnitude < 0.05f, "the rope hangs below the head: " + end.pos);
		Assert.Equal(end.pos, (Vector2)hang.m_Handle.position);
		PlayerLoopHost.Reset();
	}
}
