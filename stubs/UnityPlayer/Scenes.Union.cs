// The lobby scene's parts for the union (clan) and chat (issue 21): the union pages the lobby's UnionButton opens
// through JumpModuleManager (CreateUnionSystemUI before joining, UnionUI after), the chat popup a chat button opens
// (RelayChatUI: the public channel's lines and input, emoji, red packets), and the chat's relay managers and voice
// message service, as the scene and its prefabs hold them.
using System;
using System.Collections.Generic;
using System.Reflection;
using GameMessages;
using LightUI;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		// A button's OnClick as its prefab wires it to a handler of a component above it (type and method by
		// name; the engine copies no persistent listeners on Instantiate).
		public class UnionClick : MonoBehaviour
		{
			public string m_Type;
			public string m_Method;

			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(OnClick);
			}

			void OnClick()
			{
				Component target = GetComponentInParent(typeof(UILobby).Assembly.GetType(m_Type));
				MethodInfo method = target.GetType().GetMethod(m_Method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				method.Invoke(target, new object[0]);
			}
		}

		// An icon toggle of the union icon popup as its prefab wires it (Toggle.onValueChanged -> OnChangeIcon).
		public class UnionIconToggle : MonoBehaviour
		{
			void Awake()
			{
				ChangeUnionIconUI icons = GetComponentInParent<ChangeUnionIconUI>();
				GetComponent<Toggle>().onValueChanged.AddListener(delegate { icons.OnChangeIcon(); });
			}
		}

		// The union page's tab event as its prefab wires it (UITabPage.OnTabChanged -> UnionUI.OnTabChanged).
		public class UnionTabs : MonoBehaviour
		{
			void Awake()
			{
				UnionUI union = GetComponent<UnionUI>();
				union.m_TabPage.OnTabChanged.AddListener(union.OnTabChanged);
			}
		}

		static partial void UnionParts(GameLobbyUI lobby)
		{
			UIPage union = UnionPrefab();
			UIPage create = CreateUnionSystemPrefab(union);
			UnionModule("UI/UnionUI", union.gameObject);
			UnionModule("UI/CreateUnionSystemUI", create.gameObject);
			ResourcePrefabsManager.Release(OpenModuleType.Union);
			ResourcePrefabsManager.Release(OpenModuleType.CreateUnionSystem);
			UnionButton button = lobby.m_UnionButton.AddComponent<UnionButton>();
			UnityEngine.Object.DestroyImmediate(button.m_Button.gameObject);
			button.m_Button = lobby.m_UnionButton.GetComponent<Button>();
			ChatParts(lobby);
		}

		// The chat's relay managers and voice message service (kept across scenes) and the lobby's chat button
		// with its popup.
		static void ChatParts(GameLobbyUI lobby)
		{
			if (GameIRCPublicChannelManager.instance == null)
			{
				GameObject managers = new GameObject("RelayChat");
				managers.SetActive(false);
				managers.AddComponent<GameVoice.GameVoiceMessageService>();
				managers.AddComponent<GameRelayChatChannelNetManager>();
				managers.AddComponent<GameRelayChatPeerNetManager>();
				managers.AddComponent<GameRelayChatUnionNetManager>();
				FieldInfo maxLines = typeof(GameIRCChannelManager).GetField("m_MaxChannelMessagesCount", BindingFlags.NonPublic | BindingFlags.Instance);
				maxLines.SetValue(managers.AddComponent<GameIRCPublicChannelManager>(), 50);
				managers.AddComponent<GameIRCPeerManager>();
				maxLines.SetValue(managers.AddComponent<GameIRCUnionManager>(), 50);
				UnityEngine.Object.DontDestroyOnLoad(managers);
				managers.SetActive(true);
			}
			// the lobby's music, which the chat mutes while a voice message records or plays
			if (lobby.GetComponent<BGMCtrl>() == null) Add(lobby, typeof(AudioSource), typeof(BGMCtrl));
			UIPopup chat = RelayChatPrefab();
			RelayChatButton button = UnionUnder(lobby.gameObject, "RelayChatButton", typeof(Button), typeof(RelayChatButton)).GetComponent<RelayChatButton>();
			UnityEngine.Object.DestroyImmediate(button.m_RelayChatUI.gameObject);
			button.m_RelayChatUI = chat;
			button.GetComponent<Button>().onClick.AddListener(button.OnButtonClicked);
		}

		// The channel input pane's enter event as the channel pane handles it (its handler is not among the
		// project's files; this does what RelayChatPeerUI.OnInputEntered does for a private chat): the line goes
		// to the channel's conversation and is forwarded; a voice line once uploaded, with the upload's id.
		public class ChannelInputEnter : MonoBehaviour
		{
			void Awake()
			{
				GetComponent<RelayChatInputPane>().onInputEnter.AddListener(OnInputEntered);
			}

			void OnInputEntered(ConversationMessageData line)
			{
				GameIRCPublicChannelManager.instance.AddChannelConversation(line);
				if (line.recording.isEmpty)
				{
					GameIRCPublicChannelManager.instance.ForwardPublicIRCMessage(line);
					return;
				}
				line.translating = true;
				RelayChatUI.instance.StartTranslatingRecordedVoice(line.recording, delegate (string fileID, string text)
				{
					line.translating = false;
					line.recording.id = fileID;
					line.text = text;
					GameIRCPublicChannelManager.instance.ForwardPublicIRCMessage(line);
				});
			}
		}

		// The chat display pane's list as its prefab wires it: the scroll view asks the pane for the lines, once
		// the pane is bound.
		public class ChatPaneRequests : MonoBehaviour
		{
			bool m_Wired;

			void LateUpdate()
			{
				if (m_Wired) return;
				m_Wired = true;
				UIDataBinder pane = GetComponent<UIDataBinder>();
				pane.EventProxy((UIDataView)pane.m_Targets[0].obj, "OnRequestData");
			}
		}

		static UIDataBinder ChatBinder(GameObject go, string script, string target, UnityEngine.Object obj)
		{
			UIDataBinder binder = go.AddComponent<UIDataBinder>();
			TextAsset code = new TextAsset("");
			code.name = script;
			binder.m_BindingScript = new DynamicTextAsset { m_Initial = code };
			binder.m_Targets = new List<UIDataBinder.TargetItem> { new UIDataBinder.TargetItem { obj = obj, name = target } };
			return binder;
		}

		// A head (name, icon, grade) as its prefab holds it: the grade's godly image and its stars' template.
		static void ChatHead(HeadItem head)
		{
			if (head == null) return;
			if (head.m_GradeItem == null) head.m_GradeItem = UnionUnder(head.gameObject, "m_GradeItem", typeof(GradeItem)).GetComponent<GradeItem>();
			if (head.m_GradeItem.m_GodlyGrade == null) head.m_GradeItem.m_GodlyGrade = UnionUnder(head.m_GradeItem.gameObject, "m_GodlyGrade");
			head.m_GradeItem.m_GodlyGrade.AddComponent<Image>();
			if (head.m_GradeItem.m_GradeStars != null) head.m_GradeItem.m_GradeStars.m_ItemTemplate = UnionUnder(head.m_GradeItem.m_GradeStars.gameObject, "Star", typeof(UIStateItem)).GetComponent<UIStateItem>();
		}

		// A red packet's popup: the sender and the message with the open button, or the diamonds got.
		public static UIPopup RedPacketPrefab()
		{
			GameObject popup = UnionHidden("RedPacketUI", typeof(UIPopup), typeof(RedPacketUI));
			RedPacketUI ui = popup.GetComponent<RedPacketUI>();
			ChatHead(ui.m_NotOpened.m_HeadItem);
			ChatHead(ui.m_Opened.m_HeadItem);
			UnionClicks(UnionUnder(ui.m_NotOpened.gameObject, "OpenButton").transform, "RedPacketUI", "OnOpenClicked");
			UnionClicks(UnionUnder(popup, "CloseButton").transform, "RedPacketUI", "OnClose");
			return popup.GetComponent<UIPopup>();
		}

		// The chat popup: the public channel's tab (its lines, bound by RelayChatUI_DisplayPane and
		// RelayChatUI_PublicMessageItem, and its input), the peer and union tabs, the emoji panel.
		public static UIPopup RelayChatPrefab()
		{
			GameObject popup = UnionHidden("RelayChatUI", typeof(UIPopup), typeof(RelayChatUI));
			RelayChatUI chat = popup.GetComponent<RelayChatUI>();
			FieldInfo channelField = typeof(RelayChatUI).GetField("m_ChannelUI", BindingFlags.NonPublic | BindingFlags.Instance);
			GameObject channel = ((CanvasGroup)channelField.GetValue(chat)).gameObject;
			GameObject peer = ((CanvasGroup)typeof(RelayChatUI).GetField("m_PeerUI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chat)).gameObject;
			GameObject union = ((CanvasGroup)typeof(RelayChatUI).GetField("m_UnionUI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chat)).gameObject;
			foreach (string[] panel in new string[][] { new string[] { "m_BubbleContent", "m_BubblePanel" }, new string[] { "m_EmojiContent", "m_EmojiPanel" }, new string[] { "m_ChannelContent", "m_ChannelPanel" } })
			{
				Component content = (Component)typeof(RelayChatUI).GetField(panel[0], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chat);
				GameObject parent = (GameObject)typeof(RelayChatUI).GetField(panel[1], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chat);
				content.transform.SetParent(parent.transform, false);
			}
			chat.m_TabPage = UnionUnder(popup, "Tabs", typeof(UITabPage)).GetComponent<UITabPage>();
			foreach (GameObject content in new GameObject[] { channel, peer, union })
			{
				UITabButton tab = UnionUnder(chat.m_TabPage.gameObject, content.name.Substring(2) + "Tab", typeof(UITabButton)).GetComponent<UITabButton>();
				UnityEngine.Object.DestroyImmediate(tab.m_TabContent);
				tab.m_TabContent = content;
				chat.m_TabPage.m_Buttons.Add(tab);
			}
			UnionClicks(chat.m_TabPage.m_Buttons[0].gameObject.AddComponent<Button>(), "RelayChatUI", "OnChannelTabButtonClicked");
			UnionClicks(chat.m_TabPage.m_Buttons[1].gameObject.AddComponent<Button>(), "RelayChatUI", "OnPeerTabButtonClicked");
			UnionClicks(chat.m_TabPage.m_Buttons[2].gameObject.AddComponent<Button>(), "RelayChatUI", "OnUnionTabButtonClicked");

			EmojiItem emoji = ((EmojiItem)typeof(RelayChatUI).GetField("m_EmojiItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chat));
			GameObject inputPane = UnionUnder(channel, "ChannelInputPane", typeof(CanvasGroup), typeof(RelayChatInputPane), typeof(ChannelInputEnter));
			RelayChatInputPane inputs = inputPane.GetComponent<RelayChatInputPane>();
			typeof(RelayChatInputPane).GetField("m_ChannelMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(inputs, ChannelMode.Public);
			InputField input = (InputField)typeof(RelayChatInputPane).GetField("m_InputField", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inputs);
			input.gameObject.AddComponent<SensitiveWordFilter>();
			((Button)typeof(RelayChatInputPane).GetField("m_SwitchModeButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inputs)).gameObject.AddComponent<UIStateItem>();
			UnityEngine.Object.DestroyImmediate(emoji.m_ChannelInput.gameObject);
			emoji.m_ChannelInput = input;
			UnityEngine.Object.DestroyImmediate(emoji.m_ChannelUI);
			emoji.m_ChannelUI = channel;
			UnionClicks(emoji.transform, "EmojiItem", "OnClick");
			UnionClicks(UnionUnder(popup, "EmojiButton").transform, "RelayChatUI", "OnClickSelectEmoji");

			// the lines: a scroll view whose rows show one line each (another's, mine, the system's)
			GameObject pane = UnionUnder(channel, "ChannelMessages");
			UIScrollRect scroll = UnionUnder(pane, "ScrollView", typeof(UIScrollRect)).GetComponent<UIScrollRect>();
			scroll.vertical = true;
			scroll.horizontal = false;
			GameObject viewport = UnionUnder(scroll.gameObject, "Viewport");
			((RectTransform)viewport.transform).sizeDelta = new Vector2(600f, 800f);
			GameObject rows = UnionUnder(viewport, "Content", typeof(GridLayoutGroup));
			((RectTransform)rows.transform).pivot = new Vector2(0.5f, 1f);
			scroll.viewport = (RectTransform)viewport.transform;
			scroll.content = (RectTransform)rows.transform;
			UIDataScrollView list = UnionUnder(pane, "DataScrollView", typeof(UIDataScrollView)).GetComponent<UIDataScrollView>();
			list.m_ScrollRect = scroll;
			list.m_NumPerPage = 20;
			list.m_TemplateInitiator.m_Container = rows.transform;
			UnityEngine.Object.DestroyImmediate(list.m_TemplateInitiator.m_Template.gameObject);
			UIPopup redPacketUI = RedPacketPrefab();
			GameObject row = UnionUnder(list.m_TemplateInitiator.gameObject, "MessageItem");
			UIStateItem states = UnionUnder(row, "States", typeof(UIStateItem)).GetComponent<UIStateItem>();
			states.m_Items = new List<GameObject>();
			foreach (string who in new string[] { "Other", "Mine", "System" })
			{
				GameObject line = UnionUnder(states.gameObject, who, typeof(Animator), typeof(RelayChatPublicMessageItem));
				RelayChatPublicMessageItem item = line.GetComponent<RelayChatPublicMessageItem>();
				Text message = (Text)typeof(RelayChatMessageItem).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
				if (message == null)
				{
					message = UnionUnder(line, "message", typeof(Text)).GetComponent<Text>();
					typeof(RelayChatMessageItem).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(item, message);
				}
				// the time sits in a row of its own that shows when the line needs its time
				FieldInfo timeField = typeof(RelayChatMessageItem).GetField("m_Time", BindingFlags.NonPublic | BindingFlags.Instance);
				if (timeField.GetValue(item) != null) UnityEngine.Object.DestroyImmediate(((Text)timeField.GetValue(item)).gameObject);
				timeField.SetValue(item, UnionUnder(UnionUnder(UnionUnder(line, "TimeRow"), "TimeBox"), "m_Time", typeof(Text)).GetComponent<Text>());
				RecoderDisplay voice = (RecoderDisplay)typeof(RelayChatMessageItem).GetField("m_RecoderDisplay", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
				if (voice != null) voice.gameObject.AddComponent<Button>();
				ChatHead((HeadItem)typeof(RelayChatMessageItem).GetField("avatar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item));
				RelayChatRedPacketItem redPacket = (RelayChatRedPacketItem)typeof(RelayChatMessageItem).GetField("m_RedPacketItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
				if (redPacket != null)
				{
					UnionClicks(redPacket, "RelayChatRedPacketItem", "OnClick");
					UnityEngine.Object.DestroyImmediate(redPacket.m_RedPacketUI.gameObject);
					redPacket.m_RedPacketUI = redPacketUI;
				}
				states.m_Items.Add(line);
			}
			list.m_TemplateInitiator.m_Template = ChatBinder(row, "RelayChatUI_PublicMessageItem", "m_PublicMessageItem", states);
			UIDataBinder display = ChatBinder(pane, "RelayChatUI_DisplayPane", "m_DataScrollView", list);
			display.m_UpdateMode = UIDataBinder.UpdateMode.OnEnable;
			pane.AddComponent<ChatPaneRequests>();
			peer.SetActive(false);
			union.SetActive(false);
			return popup.GetComponent<UIPopup>();
		}

		static void UnionModule(string path, GameObject prefab)
		{
			PlayerLoopHost.RegisterResource(path, delegate
			{
				ResourcePrefab handle = new GameObject(prefab.name).AddComponent<ResourcePrefab>();
				handle.m_Prefab = new DynamicPrefab { m_Initial = prefab };
				return handle;
			});
		}

		static T UnionClicks<T>(T button, string type, string method) where T : Component
		{
			if (button.GetComponent<Button>() == null) button.gameObject.AddComponent<Button>();
			UnionClick click = button.gameObject.AddComponent<UnionClick>();
			click.m_Type = type;
			click.m_Method = method;
			return button;
		}

		// A prefab's object: inactive until a copy is shown, so its components wake in the copy.
		static GameObject UnionHidden(string name, params Type[] components)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.SetActive(false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		// A child of a prefab's object, its components added under it (they wake with the copy).
		static GameObject UnionUnder(GameObject parent, string name, params Type[] components)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent.transform, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		// A tab of the page: its button and its content (hidden until selected).
		static T UnionTab<T>(UITabPage tabs, string name, string content) where T : Component
		{
			UITabButton tab = UnionUnder(tabs.gameObject, name + "Tab", typeof(UITabButton)).GetComponent<UITabButton>();
			UnityEngine.Object.DestroyImmediate(tab.m_TabContent);
			GameObject go = UnionHidden(content);
			go.transform.SetParent(tabs.transform.parent, false);
			tab.m_TabContent = go;
			tabs.m_Buttons.Add(tab);
			return typeof(T) == typeof(Transform) ? go.GetComponent<T>() : (T)go.AddComponent(typeof(T));
		}

		// A union row (search results, recommendations): its join and detail buttons.
		static UnionItem UnionItemTemplate(GameObject parent, UIPage union)
		{
			UnionItem item = UnionUnder(parent, "UnionItem", typeof(UnionItem)).GetComponent<UnionItem>();
			item.m_UnionUI = union;
			item.m_JoinUnionBtn.m_Items = new List<GameObject> { UnionUnder(item.m_JoinUnionBtn.gameObject, "Join"), UnionUnder(item.m_JoinUnionBtn.gameObject, "Submitted") };
			UnionClicks(item.m_JoinUnionBtn, "UnionItem", "OnClickJoinUnionBtn");
			UnionClicks(item.m_DetailButton.transform, "UnionItem", "OnClickUnionDetailBtn");
			return item;
		}

		// The union icon popup: a toggle per icon, the confirm button of the create page or of the union home.
		public static UIPopup ChangeUnionIconPrefab()
		{
			GameObject popup = UnionHidden("ChangeUnionIconUI", typeof(UIPopup), typeof(ChangeUnionIconUI));
			ChangeUnionIconUI icons = popup.GetComponent<ChangeUnionIconUI>();
			for (int i = 0; i < 3; i++)
			{
				UnionIconItem icon = UnionUnder(popup, "Icon" + i, typeof(UnionIconItem)).GetComponent<UnionIconItem>();
				icon.m_UnionIconIdx = i;
				UnionUnder(icon.gameObject, "Toggle", typeof(Toggle), typeof(UnionIconToggle));
				icons.m_DefaultList.Add(icon);
			}
			icons.m_ChangeButton.m_Items = new List<GameObject>
			{
				UnionClicks(UnionUnder(icons.m_ChangeButton.gameObject, "CreateIconButton").transform, "ChangeUnionIconUI", "OnClickCreateChangeUnionIconBtn").gameObject,
				UnionClicks(UnionUnder(icons.m_ChangeButton.gameObject, "HomeIconButton").transform, "ChangeUnionIconUI", "OnClickUnionHomeIconBtn").gameObject,
			};
			return popup.GetComponent<UIPopup>();
		}

		// Before joining: the union system page, its search tab (recommendations, search by name or ID, the
		// results popup) and its create tab (name, notice, create).
		public static UIPage CreateUnionSystemPrefab(UIPage union)
		{
			GameObject page = UnionHidden("CreateUnionSystemUI", typeof(UIPage));
			CreateUnionSystemUI system = page.AddComponent<CreateUnionSystemUI>();
			system.m_TabPage = UnionUnder(page, "Tabs", typeof(UITabPage)).GetComponent<UITabPage>();

			SearchUnionUI search = UnionTab<SearchUnionUI>(system.m_TabPage, "Search", "SearchUnionUI");
			UnityEngine.Object.DestroyImmediate(search.m_UnionItemTemp.gameObject);
			search.m_UnionItemTemp = UnionItemTemplate(search.gameObject, union);
			UnionClicks(UnionUnder(search.gameObject, "SearchButton").transform, "SearchUnionUI", "OnClickSearch");
			UnionClicks(search.m_ChangeItemBtn, "SearchUnionUI", "OnChangeItemClicked");
			GameObject results = UnionHidden("UnionSearchResultUI", typeof(UIPopup), typeof(SearchUnionResultUI));
			SearchUnionResultUI resultList = results.GetComponent<SearchUnionResultUI>();
			UnityEngine.Object.DestroyImmediate(resultList.m_UnionItemTemp.gameObject);
			resultList.m_UnionItemTemp = UnionItemTemplate(results, union);
			UnityEngine.Object.DestroyImmediate(search.m_UnionSearchResultUI.gameObject);
			search.m_UnionSearchResultUI = results.GetComponent<UIPopup>();

			CreateUnionUI create = UnionTab<CreateUnionUI>(system.m_TabPage, "Create", "CreateUnionUI");
			UnionClicks(create.m_CreateUnionBtn, "CreateUnionUI", "OnClickCreateUnion");
			UnionClicks(create.m_ChangeIconBtn, "CreateUnionUI", "OnClickChangeUnionIconBtn");
			UnityEngine.Object.DestroyImmediate(create.m_ChangeUnionIconUI.gameObject);
			create.m_ChangeUnionIconUI = ChangeUnionIconPrefab();
			create.m_UnionUI = union;
			create.m_NeedDiamondsUI.gameObject.SetActive(false);
			return page.GetComponent<UIPage>();
		}

		// After joining: the union page, its tabs (0 home, 1 members, 5 news; 2 honour, 3 piece donations and
		// 4 wish are left blank) and the home's notice and icon popups.
		public static UIPage UnionPrefab()
		{
			GameObject page = UnionHidden("UnionUI", typeof(UIPage));
			UnionUI union = page.AddComponent<UnionUI>();
			page.AddComponent<UnionTabs>();
			union.m_TabPage = UnionUnder(page, "Tabs", typeof(UITabPage)).GetComponent<UITabPage>();

			MyUnionHomeUI home = UnionTab<MyUnionHomeUI>(union.m_TabPage, "Home", "MyUnionHomeUI");
			UnionClicks(home.m_ChangeUnionNoticeBtn, "MyUnionHomeUI", "OnClickChangeNoticeBtn");
			UnionClicks(home.m_JoinUnionBtn, "MyUnionHomeUI", "OnClickJoinUnionBtn");
			GameObject notice = UnionHidden("ChangeUnionNoticeUI", typeof(UIPopup), typeof(ChangeUnionNoticeUI));
			UnionClicks(UnionUnder(notice, "OKButton").transform, "ChangeUnionNoticeUI", "OnClickChangeUnionNotice");
			UnityEngine.Object.DestroyImmediate(home.m_ChangeUnionNoticeUI.gameObject);
			home.m_ChangeUnionNoticeUI = notice.GetComponent<UIPopup>();
			UnionClicks(home.m_ChangeUnionIconBtn, "MyUnionHomeUI", "OnClickChangeIconBtn");
			UnityEngine.Object.DestroyImmediate(home.m_ChangeUnionIconUI.gameObject);
			home.m_ChangeUnionIconUI = ChangeUnionIconPrefab();

			UnionMembersPage members = UnionTab<UnionMembersPage>(union.m_TabPage, "Members", "UnionMembersPage");
			((RectTransform)members.transform).sizeDelta = new Vector2(600f, 800f);
			UnionClicks(members.m_QuitUnionBtn.transform, "UnionMembersPage", "OnClickQiutUnion");

			UnionTab<Transform>(union.m_TabPage, "Honour", "UnionHonour");
			UnionTab<UnionPieceDonatePage>(union.m_TabPage, "Donate", "UnionPieceDonatePage");
			UnionTab<Transform>(union.m_TabPage, "Wish", "UnionWish");
			UnionTab<UnionNewPage>(union.m_TabPage, "News", "UnionNewPage");
			return page.GetComponent<UIPage>();
		}
	}
}
