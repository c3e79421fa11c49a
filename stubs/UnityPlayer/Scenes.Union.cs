// The lobby scene's parts for the union (clan) and chat: the union pages the lobby's UnionButton opens
// through JumpModuleManager (CreateUnionSystemUI before joining, UnionUI after: home, members, honour, piece
// donations and wishes, news), the chat popup a chat button opens (RelayChatUI: the public channel's lines and
// input, emoji, voice, red packets and the popup to buy one), the chat's relay managers and voice message service,
// and ConfirmCtrl's voice recording popup for the own space, as the scene and its prefabs hold them.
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
		// A button's OnClick (or a toggle's turning on) as its prefab wires it to a handler of a component above it
		// (type and method by name; the engine copies no persistent listeners on Instantiate).
		public class UnionClick : MonoBehaviour
		{
			public string m_Type;
			public string m_Method;

			void Awake()
			{
				Toggle toggle = GetComponent<Toggle>();
				if (toggle != null) toggle.onValueChanged.AddListener(delegate (bool on) { if (on) OnClick(); });
				else GetComponent<Button>().onClick.AddListener(OnClick);
			}

			void OnClick()
			{
				Component target = GetComponentInParent(typeof(UILobby).Assembly.GetType(m_Type));
				// Unlike a persistent call, which names one exact method, a lookup by name alone
				// throws AmbiguousMatchException when the type overloads m_Method. Invoking with
				// no arguments also throws if the method found takes parameters.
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
			if (ConfirmCtrl.Inst != null) RecordingParts(ConfirmCtrl.Inst);
		}

		// The own space's voice recording popup, ConfirmCtrl's m_RecordingUI (MySpaceHome.OnRecordClick opens it):
		// record, stop, listen and upload over SoundRecordingUI. ConfirmCtrl outlives the lobby: made once.
		static void RecordingParts(ConfirmCtrl confirm)
		{
			GameObject popup = confirm.m_RecordingUI.gameObject;
			if (popup.GetComponent<SoundRecordingUI>() != null) return;
			SoundRecordingUI recording = popup.AddComponent<SoundRecordingUI>();
			recording.m_States.m_Items = new List<GameObject> { UnionUnder(recording.m_States.gameObject, "Ready"), UnionUnder(recording.m_States.gameObject, "Recording"), UnionUnder(recording.m_States.gameObject, "Recorded") };
			UnionClicks(UnionUnder(popup, "RecordButton").transform, "SoundRecordingUI", "StartRecoring");
			UnionClicks(UnionUnder(popup, "StopButton").transform, "SoundRecordingUI", "StopRecoring");
			UnionClicks(UnionUnder(popup, "AuditionButton").transform, "SoundRecordingUI", "Audition");
			UnionClicks(UnionUnder(popup, "UploadButton").transform, "SoundRecordingUI", "Upload");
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
				SetField(managers.AddComponent<GameIRCPeerManager>(), "m_MaxPeerMessagePerConversation", 50);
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

		// The player detail popup of the social pages, with its shield-chat button (shown when opened from the chat):
		// shield or unshield.
		static UIPopup ChatPlayerDetail()
		{
			UIPopup detail = PlayerDetailPrefab(null);
			ShieldChatButton shield = detail.GetComponent<PlayerDetailUI>().m_ShieldChatButton;
			if (shield.GetComponent<UnionClick>() == null)
			{
				UnionClicks(shield, "ShieldChatButton", "OnShieldChatButtonClick");
				shield.m_ButtonText.m_Items = new List<GameObject> { UnionUnder(shield.m_ButtonText.gameObject, "Shield"), UnionUnder(shield.m_ButtonText.gameObject, "Shielded") };
			}
			return detail;
		}

		// A red packet's popup: the sender and the message with the open button, or the diamonds got.
		public static UIPopup RedPacketPrefab()
		{
			GameObject popup = UnionHidden("RedPacketUI", typeof(UIPopup), typeof(RedPacketUI));
			RedPacketUI ui = popup.GetComponent<RedPacketUI>();
			ChatHead(ui.m_NotOpened.m_HeadItem);
			ChatHead(ui.m_Opened.m_HeadItem);
			RedPacketRecords(ui.m_Records);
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
			// the field sits in a box of its own, which the pane hides while it records
			input.transform.SetParent(UnionUnder(inputPane, "InputBox").transform, false);
			((Button)typeof(RelayChatInputPane).GetField("m_SwitchModeButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inputs)).gameObject.AddComponent<UIStateItem>();
			UnityEngine.Object.DestroyImmediate(emoji.m_ChannelInput.gameObject);
			emoji.m_ChannelInput = input;
			UnityEngine.Object.DestroyImmediate(emoji.m_ChannelUI);
			emoji.m_ChannelUI = channel;
			UnionClicks(emoji.transform, "EmojiItem", "OnClick");
			// the input's red packet button and the popup it opens to buy one (message, send)
			RedPacketButton redPacketButton = UnionUnder(inputPane, "RedPacketButton", typeof(Button), typeof(RedPacketButton)).GetComponent<RedPacketButton>();
			UnityEngine.Object.DestroyImmediate(redPacketButton.m_RedPacketSendUI.gameObject);
			GameObject sendUI = UnionHidden("RedPacketSendUI", typeof(UIPopup), typeof(RedPacketSendUI));
			UnionClicks(UnionUnder(sendUI, "SendButton").transform, "RedPacketSendUI", "OnSendClicked");
			redPacketButton.m_RedPacketSendUI = sendUI.GetComponent<UIPopup>();
			UnionClicks(UnionUnder(popup, "EmojiButton").transform, "RelayChatUI", "OnClickSelectEmoji");

			// the lines: a scroll view whose rows show one line each (another's, mine, the system's)
			GameObject pane = UnionUnder(channel, "ChannelMessages");
			UIDataScrollView list = UnionDataList(pane);
			UIPopup redPacketUI = RedPacketPrefab();
			UIPopup detail = ChatPlayerDetail();
			GameObject row = UnionUnder(list.m_TemplateInitiator.gameObject, "MessageItem");
			UIStateItem states = UnionUnder(row, "States", typeof(UIStateItem)).GetComponent<UIStateItem>();
			states.m_Items = new List<GameObject>();
			foreach (string who in new string[] { "Other", "Mine", "System" })
			{
				GameObject line = UnionUnder(states.gameObject, who, typeof(Animator), typeof(RelayChatPublicMessageItem));
				ChatLine(line.GetComponent<RelayChatPublicMessageItem>(), detail, redPacketUI);
				states.m_Items.Add(line);
			}
			list.m_TemplateInitiator.m_Template = ChatBinder(row, "RelayChatUI_PublicMessageItem", "m_PublicMessageItem", states);
			UIDataBinder display = ChatBinder(pane, "RelayChatUI_DisplayPane", "m_DataScrollView", list);
			display.m_UpdateMode = UIDataBinder.UpdateMode.OnEnable;
			pane.AddComponent<ChatPaneRequests>();
			PeerChatParts(peer, detail, redPacketUI);
			peer.SetActive(false);
			union.SetActive(false);
			return popup.GetComponent<UIPopup>();
		}

		// A chat line as its prefab holds it: its words, its time in a row of its own, its player button, head,
		// voice and red packet.
		static RelayChatMessageItem ChatLine(RelayChatMessageItem item, UIPopup detail, UIPopup redPacketUI)
		{
			GameObject line = item.gameObject;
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
			// the line's player button: the player's detail popup as the chat opens it (with the shield button)
			PlayerSpaceButton spaceButton = (PlayerSpaceButton)typeof(RelayChatMessageItem).GetField("m_SpaceButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
			UnityEngine.Object.DestroyImmediate(spaceButton.m_PlayerDetailUI.gameObject);
			spaceButton.m_PlayerDetailUI = detail;
			spaceButton.m_PlayerPublicType = OpenPlayerPublicType.ChatStatusTips;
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
			return item;
		}

		// The peer tab (RelayChatPeerUI): the private conversations' list, a row a friend that keeps its lines (mine
		// and the friend's) until the selected one's are shown, the shown lines, the input, and the settings (shown
		// on asking).
		static void PeerChatParts(GameObject peer, UIPopup detail, UIPopup redPacketUI)
		{
			RelayChatPeerUI peerUI = peer.AddComponent<RelayChatPeerUI>();
			RelayChatConversationItem row = UnionClicks(((RelayChatConversationListPane)GetField(peerUI, "m_ListPane")).m_ItemTemplate, "RelayChatConversationItem", "OnClicked");
			row.gameObject.SetActive(false);
			Drop(row.m_PlayerMessagePrefab);
			Drop(row.m_OtherMessagePrefab);
			row.m_PlayerMessagePrefab = ChatLine(UnionHidden("Mine", typeof(Animator), typeof(RelayChatMessageItem)).GetComponent<RelayChatMessageItem>(), detail, redPacketUI);
			row.m_OtherMessagePrefab = ChatLine(UnionHidden("Other", typeof(Animator), typeof(RelayChatMessageItem)).GetComponent<RelayChatMessageItem>(), detail, redPacketUI);
			RelayChatDisplayPane display = (RelayChatDisplayPane)GetField(peerUI, "m_DisplayPane");
			foreach (string field in new string[] { "m_ItemPlayerPrefab", "m_ItemOtherPrefab", "m_ScrollView" }) Drop((Component)GetField(display, field));
			SetField(display, "m_ItemPlayerPrefab", row.m_PlayerMessagePrefab);
			SetField(display, "m_ItemOtherPrefab", row.m_OtherMessagePrefab);
			UIScrollRect lines = (UIScrollRect)GetField(display, "m_ContentRect");
			lines.content = (RectTransform)UnionUnder(lines.gameObject, "Content").transform;
			lines.verticalScrollbar = UnionUnder(lines.gameObject, "Scrollbar", typeof(Scrollbar)).GetComponent<Scrollbar>();
			lines.verticalScrollbar.handleRect = (RectTransform)UnionUnder(lines.verticalScrollbar.gameObject, "Handle").transform;
			RelayChatPeerSettingPane settings = (RelayChatPeerSettingPane)GetField(peerUI, "m_SettingPane");
			ChatHead(settings.avatar);
			settings.gameObject.SetActive(false);
		}

		// A data list as LightUI's prefabs hold it: a vertical scroll view over a grid of rows, the rows copied
		// from the template (the caller adds it under m_TemplateInitiator) as the data comes.
		static UIDataScrollView UnionDataList(GameObject pane)
		{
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
			return list;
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
			if (button.GetComponent<Button>() == null && button.GetComponent<Toggle>() == null) button.gameObject.AddComponent<Button>();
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

		// After joining: the union page, its tabs (0 home, 1 members, 2 honour, 3 piece donations and wishes,
		// 5 news; 4, which no code names, is left blank) and the home's notice and icon popups.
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
			// a member row's admin button opens the member's manage popup
			UnionClicks(members.m_MemberItemTemp.m_AdminBtn, "UnionMemberItem", "OnClickUnionManageBtn");
			UnityEngine.Object.DestroyImmediate(members.m_MemberItemTemp.m_UnionMemberManageUI.gameObject);
			members.m_MemberItemTemp.m_UnionMemberManageUI = UnionHidden("UnionMembersManageUI", typeof(UIPopup), typeof(UnionMembersManageUI)).GetComponent<UIPopup>();

			// the honour tab: its list bound by UnionUI_UnionHonour when shown, each row (rank and sessions) by
			// UnionUI_UnionHonourItem
			GameObject honour = UnionTab<Transform>(union.m_TabPage, "Honour", "UnionHonour").gameObject;
			UIDataScrollView honours = UnionDataList(honour);
			GameObject honourRow = UnionUnder(honours.m_TemplateInitiator.gameObject, "HonourItem");
			honours.m_TemplateInitiator.m_Template = ChatBinder(honourRow, "UnionUI_UnionHonourItem", "m_Rank", UnionUnder(honourRow, "m_Rank", typeof(Text)).GetComponent<Text>());
			honours.m_TemplateInitiator.m_Template.m_Targets.Add(new UIDataBinder.TargetItem { obj = UnionUnder(honourRow, "m_Sessions", typeof(Text)).GetComponent<Text>(), name = "m_Sessions" });
			UIDataBinder honourBinder = ChatBinder(honour, "UnionUI_UnionHonour", "m_DataScrollView", honours);
			honourBinder.m_Targets.Add(new UIDataBinder.TargetItem { obj = page, name = "m_UnionUI" });
			GameObject empty = UnionUnder(honour, "m_Empty", typeof(Image));
			honourBinder.m_Targets.Add(new UIDataBinder.TargetItem { obj = empty, name = "m_Empty" });
			honourBinder.m_UpdateMode = UIDataBinder.UpdateMode.OnEnable;
			// the piece donation tab: a row's donate button; the wish button opens the wish popup (the pieces the
			// player could wish for; one picked asks to confirm, then wishes)
			UnionPieceDonatePage donate = UnionTab<UnionPieceDonatePage>(union.m_TabPage, "Donate", "UnionPieceDonatePage");
			UIStateItem donateButton = donate.m_DonateItemTemp.m_DonateBtn;
			donateButton.m_Items = new List<GameObject>
			{
				UnionClicks(UnionUnder(donateButton.gameObject, "DonateButton").transform, "UnionPieceDonateItem", "OnClickDonateBtn").gameObject,
				UnionClicks(UnionUnder(donateButton.gameObject, "GrayDonateButton").transform, "UnionPieceDonateItem", "OnGrayDonateButtonClicked").gameObject,
			};
			donate.m_WishBtn.m_Items = new List<GameObject>
			{
				UnionClicks(UnionUnder(donate.m_WishBtn.gameObject, "WishButton").transform, "UnionPieceDonatePage", "OnClickDonatePieceBtn").gameObject,
				UnionUnder(donate.m_WishBtn.gameObject, "Wished"),
			};
			UnityEngine.Object.DestroyImmediate(donate.m_UnionWishPieceUI.gameObject);
			GameObject wish = UnionHidden("UnionWishPieceUI", typeof(UIPopup), typeof(UnionWishPieceUI));
			UnionClicks(UnionUnder(wish, "CloseButton").transform, "UnionWishPieceUI", "OnClickClose");
			UnionWishPieceItem piece = wish.GetComponent<UnionWishPieceUI>().m_UnionWishPieceItemTemp;
			piece.m_PieceProgressImage.gameObject.AddComponent<Image>();
			UnionClicks(piece.m_ChoseToggle, "UnionWishPieceItem", "OnToggleClick");
			UnityEngine.Object.DestroyImmediate(piece.m_UnionConfirmWishUI.gameObject);
			GameObject confirmWish = UnionHidden("UnionConfirmWishUI", typeof(UIPopup), typeof(UnionConfirmWishUI));
			UnionClicks(UnionUnder(confirmWish, "WishButton").transform, "UnionConfirmWishUI", "OnClickWishBtn");
			piece.m_UnionConfirmWishUI = confirmWish.GetComponent<UIPopup>();
			donate.m_UnionWishPieceUI = wish.GetComponent<UIPopup>();
			UnionTab<Transform>(union.m_TabPage, "Fourth", "UnionFourthTab");
			// the news tab: a row template per news type (1 to 14), each with its words
			UnionNewPage news = UnionTab<UnionNewPage>(union.m_TabPage, "News", "UnionNewPage");
			news.m_UnionNewItemTemp = new UnionNewItem[14];
			for (int i = 0; i < news.m_UnionNewItemTemp.Length; i++)
			{
				news.m_UnionNewItemTemp[i] = UnionUnder(news.gameObject, "NewsItem" + (i + 1), typeof(UnionNewItem)).GetComponent<UnionNewItem>();
				FlowerParts(news.m_UnionNewItemTemp[i].m_FlowerButton);
				news.m_UnionNewItemTemp[i].gameObject.SetActive(false);
			}
			return page.GetComponent<UIPage>();
		}
	}
}
