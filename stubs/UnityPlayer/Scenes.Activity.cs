// The lobby's lotteries and activities: the lucky toy, the carnival, turntable and jackpot wheels with their
// records tabs, the activity lobby with its collect word, micro payment, gold tree, time-limited task, exchange task and
// diamond shoot tabs, the login award and the encourage-login award, the box activity, the update rebate, the grade
// reward page's glory road, the ad bottle and offers; the prefab parts the fill rule cannot know, built as
// tests/Game.Tests/ActivityTests.cs uses them, and the lobby buttons' wiring. The lucky toy machine's own page script is
// not in the first commit: LuckyToyMachine stands in for it.
using System;
using System.Collections.Generic;
using System.Reflection;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		// A button's persistent onClick as its prefab sets it: calls the target's public method (its default
		// arguments) on click; added in Awake, since the engine copies no persistent listeners on Instantiate.
		public class ActivityClick : MonoBehaviour
		{
			public Component m_Target;
			public string m_Method;
			// the prefab's argument for an int or bool parameter without a default
			public int m_Int;
			public bool m_Bool;

			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(delegate
				{
					MethodInfo method = m_Target.GetType().GetMethod(m_Method, BindingFlags.Public | BindingFlags.Instance);
					ParameterInfo[] parameters = method.GetParameters();
					object[] args = new object[parameters.Length];
					// Unity's persistent calls pass at most one argument, the one set in the
					// inspector. Here every parameter is filled, and a parameter's default goes
					// before m_Int or m_Bool.
					for (int i = 0; i < args.Length; i++)
					{
						Type type = parameters[i].ParameterType;
						if (parameters[i].HasDefaultValue) args[i] = parameters[i].DefaultValue;
						else if (type == typeof(int)) args[i] = m_Int;
						else if (type == typeof(bool)) args[i] = m_Bool;
						else args[i] = type.IsValueType ? Activator.CreateInstance(type) : null;
					}
					method.Invoke(m_Target, args);
				});
			}
		}

		// An activity lobby tab named as its label reads, so that a user can pick it by what it shows.
		public class ActivityTabName : MonoBehaviour
		{
			void Start()
			{
				name = GetComponent<ActivityLobbyTabItem>().m_TabName.text;
			}
		}

		// Stands in for the lobby's call of GradeActivityIcon.TryShowButton (no first-commit file makes it): once
		// the lobby is awake, the icon shows while the activity runs.
		public class GradeActivityIconStart : MonoBehaviour
		{
			public GradeActivityIcon m_Icon;

			void Start()
			{
				m_Icon.TryShowButton();
			}
		}

		// Stands in for the lucky toy machine's page script (not in the first commit): its two draw buttons
		// send a draw of the first theme and hand the answered prizes to the open page, as LuckyToyOpenUI's
		// own "again" buttons do.
		public class LuckyToyMachine : MonoBehaviour
		{
			public LuckyToyOpenUI m_OpenUI;
			public Text m_Prices;
			public Button m_OnceButton;
			public Button m_TenButton;

			void Awake()
			{
				m_OnceButton.onClick.AddListener(delegate { Draw(false); });
				m_TenButton.onClick.AddListener(delegate { Draw(true); });
			}

			void OnEnable()
			{
				LocalPlayerDatabase.RefreshLuckyToyInfo(ShowPrices);
			}

			void ShowPrices()
			{
				LuckyToyInfo theme = Theme();
				if (this != null && theme != null) m_Prices.text = theme.singlePrice + " / " + theme.multiplePrice + " (" + theme.ticketCount + ")";
			}

			LuckyToyInfo Theme()
			{
				if (LocalPlayerDatabase.LuckyToyInfo == null || LocalPlayerDatabase.LuckyToyInfo.infos.Length == 0) return null;
				return LocalPlayerDatabase.LuckyToyInfo.infos[0];
			}

			void Draw(bool ten)
			{
				LuckyToyInfo theme = Theme();
				if (theme == null) return;
				DrawType type = ten ? DrawType.Multiple : (theme.ticketCount > 0 ? DrawType.Free : DrawType.Single);
				if (type != DrawType.Free && !ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, ten ? theme.multiplePrice : theme.singlePrice)) return;
				LuckyToyOpenUI.OpenType open = ten ? LuckyToyOpenUI.OpenType.Multiple : LuckyToyOpenUI.OpenType.Single;
				LocalPlayerDatabase.PlayLuckToy(theme.id, type, delegate(HttpResponsePlayLuckyToy r)
				{
					LuckyToyOpenUI.Show(m_OpenUI).AddItems(r.items, r.awards, theme, open);
				});
			}
		}

		static partial void ActivityParts(GameLobbyUI lobby)
		{
			// The lobby scene's canvas and camera (the lucky toy's prizes fly to screen points).
			if (lobby.GetComponent<Canvas>() == null) lobby.gameObject.AddComponent<Canvas>();
			if (Camera.main == null) new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";

			// The lucky toy: the lobby button opens the machine's page.
			lobby.m_LuckyToyButton.AddComponent<LuckyToyButton>();
			UIPage luckyToy = LuckyToyPage(LuckyToyOpenPrefab());
			lobby.m_LuckyToyButton.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(luckyToy); });

			// The carnival wheel behind the lobby's carnival button; the turntable activity behind its own button.
			lobby.m_CarnivalButton.AddComponent<CarnivalButton>();
			UIPage carnival = CarnivalPrefab().GetComponent<UIPage>();
			lobby.m_CarnivalButton.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(carnival); });
			ActivityModule(OpenModuleType.Carnival, TurnTablePrefab().gameObject);
			Child(lobby.gameObject, "TurnTableActivityButton", typeof(Button), typeof(TurnTableActivityButton));

			// The activity lobby and its gold tree tab; its button jumps to it.
			ActivityModule(OpenModuleType.ActivityLobby, ActivityLobbyPrefab().gameObject);
			ActivityModule(OpenModuleType.GoldTree, GoldTreePrefab().gameObject);
			ActivityModule(OpenModuleType.TimeLimitedTask, TimeLimitedTaskPrefab().gameObject);
			ActivityModule(OpenModuleType.SpringActivity, SpringActivityPrefab().gameObject);
			ActivityModule(OpenModuleType.MicroPayment, MicroPaymentPrefab().gameObject);
			ActivityModule(OpenModuleType.ExchangeTask, ExchangeTaskPrefab().gameObject);
			ActivityModule(OpenModuleType.DiamondShoot, DiamondShootPrefab().gameObject);
			GameObject activities = Child(lobby.gameObject, "ActivityLobbyButton", typeof(Button));
			activities.GetComponent<Button>().onClick.AddListener(delegate { JumpModuleManager.Inst.JumpModule(OpenModuleType.ActivityLobby); });
			activities.AddComponent<ActivityLobbyButton>();

			// The login award: popped up by ModuleStatusTip at lobby start, and by its icon.
			ActivityModule(OpenModuleType.LoginAward, LoginAwardPrefab().gameObject);
			GameObject login = Child(lobby.gameObject, "LoginAwardIcon", typeof(Button));
			login.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.Popup(ResourcePrefabsManager.GetUIPopup(OpenModuleType.LoginAward)); });
			login.AddComponent<LoginAwardIcon>();

			// The encourage-login award icon beside it (its own component wires its button to the login popup), and the
			// popup's receive button and reward.
			Child(lobby.gameObject, "EncourageLoginAwardIcon", typeof(Button)).AddComponent<EncourageLoginAwardIcon>();
			if (ConfirmCtrl.Inst != null) EncourageLoginAwardParts(ConfirmCtrl.Inst.m_OffLineLogin_UI.GetComponent<OffLineLoginUI>());

			// The box activity behind its lobby button.
			UIPage box = BoxActivityPrefab().GetComponent<UIPage>();
			lobby.m_BoxActivityButton.gameObject.AddComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(box); });

			// The grade activity behind its icon (shown while the activity runs, as its TryShowButton decides).
			GradeActivityIcon grade = Child(lobby.gameObject, "GradeActivityIcon", typeof(Button)).AddComponent<GradeActivityIcon>();
			grade.m_ActivityUI = new DynamicPrefab { m_Initial = GradeActivityPrefab().gameObject };
			grade.GetComponent<Button>().onClick.AddListener(grade.OnButtonClicked);
			lobby.gameObject.AddComponent<GradeActivityIconStart>().m_Icon = grade;

			// The update rebate ModuleStatusTip pops up at lobby start.
			ModuleStatusTip tips = lobby.GetComponentInChildren<ModuleStatusTip>(true);
			tips.m_UpdateRebateUI = ActivityReplace(tips.m_UpdateRebateUI, UpdateRebatePrefab().GetComponent<UIPopup>());

			// The grade reward page (glory road) behind its lobby button; ModuleStatusTip also opens it on a new grade.
			ActivityModule(OpenModuleType.GradeReward, GradeRewardPrefab().gameObject);
			GameObject gradeReward = Child(lobby.gameObject, "GradeRewardButton", typeof(Button));
			gradeReward.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(ResourcePrefabsManager.GetUIPage(OpenModuleType.GradeReward)); });
			gradeReward.AddComponent<GradeRewardButton>();

			// The jackpot's wheels on its rooms page.
			lobby.gameObject.AddComponent<JackpotAwardEntryStart>();

			// The ad bottle: shown while an ad is to be had and the day's bottles last.
			ActivityBottle(lobby.gameObject);

			// The weekend gift ad offer ConfirmCtrl pops up.
			if (ConfirmCtrl.Inst != null) ConfirmCtrl.Inst.m_AdWeekendGiftsUI = ActivityReplace(ConfirmCtrl.Inst.m_AdWeekendGiftsUI, AdWeekendGiftsPrefab().GetComponent<UIPopup>());
		}

		// A module's prefab where its ResourcePrefab row points (replacing the plain popup LobbyParts gives it,
		// and whatever the manager kept of an earlier one).
		public static void ActivityModule(OpenModuleType module, GameObject prefab)
		{
			ResourcePrefabsManager.Release(module);
			PlayerLoopHost.RegisterResource(ResourcePrefabsManager.GetPath(LocalResources.GetResourcePrefabInfo(module)), delegate
			{
				ResourcePrefab handle = new GameObject(prefab.name).AddComponent<ResourcePrefab>();
				handle.m_Prefab = new DynamicPrefab { m_Initial = prefab };
				return handle;
			});
		}

		// A hidden prefab root with its UIPage or UIPopup and its script.
		static T ActivityPrefab<T>(string name, Type kind) where T : Component
		{
			GameObject go = UI(name);
			go.SetActive(false);
			ActivityWire(Child(go, "Back", typeof(Button)).GetComponent<Button>(), go.AddComponent(kind), "GoBack");
			return go.AddComponent<T>();
		}

		// The object at a path under parent, made where missing.
		static GameObject ActivityPath(GameObject parent, string path)
		{
			GameObject go = parent;
			foreach (string name in path.Split('/'))
			{
				Transform t = go.transform.Find(name);
				go = t != null ? t.gameObject : Child(go, name);
			}
			return go;
		}

		// Fields the fill rule made children that in the game name other prefabs, not parts of this one.
		static void ActivityDetach(params Component[] others)
		{
			foreach (Component c in others)
			{
				c.gameObject.SetActive(false);
				c.transform.SetParent(null, false);
			}
		}

		// A field the fill rule made a child of this prefab, set to another prefab instead.
		static T ActivityReplace<T>(T made, T prefab) where T : Component
		{
			if (made != null) UnityEngine.Object.DestroyImmediate(made.gameObject);
			return prefab;
		}

		static ActivityClick ActivityWire(Component button, Component target, string method)
		{
			ActivityClick click = button.gameObject.AddComponent<ActivityClick>();
			click.m_Target = target;
			click.m_Method = method;
			return click;
		}

		public static CommonRewardPopupUI ActivityRewardPopup()
		{
			CommonRewardPopupUI popup = ActivityPrefab<CommonRewardPopupUI>("CommonRewardPopupUI", typeof(UIPopup));
			popup.m_ItemTemplate.gameObject.AddComponent<CommonRewardDropItem>();
			popup.m_ItemTemplate.gameObject.AddComponent<TweenScale>();
			ActivityWire(popup.m_OK, popup, "OnOKClicked");
			return popup;
		}

		// The pendant popup a draw or a purchase shows: its buttons' layout and the item's parts.
		static void HangWidgetPopupParts(CommonHangWidgetPopupUI popup)
		{
			ActivityPath(popup.m_Buttons, "Layout");
			popup.m_ItemTemplate.gameObject.AddComponent<TweenScale>();
			popup.m_ItemTemplate.gameObject.AddComponent<DropItemUI>();
			popup.m_ItemTemplate.m_QualityEffect.AddComponent<UIStateItem>();
		}

		public static LuckyToyOpenUI LuckyToyOpenPrefab()
		{
			LuckyToyOpenUI prefab = ActivityPrefab<LuckyToyOpenUI>("LuckyToyOpenUI", typeof(UIPage));
			ActivityDetach(prefab.m_GainNewRoleUI, prefab.m_HangWidgetPopup);
			prefab.m_StoreUI = ActivityReplace(prefab.m_StoreUI, LuckyToyStorePrefab());
			ActivityPath(prefab.m_Buttons, "Layout");
			HangWidgetPopupParts(prefab.m_HangWidgetPopup);
			// the buy-more tip sits two levels down the page (AddItems hides its grandparent)
			prefab.m_BuyMoreText.transform.SetParent(ActivityPath(prefab.gameObject, "BuyMore/Tip").transform, false);
			ActivityPath(prefab.m_SingleBtn.gameObject, "Price/Price1/SinglePrice").AddComponent<Text>();
			ActivityPath(prefab.m_MultipleBtn.gameObject, "Price/Price1/MultiplePrice").AddComponent<Text>();
			prefab.m_ItemTemplate.gameObject.AddComponent<DropItemUI>();
			prefab.m_ItemTemplate.gameObject.AddComponent<CanvasGroup>();
			prefab.m_ItemTemplate.gameObject.AddComponent<Animator>();
			prefab.m_ItemTemplate.m_Tips.gameObject.AddComponent<TweenAlpha>();
			prefab.m_ItemTemplate.m_Tips.gameObject.AddComponent<CanvasGroup>();
			prefab.m_ItemTemplate.m_DropItemTips.gameObject.AddComponent<UITipsDialogController>();
			return prefab;
		}

		// The machine's page: the prices of the first theme and the two draw buttons.
		public static UIPage LuckyToyPage(LuckyToyOpenUI open)
		{
			LuckyToyMachine machine = ActivityPrefab<LuckyToyUI>("LuckyToyUI", typeof(UIPage)).gameObject.AddComponent<LuckyToyMachine>();
			machine.m_OpenUI = ActivityReplace(machine.m_OpenUI, open);
			return machine.GetComponent<UIPage>();
		}

		public static LuckyToyNoticeUI LuckyToyNoticePrefab()
		{
			LuckyToyNoticeUI prefab = ActivityPrefab<LuckyToyNoticeUI>("LuckyToyNoticeUI", typeof(UIPage));
			prefab.m_ColorList = new List<string> { "ffffff", "00ff00", "0000ff", "ff00ff", "ffff00" };
			ActivityPath(prefab.m_ItemTemplate, "Item").AddComponent<LuckyToyNoticeItemUI>();
			prefab.m_Txt.font = new Font("Arial");
			ActivityDetach(prefab.m_RandomStorePreviewUI);
			return prefab;
		}

		// A wheel's items and the grids they sit in (Grid0..Grid10: the table's grid numbers).
		static void ActivityWheel(TurnTable table)
		{
			WheelItem item = table.m_WheelItemPrefab;
			ActivityPath(item.gameObject, "Name").AddComponent<Text>();
			ActivityPath(item.gameObject, "Frame/Icon").AddComponent<Image>();
			ActivityPath(item.gameObject, "Selected");
			for (int grid = 0; grid <= 10; grid++) ActivityPath(table.m_Wheel.gameObject, "Grids/Grid" + grid);
		}

		public static TurnTableActivityUI TurnTablePrefab()
		{
			TurnTableActivityUI prefab = ActivityPrefab<TurnTableActivityUI>("TurnTableActivityUI", typeof(UIPage));
			prefab.m_RewardPopupUI = ActivityReplace(prefab.m_RewardPopupUI, ActivityRewardPopup());
			ActivityDetach(prefab.m_MultiRewardPopupUI, prefab.m_MultiLotteryConfirmUI, prefab.m_DiamondsNoEnoughUI, prefab.m_DiamondsStore);
			prefab.m_LuckyStore = ActivityReplace(prefab.m_LuckyStore, TurnTableLuckyStore(prefab));
			ActivityWheel(prefab.m_TurnTable);
			Button spin = Child(prefab.m_SingleLotteryBtn.gameObject, "Free", typeof(Button)).GetComponent<Button>();
			ActivityWire(spin, prefab, "OnClickSingleLotteryForFreeBtn");
			prefab.m_RewardPages = new TurnTableRewardPageUI[] { ActivityRecordPage<TurnTableRewardPageUI>(prefab.m_TabPage, "PublicRewards", RewardPageUI.Type.PublicReward),
				ActivityRecordPage<TurnTableRewardPageUI>(prefab.m_TabPage, "MyRewards", RewardPageUI.Type.MyReward) };
			return prefab;
		}

		public static CarnivalUI CarnivalPrefab()
		{
			CarnivalUI prefab = ActivityPrefab<CarnivalUI>("CarnivalUI", typeof(UIPage));
			prefab.m_RewardPopupUI = ActivityReplace(prefab.m_RewardPopupUI, ActivityRewardPopup());
			ActivityDetach(prefab.m_WitnessPrefab, prefab.m_MatchPrefab);
			RewardAddressParts(prefab.m_RewardAddressUI);
			ActivityWheel(prefab.m_TurnTable);
			ActivityWire(Child(prefab.gameObject, "Lottery", typeof(Button)).GetComponent<Button>(), prefab, "OnLottery");
			prefab.m_Pages = new RewardPageUI[] { ActivityRecordPage<RewardPageUI>(prefab.m_TabPage, "PublicRewards", RewardPageUI.Type.PublicReward),
				ActivityRecordPage<RewardPageUI>(prefab.m_TabPage, "MyRewards", RewardPageUI.Type.MyReward) };
			return prefab;
		}

		// A wheel's records tab: the page of winners (the row template first in its list, hidden; the rows after it) and its
		// tab button.
		static T ActivityRecordPage<T>(UITabPage tabs, string name, RewardPageUI.Type type) where T : RewardPageUI
		{
			if (tabs.OnTabChanged == null) tabs.OnTabChanged = new UnityEngine.Events.UnityEvent();
			if (tabs.m_Buttons == null) tabs.m_Buttons = new List<UITabButton>();
			GameObject go = Child(tabs.transform.parent.gameObject, name);
			go.SetActive(false);
			T page = go.AddComponent<T>();
			page.m_Type = type;
			page.m_RecordItemTemplate = ActivityReplace(page.m_RecordItemTemplate, Child(page.m_Container.gameObject, "Record", typeof(LotteryRecordItem)).GetComponent<LotteryRecordItem>());
			page.m_RecordItemTemplate.m_SurperRewardIDs = new int[0];
			page.m_RecordItemTemplate.gameObject.SetActive(false);
			UITabButton tab = Child(tabs.gameObject, name + "Tab", typeof(Button), typeof(UITabButton)).GetComponent<UITabButton>();
			tab.m_TabContent = go;
			tabs.m_Buttons.Add(tab);
			return page;
		}

		// The jackpot's three wheel entries (each a button; states 0 locked, 1 open, 2 spent, and its condition tip) and
		// the wheel popup they open, on the given page.
		public static JackpotAwardEntry JackpotAwardEntryParts(GameObject page)
		{
			GameObject go = Child(page, "JackpotAwardEntry");
			go.SetActive(false);
			JackpotAwardEntry entry = go.AddComponent<JackpotAwardEntry>();
			foreach (UIStateItem wheel in new UIStateItem[] { entry.m_Normal, entry.m_Luxury, entry.m_Supremacy })
			{
				wheel.gameObject.AddComponent<Button>();
				wheel.m_Items = new List<GameObject> { Child(wheel.gameObject, "Locked"), Child(wheel.gameObject, "Open"), Child(wheel.gameObject, "Spent") };
				ActivityPath(wheel.gameObject, "TipsTemplate/Tips/Text").AddComponent<Text>();
			}
			entry.m_JackpotAward = ActivityReplace(entry.m_JackpotAward, JackpotAwardPrefab().GetComponent<UIPopup>());
			entry.m_RewardPopup = ActivityReplace(entry.m_RewardPopup, ActivityRewardPopup());
			go.SetActive(true);
			return entry;
		}

		// The jackpot wheel popup: the wheel, its lottery button, the public and own records tabs.
		static JackpotAwardUI JackpotAwardPrefab()
		{
			JackpotAwardUI prefab = ActivityPrefab<JackpotAwardUI>("JackpotAwardUI", typeof(UIPopup));
			prefab.m_RewardPopupUI = ActivityReplace(prefab.m_RewardPopupUI, ActivityRewardPopup());
			ActivityWheel(prefab.m_TurnTable);
			ActivityWire(Child(prefab.gameObject, "Lottery", typeof(Button)).GetComponent<Button>(), prefab, "OnLottery");
			JackpotRewardPageUI records = ActivityRecordPage<JackpotRewardPageUI>(prefab.m_TabPage, "PublicRewards", RewardPageUI.Type.PublicReward);
			JackpotRewardPageUI mine = ActivityRecordPage<JackpotRewardPageUI>(prefab.m_TabPage, "MyRewards", RewardPageUI.Type.MyReward);
			records.m_JackpotAwardUI = ActivityReplace(records.m_JackpotAwardUI, prefab);
			mine.m_JackpotAwardUI = ActivityReplace(mine.m_JackpotAwardUI, prefab);
			prefab.m_RewardPages = new JackpotRewardPageUI[] { records, mine };
			return prefab;
		}

		// Puts the jackpot's wheel entries on the jackpot rooms page (the rank part builds it after this part) as the
		// lobby starts.
		public class JackpotAwardEntryStart : MonoBehaviour
		{
			void Start()
			{
				JackpotStartButton start = GetComponentInChildren<JackpotStartButton>(true);
				if (start != null && start.m_JackpotRoomsUI != null) JackpotAwardEntryParts(start.m_JackpotRoomsUI.gameObject);
			}
		}

		public static LoginAwardUI LoginAwardPrefab()
		{
			LoginAwardUI prefab = ActivityPrefab<LoginAwardUI>("LoginAwardUI", typeof(UIPopup));
			prefab.gameObject.AddComponent<UIStateItem>();
			prefab.m_RewardPopup = ActivityReplace(prefab.m_RewardPopup, ActivityRewardPopup());
			ActivityWire(Child(prefab.gameObject, "Receive", typeof(Button)).GetComponent<Button>(), prefab, "ReceiveAward");
			return prefab;
		}

		// The login popup's encourage-login award: its receive button and the reward it shows.
		static void EncourageLoginAwardParts(OffLineLoginUI popup)
		{
			if (popup.transform.Find("ReceiveAward") != null) return;
			popup.m_RewardPopup = ActivityReplace(popup.m_RewardPopup, ActivityRewardPopup());
			ActivityWire(Child(popup.gameObject, "ReceiveAward", typeof(Button)).GetComponent<Button>(), popup, "ReceiveEncourageLoginAward");
		}

		public static GoldTreeActvityUI GoldTreePrefab()
		{
			GameObject tree = UI("GoldTreeActvityUI");
			tree.SetActive(false);
			GoldTreeActvityUI page = tree.AddComponent<GoldTreeActvityUI>();
			page.m_CommonRewardUI = ActivityReplace(page.m_CommonRewardUI, ActivityRewardPopup());
			ActivityWire(Child(tree, "Once", typeof(Button)).GetComponent<Button>(), page, "OnOnceBtnClick");
			ActivityWire(Child(tree, "Multi", typeof(Button)).GetComponent<Button>(), page, "OnMultiBtn");
			return page;
		}

		// The time-limited tasks tab: a task row with one award and its "get" button.
		public static TimeLimitedTaskActivityUI TimeLimitedTaskPrefab()
		{
			GameObject go = UI("TimeLimitedTaskActivityUI");
			go.SetActive(false);
			TimeLimitedTaskActivityUI page = go.AddComponent<TimeLimitedTaskActivityUI>();
			page.m_CommonRewardUI = ActivityReplace(page.m_CommonRewardUI, ActivityRewardPopup());
			ActivityDetach(page.m_CommonHelpUI);
			TimeLimitedTaskItem task = page.m_RewardItem;
			task.m_AwardItem = new DropItemUI[] { Child(task.gameObject, "Award", typeof(DropItemUI), typeof(UITipsDialogController)).GetComponent<DropItemUI>() };
			ActivityWire(Child(task.gameObject, "Get", typeof(Button)).GetComponent<Button>(), task, "OnGetClick");
			task.gameObject.SetActive(false);
			return page;
		}

		// The micro payment tab: its three offers, each with its items and its buy button.
		public static MicroPaymentActivityUI MicroPaymentPrefab()
		{
			GameObject go = UI("MicroPaymentActivityUI");
			go.SetActive(false);
			MicroPaymentActivityUI page = go.AddComponent<MicroPaymentActivityUI>();
			CommonRewardPopupUI reward = ActivityRewardPopup();
			foreach (MicroPaymentActivityItem item in new MicroPaymentActivityItem[] { page.m_Item1, page.m_Item2, page.m_Item3 })
			{
				item.transform.SetParent(page.m_Container.transform, false);
				item.m_RewardPopup = ActivityReplace(item.m_RewardPopup, reward);
				item.m_NameColorList = new List<Color> { Color.white, Color.green, Color.blue, Color.magenta, Color.yellow };
				item.m_ItemTemplate.transform.SetParent(item.m_ItemContent, false);
				MicroPaymentActivityPreviewUI preview = item.m_MicroPaymentActivityPreviewUI;
				if (preview.m_SkinPreview == null) preview.m_SkinPreview = Child(preview.gameObject, "m_SkinPreview").AddComponent<SkinPreview>();
				preview.m_SkinPreview.m_SlitherPreviewPrefab = SlitherPreviewPrefab();
				// the buttons' states: 0 the buy button, 1 bought
				GameObject buy = Child(item.m_Btns.gameObject, "Buy", typeof(Button));
				item.m_Btns.m_Items = new List<GameObject> { buy, Child(item.m_Btns.gameObject, "Bought") };
				ActivityWire(buy.GetComponent<Button>(), item, "OnClickBuy");
			}
			return page;
		}

		// The collect word tab: one set of words (the word items and counts the prefab sets: decoration 1001 once, the
		// universal piece twice) with its reward and exchange button; the daily reward and its collect button.
		public static SpringActivityUI SpringActivityPrefab()
		{
			GameObject go = UI("SpringActivityUI");
			go.SetActive(false);
			SpringActivityUI page = go.AddComponent<SpringActivityUI>();
			page.m_RewardPopup = ActivityReplace(page.m_RewardPopup, ActivityRewardPopup());
			GameObject row = Child(go, "Words");
			SpringActivityUI.ItemRow words = new SpringActivityUI.ItemRow { items = new List<SpringActivityItem>() };
			foreach (int[] word in new int[][] { new int[] { 1001, 1 }, new int[] { 4, 2 } })
			{
				SpringActivityItem item = Child(row, "Word" + word[0], typeof(SpringActivityItem)).GetComponent<SpringActivityItem>();
				item.m_DropItemID = word[0];
				item.m_ExchangeCount = word[1];
				Child(item.gameObject, "Count", typeof(Text));
				words.items.Add(item);
			}
			page.m_WordRows = new List<SpringActivityUI.ItemRow> { words };
			page.m_WordRewards = new List<DropItemUI> { Child(row, "Reward", typeof(DropItemUI)).GetComponent<DropItemUI>() };
			// the exchange states: 0 the button (all words collected), 1 not enough
			UIStateItem exchange = Child(row, "Exchange", typeof(UIStateItem)).GetComponent<UIStateItem>();
			GameObject exchangeButton = Child(exchange.gameObject, "ExchangeButton", typeof(Button));
			exchange.m_Items = new List<GameObject> { exchangeButton, Child(exchange.gameObject, "NotEnough") };
			ActivityWire(exchangeButton.GetComponent<Button>(), page, "OnExchangeWordsClicked").m_Int = 1;
			page.m_ExchangeWordButtons = new List<UIStateItem> { exchange };
			// the daily states: 0 the collect button, 1 collected
			GameObject collect = Child(page.m_DailyButton.gameObject, "Collect", typeof(Button));
			page.m_DailyButton.m_Items = new List<GameObject> { collect, Child(page.m_DailyButton.gameObject, "Collected") };
			ActivityWire(collect.GetComponent<Button>(), page, "OnCollectDailyClicked").m_Bool = true;
			page.m_DailyRewardTemplate.transform.SetParent(page.m_DailyRewardContainer, false);
			return page;
		}

		// The exchange tasks tab: a task row with one wanted item, its award and its "get" button.
		public static ExchangeTaskActivityUI ExchangeTaskPrefab()
		{
			GameObject go = UI("ExchangeTaskActivityUI");
			go.SetActive(false);
			ExchangeTaskActivityUI page = go.AddComponent<ExchangeTaskActivityUI>();
			page.m_CommonRewardUI = ActivityReplace(page.m_CommonRewardUI, ActivityRewardPopup());
			ActivityDetach(page.m_CommonHelpUI);
			ExchangeTaskItem task = page.m_RewardItem;
			task.m_TargetItems = new ExchangeTaskTargetItem[] { Child(task.gameObject, "Target", typeof(ExchangeTaskTargetItem), typeof(UITipsDialogController)).GetComponent<ExchangeTaskTargetItem>() };
			task.m_AwardItem.gameObject.AddComponent<UITipsDialogController>();
			// the buttons' states as the receive status names them: 1 the get button, 2 not done, 3 received
			GameObject get = Child(task.m_Buttons.gameObject, "Get", typeof(Button));
			task.m_Buttons.m_Items = new List<GameObject> { Child(task.m_Buttons.gameObject, "None"), get, Child(task.m_Buttons.gameObject, "Undone"), Child(task.m_Buttons.gameObject, "Received") };
			ActivityWire(get.GetComponent<Button>(), task, "OnGetClick");
			task.gameObject.SetActive(false);
			return page;
		}

		// The diamond shoot tab: six targets with their four-digit awards, the shoot button, the winners' list.
		public static DiamondShootActivityUI DiamondShootPrefab()
		{
			GameObject go = UI("DiamondShootActivityUI");
			go.SetActive(false);
			DiamondShootActivityUI page = go.AddComponent<DiamondShootActivityUI>();
			page.m_Common_Reward = ActivityReplace(page.m_Common_Reward, ActivityRewardPopup());
			page.m_White_Num = new Sprite[10];
			page.m_Purple_Num = new Sprite[10];
			page.m_Pos = new Transform[6];
			page.m_Award_Nums = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				page.m_Pos[i] = Child(go, "Pos" + i).transform;
				page.m_Award_Nums[i] = Child(go, "Award" + i);
				foreach (string digit in new string[] { "1000", "100", "10", "1" }) Child(page.m_Award_Nums[i], digit, typeof(Image));
			}
			page.m_rewardPageUI.m_RecordItemTemplate = ActivityReplace(page.m_rewardPageUI.m_RecordItemTemplate, Child(page.m_rewardPageUI.gameObject, "Record", typeof(DiamondShootRecordItem)).GetComponent<LotteryRecordItem>());
			ActivityWire(page.m_btn_shoot.AddComponent<Button>(), page, "OnClickShoot");
			return page;
		}

		// The grade activity page: the daily box and its open button, five accumulated-star boxes with their marks.
		public static GradeActivityUI GradeActivityPrefab()
		{
			GradeActivityUI page = ActivityPrefab<GradeActivityUI>("GradeActivityUI", typeof(UIPage));
			page.m_DailyBox.gameObject.AddComponent<Animation>();
			page.m_Tips.AddComponent<Text>();
			page.m_OpenBoxBtn.AddComponent<Button>();
			ActivityWire(page.m_OpenBoxBtn.GetComponent<Button>(), page, "ClickBox");
			page.m_RewardPopup = ActivityReplace(page.m_RewardPopup, ActivityRewardPopup());
			page.m_List = new List<GradeActivityAwardItem>();
			page.m_ProgressIconList = new List<GameObject>();
			for (int i = 1; i <= 5; i++)
			{
				GradeActivityAwardItem award = Child(page.gameObject, "Award" + i, typeof(GradeActivityAwardItem)).GetComponent<GradeActivityAwardItem>();
				award.m_Box.gameObject.AddComponent<Button>();
				ActivityWire(award.m_Box.GetComponent<Button>(), award, "ReceiveReward");
				award.m_RewardPopup = ActivityReplace(award.m_RewardPopup, page.m_RewardPopup);
				page.m_List.Add(award);
				page.m_ProgressIconList.Add(Child(Child(page.gameObject, "Mark" + i), "Text", typeof(Text)).transform.parent.gameObject);
			}
			return page;
		}

		// The activity lobby popup, with its inspector list of tab pages (each loaded by its ResourcePrefab row):
		// the given modules', or every activity lobby child's.
		public static ActivityLobby ActivityLobbyPrefab(params OpenModuleType[] tabs)
		{
			ActivityLobby prefab = ActivityPrefab<ActivityLobby>("ActivityLobby", typeof(UIPopup));
			prefab.m_PagePrefabs = new List<ActivityLobby.PagePrefab>();
			foreach (ResourcePrefabInfo info in LocalResources.ResourcePrefabs)
			{
				if (!info.IsActivityLobbyChild || (tabs.Length > 0 && Array.IndexOf(tabs, info.ModuleType) < 0)) continue;
				ActivityLobby.ActivityType type;
				if (!Enum.TryParse(ActivityTypeName(info.ModuleType), out type)) continue;
				prefab.m_PagePrefabs.Add(new ActivityLobby.PagePrefab { type = type, activity = info.ModuleType });
			}
			// a tab's content is empty in the prefab: the tab item instantiates its activity page there
			UnityEngine.Object.DestroyImmediate(prefab.m_TabPrefab.gameObject.AddComponent<UITabButton>().m_TabContent);
			prefab.m_TabPrefab.gameObject.AddComponent<ActivityTabName>();
			prefab.m_PageContent.OnTabChanged = new UnityEngine.Events.UnityEvent();
			ActivityDetach(prefab.m_TabPrefab);
			return prefab;
		}

		static string ActivityTypeName(OpenModuleType module)
		{
			switch (module)
			{
				case OpenModuleType.SpringActivity: return "COLLECT_WORD";
				case OpenModuleType.DailyCollectWord: return "DAILY_COLLECT_WORD";
				case OpenModuleType.CumulationRecharge: return "CUMULATION_RECHARGE";
				case OpenModuleType.MicroPayment: return "MICRO_PAYMENT";
				case OpenModuleType.GroupBuy: return "GROUPBUY_WORD";
				case OpenModuleType.GoldTree: return "GOLD_TREE";
				case OpenModuleType.WeekMonthCard: return "WEEKMONTH_CARD";
				case OpenModuleType.TimeLimitedTask: return "TIME_LIMITED_TASK";
				case OpenModuleType.ExchangeTask: return "EXCHANGE_TASK";
				case OpenModuleType.DiamondShoot: return "DIAMOND_SHOOT";
			}
			return string.Empty;
		}

		public static UpdateRebateUI UpdateRebatePrefab()
		{
			UpdateRebateUI prefab = ActivityPrefab<UpdateRebateUI>("UpdateRebateUI", typeof(UIPopup));
			prefab.m_RewardPopup = ActivityReplace(prefab.m_RewardPopup, ActivityRewardPopup());
			ActivityWire(Child(prefab.gameObject, "Receive", typeof(Button)).GetComponent<Button>(), prefab, "Receive");
			return prefab;
		}

		public static BoxActivityUI BoxActivityPrefab()
		{
			BoxActivityUI prefab = ActivityPrefab<BoxActivityUI>("BoxActivityUI", typeof(UIPage));
			ActivityDetach(prefab.m_BoxOpenUI);
			// as in the prefab: the day-limit tip in its own frame, the open button in its state group
			prefab.m_TipText.transform.SetParent(ActivityPath(prefab.gameObject, "Tips/Frame").transform, false);
			prefab.m_BoxOpenButton.transform.SetParent(ActivityPath(prefab.gameObject, "Open").transform, false);
			prefab.m_BoxOpenButton.transform.parent.gameObject.AddComponent<UIStateItem>();
			ActivityWire(prefab.m_BoxOpenButton, prefab, "OnClickOpenBox");
			return prefab;
		}

		// The grade reward page: its glory road tab (the grades' road with each reached grade's reward) and its grade
		// activity tab (opened by the grade activity icon; its entry here is empty).
		public static GradeRewardUI GradeRewardPrefab()
		{
			GradeRewardUI page = ActivityPrefab<GradeRewardUI>("GradeRewardUI", typeof(UIPage));
			GloryRoadUI road = GloryRoadPrefab(page.gameObject);
			page.m_TabPage.OnTabChanged = new UnityEngine.Events.UnityEvent();
			UnityEngine.Object.DestroyImmediate(page.m_GloryRoadEntry);
			UnityEngine.Object.DestroyImmediate(page.m_GradeActivityEntry);
			UITabButton gloryTab = Child(page.m_TabPage.gameObject, "GloryRoad", typeof(Button), typeof(UITabButton)).GetComponent<UITabButton>();
			gloryTab.m_TabContent = road.gameObject;
			gloryTab.m_Text.text = "Glory road";
			UITabButton gradeTab = Child(page.m_TabPage.gameObject, "GradeActivity", typeof(Button), typeof(UITabButton)).GetComponent<UITabButton>();
			gradeTab.m_TabContent = Child(page.gameObject, "GradeActivityContent");
			gradeTab.m_Text.text = "Grade activity";
			page.m_TabPage.m_Buttons = new List<UITabButton> { gloryTab, gradeTab };
			page.m_GloryRoadEntry = gloryTab.gameObject;
			page.m_GradeActivityEntry = gradeTab.gameObject;
			return page;
		}

		// The glory road: one item a grade (its reward button, its grade, the head of the player's grade) on the
		// scrolled road, space rows between the stages, the tree trunk beside.
		static GloryRoadUI GloryRoadPrefab(GameObject parent)
		{
			GameObject go = Child(parent, "GloryRoadUI");
			go.SetActive(false);
			GloryRoadUI road = go.AddComponent<GloryRoadUI>();
			UIScrollRect scroll = road.m_ScrollView;
			if (scroll.content == null) scroll.content = Child(scroll.gameObject, "Content").GetComponent<RectTransform>();
			if (scroll.viewport == null) scroll.viewport = Child(scroll.gameObject, "Viewport").GetComponent<RectTransform>();
			// the road scrolls up and down by its bar's handle
			scroll.vertical = true;
			scroll.horizontal = false;
			if (scroll.verticalScrollbar == null) scroll.verticalScrollbar = Child(scroll.gameObject, "Scrollbar", typeof(Scrollbar)).GetComponent<Scrollbar>();
			if (scroll.verticalScrollbar.handleRect == null) scroll.verticalScrollbar.handleRect = Child(scroll.verticalScrollbar.gameObject, "Handle").GetComponent<RectTransform>();
			road.m_TreeTrunk.m_ScrollRect = scroll;
			ActivityPath(road.m_SpacePrefab, "Root");
			GloryRoadItem item = road.m_GloryRoadItemPrefab;
			item.m_RootPos = new List<Vector2> { new Vector2(-200f, 0f), Vector2.zero, new Vector2(200f, 0f) };
			item.m_GrayColor = Color.gray;
			item.m_NormalColor = Color.white;
			item.m_RewardPopupUI = ActivityReplace(item.m_RewardPopupUI, ActivityRewardPopup());
			ActivityDetach(item.m_GainNewRoleUI);
			if (item.m_HeadItemPos.GetComponent<TweenAnchorPosition>() == null) item.m_HeadItemPos.gameObject.AddComponent<TweenAnchorPosition>();
			item.m_HeadItemPrefab.AddComponent<Animator>();
			// the player's head on the road
			HeadGrade(Child(item.m_HeadItemPrefab, "HeadItem", typeof(HeadItem), typeof(ShowVipInfo)).GetComponent<HeadItem>());
			UnityEngine.Object.DestroyImmediate(item.m_GradeItem.gameObject);
			item.m_GradeItem = Child(item.m_Root.gameObject, "m_GradeItem", typeof(GradeItem)).GetComponent<GradeItem>();
			RankGrade(item.m_GradeItem);
			GloryRoadReward reward = item.m_AwardItemPrefab.AddComponent<GloryRoadReward>();
			if (reward.m_ItemButton.GetComponent<Button>() == null) reward.m_ItemButton = reward.m_ItemButton.gameObject.AddComponent<Button>();
			ActivityPath(item.m_AwardItemPrefab, "Bg");
			item.m_GradeEffectPrefab.AddComponent<GradeItemEffect>();
			ActivityPath(item.m_SkinPreviewPrefab, "Preview").AddComponent<RawImage>();
			item.m_SkinPreviewPrefab.AddComponent<SkinPreview>().m_SlitherPreviewPrefab = SlitherPreviewPrefab();
			// the prefabs the items instantiate, kept active in a hidden holder of their own, as prefab assets are
			GameObject prefabs = new GameObject("GloryRoadPrefabs");
			prefabs.SetActive(false);
			foreach (GameObject prefab in new GameObject[] { item.m_AwardItemPrefab, item.m_ReceiveEffect, item.m_HeadItemPrefab, item.m_GradeEffectPrefab, item.m_SkinPreviewPrefab, road.m_SpacePrefab })
			{
				prefab.transform.SetParent(prefabs.transform, false);
				prefab.SetActive(true);
			}
			return road;
		}

		// The lobby's ad bottle button and the popup it opens (its open button asks for the ad).
		public static BottleAdButton ActivityBottle(GameObject parent)
		{
			GameObject go = Child(parent, "BottleAdButton", typeof(Button));
			BottleAdUI popup = ActivityPrefab<BottleAdUI>("BottleAdUI", typeof(UIPopup));
			ActivityDetach(popup.m_BoxOpenUI);
			ActivityWire(Child(popup.gameObject, "Open", typeof(Button)).GetComponent<Button>(), popup, "OnBottleOpen");
			BottleAdButton button = go.AddComponent<BottleAdButton>();
			button.m_BottleUI = ActivityReplace(button.m_BottleUI, popup.GetComponent<UIPopup>());
			ActivityWire(go.GetComponent<Button>(), button, "OnBottleClicked");
			return button;
		}

		public static AdWeekendGiftsUI AdWeekendGiftsPrefab()
		{
			AdWeekendGiftsUI prefab = ActivityPrefab<AdWeekendGiftsUI>("AdWeekendGiftsUI", typeof(UIPopup));
			prefab.m_CommonRewardPopupUI = ActivityReplace(prefab.m_CommonRewardPopupUI, ActivityRewardPopup());
			return prefab;
		}
	}
}
