// The lobby scene's parts for ranks, matchmaking, team play, the scheduled match and spectating: the page
// prefabs these jobs open and the lobby buttons that open them, as the scene and its prefabs hold them.
using System;
using System.Collections.Generic;
using GameMessages;
using LightUI;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		static partial void RankParts(GameLobbyUI lobby)
		{
			UIPage ranks = RanksPrefab();
			GameObject ranksButton = Child(lobby.gameObject, "RanksButton", typeof(Button));
			ranksButton.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(ranks); });
			if (lobby.m_GradeSummaryUI != null) UnityEngine.Object.DestroyImmediate(lobby.m_GradeSummaryUI.gameObject);
			lobby.m_GradeSummaryUI = GradeSummaryPrefab();
			if (lobby.m_MessRoomsUI != null) UnityEngine.Object.DestroyImmediate(lobby.m_MessRoomsUI.gameObject);
			lobby.m_MessRoomsUI = MessRoomsPrefab();
			// The start buttons' own controller wires the battle-royale button to the rooms popup.
			GameObject buttons = Child(lobby.gameObject, "GameStartButtons");
			buttons.SetActive(false);
			GameStartButtonsContrllor starts = buttons.AddComponent<GameStartButtonsContrllor>();
			lobby.m_MessStartButton.gameObject.AddComponent<Button>();
			UnityEngine.Object.DestroyImmediate(starts.m_MessStartButton_Half);
			starts.m_MessStartButton_Half = lobby.m_MessStartButton.gameObject;
			starts.m_MoreGameModeButton_Half.AddComponent<Button>();
			starts.m_MessRoomsUI = lobby.m_MessRoomsUI;
			buttons.SetActive(true);
			// The team server's manager beside the game server's (it keeps itself: Inst, DontDestroyOnLoad).
			if (GameTeamNetManager.Inst == null) new GameObject("GameTeamNetManager").AddComponent<GameTeamNetManager>();
			if (GameTeamMatchNetManager.Inst == null) new GameObject("GameTeamMatchNetManager").AddComponent<GameTeamMatchNetManager>();
			lobby.m_TeamPlayStartButton.m_TargetPopup = TeamplayPopupPrefab();
			PlayerLoopHost.RegisterResource("UI/TeamplayIntroUI", delegate { return ModulePrefab(TeamplayIntroPrefab()); });
			// The scheduled match's lobby button and the page it opens.
			MatchButton match = lobby.m_MatchButton.AddComponent<MatchButton>();
			match.m_Prefab = new DynamicPrefab { m_Initial = MatchPrefab().gameObject };
			RankWire(lobby.m_MatchButton, match, "CheckMatch");
			FreeModeNetPrompt();
			UIPage witness = WitnessPrefab();
			lobby.m_WitnessButton.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(witness); });
			JackpotStart(lobby);
			UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnInGameMPWitness;
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnInGameMPWitness;
		}

		// The online scene's witness part, with the scene's other parts.
		static void OnInGameMPWitness(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
		{
			InGameUI root = UnityEngine.Object.FindObjectOfType<InGameUI>();
			if (scene.name == "InGameMP" && root != null && root.GetComponentInChildren<InGameSwitchPanel>(true) == null)
				WitnessSwitchPanel(root.gameObject);
		}

		// The online scene's witness switch (it hides itself unless watching): the followed player's name, the button
		// that opens the list of the game's players, each row following that player instead (CmdSwitchWitness).
		public static InGameSwitchPanel WitnessSwitchPanel(GameObject root)
		{
			GameObject holder = Child(root, "InGameSwitchPanel");
			holder.SetActive(false);
			InGameSwitchPanel panel = holder.AddComponent<InGameSwitchPanel>();
			panel.m_SwitchPanelBtn.AddComponent<Button>();
			panel.m_SwitchItemPrefab.AddComponent<InGameSwitchItem>();
			holder.SetActive(true);
			return panel;
		}

		// The jackpot's lobby button (its own component) with the intro shown once, the rooms page and the match page;
		// the jackpot server's manager beside the game server's.
		static void JackpotStart(GameLobbyUI lobby)
		{
			if (GameJackpotNetManager.Inst == null) new GameObject("GameJackpotNetManager").AddComponent<GameJackpotNetManager>();
			GameObject button = Child(lobby.gameObject, "JackpotStartButton", typeof(Button));
			button.SetActive(false);
			JackpotStartButton start = button.AddComponent<JackpotStartButton>();
			UIPage rooms = JackpotRoomsPrefab();
			UIPage match = JackpotMatchPrefab();
			rooms.GetComponent<JackpotRoomsUI>().m_MatchUI = match;
			match.GetComponent<JackpotMatchUI>().m_JackpotRoomUI = rooms;
			start.m_JackpotRoomsUI = rooms;
			start.m_JackpotMatchUI = match;
			start.m_IntroGuideKey = "JackpotIntro";
			GameObject intro = TeamplayIntroPrefab();
			intro.name = "JackpotIntroUI";
			intro.GetComponent<TeamplayIntroUI>().m_GuideKey = start.m_IntroGuideKey;
			DestroyFilled(intro.GetComponent<TeamplayIntroUI>(), "m_NextPopup");
			SetField(intro.GetComponent<TeamplayIntroUI>(), "m_NextPopup", null);
			DestroyFilled(intro.GetComponent<TeamplayIntroUI>(), "m_NextPage");
			SetField(intro.GetComponent<TeamplayIntroUI>(), "m_NextPage", rooms);
			start.m_IntroPopup = intro.GetComponent<UIPopup>();
			button.SetActive(true);
		}

		// The jackpot rooms page: one item a room of the rooms table (entry beans, ticket, base score, its button),
		// the opening hours, the jackpot bean rank tab.
		public static UIPage JackpotRoomsPrefab()
		{
			GameObject page = UI("JackpotRoomsUI");
			page.SetActive(false);
			page.AddComponent<UIPage>();
			JackpotRoomsUI rooms = page.AddComponent<JackpotRoomsUI>();
			DestroyFilled(rooms, "m_MatchUI");
			for (int i = 0; i < 3; i++)
			{
				GameObject room = Child(rooms.m_Container.gameObject, "Room" + (i + 1));
				room.SetActive(false);
				room.AddComponent<RoomItem>();
				Child(room, "EnterButton", typeof(Button));
			}
			rooms.m_RankTabPage.m_Buttons = new List<UITabButton>();
			rooms.m_RewardPopup.gameObject.SetActive(false);
			RankWire(Child(page, "BackButton"), rooms, "OnGoBack");
			return page.GetComponent<UIPage>();
		}

		// The jackpot match page: the skills drawn, the gashapon machine, the matching time, the cancel button (wired
		// in the prefab) and the match-success panel with the partners' heads.
		public static UIPage JackpotMatchPrefab()
		{
			GameObject page = UI("JackpotMatchUI");
			page.SetActive(false);
			page.AddComponent<UIPage>();
			JackpotMatchUI match = page.AddComponent<JackpotMatchUI>();
			DestroyFilled(match, "m_JackpotRoomUI");
			Child(match.m_CancelBtn.gameObject, "Text", typeof(Text));
			RankWire(match.m_CancelBtn.gameObject, match, "OnCancel");
			for (int i = 0; i < 8; i++)
				Child(match.m_GashaponMachine.m_CircleContainer.gameObject, "Ball" + i);
			JackpotMatchSuccess success = match.m_JackpotMatchSuccess;
			success.m_HeadItems = new HeadItem[3];
			success.m_SugarBeans = new Text[3];
			for (int i = 0; i < 3; i++)
			{
				success.m_HeadItems[i] = Child(success.gameObject, "Head" + i, typeof(HeadItem)).GetComponent<HeadItem>();
				HeadGrade(success.m_HeadItems[i]);
				success.m_SugarBeans[i] = Child(success.m_HeadItems[i].gameObject, "SugarBean", typeof(Text)).GetComponent<Text>();
			}
			return page.GetComponent<UIPage>();
		}

		// The free game's prompt when no game area answers a ping (ConfirmCtrl's prefab, kept across scenes):
		// its confirm button plays online all the same, its cancel button plays the infinite (offline) game.
		static void FreeModeNetPrompt()
		{
			if (ConfirmCtrl.Inst == null || ConfirmCtrl.Inst.m_FreeModeNetPromptUI.GetComponent<PromptBase>() != null) return;
			GameObject popup = ConfirmCtrl.Inst.m_FreeModeNetPromptUI.gameObject;
			PromptBase prompt = popup.AddComponent<PromptBase>();
			RankWire(Child(popup, "ConfirmButton"), prompt, "OnConfirm");
			RankWire(Child(popup, "CancelButton"), prompt, "OnCancel");
		}

		// Spectating: the page listing games running now, each with a watch button (its prefab calls OnClickWitness).
		public static UIPage WitnessPrefab()
		{
			GameObject page = UI("WitnessUI");
			page.SetActive(false);
			page.AddComponent<UIPage>();
			WitnessUI witness = page.AddComponent<WitnessUI>();
			WitnessItem item = witness.m_WitnessItemPrefab;
			HeadGrade(item.m_HeadItem);
			RankWire(Child(item.gameObject, "WatchButton"), item, "OnClickWitness");
			return page.GetComponent<UIPage>();
		}

		// The match page's start button (its prefab calls OnStartGameClicked(false): play, not watch).
		public class MatchStartButton : MonoBehaviour
		{
			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(delegate { GetComponentInParent<MatchUI>().OnStartGameClicked(false); });
			}
		}

		// A RankViewUI list: rows copied from a template whose parts the view fills before each copy, my row below.
		static GameObject RankView(GameObject parent, string name, RankType type)
		{
			GameObject list = Child(parent, name);
			list.SetActive(false);
			GameObject viewport = Child(list, "Viewport");
			((RectTransform)viewport.transform).sizeDelta = new Vector2(600f, 800f);
			GameObject content = Child(viewport, "Content");
			RankViewUI view = list.AddComponent<RankViewUI>();
			view.m_RankType = type;
			view.m_Content = content.transform;
			UnityEngine.Object.DestroyImmediate(view.m_OtherItemTemplate);
			view.m_OtherItemTemplate = Child(list, "RankItem", typeof(RankItem));
			view.m_OtherItem = RankViewRow(view.m_OtherItemTemplate);
			UnityEngine.Object.DestroyImmediate(view.m_SelfItemObject);
			view.m_SelfItemObject = Child(list, "SelfRankItem");
			view.m_SelfItem = RankViewRow(view.m_SelfItemObject);
			if (view.m_SelfNotInRankParam1 != null) UnityEngine.Object.DestroyImmediate(view.m_SelfNotInRankParam1);
			return list;
		}

		// A row's first child holds its parts (the view hides rows scrolled out of sight by that child).
		static RankViewUI.ItemParams RankViewRow(GameObject row)
		{
			GameObject parts = Child(row, "Parts");
			UIRankText rank = Child(parts, "m_Rank", typeof(UIRankText)).GetComponent<UIRankText>();
			return new RankViewUI.ItemParams
			{
				m_Rank = rank,
				m_Account = Child(parts, "m_Account", typeof(Text)).GetComponent<Text>(),
				m_Param1 = Child(parts, "m_Param1", typeof(Text)),
				m_Param2 = Child(parts, "m_Param2", typeof(Text)),
			};
		}

		static MatchUI.MyInfoItem MatchMyInfo(GameObject parent, string name)
		{
			GameObject info = Child(parent, name);
			return new MatchUI.MyInfoItem { m_Rank = Child(info, "m_Rank", typeof(Text)).GetComponent<Text>(), m_Bean = Child(info, "m_Bean", typeof(Text)).GetComponent<Text>() };
		}

		// The scheduled match page: dates and hours, my beans and ranks, the top four, the start button, and the
		// summary popup it shows when the server reports the day's result.
		public static UIPage MatchPrefab()
		{
			GameObject page = UI("MatchUI");
			page.SetActive(false);
			page.AddComponent<UIPage>();
			MatchUI match = page.AddComponent<MatchUI>();
			match.m_StartButton.gameObject.AddComponent<Button>();
			match.m_StartButton.gameObject.AddComponent<MatchStartButton>();
			match.m_MatchSummaryUI.gameObject.AddComponent<MatchSummaryUI>();
			match.m_MatchSummaryUI.gameObject.SetActive(false);
			match.m_TopRankItemTemplate.m_RankNum.gameObject.AddComponent<Text>();
			// The expanded rank list: today's match ranks (RankViewUI, HttpRequestRanks) with my own row.
			GameObject collapsed = Child(page, "RankCollapsed");
			GameObject expanded = Child(page, "RankExpanded");
			match.m_RankInfo.m_Items = new List<GameObject> { collapsed, expanded };
			RankWire(Child(collapsed, "ExpandButton"), match, "OnExpandClicked");
			RankWire(Child(expanded, "ShrinkButton"), match, "OnShrinkClicked");
			match.m_RankTabPage.transform.SetParent(expanded.transform, false);
			UITabButton dayTab = Child(match.m_RankTabPage.gameObject, "MatchDayRankTab", typeof(UITabButton)).GetComponent<UITabButton>();
			UnityEngine.Object.DestroyImmediate(dayTab.m_TabContent);
			dayTab.m_TabContent = RankView(match.m_RankTabPage.gameObject, "MatchDayRank", RankType.MATCH_DAY_RANK);
			match.m_RankTabPage.m_Buttons = new List<UITabButton> { dayTab };
			match.m_MyInfoTop = MatchMyInfo(match.m_LeftPanel, "MyInfoTop");
			match.m_MyInfoDay = MatchMyInfo(page, "MyInfoDay");
			match.m_MyInfoAll = MatchMyInfo(page, "MyInfoAll");
			return page.GetComponent<UIPage>();
		}

		// Prefabs that are live objects once copied (not pages) wait under an inactive holder.
		static GameObject s_RankPrefabs;

		static GameObject PrefabHolder()
		{
			if (s_RankPrefabs == null)
			{
				s_RankPrefabs = new GameObject("RankPrefabs");
				s_RankPrefabs.SetActive(false);
			}
			return s_RankPrefabs;
		}

		static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}

		static object GetField(object target, string name)
		{
			return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
		}

		// A module's ResourcePrefab handle, as the ResourcePrefab table's path loads it.
		static ResourcePrefab ModulePrefab(GameObject popup)
		{
			ResourcePrefab handle = new GameObject(popup.name).AddComponent<ResourcePrefab>();
			handle.m_Prefab = new DynamicPrefab { m_Initial = popup };
			return handle;
		}

		// Team play's intro, shown once: its skip button records the guide key the start button reads.
		public static GameObject TeamplayIntroPrefab()
		{
			GameObject popup = UI("TeamplayIntroUI");
			popup.SetActive(false);
			popup.AddComponent<UIPopup>();
			TeamplayIntroUI intro = popup.AddComponent<TeamplayIntroUI>();
			intro.m_GuideKey = "TeamplayIntro";
			UIScrollRect scroll = (UIScrollRect)GetField(intro, "m_ScrollRect");
			scroll.content = (RectTransform)Child(scroll.gameObject, "Content").transform;
			((Button)GetField(intro, "m_SkipButton")).gameObject.AddComponent<UIStateItem>();
			return popup;
		}

		// Team play's popup (quick join, create a room) and the room it creates: the room context that talks to
		// the team server, the room page with its four member seats and its start and close buttons.
		public static UIPopup TeamplayPopupPrefab()
		{
			GameObject popup = UI("TeamplayPopupUI");
			popup.SetActive(false);
			popup.AddComponent<UIPopup>();
			popup.AddComponent<CanvasGroup>();
			TeamplayPopupUI teamplay = popup.AddComponent<TeamplayPopupUI>();
			GameObject context = Child(PrefabHolder(), "TeamplayRoomContext");
			TeamplayRoomContext room = context.AddComponent<TeamplayRoomContext>();
			UIPopup match = TeamplayMatchPrefab();
			UIPage roomPage = TeamplayRoomPrefab();
			SetField(roomPage.GetComponent<TeamplayRoomUI>(), "m_TeamplayMatchUI", match);
			SetField(room, "m_TeamRoomView", roomPage);
			SetField(teamplay, "m_TeamplayRoomContext", room);
			DestroyFilled(teamplay, "m_TeamplayMatchUI");
			SetField(teamplay, "m_TeamplayMatchUI", match);
			return popup.GetComponent<UIPopup>();
		}

		// A field the fill rule gave a placeholder object, replaced by a prefab: the placeholder goes.
		static void DestroyFilled(object target, string name)
		{
			Component filled = (Component)GetField(target, name);
			if (filled != null) UnityEngine.Object.DestroyImmediate(filled.gameObject);
		}

		// The team match popup (the match server, when the settings say team games are matched): the players
		// matched so far, a timer, a cancel button.
		public static UIPopup TeamplayMatchPrefab()
		{
			GameObject popup = UI("TeamplayMatchUI");
			popup.SetActive(false);
			popup.AddComponent<UIPopup>();
			TeamplayMatchUI match = popup.AddComponent<TeamplayMatchUI>();
			HeadItem head = (HeadItem)GetField(match.m_MatchItemPrefab, "m_HeadItem");
			HeadGrade(head);
			return popup.GetComponent<UIPopup>();
		}

		public static UIPage TeamplayRoomPrefab()
		{
			GameObject page = UI("TeamplayRoomUI");
			page.SetActive(false);
			page.AddComponent<UIPage>();
			TeamplayRoomUI room = page.AddComponent<TeamplayRoomUI>();
			List<TeamplayMemberItem> members = new List<TeamplayMemberItem>();
			for (int i = 0; i < 4; i++)
			{
				TeamplayMemberItem member = Child(page, "Member" + i, typeof(TeamplayMemberItem)).GetComponent<TeamplayMemberItem>();
				member.m_HeadItem.gameObject.AddComponent<UIStateItem>();
				HeadGrade(member.m_HeadItem);
				// A seat shows its player (head, leader mark, kick and exit buttons) only when occupied.
				GameObject occupied = Child(member.gameObject, "Occupied");
				foreach (Component part in new Component[] { member.m_PlayerSapceButton, member.m_HeadItem, member.m_KickButton, member.m_ExitButton, member.m_Leader.transform })
					part.transform.SetParent(occupied.transform, false);
				((UIStateItem)GetField(member, "m_State")).m_Items = new List<GameObject> { Child(member.gameObject, "Vacant"), occupied };
				members.Add(member);
			}
			SetField(room, "m_TeamMembers", members);
			DestroyFilled(room, "m_TeamplayMatchUI");
			((Button)GetField(room, "m_ConfirmButton")).gameObject.AddComponent<UIStateItem>();
			((Button)GetField(room, "m_RefreshButton")).gameObject.AddComponent<UIStateItem>();
			// The invitation tabs: friends, fans, recent teammates, union members; each a list, a count, a placeholder.
			string[] tabs = { "Friends", "Fans", "Recent", "Union" };
			UIScrollRect[] views = new UIScrollRect[tabs.Length];
			Text[] numbers = new Text[tabs.Length];
			RectTransform[] placeHolders = new RectTransform[tabs.Length];
			for (int i = 0; i < tabs.Length; i++)
			{
				views[i] = Child(page, tabs[i] + "View", typeof(UIScrollRect)).GetComponent<UIScrollRect>();
				views[i].content = (RectTransform)Child(views[i].gameObject, "Content").transform;
				numbers[i] = Child(page, tabs[i] + "Number", typeof(Text)).GetComponent<Text>();
				placeHolders[i] = (RectTransform)Child(page, tabs[i] + "Empty").transform;
			}
			SetField(room, "m_TabViews", views);
			SetField(room, "m_NumberLabels", numbers);
			SetField(room, "m_PlaceHolders", placeHolders);
			UnityEngine.Object.DestroyImmediate(((Component)GetField(room, "m_InvitationItemPrefab")).gameObject);
			TeamplayInvitationItem invitation = Child(PrefabHolder(), "TeamplayInvitationItem", typeof(TeamplayInvitationItem)).GetComponent<TeamplayInvitationItem>();
			invitation.m_HeadItem.gameObject.AddComponent<UIStateItem>();
			HeadGrade(invitation.m_HeadItem);
			SetField(room, "m_InvitationItemPrefab", invitation);
			// The team chat: typed lines go to the team server, its forwards come back as message rows.
			GameObject chatObject = Child(page, "TeamplayChatFrame");
			chatObject.SetActive(false);
			TeamplayChatFrame chat = chatObject.AddComponent<TeamplayChatFrame>();
			UnityEngine.Object.DestroyImmediate(((Component)GetField(chat, "m_MessageItemPrefab")).gameObject);
			SetField(chat, "m_MessageItemPrefab", Child(PrefabHolder(), "ChatMessage", typeof(TeamplayChatMessageItem)).GetComponent<TeamplayChatMessageItem>());
			UIScrollRect display = (UIScrollRect)GetField(chat, "m_DisplayView");
			display.content = (RectTransform)Child(display.gameObject, "Content").transform;
			display.verticalScrollbar = Child(display.gameObject, "Scrollbar", typeof(Scrollbar)).GetComponent<Scrollbar>();
			chatObject.SetActive(true);
			return page.GetComponent<UIPage>();
		}

		// A button wired in its prefab to a method of the page (the engine copies no persistent listeners).
		public class RankPrefabButton : MonoBehaviour
		{
			public MonoBehaviour m_Target;
			public string m_Method;

			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(delegate { m_Target.SendMessage(m_Method); });
			}
		}

		static GameObject RankWire(GameObject button, MonoBehaviour target, string method)
		{
			if (button.GetComponent<Button>() == null) button.AddComponent<Button>();
			RankPrefabButton wiring = button.AddComponent<RankPrefabButton>();
			wiring.m_Target = target;
			wiring.m_Method = method;
			return button;
		}

		// The battle-royale rooms popup: its rule and skills, the join button, and the match popup it opens
		// (match progress, the close button that cancels).
		public static UIPopup MessRoomsPrefab()
		{
			GameObject popup = UI("MessRoomsUI");
			popup.SetActive(false);
			popup.AddComponent<UIPopup>();
			MessRoomsUI rooms = popup.AddComponent<MessRoomsUI>();
			RankWire(Child(popup, "JoinButton"), rooms, "OnJoinGame");
			GameObject match = UI("BattleRoyaleMatchUI");
			match.SetActive(false);
			match.AddComponent<UIPopup>();
			BattleRoyaleMatchUI matchUI = match.AddComponent<BattleRoyaleMatchUI>();
			matchUI.m_MatchTimeout = 60f;
			matchUI.m_ShowCloseButtonDelay = 1f;
			RankWire(matchUI.m_CloseButton, matchUI, "OnClose");
			rooms.m_BattleRoyaleMatchUI = match.GetComponent<UIPopup>();
			return popup.GetComponent<UIPopup>();
		}

		// The ranks page: a tab of rank lists (RankPageViewUI) for each rank type its rows know (RankUI_RankTemplate) and
		// the union ranks' own request, each row a RankTemplate bound by RankUI_RankTemplate, my own row below the list.
		public static UIPage RanksPrefab()
		{
			GameObject page = UI("RanksUI");
			page.SetActive(false);
			page.AddComponent<UIPage>();
			RanksUI ranks = page.AddComponent<RanksUI>();
			ranks.m_RanksButtonTabPage.gameObject.AddComponent<UITabPage>();
			UITabButton category = Child(ranks.m_RanksButtonTabPage.gameObject, "FansRankButton", typeof(UITabButton)).GetComponent<UITabButton>();
			UITabPage views = ranks.m_RanksViewTabPage.gameObject.AddComponent<UITabPage>();
			ranks.m_RanksButtonTabPage.m_Buttons = new List<UITabButton> { category };
			views.m_Buttons = new List<UITabButton>();
			UnityEngine.Object.DestroyImmediate(category.m_TabContent);
			category.m_TabContent = null;
			foreach (RankType type in new RankType[] { RankType.FANS_RANK, RankType.FLOWER_RANK, RankType.SKIN_RANK, RankType.SEND_GIFT_RANK,
				RankType.RECEIVE_GIFT_RANK, RankType.GRADE_RANK, RankType.KILL_RANK, RankType.MVP_RANK, RankType.MESS_RANK, RankType.UNION_RANK, RankType.UNION_MATCH_RANK })
			{
				UITabButton tab = Child(views.gameObject, type + "Tab", typeof(Button), typeof(UITabButton)).GetComponent<UITabButton>();
				UnityEngine.Object.DestroyImmediate(tab.m_TabContent);
				tab.m_TabContent = RankList(views.gameObject, type);
				views.m_Buttons.Add(tab);
			}
			return page.GetComponent<UIPage>();
		}

		static GameObject RankList(GameObject parent, RankType type)
		{
			GameObject list = Child(parent, type.ToString());
			list.SetActive(false);
			UIScrollRect scroll = Child(list, "ScrollView", typeof(UIScrollRect)).GetComponent<UIScrollRect>();
			scroll.vertical = true;
			scroll.horizontal = false;
			GameObject viewport = Child(scroll.gameObject, "Viewport");
			((RectTransform)viewport.transform).sizeDelta = new Vector2(600f, 800f);
			GameObject content = Child(viewport, "Content", typeof(GridLayoutGroup));
			((RectTransform)content.transform).pivot = new Vector2(0.5f, 1f);
			scroll.viewport = (RectTransform)viewport.transform;
			scroll.content = (RectTransform)content.transform;
			RankPageViewUI view = list.AddComponent<RankPageViewUI>();
			view.m_RankType = type;
			view.m_Content = content.transform;
			UIDataScrollView data = view.m_UIDataScrollView;
			data.m_ScrollRect = scroll;
			data.m_NumPerPage = view.m_PullCount;
			UITemplateInitiator rows = data.m_TemplateInitiator;
			rows.m_Container = content.transform;
			if (rows.m_Template != null) UnityEngine.Object.DestroyImmediate(rows.m_Template.gameObject);
			rows.m_Template = RankRow(rows.gameObject, "RankItem", type);
			if (view.m_SeftItem != null) UnityEngine.Object.DestroyImmediate(view.m_SeftItem.gameObject);
			view.m_SeftItem = RankRow(list, "SelfRankItem", type);
			view.m_SeftItem.gameObject.SetActive(true);
			return list;
		}

		// A rank row: its rank number, name and score, bound by the game's RankUI_RankTemplate.
		static UIDataBinder RankRow(GameObject parent, string name, RankType type)
		{
			GameObject row = Child(parent, name);
			RankTemplate template = row.AddComponent<RankTemplate>();
			template.m_RankType = type;
			foreach (Component unused in new Component[] { template.m_Icon, template.m_Sex, template.m_PlayerSpaceButton, template.m_BlueVipIcon, template.m_VipInfo, template.m_AreaText, template.m_AreaImg })
				UnityEngine.Object.DestroyImmediate(unused.gameObject);
			template.m_Icon = null;
			template.m_Sex = null;
			template.m_PlayerSpaceButton = null;
			template.m_BlueVipIcon = null;
			template.m_VipInfo = null;
			template.m_AreaText = null;
			template.m_AreaImg = null;
			// its parameters as its rank type shows them: a grade, a rank change with two numbers, or one number
			if (type == RankType.GRADE_RANK) RankGrade(template.m_Param1.AddComponent<GradeItem>());
			else if (type == RankType.KILL_RANK || type == RankType.MVP_RANK || type == RankType.MESS_RANK)
			{
				template.m_Param1.AddComponent<RankingStateUI>();
				template.m_Param2.AddComponent<Text>();
				template.m_Param3.AddComponent<Text>();
			}
			else template.m_Param1.AddComponent<Text>();
			UIDataBinder binder = row.AddComponent<UIDataBinder>();
			TextAsset script = new TextAsset("");
			script.name = "RankUI_RankTemplate";
			binder.m_BindingScript = new DynamicTextAsset { m_Initial = script };
			binder.m_Targets = new List<UIDataBinder.TargetItem> { new UIDataBinder.TargetItem { obj = template, name = "m_ItemTemplate" } };
			return binder;
		}

		// A grade's icon as its prefab holds it: the godly grade's image, a star template.
		static void RankGrade(GradeItem grade)
		{
			grade.m_GodlyGrade.AddComponent<Image>();
			grade.m_GradeStars.m_ItemTemplate = Child(grade.m_GradeStars.gameObject, "Star", typeof(UIStateItem)).GetComponent<UIStateItem>();
		}

		// A head's grade icon, made whole (the fill rule stops three objects deep).
		static void HeadGrade(HeadItem head)
		{
			if (head.m_GradeItem != null) UnityEngine.Object.DestroyImmediate(head.m_GradeItem.gameObject);
			head.m_GradeItem = Child(head.gameObject, "m_GradeItem", typeof(GradeItem)).GetComponent<GradeItem>();
			RankGrade(head.m_GradeItem);
		}

		// The season's grade summary page the lobby opens at start when the summary answer is valid: four
		// steps of words, the last one showing the new season's button (wired in the prefab).
		public static UIPage GradeSummaryPrefab()
		{
			GameObject page = UI("GradeSummaryUI");
			page.SetActive(false);
			page.AddComponent<UIPage>();
			GradeSummaryUI summary = page.AddComponent<GradeSummaryUI>();
			summary.m_StepParams = new GradeSummaryUI.StepParam[4];
			for (int i = 0; i < summary.m_StepParams.Length; i++)
				summary.m_StepParams[i] = new GradeSummaryUI.StepParam { nextDelay = i < 3 ? 0.5f : 0f, action = new UnityEngine.Events.UnityEvent() };
			page.AddComponent<GradeSummarySteps>();
			RankGrade(summary.m_OldGradeItem);
			RankGrade(summary.m_NewGradeItem);
			GameObject evaluation = Child(page, "Evaluation", typeof(TweenScale));
			summary.m_EvaluationTxt.transform.SetParent(evaluation.transform, false);
			summary.m_ShareButton.transform.SetParent(Child(page, "Share").transform, false);
			RankWire(summary.m_OpenNewSeasonButton, summary, "OnOpenNewSeason");
			RankWire(summary.m_ShareButton, summary, "OnShare");
			return page.GetComponent<UIPage>();
		}

		// The summary's last step shows its buttons, as the prefab's step event calls.
		public class GradeSummarySteps : MonoBehaviour
		{
			void Awake()
			{
				GradeSummaryUI summary = GetComponent<GradeSummaryUI>();
				summary.m_StepParams[summary.m_StepParams.Length - 1].action.AddListener(summary.EnableShareButton);
			}
		}
	}
}
