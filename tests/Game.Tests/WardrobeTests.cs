using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The wardrobe's jobs as the game joins them: skins, adornments, clothes, evolution and head icons against
// the game server stand-in, and a pendant's rope simulated over frames.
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

	// A UI component as its prefab holds it: on an inactive object, its fields filled by the prefab rule, awake
	// once the caller has added the parts the rule can't know and activates it.
	static T Widget<T>() where T : Component
	{
		GameObject go = UiClassesTests.UIObject(typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	// The wardrobe page (GarderobeUI) with its tab pages closed, and its reward popup as the prefab makes it:
	// a popup whose item template carries its tween and drop item parts.
	static GarderobeUI Wardrobe()
	{
		var wardrobe = Widget<GarderobeUI>();
		wardrobe.gameObject.AddComponent<UITabPage>();
		CloseChildren(wardrobe.gameObject);
		CommonRewardPopupUI reward = wardrobe.m_CommonRewardPopupUI;
		reward.gameObject.AddComponent<UIPopup>();
		reward.m_ItemTemplate.gameObject.AddComponent<TweenScale>();
		reward.m_ItemTemplate.gameObject.AddComponent<CommonRewardDropItem>();
		wardrobe.gameObject.SetActive(true);
		LocalPlayerDatabase.SkinStoreInfo = null;
		LocalPlayerDatabase.InitStoreInfoData(); // as its skin tab (WardrobeUI) does on opening
		return wardrobe;
	}

	// The snake preview prefab the wardrobe's pages instantiate: a SlitherPreview on its SlitherBody.
	static GameObject SlitherPreviewPrefab()
	{
		var prefab = new GameObject("SlitherPreview");
		prefab.SetActive(false);
		var preview = prefab.AddComponent<SlitherPreview>();
		preview.m_SwingMagnitude = new AnimationCurve(new Keyframe(0, 1));
		preview.m_State = null; // no state badge on these pages' previews
		var body = prefab.AddComponent<SlitherBody>(); // after the preview, which finds it awake before it closes itself
		body.m_Head.gameObject.AddComponent<SpriteRenderer>();
		body.m_Tail.gameObject.AddComponent<SpriteRenderer>();
		return prefab;
	}

	// a state item's objects, one a state, as its prefab holds them
	static void States(UIStateItem item, int count)
	{
		item.m_Items = new List<GameObject>();
		for (int i = 0; i < count; i++)
		{
			var state = UiClassesTests.UIObject("State" + i);
			state.transform.SetParent(item.transform, false);
			item.m_Items.Add(state);
		}
	}

	// the prefab's parts under a page, closed until a tab or popup opens them
	static void CloseChildren(GameObject page)
	{
		foreach (Transform child in page.transform)
			child.gameObject.SetActive(false);
	}

	// The prefab's parts of a skin card: its buttons, its name colours by quality, its cost's text and icon.
	static void SkinCard(WardrobeSkinButtons card)
	{
		card.m_UseBtn.AddComponent<Button>();
		card.m_BuyBtn.AddComponent<Button>();
		card.m_ComposeBtn.AddComponent<Button>();
		card.m_SkinNameColorList = new List<Color> { Color.white, Color.white, Color.white, Color.white };
		UiClassesTests.Child<Text>(card.m_CostNum.gameObject, "Num");
		UiClassesTests.Child<UIStateImage>(card.m_CostNum.gameObject, "Icon");
	}

	// The wardrobe's skin card on the store's rows (StoreTable through InitStoreInfoData): an unowned skin
	// offers Buy, refused as the code checks when the coins fall short (the gold-not-enough popup, nothing
	// bought); an owned one offers Use, which changes the skin on the server and shows it in use.
	[Fact]
	public void SkinCardRefusesBuyingWithTooFewCoinsAndUsesAnOwnedSkin()
	{
		Login("HttpResponsePlayerInfo", "{\"errorCode\":0,\"gold\":10,\"publicInfo\":{\"name\":\"tester\"}," +
			"\"skinsOwned\":[{\"skinID\":1},{\"skinID\":3}],\"currentSkin\":{\"skinID\":1}}",
			"HttpResponseChangeSkin", "{\"errorCode\":0,\"skinID\":3}");
		LocalPlayerDatabase.SkinStoreInfo = null;
		LocalPlayerDatabase.InitStoreInfoData();
		var card = Widget<WardrobeSkinButtons>();
		SkinCard(card);
		card.gameObject.SetActive(true);

		card.SetSkinInfo(Array.Find(LocalPlayerDatabase.SkinStoreInfo.skins, s => s.skinID == 2));
		Assert.Equal("Ocean", card.m_SkinName.text);
		Assert.True(card.m_BuyBtn.activeSelf);
		Assert.Equal("1000", card.m_CostNum.GetComponentInChildren<Text>().text);
		Assert.False(card.m_UseBtn.activeSelf);
		UIInput.Click(card.m_BuyBtn);
		Assert.Equal("m_GoldNotenoughConfirmUI(Clone)", UILobby.Current.CurrentPopup().name);
		Assert.False(LocalPlayerDatabase.IsSkinOwned(2));
		Assert.Equal(10, LocalPlayerDatabase.PlayerInfo.gold);

		card.SetSkinInfo(Array.Find(LocalPlayerDatabase.SkinStoreInfo.skins, s => s.skinID == 3));
		Assert.True(card.m_UseBtn.activeSelf);
		UIInput.Click(card.m_UseBtn);
		Run(() => LocalPlayerDatabase.PlayerInfo.currentSkin.skinID == 3);
		PlayerLoopHost.Step(1f / 30f);
		Assert.True(card.m_UsingIcon.activeSelf);
		Assert.False(card.m_UseBtn.activeSelf);
		End();
	}

	// The owned lists of a player's info or assets answer, empty unless given (JSON: "name":[...]).
	const string NoAssets = "\"ornaments\":[],\"wings\":[],\"tailPipes\":[],\"clothOwned\":[],\"clothMaterialOwned\":[]," +
		"\"skinsOwnedPiece\":[],\"headBoxesOwned\":[],\"bubbleBoxesOwned\":[],\"renewTicketOwned\":[]";

	// A player's info as the stand-in hands it from the data folder: skin 1 owned and in use, coins and
	// diamonds as given, no adornments.
	static string PlayerInfo(int gold, int diamonds)
	{
		return "{\"errorCode\":0,\"gold\":" + gold + ",\"diamonds\":" + diamonds + ",\"publicInfo\":{\"name\":\"tester\"}," +
			"\"skinsOwned\":[{\"skinID\":1}],\"currentSkin\":{\"skinID\":1},\"skinRelation\":[{\"skinID\":1}],\"pendants\":[]," + NoAssets + "}";
	}

	// The adornment store's pendant card (AdornmentTemplate, under the wardrobe's AdornmentStoreUI on its pendant
	// tab): bought with coins through its confirm popup (HttpRequestBuyAdornment), the refreshed assets show it
	// owned and the reward popup shows it, then it is worn on the selected skin (ChangePendant).
	[Fact]
	public void PendantCardBuysThePendantAndWearsIt()
	{
		Login("HttpResponsePlayerInfo", PlayerInfo(500, 0),
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"gold\":300,\"skinsOwned\":[{\"skinID\":1}],\"currentSkin\":{\"skinID\":1}," +
			"\"pendants\":[{\"pendantID\":2,\"expiredTimeStamp\":2000000000}]," + NoAssets + "}");
		// the lobby's backdrop: a background for each residence
		var backdrop = new GameObject("ChangeBackGround");
		backdrop.SetActive(false);
		backdrop.AddComponent<ChangeBackGround>().m_ResidentBackGrounds = new[] { new GameObject("Bg0"), new GameObject("Bg1"), new GameObject("Bg2") };
		backdrop.SetActive(true);
		Wardrobe();
		var store = Widget<AdornmentStoreUI>();
		CloseChildren(store.gameObject);
		store.m_SlitherPreviewPrefab = new DynamicPrefab { m_Initial = SlitherPreviewPrefab() };
		SkinCard(store.m_WardrobeSkinButtons);
		store.gameObject.SetActive(true);
		// the skin tab showed its residences' skins and skin 1's card, then the wardrobe's pendant tab opens the store
		WardrobeResidence residences = GarderobeUI.Instance.m_WardrobeUI.m_WardrobeResidence;
		residences.IntegrationStoreInfo(LocalPlayerDatabase.SkinStoreInfo.skins, false, residences.m_ResidenceSkinInfo);
		typeof(GarderobeUI).GetField("m_nowSelecting", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GarderobeUI.Instance, GarderobeTabIndex.Pendant);
		store.m_WardrobeSkinButtons.gameObject.SetActive(true);
		store.m_WardrobeSkinButtons.SetSkinInfo(Array.Find(LocalPlayerDatabase.SkinStoreInfo.skins, s => s.skinID == 1));
		store.ResetUI();
		var card = Widget<AdornmentTemplate>();
		card.m_ItemID = 2;
		card.m_AdornmentType = AdornmentType.Pendant;
		card.m_CoinBuyButton.onClick.AddListener(card.OnGoldBuyButtonClick);
		card.m_UseButton.onClick.AddListener(card.OnUseButtonClick);
		card.m_AdornmentBuyConfirmUI.gameObject.AddComponent<AdornmentBuyConfirmUI>();
		card.gameObject.SetActive(true);
		card.RefreshInfo();
		card.RefreshUI();
		Assert.False(card.m_UseButton.gameObject.activeSelf);

		Assert.True(UIInput.Click(card.m_CoinBuyButton.gameObject));
		var confirm = UILobby.Current.CurrentPopup().GetComponent<AdornmentBuyConfirmUI>();
		Assert.Equal("200", confirm.m_Price.text);
		confirm.OnClickBuy();
		Run(() => LocalPlayerDatabase.PlayerInfo.pendants.Length == 1);
		Assert.Equal(300, LocalPlayerDatabase.PlayerInfo.gold);
		Assert.True(LocalPlayerDatabase.IsPendantOwnedAndCanUse(2));
		var reward = UILobby.Current.CurrentPopup().GetComponent<CommonRewardPopupUI>();
		Assert.Equal(23, Assert.Single(reward.AllItems).GetComponent<CommonRewardDropItem>().ItemID);
		reward.OnOKClicked();

		Assert.True(card.m_UseButton.gameObject.activeSelf);
		Assert.True(UIInput.Click(card.m_UseButton.gameObject));
		Run(() => AdornmentStoreUI.m_NowUsingPendantID == 2);
		Assert.Equal(2, LocalPlayerDatabase.FindSkinRelationFromSkinID(1).pendantID);
		Assert.True(card.m_Using.activeSelf);
		End();
	}

	// The head box page (MyHeadBoxPage): the boxes of its table listed, the one in use selected; picking an
	// owned box and using it changes the player's icon box on the server (HttpRequestChangePlayerIcon) and
	// shows it in use.
	[Fact]
	public void HeadBoxPageChangesTheIconBoxInUse()
	{
		Login("HttpResponsePlayerInfo", "{\"errorCode\":0,\"publicInfo\":{\"name\":\"tester\",\"curHeadBox\":1}," +
			"\"headBoxesOwned\":[{\"id\":1,\"expiredTimeStamp\":-1},{\"id\":2,\"expiredTimeStamp\":-1}]}");
		var page = Widget<MyHeadBoxPage>();
		// the icon's frame shower and its frame prefab's parts
		ShowVipInfo frame = page.m_Icon.gameObject.AddComponent<ShowVipInfo>();
		frame.m_VipK.AddComponent<Image>();
		frame.m_VipK.AddComponent<VipKuang>();
		States(page.m_State, 4);       // Use, In use, Get, Expired
		States(page.m_Item.m_State, 3); // not owned, in use, owned
		page.gameObject.SetActive(true);
		page.OnEnterUI();
		PlayerLoopHost.Step(1f / 30f);

		MyHeadBoxPageItem[] items = page.m_Content.GetComponentsInChildren<MyHeadBoxPageItem>();
		Assert.Equal(LocalResources.m_HeadBoxTable.Count, items.Length);
		Assert.Equal("HeadBoxTable 1", page.m_NameTxt.text);
		Assert.Equal(1, page.m_State.State); // in use

		items[1].OnClick();
		Assert.Equal("HeadBoxTable 2", page.m_NameTxt.text);
		Assert.Equal(0, page.m_State.State); // owned: Use
		page.Using();
		Run(() => LocalPlayerDatabase.PlayerInfo.publicInfo.curHeadBox == 2);
		PlayerLoopHost.Step(1f / 30f);
		Assert.Equal(1, page.m_State.State);
		Assert.Equal(1, items[1].m_State.State);
		End();
	}

	// The wardrobe's evolution tab (EvolutionUI) on an owned skin with the pieces and coins its next level costs
	// (EvolutionTable): the lobby's evolution button shows its red point; levelling up asks the server
	// (HttpRequestLevelUpper), the refreshed assets give the skin its new level and the tab shows it.
	[Fact]
	public void EvolutionLevelsUpAnOwnedSkin()
	{
		const string pieces = "\"skinsOwnedPiece\":[{\"skinID\":1,\"pieceNum\":200}]";
		Login("HttpResponsePlayerInfo", "{\"errorCode\":0,\"gold\":500,\"publicInfo\":{\"name\":\"tester\"}," +
			"\"skinsOwned\":[{\"skinID\":1,\"level\":1}],\"currentSkin\":{\"skinID\":1,\"level\":1},\"skinRelation\":[{\"skinID\":1}],\"pendants\":[]," + pieces + "," + NoAssets.Replace("\"skinsOwnedPiece\":[],", "") + "}",
			"HttpResponseLevelUpper", "{\"errorCode\":0,\"skinID\":1,\"level\":2}",
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"gold\":400,\"skinsOwned\":[{\"skinID\":1,\"level\":2}]," +
			"\"currentSkin\":{\"skinID\":1,\"level\":2},\"pendants\":[],\"skinsOwnedPiece\":[]," + NoAssets.Replace("\"skinsOwnedPiece\":[],", "") + "}");
		LocalPlayerDatabase.SkinStoreInfo = null;
		LocalPlayerDatabase.InitStoreInfoData();
		var button = Widget<EvolutionButton>();
		button.gameObject.SetActive(true);
		PlayerLoopHost.Step(1f / 30f);
		Assert.True(button.m_RedPoint.activeSelf);

		var evolution = Widget<EvolutionUI>();
		evolution.m_SlitherPreviewPrefab = new DynamicPrefab { m_Initial = SlitherPreviewPrefab() };
		CloseChildren(evolution.gameObject);
		// an evolution point's prefab parts: its two layouts' places and its connecting line's two states
		ActivePointItem point = evolution.m_ActivePointItemPrefab;
		point.m_RootPos = new List<Vector2> { new Vector2(-100, 0), new Vector2(100, 0) };
		States(point.m_Line.AddComponent<UIStateItem>(), 2);
		// the skin's quality frame: a colour by quality
		evolution.m_SkinQuality.m_ColorList = new List<Color> { Color.white, Color.green, Color.blue, Color.magenta };
		evolution.m_ProgressBar.gameObject.AddComponent<UIStateImage>(); // the pieces bar's full/not full look
		evolution.gameObject.SetActive(true);
		PlayerLoopHost.Step(1f / 30f);
		Assert.Equal(string.Format(Localization.LevelFormat2, 1), evolution.m_LevelText.text);
		Assert.Equal("200/200", evolution.m_PieceText.text);

		evolution.OnLevelUpClick();
		Run(() => LocalPlayerDatabase.PlayerInfo.skinsOwned[0].level == 2);
		PlayerLoopHost.Step(1f / 30f);
		Assert.Equal(400, LocalPlayerDatabase.PlayerInfo.gold);
		Assert.Equal(string.Format(Localization.LevelFormat2, 2), evolution.m_LevelText.text);
		End();
	}

	// My clothes (MyClothUI) with an owned cloth's card (MyClothTemplate): the cloth prefab loaded by name
	// (ClothLoader, a Resources prefab with its SlitherCloth); Dress asks the server (HttpRequestDressCloth),
	// the refreshed assets put it on and the card shows it in use; Undress takes it off again.
	[Fact]
	public void ClothCardDressesAndUndressesAnOwnedCloth()
	{
		Login("HttpResponsePlayerInfo", PlayerInfo(0, 0).Replace("\"clothOwned\":[]", "\"clothOwned\":[{\"clothID\":5,\"expiredTimeStamp\":-1}]"),
			"HttpResponseAssetsInfo", "{\"errorCode\":0,\"skinsOwned\":[{\"skinID\":1}],\"currentSkin\":{\"skinID\":1},\"currentCloth\":5," +
			"\"pendants\":[]," + NoAssets.Replace("\"clothOwned\":[]", "\"clothOwned\":[{\"clothID\":5,\"expiredTimeStamp\":-1}]") + "}");
		// the cloth under Resources by the name its skin row gives: a ResourcePrefab naming the SlitherCloth prefab
		var clothPrefab = new GameObject("SailorCloth");
		clothPrefab.SetActive(false);
		clothPrefab.AddComponent<Spine.Unity.SkeletonAnimation>();
		clothPrefab.AddComponent<SlitherCloth>();
		var resource = new GameObject("Cloth_5");
		resource.SetActive(false);
		resource.AddComponent<ResourcePrefab>().m_Prefab = new DynamicPrefab { m_Initial = clothPrefab };
		PlayerLoopHost.RegisterResource("Cloth_5", delegate { return resource; });
		var clothes = Widget<MyClothUI>();
		CloseChildren(clothes.gameObject);
		var card = Widget<MyClothTemplate>();
		card.m_ClothID = 5;
		card.m_DressButton.AddComponent<Button>().onClick.AddListener(card.OnDressClicked);
		card.m_UndressButton.AddComponent<Button>().onClick.AddListener(card.OnUndressClicked);
		clothes.gameObject.SetActive(true);
		card.gameObject.SetActive(true);
		card.OnRefreshPage();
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

	// a snake lying along the x axis with its head at x
	static List<Vector2> Points(float x)
	{
		return new List<Vector2> { new Vector2(x, 0), new Vector2(x - 1, 0), new Vector2(x - 2, 0) };
	}

	// A snake with a pendant prefab (HangSimulation, HangRenderer, mesh, handle sprite) set by SetHangWidget:
	// as the head moves the rope's masses follow under the constraints, the mesh follows the masses, and
	// once the head stops the rope settles hanging from it.
	[Fact]
	public void PendantRopeSwingsWithTheHeadAndSettles()
	{
		PlayerLoopHost.Reset();
		OfflinePlayTests.LoadTables();
		var widget = new GameObject("HangWidget");
		widget.AddComponent<MeshFilter>();
		widget.AddComponent<MeshRenderer>();
		var simulation = widget.AddComponent<HangSimulation>();
		simulation.m_ConstraintFactor = new AnimationCurve(new Keyframe(0, 1));
		simulation.m_ConstraintFriction = new AnimationCurve(new Keyframe(0, 0.9f));
		var renderer = widget.AddComponent<HangRenderer>();
		renderer.m_Handle.gameObject.AddComponent<SpriteRenderer>();

		var snake = new GameObject("Slither");
		var body = snake.AddComponent<SlitherBody>();
		body.m_HangWidgetPrefabs = new[] { new DynamicPrefab { m_Initial = widget } };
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
