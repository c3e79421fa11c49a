// The lobby's lotteries and activities (issue 19): the lucky toy, the carnival and turntable wheels, the activity
// lobby with its gold tree tab, the login award, the box activity, the update rebate, the ad offers; the prefab
// parts the fill rule cannot know, built as tests/Game.Tests/ActivityTests.cs uses them, and the lobby buttons'
// wiring. The lucky toy machine's own page script is not in the first commit: LuckyToyMachine stands in for it.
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

			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(delegate
				{
					MethodInfo method = m_Target.GetType().GetMethod(m_Method, BindingFlags.Public | BindingFlags.Instance);
					ParameterInfo[] parameters = method.GetParameters();
					object[] args = new object[parameters.Length];
					for (int i = 0; i < args.Length; i++) args[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : (parameters[i].ParameterType.IsValueType ? Activator.CreateInstance(parameters[i].ParameterType) : null);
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
			GameObject activities = Child(lobby.gameObject, "ActivityLobbyButton", typeof(Button));
			activities.GetComponent<Button>().onClick.AddListener(delegate { JumpModuleManager.Inst.JumpModule(OpenModuleType.ActivityLobby); });
			activities.AddComponent<ActivityLobbyButton>();

			// The login award: popped up by ModuleStatusTip at lobby start, and by its icon.
			ActivityModule(OpenModuleType.LoginAward, LoginAwardPrefab().gameObject);
			GameObject login = Child(lobby.gameObject, "LoginAwardIcon", typeof(Button));
			login.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.Popup(ResourcePrefabsManager.GetUIPopup(OpenModuleType.LoginAward)); });
			login.AddComponent<LoginAwardIcon>();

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

		static void ActivityWire(Component button, Component target, string method)
		{
			ActivityClick click = button.gameObject.AddComponent<ActivityClick>();
			click.m_Target = target;
			click.m_Method = method;
		}

		public static CommonRewardPopupUI ActivityRewardPopup()
		{
			CommonRewardPopupUI popup = ActivityPrefab<CommonRewardPopupUI>("CommonRewardPopupUI", typeof(UIPopup));
			popup.m_ItemTemplate.gameObject.AddComponent<CommonRewardDropItem>();
			popup.m_ItemTemplate.gameObject.AddComponent<TweenScale>();
			ActivityWire(popup.m_OK, popup, "OnOKClicked");
			return popup;
		}

		public static LuckyToyOpenUI LuckyToyOpenPrefab()
		{
			LuckyToyOpenUI prefab = ActivityPrefab<LuckyToyOpenUI>("LuckyToyOpenUI", typeof(UIPage));
			ActivityDetach(prefab.m_GainNewRoleUI, prefab.m_HangWidgetPopup, prefab.m_StoreUI);
			ActivityPath(prefab.m_Buttons, "Layout");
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
			ActivityDetach(prefab.m_MultiRewardPopupUI, prefab.m_MultiLotteryConfirmUI, prefab.m_DiamondsNoEnoughUI, prefab.m_DiamondsStore, prefab.m_LuckyStore);
			ActivityWheel(prefab.m_TurnTable);
			Button spin = Child(prefab.m_SingleLotteryBtn.gameObject, "Free", typeof(Button)).GetComponent<Button>();
			ActivityWire(spin, prefab, "OnClickSingleLotteryForFreeBtn");
			return prefab;
		}

		public static CarnivalUI CarnivalPrefab()
		{
			CarnivalUI prefab = ActivityPrefab<CarnivalUI>("CarnivalUI", typeof(UIPage));
			prefab.m_RewardPopupUI = ActivityReplace(prefab.m_RewardPopupUI, ActivityRewardPopup());
			ActivityDetach(prefab.m_RewardAddressUI, prefab.m_WitnessPrefab, prefab.m_MatchPrefab);
			ActivityWheel(prefab.m_TurnTable);
			ActivityWire(Child(prefab.gameObject, "Lottery", typeof(Button)).GetComponent<Button>(), prefab, "OnLottery");
			return prefab;
		}

		public static LoginAwardUI LoginAwardPrefab()
		{
			LoginAwardUI prefab = ActivityPrefab<LoginAwardUI>("LoginAwardUI", typeof(UIPopup));
			prefab.gameObject.AddComponent<UIStateItem>();
			prefab.m_RewardPopup = ActivityReplace(prefab.m_RewardPopup, ActivityRewardPopup());
			ActivityWire(Child(prefab.gameObject, "Receive", typeof(Button)).GetComponent<Button>(), prefab, "ReceiveAward");
			return prefab;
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

		public static AdWeekendGiftsUI AdWeekendGiftsPrefab()
		{
			AdWeekendGiftsUI prefab = ActivityPrefab<AdWeekendGiftsUI>("AdWeekendGiftsUI", typeof(UIPopup));
			prefab.m_CommonRewardPopupUI = ActivityReplace(prefab.m_CommonRewardPopupUI, ActivityRewardPopup());
			return prefab;
		}
	}
}
