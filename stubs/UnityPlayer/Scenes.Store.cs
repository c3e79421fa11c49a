// The lobby scene's parts for the stores, purchases, VIP and real-name registration: the store pages'
// prefabs (the common store is the turntable's lucky-coin store, the lucky-toy store the lucky toy's), the lobby's
// store, money, month-card and pendant gift buttons, the activity lobby's week and month card tab, and ConfirmCtrl's real-name,
// VIP and expiry popups,
// built as tests/Game.Tests/StoreTests.cs builds them.
using System;
using System.Collections.Generic;
using System.Reflection;
using OpenModuleType = GameMessages.OpenModuleType;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		// A button a prefab wires to a method of the panel it sits in (the engine copies no persistent listeners
		// on Instantiate): the click calls the method on the nearest object up the hierarchy that has it.
		public class StorePrefabButton : MonoBehaviour
		{
			public string m_Method;

			void Awake()
			{
				Button button = GetComponent<Button>();
				if (button != null) button.onClick.AddListener(Click);
				else GetComponent<UISelectableButton>().onButtonClicked.AddListener(Click);
			}

			void Click()
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					foreach (MonoBehaviour c in t.GetComponents<MonoBehaviour>())
					{
						if (c.GetType().GetMethod(m_Method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) != null)
						{
							// Unlike a persistent call, which runs the one target it was saved
							// with, SendMessage runs m_Method on every component of this object
							// that has it, so two components with the same method both run.
							t.gameObject.SendMessage(m_Method);
							return;
						}
					}
				}
			}
		}

		// A text box whose typed words its Text shows (the game reads the Text, as an InputField's text component).
		public class StoreInputText : MonoBehaviour
		{
			void Awake()
			{
				Text shown = GetComponent<Text>();
				GetComponent<InputField>().onValueChanged.AddListener(delegate(string typed) { shown.text = typed; });
			}
		}

		static partial void StoreParts(GameLobbyUI lobby)
		{
			RandomStoreUI randomStore = RandomStorePrefab();
			lobby.m_RandomStoreButton.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(randomStore.GetComponent<UIPage>()); });

			ModuleStatusTip status = lobby.GetComponentInChildren<ModuleStatusTip>(true);
			StoreMoneyPanels(status.m_MoneyItem);
			status.m_MoneyItem.m_SugarBeanStoreUI = SugarBeanStorePrefab().GetComponent<UIPage>();

			BuyMonthCardUI card = BuyMonthCardPrefab();
			status.m_MonthCardAwardButton.m_BuyMonthCardUI = card.GetComponent<UIPopup>();
			status.m_MonthCardAwardButton.gameObject.AddComponent<Button>().onClick.AddListener(delegate { UILobby.Current.Popup(card.GetComponent<UIPopup>()); });

			StoreConfirmParts(ConfirmCtrl.Inst, card.GetComponent<UIPopup>());
			Child(lobby.gameObject, "ExpireTipsPanel", typeof(ExpireTipsPanelUI));
			// The VIP button pops up its award popup, a prefab of its own: the week and month card panel, filled from the
			// player's VIP info.
			CheckVipInfo vip = Child(lobby.gameObject, "VipButton", typeof(CheckVipInfo)).GetComponent<CheckVipInfo>();
			StoreDetach(vip.m_AwardPage);
			WeekMonthCardParts(vip.m_AwardPage.gameObject);
			StoreButton(vip.m_AwardPage, "CloseButton", "GoBack");
			vip.m_VipBtn.onClick.AddListener(delegate { UILobby.Current.Popup(vip.m_AwardPage); });
			ActivityModule(OpenModuleType.WeekMonthCard, WeekMonthCardPrefab().gameObject);

			// The pendant gift button (shown while the settings sell the gifts) names its module, the gift page.
			HangWidgetGiftButton gift = lobby.m_HangWidgetGiftButton.AddComponent<HangWidgetGiftButton>();
			gift.m_Time.transform.SetParent(Child(gift.gameObject, "TimeBg").transform, false);
			lobby.m_HangWidgetGiftButton.AddComponent<ModuleButton>().m_ModuleType = OpenModuleType.HangWidgetGift;
			ActivityModule(OpenModuleType.HangWidgetGift, HangWidgetGiftPrefab().gameObject);
		}

		// The pendant gift page: the gifts of the answer, each with its awards, price, buy and detail buttons.
		public static HangWidgetGiftUI HangWidgetGiftPrefab()
		{
			HangWidgetGiftUI page = StorePage<HangWidgetGiftUI>("HangWidgetGiftUI");
			page.m_Preview.gameObject.AddComponent<CanvasGroup>();
			page.m_SkinPreview.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			GiftHangWidgetItem gift = page.m_GiftItemPrefab;
			gift.gameObject.AddComponent<StorePrefabButton>().m_Method = "OnClick";
			gift.m_ColorList = new List<Color> { Color.green, Color.blue, Color.magenta, Color.yellow };
			// the buy button with its price is the button state's first item, "purchased" its second
			StoreButton(gift.m_BtnState, "BuyButton", "OnBuyGift");
			Transform buy = gift.m_BtnState.transform.Find("BuyButton");
			gift.m_BuyBtnText.transform.SetParent(buy, false);
			gift.m_BtnState.m_Items = new List<GameObject> { buy.gameObject, Child(gift.m_BtnState.gameObject, "Purchased") };
			StoreButton(gift, "DetailButton", "OnDetailClick");
			StoreDetach(gift.m_ConfirmRandomGoodsUI, page.m_BoxOpenUI);
			RandomGoodsConfirmUI detail = gift.m_ConfirmRandomGoodsUI.gameObject.AddComponent<RandomGoodsConfirmUI>();
			StoreConfirmItemParts(detail.m_Item, detail.m_StateItem, detail.m_BestHangWidget);
			detail.m_PreviewUI.m_SkinPreview.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			StoreButton(detail, "CloseButton", "GoBack");
			StoreButton(page, "CloseButton", "GoBack");
			return page;
		}

		// The activity lobby's week and month card tab.
		public static WeekMonthCardActivityUI WeekMonthCardPrefab()
		{
			GameObject go = UI("WeekMonthCardUI");
			go.SetActive(false);
			return WeekMonthCardParts(go);
		}

		// The week and month card panel: buy, renew and get-award buttons of each card.
		static WeekMonthCardActivityUI WeekMonthCardParts(GameObject go)
		{
			WeekMonthCardActivityUI page = go.AddComponent<WeekMonthCardActivityUI>();
			StoreRewardParts(page.m_RewardPopup);
			StoreDetach(page.m_RewardPopup, page.m_AwardPage);
			foreach (GameObject buy in new GameObject[] { page.m_BuyWeekCard, page.m_RenewWeekCard, page.m_BuyMonthCard, page.m_RenewMonthCard })
			{
				StoreAt<Text>(buy.transform, "Price");
			}
			StoreCardButtons(page.m_BuyWeekCard, page.m_RenewWeekCard, "OnBuyWeekCard");
			StoreCardButtons(page.m_BuyMonthCard, page.m_RenewMonthCard, "OnBuyMonthCard");
			StoreCardButtons(page.m_GetWeekCardAward, null, "OnGetWeekCard");
			StoreCardButtons(page.m_GetMonthCardAward, null, "OnGetMonthCard");
			return page;
		}

		static void StoreCardButtons(GameObject button, GameObject other, string method)
		{
			foreach (GameObject go in new GameObject[] { button, other })
			{
				if (go == null) continue;
				go.AddComponent<Button>();
				go.AddComponent<StorePrefabButton>().m_Method = method;
			}
		}

		// The lobby's money counters.
		static void StoreMoneyPanels(MoneyItem money)
		{
			foreach (Text counter in new Text[] { money.m_CoinText, money.m_DiamondText, money.m_SugarBeanText, money.m_UniversalPieceText })
				StoreMoneyPanel(money, counter);
		}

		// A money counter in its panel with its add button (the panels wire the buttons beside each counter):
		// m_DiamondText in DiamondPanel beside AddDiamond.
		static void StoreMoneyPanel(Component owner, Text counter)
		{
			string name = counter.name.Substring(2, counter.name.Length - 6);
			GameObject panel = Child(owner.gameObject, name + "Panel");
			counter.transform.SetParent(panel.transform, false);
			Child(panel, "Add" + name, typeof(Button));
		}

		public static RandomStoreUI RandomStorePrefab()
		{
			RandomStoreUI store = StorePage<RandomStoreUI>("RandomStoreUI");
			// the page's exit tween: the lobby hides it once the fade ends, so OnExitUI still refills an active page
			Add(store, typeof(UITweenElement), typeof(UITweenAlpha));
			RandomGoodsItem template = store.m_RandomGoodsItemPrefab;
			StoreGoodsParts(template, "Normal", "Ad", "Discount", "Sold");
			Child(template.m_DiscountMask.gameObject, "Discount", typeof(Text));
			StoreRewardParts(store.m_RewardPopup);
			StoreDetach(store.m_RewardPopup, store.m_HangWidgetPopup, store.m_RandomGoodsRefreshUI, store.m_DiamondStoreUI, template.m_ConfirmRandomGoodsUI);
			HangWidgetPopupParts(store.m_HangWidgetPopup);
			RandomGoodsConfirmUI confirm = template.m_ConfirmRandomGoodsUI.gameObject.AddComponent<RandomGoodsConfirmUI>();
			StoreConfirmItemParts(confirm.m_Item, confirm.m_StateItem, confirm.m_BestHangWidget);
			confirm.m_PreviewUI.m_SkinPreview.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			StoreButton(confirm, "CloseButton", "GoBack");
			StoreMoneyPanel(store, store.m_DiamondText);
			StoreMoneyPanel(store, store.m_CoinText);
			StoreButton(store, "RefreshButton", "RefreshStore");
			StoreButton(store, "CloseButton", "GoBack");
			return store;
		}

		// The common (lottery) store with its reward-address and records popups.
		public static CommonStoreUI CommonStorePrefab()
		{
			CommonStoreUI store = StorePage<CommonStoreUI>("CommonStoreUI");
			CommonGoodsItem template = store.m_CommonGoodsItemPrefab;
			StoreGoodsParts(template, "Normal", "Ad", "SoldOut");
			StoreRewardParts(store.m_RewardPopup);
			StoreDetach(store.m_RewardPopup, store.m_HangWidgetPopup, store.m_addressUI, store.m_recordUI, template.m_ConfirmCommonGoodsUI);
			HangWidgetPopupParts(store.m_HangWidgetPopup);
			CommonGoodsConfirmUI confirm = template.m_ConfirmCommonGoodsUI.gameObject.AddComponent<CommonGoodsConfirmUI>();
			StoreConfirmItemParts(confirm.m_Item, confirm.m_StateItem, confirm.m_BestHangWidget);
			confirm.m_PreviewUI.m_SkinPreview.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			StoreButton(confirm, "CloseButton", "GoBack");
			StoreButton(store.m_recordUI, "CloseButton", "GoBack");
			store.m_recordUI.gameObject.AddComponent<CommonStoreRecord>();
			RewardAddressParts(store.m_addressUI);
			RewardAddressParts(confirm.m_addressUI);
			// too few lucky coins: the popup that leads back to the turntable
			StoreDetach(confirm.m_ConfirmLuckyCoinUI, confirm.m_GiftCoinNotEnoughtUI);
			StoreButton(confirm.m_ConfirmLuckyCoinUI.gameObject.AddComponent<TurnTableConfirmLuckCoinUI>(), "ConfirmButton", "OnClickConfirm");
			StoreButton(confirm.m_ConfirmLuckyCoinUI, "CloseButton", "GoBack");
			StoreButton(store, "CloseButton", "GoBack");
			store.m_address.gameObject.AddComponent<StorePrefabButton>().m_Method = "OnClickAddress";
			store.m_record.gameObject.AddComponent<StorePrefabButton>().m_Method = "OnClickRecord";
			return store;
		}

		// The turntable's lucky-coin store (the common store) and the page's button to it.
		public static UIPage TurnTableLuckyStore(TurnTableActivityUI page)
		{
			StoreButton(page, "LuckyStoreButton", "OnClickLuckyStore");
			return CommonStorePrefab().GetComponent<UIPage>();
		}

		// The reward-address popup (the common store's, the carnival's), a prefab of its own: its send and close buttons.
		public static RewardAddressUI RewardAddressParts(UIPopup popup)
		{
			StoreDetach(popup);
			RewardAddressUI address = popup.gameObject.AddComponent<RewardAddressUI>();
			StoreButton(address, "SendButton", "OnButtonClick");
			StoreButton(address, "CloseButton", "GoBack");
			return address;
		}

		public static SugarBeanStoreUI SugarBeanStorePrefab()
		{
			SugarBeanStoreUI store = StorePage<SugarBeanStoreUI>("SugarBeanStoreUI");
			// the shipped GoodsTable's sugar-bean goods (id 3) sits in the container under its id
			SugarBeanItem goods = StoreAt<SugarBeanItem>(store.m_Container, "3");
			StoreAt<Text>(goods, "Container/TitleBg/TitleText");
			StoreAt<Image>(goods, "Container/IconImage");
			StoreAt<Text>(StoreAt<Button>(goods, "Container/BuyBtn"), "Price");
			StoreMoneyPanel(store, store.m_DiamondText);
			StoreRewardParts(store.m_RewardPopup);
			StoreDetach(store.m_RewardPopup, store.m_DiamondStoreUI);
			StoreButton(store, "CloseButton", "GoBack");
			return store;
		}

		public static LuckyToyStoreUI LuckyToyStorePrefab()
		{
			LuckyToyStoreUI store = StorePage<LuckyToyStoreUI>("LuckyToyStoreUI");
			StoreRewardParts(store.m_RewardPopup);
			StoreDetach(store.m_RewardPopup);
			StoreButton(store, "BuyOneButton", "BuyOneTicket");
			StoreButton(store, "BuyTenButton", "BuyTenTickets");
			StoreButton(store, "CloseButton", "GoBack");
			return store;
		}

		// The month-card popup; its buy button pays through the channel's billing.
		public static BuyMonthCardUI BuyMonthCardPrefab()
		{
			GameObject go = UI("BuyMonthCardUI");
			go.SetActive(false);
			go.AddComponent<UIPopup>();
			BuyMonthCardUI card = go.AddComponent<BuyMonthCardUI>();
			StoreDetach(card.m_AwardPage);
			StoreButton(card, "BuyButton", "OnBuyMonthCard");
			StoreButton(card, "CloseButton", "GoBack");
			return card;
		}

		// ConfirmCtrl's popups for real-name registration, the VIP reminders (leading to the month card) and the
		// expiry reminders. ConfirmCtrl outlives the lobby: its parts are added once, the month card each time.
		public static void StoreConfirmParts(ConfirmCtrl confirm, UIPopup monthCard)
		{
			if (confirm.m_RealNameRegisterUI.GetComponent<RealNameRegister>() == null)
			{
				// The prefabs its popups open stay with it, in a hidden holder. The reminders are copied under the
				// lobby's expiry panel and shown as they are: kept active there.
				GameObject prefabs = Child(confirm.gameObject, "StorePrefabs");
				prefabs.SetActive(false);
				confirm.m_RealNameRegisterUI.gameObject.SetActive(false);
				RealNameRegister register = confirm.m_RealNameRegisterUI.gameObject.AddComponent<RealNameRegister>();
				register.m_Item.gameObject.AddComponent<RectTransform>();
				StoreRewardParts(register.m_RewardPopup);
				register.m_RewardPopup.transform.SetParent(prefabs.transform, false);
				foreach (Text field in new Text[] { register.m_NameTxt, register.m_ID_Txt })
				{
					field.gameObject.AddComponent<InputField>();
					field.gameObject.AddComponent<StoreInputText>();
				}
				StoreButton(register, "RegisterButton", "Register");
				StoreButton(register, "CancelButton", "Cancel");
				foreach (GameObject reminder in new GameObject[] { confirm.m_VipSoonExpireConfirmUI, confirm.m_ExpireConfirmUI, confirm.m_SoonExpireConfirmUI, confirm.m_PendanExpireConfirmUI })
				{
					reminder.transform.SetParent(prefabs.transform, false);
					reminder.SetActive(true);
				}
				StoreButton(confirm.m_VipSoonExpireConfirmUI.AddComponent<VipSoonExpireConfirm>(), "RenewButton", "CloseNow");
				StoreButton(confirm.m_ExpireConfirmUI.AddComponent<ExpireConfirm>(), "CloseButton", "CloseNow");
				StoreButton(confirm.m_SoonExpireConfirmUI.AddComponent<SoonExpireConfirm>(), "CloseButton", "CloseNow");
				StoreButton(confirm.m_PendanExpireConfirmUI.AddComponent<PendanExpireUI>(), "CloseButton", "CloseNow");
			}
			confirm.m_VipSoonExpireConfirmUI.GetComponent<VipSoonExpireConfirm>().m_BuyMonthCardUI = monthCard;
		}

		static T StorePage<T>(string name) where T : Component
		{
			GameObject go = UI(name);
			go.SetActive(false);
			go.AddComponent<UIPage>();
			return go.AddComponent<T>();
		}

		// A button of the prefab, named, wired to the panel's method.
		static void StoreButton(Component panel, string name, string method)
		{
			Child(panel.gameObject, name, typeof(Button), typeof(StorePrefabButton)).GetComponent<StorePrefabButton>().m_Method = method;
		}

		// Popups and pages a panel opens are prefabs of their own, not children entered with the panel.
		static void StoreDetach(params Component[] prefabs)
		{
			foreach (Component c in prefabs)
			{
				c.gameObject.SetActive(false);
				c.transform.SetParent(null, false);
			}
		}

		// A prefab's child at a path the code finds by name, holding a component.
		static T StoreAt<T>(Component parent, string path) where T : Component
		{
			Transform t = parent.transform;
			foreach (string name in path.Split('/'))
			{
				Transform next = t.Find(name);
				if (next == null)
				{
					next = UI(name).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
		}

		// What a goods item's prefab has beside the script: its button, item view, fade group and states.
		static void StoreGoodsParts(Component item, params string[] states)
		{
			item.gameObject.AddComponent<Button>();
			item.gameObject.AddComponent<DropItemUI>();
			item.gameObject.AddComponent<CanvasGroup>();
			UIStateItem state = item.gameObject.AddComponent<UIStateItem>();
			state.m_Items = new List<GameObject>();
			foreach (string name in states)
			{
				state.m_Items.Add(StoreAt<Image>(item, name).gameObject);
			}
		}

		// The goods confirm popups' parts found by path.
		static void StoreConfirmItemParts(GameObject item, UIStateItem state, GameObject best)
		{
			StoreAt<Text>(item.transform, "Container/Desc/Label");
			item.AddComponent<DropItemUI>();
			StoreAt<Text>(StoreAt<UIStateItem>(state, "SkinPiece"), "Progress/Label");
			StoreAt<Image>(state, "SkinPiece/Progress/ValueImg");
			StoreAt<Text>(best.transform, "Container/Desc/Label");
		}

		// What the reward popup's item prefab has beside the script, and its OK button.
		static void StoreRewardParts(CommonRewardPopupUI popup)
		{
			popup.m_OK.gameObject.AddComponent<StorePrefabButton>().m_Method = "OnOKClicked";
			popup.m_ItemTemplate.gameObject.AddComponent<TweenScale>();
			popup.m_ItemTemplate.gameObject.AddComponent<DropItemUI>();
			popup.m_ItemTemplate.gameObject.AddComponent<CommonRewardDropItem>();
		}
	}
}
