// The lobby scene's wardrobe parts: the lobby's skin panel and evolution button opening the wardrobe page
// (GarderobeUI with its tab buttons and tab pages: skins, pendants/ornaments, evolution, clothes), the prefab parts
// those pages instantiate (the snake preview, the skin card, its popups), the head box page and the dress level-up
// show. Stands in for the scene and prefab data; tests/Game.Tests/WardrobeTests.cs builds its pages through these recipes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		// A prefab's button wired as its prefab wires it (the engine copies no persistent listeners on Instantiate): a press
		// calls the named method on the button's object and those above it.
		public class PrefabButton : MonoBehaviour
		{
			public string m_Method;

			void Awake()
			{
				// Unlike a persistent call, which targets one component, SendMessageUpwards runs
				// every method of this name on the button's object and on each of its parents, and
				// by default Unity logs an error when none of them has it.
				GetComponent<Button>().onClick.AddListener(delegate { SendMessageUpwards(m_Method); });
			}
		}

		// A prefab's toggle wired the same way: a change calls the named method with the toggle's value.
		public class PrefabToggle : MonoBehaviour
		{
			public string m_Method;

			void Awake()
			{
				// Like PrefabButton, this reaches every method of the name on this object and its
				// parents, not one target, and a missing receiver logs an error.
				GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool on) { SendMessageUpwards(m_Method, on); });
			}
		}

		static void PressCalls(GameObject button, string method)
		{
			if (button.GetComponent<Button>() == null) button.AddComponent<Button>();
			button.AddComponent<PrefabButton>().m_Method = method;
		}

		static partial void WardrobeParts(GameLobbyUI lobby)
		{
			Backdrop();
			// the gold-not-enough popup's words, as its prefab shows them
			UIPopup goldShort = ConfirmCtrl.Inst != null ? ConfirmCtrl.Inst.m_GoldNotenoughConfirmUI : null;
			if (goldShort != null && goldShort.transform.Find("Text") == null)
				Child(goldShort.gameObject, "Text", typeof(Text)).GetComponent<Text>().text = "Not enough gold";
			if (ConfirmCtrl.Inst != null) RenewPendantPopup(ConfirmCtrl.Inst.m_RenewPendantUI);
			if (ConfirmCtrl.Inst != null) SellConfirmPopup(ConfirmCtrl.Inst.m_SellConfirmUI);
			if (ConfirmCtrl.Inst != null) BuyConfirmPopup(ConfirmCtrl.Inst.m_BuyConfirmUI);
			// the dress level-up show, over the lobby (DressLevelManager starts it after a skin got raises the dress value)
			DressLevelUpShow(lobby.transform);
			UIPage garderobe = GarderobePage();

			// The lobby's snake panel: it shows the snake in use; pressing it opens the wardrobe.
			GameObject panelObject = lobby.m_SkinPanel;
			bool active = panelObject.activeSelf;
			panelObject.SetActive(false);
			LobbySkinPanel panel = panelObject.AddComponent<LobbySkinPanel>();
			Object.DestroyImmediate(panel.m_GarderobeUI.gameObject);
			panel.m_GarderobeUI = garderobe;
			panel.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			Add(panel.m_ResidentSkillIcon, typeof(UIStateItem), typeof(UITipsDialogController));
			panelObject.AddComponent<Button>().onClick.AddListener(delegate { panel.OnClickSkinBtn(false); });
			panelObject.SetActive(active);

			EvolutionLobbyButton(lobby.m_EvolutionButton, garderobe);

			// The skin tab's dress level badge opens the dress level awards (DressLevelItemUI.OnClicked, a module).
			ActivityModule(GameMessages.OpenModuleType.DressLevelAwards, DressLevelAwardsPage().gameObject);

			// The lobby's universal pieces counter: its add button opens the piece exchange page (MoneyItem.OnExchangePieceClick).
			ModuleStatusTip status = lobby.GetComponentInChildren<ModuleStatusTip>(true);
			if (status != null && status.m_MoneyItem != null) status.m_MoneyItem.m_ExchangePieceUI = ExchangePiecePage();

			// The own space's head icon opens the head box page (the space is the social part's: joined once the lobby runs).
			lobby.gameObject.AddComponent<HeadBoxJoin>().m_HeadBoxPage = HeadBoxPage();
		}

		// Joins the head box page to the own space's home (MySpaceHome.m_HeadPanel, opened by its head icon) once every
		// lobby part is built: the space is reached through the PlayerSpaceButton on the lobby head's icon.
		public class HeadBoxJoin : MonoBehaviour
		{
			public UIPage m_HeadBoxPage;

			void Start()
			{
				PlayerSpaceButton head = GetComponent<UILobby>().m_Home.GetComponentInChildren<PlayerSpaceButton>(true); // on the head's icon
				if (head == null || head.m_MySpaceUI == null) return;
				foreach (MySpaceTabPageAnchor anchor in head.m_MySpaceUI.GetComponentsInChildren<MySpaceTabPageAnchor>(true))
				{
					MySpaceHome home = anchor.m_MySpaceTabPage as MySpaceHome;
					if (home == null) continue;
					if (home.m_HeadPanel != null && home.m_HeadPanel.transform.IsChildOf(home.transform)) Object.DestroyImmediate(home.m_HeadPanel.gameObject);
					home.m_HeadPanel = m_HeadBoxPage;
					PressCalls(home.m_PlayerInfoUI.m_AccountIcon.gameObject, "OnClickHeadIcon");
				}
			}
		}

		// The lobby's evolution button: its red point (EvolutionButton), and the wardrobe opened on its evolution tab.
		public static EvolutionButton EvolutionLobbyButton(GameObject button, UIPage garderobe)
		{
			bool active = button.activeSelf;
			button.SetActive(false);
			EvolutionButton evolution = button.AddComponent<EvolutionButton>();
			if (button.GetComponent<Button>() == null) button.AddComponent<Button>();
			button.GetComponent<Button>().onClick.AddListener(delegate
			{
				GarderobeUI.JumpToPage(GarderobeTabIndex.Evolution);
				UILobby.Current.GoToPage(garderobe);
			});
			button.SetActive(active);
			return evolution;
		}

		// The piece exchange page (ExchangePieceUI): a row (ExchangePieceSkinItem) a skin owned for ever whose pieces the
		// player holds, the choose-all button's two states, the exchange button, its are-you-sure popup
		// (ExChangedPieceTipsUI) and the reward popup showing the universal pieces got.
		public static UIPage ExchangePiecePage()
		{
			ExchangePieceUI exchange = PrefabOf<ExchangePieceUI>();
			GameObject go = exchange.gameObject;
			go.AddComponent<UIPage>();
			RewardPopup(exchange.m_RewardPopup);
			ExchangePieceSkinItem row = exchange.m_ItemPrefab;
			row.m_SkinNameColorList = new List<Color> { Color.white, Color.green, Color.blue, Color.magenta };
			row.m_PieceLable.AddComponent<Text>();
			row.m_ChoseToggle.gameObject.AddComponent<ExchangePieceToggle>();
			StateItems(exchange.m_Tips, 2);
			StateItems(exchange.m_AllChoseBtn, 2);
			PressCalls(exchange.m_AllChoseBtn.m_Items[0], "OnClickAllChoseBtn");
			PressCalls(exchange.m_AllChoseBtn.m_Items[1], "OnClickAllUnChoseBtn");
			PressCalls(exchange.m_ExchangeBtn, "ExchangePieceBtnClick");
			GameObject sure = exchange.m_ExChangedPieceTipsUI.gameObject;
			sure.SetActive(false);
			sure.AddComponent<ExChangedPieceTipsUI>();
			PressCalls(Child(sure, "m_ExChangedButton"), "OnExChangedButtonClick");
			return go.GetComponent<UIPage>();
		}

		// An exchange row's toggle as its prefab wires it: a change tells the row (OnToggleChanged).
		public class ExchangePieceToggle : MonoBehaviour
		{
			void Awake()
			{
				GetComponent<Toggle>().onValueChanged.AddListener(delegate { SendMessageUpwards("OnToggleChanged"); });
			}
		}

		// The dress level awards page (DressLevelAwardsUI): a row (DressLevelAwardItem, bound by
		// DressLevelAwardsUI_ItemTemplate) a level with awards: its awards' drop items, its button's states (receive,
		// received, not reached), the reward popup; the page's own level badge.
		public static UIPage DressLevelAwardsPage()
		{
			DressLevelAwardsUI awards = PrefabOf<DressLevelAwardsUI>();
			GameObject go = awards.gameObject;
			go.AddComponent<UIPage>();
			LightUI.UITemplateInitiator rows = awards.m_ScrollView.m_TemplateInitiator;
			if (rows.m_Template != null) Object.DestroyImmediate(rows.m_Template.gameObject);
			DressLevelAwardItem row = PrefabOf<DressLevelAwardItem>();
			row.transform.SetParent(rows.transform, false);
			for (int i = 0; i < 2; i++)
			{
				GameObject award = Child(row.m_AwardsContainer.gameObject, "Award" + i, typeof(DropItemUI));
				award.AddComponent<UITipsDialogController>();
			}
			row.m_PlusSigns = new[] { Child(row.gameObject, "Plus") };
			StateItems(row.m_Button, 3);
			PressCalls(row.m_Button.m_Items[0], "OnReceive");
			RewardPopup(row.m_CommonRewardPopup);
			row.gameObject.SetActive(true);
			ScrollList(awards.m_ScrollView, RowBinding(row, "DressLevelAwardsUI_ItemTemplate"));
			return go.GetComponent<UIPage>();
		}

		// The confirm popup buying a skin with coins (ConfirmBuy, ConfirmType.Buy): its price and its buy button.
		public static void BuyConfirmPopup(UIPopup popup)
		{
			if (popup == null || popup.GetComponent<ConfirmBuy>() != null) return;
			bool active = popup.gameObject.activeSelf;
			popup.gameObject.SetActive(false);
			ConfirmBuy buy = popup.gameObject.AddComponent<ConfirmBuy>();
			Child(buy.m_CostNum.gameObject, "Num", typeof(Text));
			Child(buy.m_CostNum.gameObject, "Icon", typeof(UIStateImage));
			PressCalls(Child(popup.gameObject, "m_BuyButton"), "OnBuy");
			popup.gameObject.SetActive(active);
		}

		// The dress level-up show (DressLevelUpAnimationUI, a lobby object): its mask (pressed to skip a step or close), the
		// value got, the level's progress with its old and new numbers, and the ranks near the player (DressLevelRankUI: a
		// row, DressLevelRankAnimatItemUI on a head, copied for each rank; the rank's count), each closed until its step.
		public static DressLevelUpAnimationUI DressLevelUpShow(Transform parent)
		{
			GameObject go = UI("DressLevelUpAnimationUI");
			go.SetActive(false);
			go.transform.SetParent(parent, false);
			DressLevelUpAnimationUI show = go.AddComponent<DressLevelUpAnimationUI>();
			show.m_AddValueText.transform.SetParent(show.m_AddValueContent.transform, false);
			show.m_UINumberGrowText.transform.SetParent(show.m_UIValueGrowContent.transform, false);
			foreach (Component part in new Component[] { show.m_DressupProgress, show.m_DressupProgressBg, show.m_LevelOld, show.m_LevelNew, show.m_LevelUpEff.transform })
				part.transform.SetParent(show.m_LevelUp.transform, false);
			DressLevelRankUI ranks = show.m_RankUp;
			DressLevelRankAnimatItemUI row = ranks.m_ItemTemplate;
			row.m_RankText.text = "{0}";
			HeadItem head = row.gameObject.AddComponent<HeadItem>();
			head.m_AccountNameText = row.m_NameText;
			foreach (GameObject part in new GameObject[] { show.m_AddValueContent, show.m_UIValueGrowContent, show.m_LevelUp, ranks.gameObject })
				part.SetActive(false);
			go.SetActive(true);
			return show;
		}

		// The confirm popup selling a pendant got (ConfirmSell, ConfirmType.Sell): its price and its sell button.
		public static void SellConfirmPopup(UIPopup popup)
		{
			if (popup == null || popup.GetComponent<ConfirmSell>() != null) return;
			bool active = popup.gameObject.activeSelf;
			popup.gameObject.SetActive(false);
			popup.gameObject.AddComponent<ConfirmSell>();
			PressCalls(Child(popup.gameObject, "m_SellButton"), "Sell");
			popup.gameObject.SetActive(active);
		}

		// The confirm popup renewing a pendant (RenewPendantUI, ConfirmType.RenewPendant): its name colours by quality, its
		// two renew buttons (the pendant's first and second renew rows of HangWidgetStoreTable).
		public static void RenewPendantPopup(UIPopup popup)
		{
			if (popup == null || popup.GetComponent<RenewPendantUI>() != null) return;
			bool active = popup.gameObject.activeSelf;
			popup.gameObject.SetActive(false);
			RenewPendantUI renew = popup.gameObject.AddComponent<RenewPendantUI>();
			renew.m_NameColorList = new List<Color> { Color.white, Color.green, Color.blue, Color.magenta };
			PressCalls(Child(popup.gameObject, "m_RenewOneButton"), "RenewOne");
			PressCalls(Child(popup.gameObject, "m_RenewTwoButton"), "RenewTwo");
			popup.gameObject.SetActive(active);
		}

		// The lobby's backdrop behind the wardrobe: the lobby's, one a residence's background, the clothes' (11).
		public static ChangeBackGround Backdrop()
		{
			GameObject go = new GameObject("ChangeBackGround");
			go.SetActive(false);
			ChangeBackGround backdrop = go.AddComponent<ChangeBackGround>();
			backdrop.m_ResidentBackGrounds = new GameObject[12];
			for (int i = 0; i < backdrop.m_ResidentBackGrounds.Length; i++)
			{
				backdrop.m_ResidentBackGrounds[i] = new GameObject("Bg" + i);
				backdrop.m_ResidentBackGrounds[i].transform.SetParent(backdrop.m_Residents.transform, false);
			}
			go.SetActive(true);
			return backdrop;
		}

		// A UI component as its prefab holds it: on an inactive object, its fields filled by the prefab rule; the caller
		// adds the parts the rule can't know and activates it (or leaves it a prefab).
		public static T PrefabOf<T>() where T : Component
		{
			GameObject go = UI(typeof(T).Name);
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		// the prefab's parts under a page, closed until a tab or popup opens them
		public static void CloseParts(GameObject page)
		{
			foreach (Transform child in page.transform)
				child.gameObject.SetActive(false);
		}

		// a state item's objects, one a state, as its prefab holds them
		public static void StateItems(UIStateItem item, int count)
		{
			item.m_Items = new List<GameObject>();
			for (int i = 0; i < count; i++)
				item.m_Items.Add(Child(item.gameObject, "State" + i));
		}

		// The snake preview prefab the wardrobe's pages instantiate: a SlitherPreview on its SlitherBody, an asset under
		// Resources (live objects only once instantiated).
		public static DynamicPrefab SlitherPreviewPrefab()
		{
			PlayerLoopHost.RegisterResource("Wardrobe/SlitherPreview", delegate
			{
				GameObject prefab = new GameObject("SlitherPreview");
				SlitherPreview preview = prefab.AddComponent<SlitherPreview>();
				preview.m_SwingMagnitude = new AnimationCurve(new Keyframe(0, 1));
				StateItems(preview.m_State, 4); // its badge's states (none, in use, owned, new), each a sprite
				foreach (GameObject state in preview.m_State.m_Items) state.AddComponent<SpriteRenderer>();
				SlitherBody body = prefab.AddComponent<SlitherBody>();
				body.m_Head.gameObject.AddComponent<SpriteRenderer>();
				body.m_Tail.gameObject.AddComponent<SpriteRenderer>();
				body.m_HangWidgetPrefabs = new[] { HangWidgetPrefab() };
				return prefab;
			});
			return new DynamicPrefab { m_Path = "Wardrobe/SlitherPreview" };
		}

		// A pendant's prefab a snake hangs on its head (SlitherBody.SetHangWidget): its rope's simulation and renderer,
		// the mesh they draw, the handle's sprite.
		public static DynamicPrefab HangWidgetPrefab()
		{
			PlayerLoopHost.RegisterResource("Wardrobe/HangWidget", delegate
			{
				GameObject widget = new GameObject("HangWidget");
				widget.AddComponent<MeshFilter>();
				widget.AddComponent<MeshRenderer>();
				HangSimulation simulation = widget.AddComponent<HangSimulation>();
				simulation.m_ConstraintFactor = new AnimationCurve(new Keyframe(0, 1));
				simulation.m_ConstraintFriction = new AnimationCurve(new Keyframe(0, 0.9f));
				HangRenderer renderer = widget.AddComponent<HangRenderer>();
				renderer.m_Handle.gameObject.AddComponent<SpriteRenderer>();
				return widget;
			});
			return new DynamicPrefab { m_Path = "Wardrobe/HangWidget" };
		}

		// Each cloth under Resources by the name its skin row gives (ClothHeadPath): a ResourcePrefab naming the cloth's
		// prefab, a SlitherCloth on its skeleton.
		public static void ClothResources()
		{
			if (LocalResources.SkinTable == null) return;
			foreach (SkinInfo skin in LocalResources.SkinTable)
			{
				if (string.IsNullOrEmpty(skin.ClothHeadPath)) continue;
				string path = skin.ClothHeadPath;
				PlayerLoopHost.RegisterResource(path, delegate
				{
					GameObject cloth = new GameObject(path + "Cloth");
					cloth.AddComponent<Spine.Unity.SkeletonAnimation>();
					cloth.AddComponent<SlitherCloth>();
					cloth.SetActive(false);
					GameObject handle = new GameObject(path);
					handle.AddComponent<ResourcePrefab>().m_Prefab = new DynamicPrefab { m_Initial = cloth };
					return handle;
				});
			}
		}

		// The prefab's parts of a skin card: its buttons, its name colours by quality, its cost's text and icon, its pieces.
		public static void SkinCard(WardrobeSkinButtons card)
		{
			card.m_UseBtn.AddComponent<Button>();
			card.m_BuyBtn.AddComponent<Button>();
			card.m_ComposeBtn.AddComponent<Button>();
			card.m_SkinNameColorList = new List<Color> { Color.white, Color.white, Color.white, Color.white };
			Child(card.m_CostNum.gameObject, "Num", typeof(Text));
			Child(card.m_CostNum.gameObject, "Icon", typeof(UIStateImage));
			card.m_CostNum.transform.SetParent(card.m_CostGroup.transform, false);
			card.m_PieceLable.AddComponent<Text>(); // the pieces owned and needed, in the pieces' group
			card.m_PieceLable.transform.SetParent(card.m_PieceGroup.transform, false);
			// its got-a-new-skin popup (a prefab) and the popup's close button
			GameObject gain = card.m_GainNewRoleUI.gameObject;
			gain.SetActive(false);
			gain.transform.SetParent(null, false);
			PressCalls(Child(gain, "m_CloseButton"), "OnClose");
		}

		// A page's part as its own prefab holds it (the rule fills only a few levels deep): a fresh widget in the
		// filled one's place, closed.
		static T OwnPrefab<T>(T filled) where T : Component
		{
			T part = PrefabOf<T>();
			part.name = filled.name;
			part.transform.SetParent(filled.transform.parent, false);
			Object.DestroyImmediate(filled.gameObject);
			return part;
		}

		// The wardrobe page's reward popup: a popup whose item template carries its tween and drop item parts; its OK button.
		public static void RewardPopup(CommonRewardPopupUI reward)
		{
			reward.gameObject.SetActive(false);
			reward.gameObject.AddComponent<UIPopup>();
			reward.m_ItemTemplate.gameObject.AddComponent<TweenScale>();
			reward.m_ItemTemplate.gameObject.AddComponent<CommonRewardDropItem>();
			PressCalls(reward.m_OK.gameObject, "OnOKClicked");
		}

		// The wardrobe page (GarderobeUI): its tab page with a tab button a tab (skins, pendants, ornaments, evolution,
		// clothes), each opening its tab page (pendants and ornaments share the adornment store).
		public static UIPage GarderobePage()
		{
			GarderobeUI wardrobe = PrefabOf<GarderobeUI>();
			GameObject go = wardrobe.gameObject;
			go.AddComponent<UIPage>();
			UITabPage tabs = go.AddComponent<UITabPage>();
			CloseParts(go);
			RewardPopup(wardrobe.m_CommonRewardPopupUI);

			wardrobe.m_WardrobeUI = WardrobeSkinTab(OwnPrefab(wardrobe.m_WardrobeUI));
			wardrobe.m_AdornmentStoreUI = AdornmentStoreTab(OwnPrefab(wardrobe.m_AdornmentStoreUI), wardrobe.m_WardrobeUI);
			wardrobe.m_EvolutionUI = EvolutionTab(OwnPrefab(wardrobe.m_EvolutionUI), wardrobe.m_WardrobeUI);
			wardrobe.m_ClothUI = ClothTab(OwnPrefab(wardrobe.m_ClothUI));
			GameObject[] contents = { wardrobe.m_WardrobeUI.gameObject, wardrobe.m_AdornmentStoreUI.gameObject,
				wardrobe.m_AdornmentStoreUI.gameObject, wardrobe.m_EvolutionUI.gameObject, wardrobe.m_ClothUI.gameObject };
			GameObject skinButton = Child(go, "m_SkinButton");
			GameObject[] buttons = { skinButton, wardrobe.m_PendantButton, wardrobe.m_OrnamentButton, wardrobe.m_EvolutionButton, wardrobe.m_ClothButton };
			tabs.m_Buttons = new List<UITabButton>();
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].SetActive(true);
				UITabButton button = buttons[i].AddComponent<UITabButton>();
				button.m_TabContent = contents[i];
				tabs.m_Buttons.Add(button);
			}
			return go.GetComponent<UIPage>();
		}

		// The skin tab (WardrobeUI): its snakes' slider and the selected skin's card.
		static WardrobeUI WardrobeSkinTab(WardrobeUI skins)
		{
			SkinCard(skins.m_WardrobeSkinButtons);
			SlithersSlider slider = PrefabOf<SlithersSlider>();
			slider.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			Object.DestroyImmediate(skins.m_SlithersSliderPrefab.gameObject);
			Object.DestroyImmediate(skins.m_SlithersSlider.gameObject);
			skins.m_SlithersSliderPrefab = slider;
			skins.m_SlithersSlider = slider; // Awake puts its own copy here, and in its residences' list
			Object.DestroyImmediate(skins.m_WardrobeResidence.m_SlithersSlider.gameObject);
			skins.m_WardrobeResidence.m_SlithersSlider = slider;
			skins.m_WardrobeResidence.m_UIRoll.gameObject.AddComponent<SimpleGraphics>(); // the residences' roll, a touch area
			skins.m_LayoutBoxPrefab = new DynamicPrefab { m_Initial = PrefabOf<WardrobeLayoutBox>().gameObject };
			// its dress level badge, pressed as its prefab wires it
			GameObject badge = skins.m_DressLevelAndRankItemUI.gameObject;
			if (badge.GetComponent<DressLevelItemUI>() == null) badge.AddComponent<DressLevelItemUI>();
			PressCalls(badge, "OnClicked");
			// a shadow for each residence background
			List<Sprite> shadows = skins.m_WardrobeResidence.m_ResidenceRes.m_ShadowList;
			for (int i = 0; i < 3; i++) shadows.Add(Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
			return skins;
		}

		// The pendant and ornament tabs' store (AdornmentStoreUI): its snake preview, the selected skin's card, its group
		// tabs and its list of adornment cards (AdornmentTemplate, bound by AdornmentStoreUI_AdornmentTemplate).
		public static AdornmentStoreUI AdornmentStoreTab(AdornmentStoreUI store, WardrobeUI skins)
		{
			CloseParts(store.gameObject);
			foreach (Component shown in new Component[] { store.m_SkinName, store.m_SlitherPreviewTransform, store.m_TabUIScrollRect,
				store.m_TabContent, store.m_UITabPage, store.m_UIDataScrollView, store.m_PageContentRect, store.m_OwnOnlyToggle, store.m_ToggleText })
				shown.gameObject.SetActive(true);
			store.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			SkinCard(store.m_WardrobeSkinButtons);
			if (skins != null)
			{
				Object.DestroyImmediate(store.m_WardrobeUI.gameObject);
				store.m_WardrobeUI = skins; // the page's skin tab
			}
			// a group tab's name and progress, one of each for its normal and its selected look
			AdornmentStoreTabItem tab = store.m_DefaultTab;
			tab.m_ProgressSelect.transform.SetParent(tab.m_TextNormal.transform, false);
			tab.m_ProgressSelected.transform.SetParent(tab.m_TextSelected.transform, false);

			if (store.m_UIDataScrollView.m_TemplateInitiator.m_Template != null) Object.DestroyImmediate(store.m_UIDataScrollView.m_TemplateInitiator.m_Template.gameObject);
			ScrollList(store.m_UIDataScrollView, AdornmentCard(store.m_UIDataScrollView.m_TemplateInitiator.gameObject));
			return store;
		}

		// A data list (UIDataScrollView): a scroll view whose rows are copies of the template.
		static void ScrollList(LightUI.UIDataScrollView list, LightUI.UIDataBinder template)
		{
			UIScrollRect scroll = Child(list.gameObject, "ScrollView", typeof(UIScrollRect)).GetComponent<UIScrollRect>();
			scroll.vertical = true;
			scroll.horizontal = false;
			GameObject viewport = Child(scroll.gameObject, "Viewport");
			((RectTransform)viewport.transform).sizeDelta = new Vector2(800f, 800f);
			GameObject content = Child(viewport, "Content", typeof(GridLayoutGroup));
			((RectTransform)content.transform).pivot = new Vector2(0.5f, 1f);
			scroll.viewport = (RectTransform)viewport.transform;
			scroll.content = (RectTransform)content.transform;
			list.m_ScrollRect = scroll;
			list.m_TemplateInitiator.m_Container = content.transform;
			list.m_TemplateInitiator.m_Template = template;
		}

		// A list row's binding: the named binding class given the row's component as m_ItemTemplate.
		static LightUI.UIDataBinder RowBinding(Component row, string binderClass)
		{
			LightUI.UIDataBinder binder = row.gameObject.AddComponent<LightUI.UIDataBinder>();
			TextAsset script = new TextAsset("");
			script.name = binderClass;
			binder.m_BindingScript = new DynamicTextAsset { m_Initial = script };
			binder.m_Targets = new List<LightUI.UIDataBinder.TargetItem> { new LightUI.UIDataBinder.TargetItem { obj = row, name = "m_ItemTemplate" } };
			return binder;
		}

		// An adornment card (AdornmentTemplate) as a list row: its buttons, its buy confirm popup, its binding.
		static LightUI.UIDataBinder AdornmentCard(GameObject parent)
		{
			GameObject row = Child(parent, "AdornmentTemplate");
			row.SetActive(false);
			AdornmentTemplate card = row.AddComponent<AdornmentTemplate>();
			PressCalls(card.m_CoinBuyButton.gameObject, "OnGoldBuyButtonClick");
			PressCalls(card.m_DiamondBuyButton.gameObject, "OnDiamondBuyButtonClick");
			PressCalls(card.m_UseButton.gameObject, "OnUseButtonClick");
			PressCalls(card.m_UndressButton.gameObject, "OnUndressButtonClick");
			PressCalls(card.m_RenewButton.gameObject, "OnRenewButtonClick");
			PressCalls(card.m_GoToGetButton.gameObject, "OnGoToGetButtonClick");
			// its buy confirm popup (a prefab) with its buy button
			GameObject confirm = card.m_AdornmentBuyConfirmUI.gameObject;
			confirm.SetActive(false);
			AdornmentBuyConfirmUI confirmUI = confirm.AddComponent<AdornmentBuyConfirmUI>();
			confirmUI.m_SkinPreview.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			confirmUI.m_SwitchText.transform.SetParent(Child(confirm, "SwitchGroup").transform, false); // the look-at-skin line's group
			PressCalls(Child(confirm, "m_BuyButton"), "OnClickBuy");
			LightUI.UIDataBinder binder = RowBinding(card, "AdornmentStoreUI_AdornmentTemplate");
			row.SetActive(true);
			return binder;
		}

		// The clothes tab (ClothUI): its cloth preview and its own tabs: summoning, my clothes, the cloth store.
		static ClothUI ClothTab(ClothUI clothes)
		{
			clothes.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			clothes.m_Star = new GameObject[0];
			GameObject tabs = clothes.m_UITabPage.gameObject;
			Component[] pages = { PrefabOf<SummonClothUI>(), MyClothPage(), PrefabOf<ClothStoreUI>() };
			clothes.m_UITabPage.m_Buttons = new List<UITabButton>();
			string[] names = { "m_SummonButton", "m_MyClothButton", "m_ClothStoreButton" };
			for (int i = 0; i < pages.Length; i++)
			{
				pages[i].transform.SetParent(clothes.transform, false);
				UITabButton button = Child(tabs, names[i], typeof(UITabButton)).GetComponent<UITabButton>();
				button.m_TabContent = pages[i].gameObject;
				clothes.m_UITabPage.m_Buttons.Add(button);
			}
			return clothes;
		}

		// My clothes (MyClothUI): a card (MyClothTemplate, bound by MyClothUI_MyClothTemplate) for each owned cloth.
		public static MyClothUI MyClothPage()
		{
			ClothResources();
			MyClothUI page = PrefabOf<MyClothUI>();
			CloseParts(page.gameObject);
			page.m_UIDataScrollView.gameObject.SetActive(true);
			LightUI.UITemplateInitiator rows = page.m_UIDataScrollView.m_TemplateInitiator;
			if (rows.m_Template != null) Object.DestroyImmediate(rows.m_Template.gameObject);
			MyClothTemplate card = MyClothCard();
			card.transform.SetParent(rows.transform, false);
			card.gameObject.SetActive(true);
			ScrollList(page.m_UIDataScrollView, RowBinding(card, "MyClothUI_MyClothTemplate"));
			return page;
		}

		// A cloth card (MyClothTemplate): its dress and undress buttons.
		public static MyClothTemplate MyClothCard()
		{
			MyClothTemplate card = PrefabOf<MyClothTemplate>();
			PressCalls(card.m_DressButton, "OnDressClicked");
			PressCalls(card.m_UndressButton, "OnUndressClicked");
			return card;
		}

		// The head panel the own space's head icon opens: a page with two tabs, the head icons (MyHeadPage, not built
		// here: an empty tab) and the head boxes (MyHeadBoxPage: the icon's frame shower and its frame prefab's parts, the
		// page's states (Use, In use, Get, Expired) and its item prefab's (not owned, in use, owned), its use button).
		public static UIPage HeadBoxPage()
		{
			GameObject panel = UI("HeadPanel", typeof(UIPage), typeof(UITabPage));
			panel.SetActive(false);
			MyHeadBoxPage page = Child(panel, "MyHeadBoxPage").AddComponent<MyHeadBoxPage>();
			ShowVipInfo frame = page.m_Icon.gameObject.AddComponent<ShowVipInfo>();
			frame.m_VipK.AddComponent<Image>();
			frame.m_VipK.AddComponent<VipKuang>();
			StateItems(page.m_State, 4);
			StateItems(page.m_Item.m_State, 3);
			PressCalls(page.m_State.m_Items[0], "Using");
			PressCalls(page.m_Item.gameObject, "OnClick");
			UITabPage tabs = panel.GetComponent<UITabPage>();
			tabs.m_Buttons = new List<UITabButton>();
			GameObject[] contents = { Child(panel, "MyHeadPage"), page.gameObject };
			string[] names = { "m_HeadTab", "m_HeadBoxTab" };
			for (int i = 0; i < contents.Length; i++)
			{
				contents[i].SetActive(false);
				UITabButton button = Child(panel, names[i], typeof(UITabButton)).GetComponent<UITabButton>();
				button.m_TabContent = contents[i];
				tabs.m_Buttons.Add(button);
			}
			return panel.GetComponent<UIPage>();
		}

		// The evolution tab (EvolutionUI): its snake preview, an evolution point's prefab parts (its two layouts'
		// places and its connecting line's two states), the quality frame's colours, the pieces bar's full/not full look.
		public static EvolutionUI EvolutionTab(EvolutionUI evolution, WardrobeUI skins)
		{
			evolution.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			CloseParts(evolution.gameObject);
			ActivePointItem point = evolution.m_ActivePointItemPrefab;
			point.m_RootPos = new List<Vector2> { new Vector2(-100, 0), new Vector2(100, 0) };
			Object.DestroyImmediate(point.m_WardrobeUI.gameObject);
			point.m_WardrobeUI = skins; // the page's skin tab
			StateItems(point.m_Line.AddComponent<UIStateItem>(), 2);
			PressCalls(point.m_ActivateBtn.gameObject, "OnActivateBtnClick");
			PressCalls(point.m_LookBtn.gameObject, "OnLookBtnClick");
			point.m_Toggle.gameObject.AddComponent<PrefabToggle>().m_Method = "OnToggleValueChanged";
			evolution.m_SkinQuality.m_ColorList = new List<Color> { Color.white, Color.green, Color.blue, Color.magenta };
			evolution.m_ProgressBar.gameObject.AddComponent<UIStateImage>();
			// shown: the skin's level, pieces, price and lengths, its skins and points, the level-up (coin) button
			foreach (Component shown in new Component[] { evolution.m_SkinQuality, evolution.m_LevelText, evolution.m_PieceText, evolution.m_PriceText,
				evolution.m_EnterLengthText, evolution.m_RespawnLengthText, evolution.m_ProgressBar, evolution.m_Scrollview, evolution.m_SkinsBatching, evolution.m_ActiveBatching })
				shown.gameObject.SetActive(true);
			evolution.m_CostCoinBtn.SetActive(true);
			PressCalls(evolution.m_CostCoinBtn, "OnLevelUpClick");
			return evolution;
		}
	}
}
