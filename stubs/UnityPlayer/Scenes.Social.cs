// The lobby scene's parts for friends, personal space, photos, notes, flowers and share: the page
// prefabs (hidden, as prefab assets are) with what the fill rule cannot know, and the buttons that open them:
// the head's icon (m_Home's PlayerInfoUI.m_AccountIcon) opens the own space, the space's follow and fans counts
// the social page, the sharing button the share page. tests/Game.Tests/SocialTests.cs uses these recipes.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		// A button's (or an input field's end of edit) persistent listener as its prefab wires it (the engine copies
		// no listeners on Instantiate): calls m_Method (with m_Arg, an int, if given) on the nearest component named
		// m_Target up the hierarchy.
		public class PrefabClick : MonoBehaviour
		{
			public string m_Target;
			public string m_Method;
			public string m_Arg;

			void Awake()
			{
				InputField field = GetComponent<InputField>();
				if (field != null) field.onEndEdit.AddListener(delegate { Call(); });
				else GetComponent<Button>().onClick.AddListener(Call);
			}

			/// <summary>
			/// A Unity persistent listener calls one fixed target object. This one instead looks
			/// for its receiver by type name, from this object up through its parents. The first
			/// component whose type has that name gets the call. If no component matches, the click
			/// does nothing.
			/// </summary>
			void Call()
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					foreach (Component c in t.GetComponents<Component>())
					{
						if (c == null || c.GetType().Name != m_Target) continue;
						MethodInfo method = c.GetType().GetMethod(m_Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						// A persistent listener keeps its int argument already typed, but here it
						// is parsed from m_Arg text. With no m_Arg, every parameter gets null,
						// which reflection passes as the default value for a value type.
						method.Invoke(c, string.IsNullOrEmpty(m_Arg) ? new object[method.GetParameters().Length] : new object[] { int.Parse(m_Arg) });
						return;
					}
				}
			}
		}

		// A button in a prefab that opens a page (on a social tab, if m_SocialTab is one) or pops a popup.
		public class PageButton : MonoBehaviour
		{
			public UIPage m_Page;
			public UIPopup m_Popup;
			public int m_SocialTab = -1;

			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(delegate
				{
					if (m_SocialTab >= 0) m_Page.GetComponent<SocialUI>().SetActiveTab(m_SocialTab);
					if (m_Page != null) UILobby.Current.GoToPage(m_Page);
					else UILobby.Current.Popup(m_Popup);
				});
			}
		}

		static PageButton OpenButton(GameObject button, UIPage page, UIPopup popup, int socialTab = -1)
		{
			if (button.GetComponent<Button>() == null) button.AddComponent<Button>();
			PageButton open = button.AddComponent<PageButton>();
			Drop(open.m_Page);
			Drop(open.m_Popup);
			if (page != null) open.m_Page = page;
			if (popup != null) open.m_Popup = popup;
			open.m_SocialTab = socialTab;
			return open;
		}

		// The device's gallery answering AndroidImagePicker.BrowseImage, as UnitySendMessage would:
		// `send AndroidImagePicker OnImagePicked FILE` hands the game that image (its size from a PNG's header).
		public class ImagePickerDevice : MonoBehaviour
		{
			public void OnImagePicked(string path)
			{
				byte[] data = File.ReadAllBytes(path);
				int width = 2, height = 2;
				if (data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				{
					width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
					height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				}
				Texture2D image = new Texture2D(width, height);
				image.LoadImage(data);
				if (AndroidImagePicker.OnImageLoad != null) AndroidImagePicker.OnImageLoad(path, image);
			}
		}

		// The managers the pages need: remote textures (photos loaded over HTTP), the photo upload, and the team
		// connection the player's detail popup asks about.
		public static void SocialManagers()
		{
			if (GameTeamNetManager.Inst == null) new GameObject("GameTeamNetManager").AddComponent<GameTeamNetManager>();
			if (RemoteTextureManager.Inst == null) new GameObject("RemoteTextureManager").AddComponent<RemoteTextureManager>();
			if (GameUploadManager.Inst == null) new GameObject("GameUploadManager").AddComponent<GameUploadManager>();
		}

		static partial void SocialParts(GameLobbyUI lobby)
		{
			SocialManagers();
			if (UnityEngine.Object.FindObjectOfType<ImagePickerDevice>() == null)
			{
				GameObject picker = new GameObject("AndroidImagePicker");
				picker.AddComponent<ImagePickerDevice>();
				UnityEngine.Object.DontDestroyOnLoad(picker);
			}

			UIPage space = MySpacePrefab();
			UIPage social = SocialPrefab(space);
			// The space home's follow and fans counts open the social page on that tab.
			MySpaceHome home = (MySpaceHome)space.GetComponent<MySpaceUI>().m_TabPage.m_Buttons[0].m_TabContent.GetComponent<MySpaceTabPageAnchor>().m_MySpaceTabPage;
			OpenButton(home.m_Follow.gameObject, social, null, 0);
			OpenButton(home.m_Fans.gameObject, social, null, 1);

			// The head's icon: the own space.
			GameObject head = lobby.GetComponent<UILobby>().m_Home.GetComponent<PlayerInfoUI>().m_AccountIcon.gameObject;
			head.AddComponent<Button>();
			SpaceButton(head.AddComponent<PlayerSpaceButton>(), space, null);

			UIPage share = SharePrefab();
			lobby.m_SharingButton.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(share); });
		}

		// A watch button's states (the prefab's): the witness button in the watchable state, nothing in the other.
		static void WatchStates(UIStateItem states, int watchable, string target)
		{
			GameObject watch = PChild(states.gameObject, "WatchButton");
			Click(watch, target, "OnClickWitness");
			GameObject other = PChild(states.gameObject, "NotWatchable");
			states.m_Items = new System.Collections.Generic.List<GameObject> { watchable == 0 ? watch : other, watchable == 0 ? other : watch };
		}

		// A click on the object (an input field's end of edit) calls target's method (the prefab's persistent listener).
		static void Click(GameObject button, string target, string method, string arg = null)
		{
			if (button.GetComponent<Button>() == null && button.GetComponent<InputField>() == null) button.AddComponent<Button>();
			PrefabClick click = button.AddComponent<PrefabClick>();
			click.m_Target = target;
			click.m_Method = method;
			click.m_Arg = arg;
		}

		// The child the fill rule made for a field the recipe sets itself, or leaves empty: its reference stays,
		// missing (null to the game), so that a copy of the prefab does not get a new one.
		static void Drop(Component filled)
		{
			if (filled != null) UnityEngine.Object.DestroyImmediate(filled.gameObject);
		}

		// What the fill rule left null in a large prefab (past its depth or budget): each public object field
		// gets its child as the rule would make it, on a budget of its own; game parts are completed in turn.
		static void Complete(Component c, int depth)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null))
					{
						if (f.FieldType == typeof(GameObject)) f.SetValue(c, PChild(c.gameObject, f.Name));
						else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType != typeof(Transform))
							f.SetValue(c, PrefabChild(c.transform, f.Name, f.FieldType));
						else continue;
						value = f.GetValue(c);
					}
					if (value is GradeItem) Grade((GradeItem)value);
					else if (depth > 0 && value is MonoBehaviour && value.GetType().Assembly == typeof(GradeItem).Assembly)
						Complete((Component)value, depth - 1);
				}
			}
		}

		// A child of a prefab with its components, woken (Awake) only when the prefab's copy is.
		static GameObject PChild(GameObject parent, string name, params Type[] components)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.SetActive(false);
			foreach (Type t in components) go.AddComponent(t);
			go.transform.SetParent(parent.transform, false);
			go.SetActive(true);
			return go;
		}

		static Component PrefabChild(Transform parent, string name, Type component)
		{
			return PChild(parent.gameObject, name, component).GetComponent(component);
		}

		// A grade's title image and star template, as the grade prefab has them.
		static void Grade(GradeItem grade)
		{
			Complete(grade, 0);
			if (grade.m_GodlyGrade.GetComponent<Image>() == null) grade.m_GodlyGrade.AddComponent<Image>();
			if (grade.m_GradeStars.m_ItemTemplate == null)
				grade.m_GradeStars.m_ItemTemplate = PChild(grade.m_GradeStars.gameObject, "Star", typeof(UIStateItem)).GetComponent<UIStateItem>();
		}

		// A part deeper than the fill rule goes (or past its budget): made on its own and put in place of the
		// filled one.
		static T Part<T>(Component owner, T filled, string name) where T : Component
		{
			Transform parent = filled != null ? filled.transform.parent : owner.transform;
			Drop(filled);
			return (T)PrefabChild(parent, name, typeof(T));
		}

		static GameObject Hidden(string name)
		{
			GameObject go = UI(name);
			go.SetActive(false);
			return go;
		}

		// A page prefab of component T.
		public static T PagePrefab<T>(string name) where T : Component
		{
			GameObject go = Hidden(name);
			go.AddComponent<UIPage>();
			return go.AddComponent<T>();
		}

		static UITabButton Tab(UITabPage tabs, string name, GameObject content)
		{
			UITabButton tab = PChild(tabs.gameObject, name, typeof(UITabButton)).GetComponent<UITabButton>();
			if (tab.m_TabContent != null) UnityEngine.Object.DestroyImmediate(tab.m_TabContent);
			tab.m_TabContent = content;
			tabs.m_Buttons.Add(tab);
			PChild(tab.gameObject, "Label", typeof(Text)).GetComponent<Text>().text = name;
			return tab;
		}

		// A follow state's buttons: follow, and cancel from the followed and mutual states.
		static void FollowButtons(FollowStateItem follow)
		{
			Click(follow.m_ToFollowStatus, "FollowStateItem", "OnFollowClicked");
			Click(follow.m_FollowedStatus, "FollowStateItem", "OnCancelFollowClicked");
			Click(follow.m_MutualStatus, "FollowStateItem", "OnCancelFollowClicked");
		}

		// 1. The social page: follow, fans and search tabs, each row opening that player's space.
		public static UIPage SocialPrefab(UIPage space)
		{
			SocialUI social = PagePrefab<SocialUI>("SocialUI");
			SocialViewUI follow = SocialView(social, "Follow", GameMessages.FollowType.FOLLOW);
			FollowItem followRow = follow.m_ItemTemplate.AddComponent<FollowItem>();
			Grade(followRow.m_Grade);
			Row(followRow.m_FollowStatus, followRow.m_PlayerSpaceButton, space);
			Row(null, followRow.m_NewPhotoPlayerSpaceButton, space);
			Row(null, followRow.m_NewMoodPlayerSpaceButton, space);
			SocialViewUI fans = SocialView(social, "Fans", GameMessages.FollowType.FANS);
			FansItem fansRow = fans.m_ItemTemplate.AddComponent<FansItem>();
			Grade(fansRow.m_Grade);
			WatchStates(fansRow.m_ButtonStatus, 1, "FansItem");   // its state: the fan's game mode + 1 (a free game: 1)
			Row(fansRow.m_FollowStatus, fansRow.m_PlayerSpaceButton, space);
			// The search tab lists what the search finds (it pulls no list of its own).
			SocialViewUI search = SocialView(social, "Search", GameMessages.FollowType.FRIENDS);
			SearchItem searchRow = search.m_ItemTemplate.AddComponent<SearchItem>();
			Grade(searchRow.m_Grade);
			Row(searchRow.m_FollowStatus, searchRow.m_PlayerSpaceButton, space);
			Click(PChild(search.gameObject, "SearchButton"), "SocialViewUI", "OnClickSearch");
			return social.GetComponent<UIPage>();
		}

		// 1. The proposed friends page (PotentialFriends, in an online game's scene, opens it after the game):
		// two players' rows and its reward popup.
		public static UIPage ProposedFriendsPrefab()
		{
			ProposedFriendsUI proposed = PagePrefab<ProposedFriendsUI>("ProposedFriendsUI");
			ProposedFriendItem[] items = new ProposedFriendItem[2];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = PChild(proposed.gameObject, "Friend" + i, typeof(ProposedFriendItem)).GetComponent<ProposedFriendItem>();
				Grade(items[i].avatar.m_GradeItem);
			}
			const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(ProposedFriendsUI).GetField("m_FriendItems", Private).SetValue(proposed, items);
			((Component)typeof(ProposedFriendsUI).GetField("m_RewardPopupPrefab", Private).GetValue(proposed)).gameObject.SetActive(false);
			Button confirm = (Button)typeof(ProposedFriendsUI).GetField("m_ConfirmButton", Private).GetValue(proposed);
			confirm.targetGraphic = confirm.gameObject.AddComponent<Image>();
			return proposed.GetComponent<UIPage>();
		}

		static SocialViewUI SocialView(SocialUI social, string name, GameMessages.FollowType type)
		{
			SocialViewUI view = PChild(social.gameObject, name, typeof(SocialViewUI)).GetComponent<SocialViewUI>();
			view.m_FollowType = type;
			Tab(social.m_TabPage, name + "Tab", view.gameObject);
			return view;
		}

		static void Row(FollowStateItem follow, PlayerSpaceButton spaceButton, UIPage space)
		{
			if (follow != null) FollowButtons(follow);
			SpaceButton(spaceButton, space, PlayerDetailPrefab(space));
		}

		// A space button: to the player's detail popup if given, else to the space page.
		static void SpaceButton(PlayerSpaceButton spaceButton, UIPage space, UIPopup detail)
		{
			if (spaceButton.GetComponent<Button>() == null) spaceButton.gameObject.AddComponent<Button>();
			Drop(spaceButton.m_MySpaceUI);
			Drop(spaceButton.m_PlayerDetailUI);
			spaceButton.m_MySpaceUI = space;
			if (detail != null) spaceButton.m_PlayerDetailUI = detail;
		}

		static UIPopup s_PlayerDetail;

		// 2. Another player's detail popup: head, follow, flower, photos, and the buttons to the space.
		public static UIPopup PlayerDetailPrefab(UIPage space)
		{
			if (s_PlayerDetail != null) return s_PlayerDetail;
			GameObject popup = Hidden("PlayerDetailUI");
			popup.AddComponent<UIPopup>();
			PlayerDetailUI detail = popup.AddComponent<PlayerDetailUI>();
			Complete(detail, 1);
			Grade(detail.m_PlayerInfo.m_Grade);
			SpaceButton(detail.m_PlayerSpaceButton, space, null);
			SpaceButton(detail.m_PhotoSpaceButton, space, null);
			detail.m_PhotoSpaceButton.m_OpenMySpaceTabIndex = 1;
			FollowButtons(detail.m_FollowStateItem);
			FlowerParts(detail.m_FlowerButton);
			Click(detail.m_FollowChatBtn.gameObject, "FollowChat", "OnFollowChatBtnClicked");
			detail.m_PrasiedIcon.AddComponent<UIStateImage>();
			WatchStates(detail.m_WatchStates, 0, "PlayerDetailUI");   // its state: 0 in a free game
			s_PlayerDetail = popup.GetComponent<UIPopup>();
			return s_PlayerDetail;
		}

		// 2. The space page: its home (head, follow, flowers), photos and notes tabs.
		public static UIPage MySpacePrefab()
		{
			MySpaceUI space = PagePrefab<MySpaceUI>("MySpaceUI");
			GameObject prefabs = Hidden("MySpacePrefabs");
			Tab(space.m_TabPage, "HomeTab", Anchor(space, "Home", MySpaceHomePrefab(prefabs, space.GetComponent<UIPage>())));
			Tab(space.m_TabPage, "PhotoTab", Anchor(space, "Photo", MyPhotoPrefab(prefabs)));
			MySpaceNote note = MySpaceNotePrefab(prefabs);
			Tab(space.m_TabPage, "NoteTab", Anchor(space, "Note", note));
			Tab(space.m_TabPage, "HonourTab", Anchor(space, "Honour", MySpaceHonourPrefab(prefabs)));
			Tab(space.m_TabPage, "DressTab", Anchor(space, "Dress", MySpaceDressPrefab(prefabs)));
			// The note rows' writer and board buttons open that player's space.
			MySpaceNoteItem row = note.m_BoardPage.m_NoteItemPrefab;
			if (row.m_PlayerSpaceBtn == null) row.m_PlayerSpaceBtn = (PlayerSpaceButton)PrefabChild(row.transform, "m_PlayerSpaceBtn", typeof(PlayerSpaceButton));
			if (row.m_MasterBoardBtn == null) row.m_MasterBoardBtn = (PlayerSpaceButton)PrefabChild(row.transform, "m_MasterBoardBtn", typeof(PlayerSpaceButton));
			SpaceButton(row.m_PlayerSpaceBtn, space.GetComponent<UIPage>(), null);
			SpaceButton(row.m_MasterBoardBtn, space.GetComponent<UIPage>(), null);
			return space.GetComponent<UIPage>();
		}

		// 2. The honours tab (records, seasons: HttpRequestSeasonRecords) and the dress tab (role, hang widgets).
		public static MySpaceHonour MySpaceHonourPrefab(GameObject prefabs)
		{
			MySpaceHonour honour = PChild(prefabs, "MySpaceHonour", typeof(MySpaceHonour)).GetComponent<MySpaceHonour>();
			Complete(honour, 2);
			Tab(honour.m_UITabPage, "RecordTab", honour.m_RecordPage.gameObject);
			Tab(honour.m_UITabPage, "SeasonTab", honour.m_SeasonPage.gameObject);
			return honour;
		}

		public static MySpaceDress MySpaceDressPrefab(GameObject prefabs)
		{
			MySpaceDress dress = PChild(prefabs, "MySpaceDress", typeof(MySpaceDress)).GetComponent<MySpaceDress>();
			Complete(dress, 2);
			Tab(dress.m_UITabPage, "RoleTab", dress.m_RolePage.gameObject);
			Tab(dress.m_UITabPage, "HangWidgetTab", dress.m_HangWidgetPage.gameObject);
			return dress;
		}

		static GameObject Anchor(MySpaceUI space, string name, MySpaceTabPage page)
		{
			MySpaceTabPageAnchor anchor = PChild(space.gameObject, name, typeof(MySpaceTabPageAnchor)).GetComponent<MySpaceTabPageAnchor>();
			Drop(anchor.m_MySpaceTabPage);
			anchor.m_MySpaceTabPage = page;
			return anchor.gameObject;
		}

		public static MySpaceHome MySpaceHomePrefab(GameObject prefabs, UIPage space)
		{
			MySpaceHome home = PChild(prefabs, "MySpaceHome", typeof(MySpaceHome)).GetComponent<MySpaceHome>();
			Complete(home, 2);
			// The snake preview: its SlitherPreview wakes before the SlitherBody (which hides itself on waking).
			GameObject preview = Hidden("SlitherPreview");
			SlitherPreview snake = preview.AddComponent<SlitherPreview>();
			snake.m_SwingMagnitude = new AnimationCurve();
			Drop(snake.m_State);
			Drop(snake.m_Shadow);
			SlitherBody body = preview.AddComponent<SlitherBody>();
			body.m_Head.gameObject.AddComponent<SpriteRenderer>();
			body.m_Tail.gameObject.AddComponent<SpriteRenderer>();
			home.m_SlitherPreviewPrefab = new DynamicPrefab { m_Initial = preview };
			Grade(home.m_PlayerInfoUI.m_Grade);
			FollowButtons(home.m_FollowStatus);
			Click(home.m_Description.gameObject, "MySpaceHome", "OnChangeDescription");
			WatchStates(home.m_Watch, 1, "MySpaceHome");   // its state: 1 in a game
			FlowerParts(home.m_FlowerButton);
			home.m_FlowerPanel = Part(home, home.m_FlowerPanel, "m_FlowerPanel");
			MySpaceFlowerPrefab(home.m_FlowerPanel, space);
			return home;
		}

		// 5. Flowers: a flower button's own button and confirmation popup, the space's flower panel and its rank lists.
		static void FlowerParts(FlowerButton flower)
		{
			PChild(flower.gameObject, "Button", typeof(Button));
			Drop(flower.m_FlowerConfirmUI);
			flower.m_FlowerConfirmUI = FlowerConfirmPrefab();
		}

		public static UIPopup FlowerConfirmPrefab()
		{
			GameObject confirm = Hidden("FlowerConfirmUI");
			confirm.AddComponent<UIPopup>();
			confirm.AddComponent<FlowerConfirmUI>();
			Click(PChild(confirm, "ConfirmButton"), "FlowerConfirmUI", "OnConfirmedClicked");
			return confirm.GetComponent<UIPopup>();
		}

		public static void MySpaceFlowerPrefab(MySpaceFlower flower, UIPage space)
		{
			Complete(flower, 2);
			// Each sender's row opens the sender's space.
			foreach (FlowerRankUI rank in new FlowerRankUI[] { flower.m_WeekRank, flower.m_TotalRank })
				SpaceButton(rank.m_ItemTemplate.m_PlayerSpaceButton, space, null);
			SpaceButton(flower.m_MiniRankItemTemplate.m_PlayerSpaceButton, space, null);
			foreach (FlowerRankUI rank in new FlowerRankUI[] { flower.m_WeekRank, flower.m_TotalRank })
				rank.m_ItemTemplate.m_AccountName.gameObject.AddComponent<ShowVipInfo>();
			flower.m_WeekRank.m_RankType = FlowerRankUI.RankType.Week;
			flower.gameObject.AddComponent<LayoutElement>();
			Click(flower.m_FlowerToggle.gameObject, "MySpaceFlower", "TogglePanel");
			Tab(flower.m_TabPage, "WeekTab", flower.m_WeekRank.gameObject);
			Tab(flower.m_TabPage, "TotalTab", flower.m_TotalRank.gameObject);
		}

		// 3. Photos: the photo tab (list, upload, delete, report).
		public static MyPhotoUI MyPhotoPrefab(GameObject prefabs)
		{
			GameObject page = PChild(prefabs, "MyPhotoUI");
			MyPhotoUI photos = page.AddComponent<MyPhotoUI>();
			photos.m_PrasiedIcon.AddComponent<UIStateImage>();
			PChild(photos.m_PrasiedButton, "Text", typeof(Text));
			PChild(photos.m_ScanedButtom, "Text", typeof(Text));
			MyPhotoUI.ItemParams item = photos.m_ItemParams;
			item.m_Template = PChild(page, "PhotoItem", typeof(UISelectableButton)).GetComponent<UISelectableButton>();
			item.m_Icon = PChild(item.m_Template.gameObject, "Icon", typeof(RemoteTexture)).GetComponent<RemoteTexture>();
			photos.m_ItemParams = item;
			photos.UploadPhotoLimitSize = 100;
			photos.m_TopButtonPanel.AddComponent<CanvasGroup>();
			photos.m_ReportBoxUI.gameObject.AddComponent<UIPopup>();
			photos.m_ReportBoxUI.gameObject.SetActive(false);
			Click(photos.m_AddPhotoButton, "MyPhotoUI", "OnAddPhotoClicked");
			Click(photos.m_TopPanelButton, "MyPhotoUI", "OnClikTopButtonPanel");
			Click(photos.m_SetAsIconButton, "MyPhotoUI", "OnSetAsPlayerIcon");
			Click(photos.m_AlwaysFirstButton, "MyPhotoUI", "SetPhotoAlwaysFirst");
			Click(photos.m_DeleteButton, "MyPhotoUI", "OnDeleteClicked");
			Click(photos.m_ReportButton, "MyPhotoUI", "OpenReportBoxUI");
			Click(photos.m_PrasiedButton, "MyPhotoUI", "PraisedPhoto");
			// The report box: its reasons (ids 1 to 3) and its send button.
			GameObject report = photos.m_ReportBoxUI.gameObject;
			for (int reason = 1; reason <= 3; reason++)
				Click(PChild(report, "Reason" + reason), "ReportBoxUI", "SelectReportReson", reason.ToString());
			Click(PChild(report, "SendButton"), "ReportBoxUI", "SendReportPhotoMsg");
			return photos;
		}

		// 4. The notes board.
		public static MySpaceNote MySpaceNotePrefab(GameObject prefabs)
		{
			GameObject tab = PChild(prefabs, "MySpaceNote");
			MySpaceNoteBoardPage board = tab.AddComponent<MySpaceNote>().m_BoardPage;
			PChild(board.m_SendBtn.gameObject, "Text", typeof(Text));
			PChild(PChild(board.m_SendBtn.gameObject, "InactiveImage", typeof(Image)), "Text", typeof(Text));
			board.m_ScrollRect.viewport = (RectTransform)PChild(board.m_ScrollRect.gameObject, "Viewport").transform;
			MySpaceNoteItem row = board.m_NoteItemPrefab;
			row.m_AccountNameText.gameObject.AddComponent<ShowVipInfo>();
			GameObject quote = PChild(row.gameObject, "Quote");
			row.m_QuoteText.transform.SetParent(quote.transform, false);
			row.m_RefSex = PChild(quote, "RefSex", typeof(UIStateImage)).GetComponent<UIStateImage>();
			board.m_ReplyPage.gameObject.SetActive(false);
			board.m_NoteItemPrefab.m_MoreMenu = board.m_MoreMenu;
			board.m_PermissionMenu.AddComponent<CanvasGroup>();
			board.m_PermissionOptionsText = new Text[] { PermissionOption(board, "Everyone", 0), PermissionOption(board, "Friends", 1) };
			Click(board.m_SendBtn.gameObject, "MySpaceNoteBoardPage", "OnSendNote");
			Click(board.m_ReplyBtn, "MySpaceNoteBoardPage", "OpenReplyPage");
			Click(board.m_PermissionBtn, "MySpaceNoteBoardPage", "OnClickPermissionBtn");
			Click(row.m_MoreBtn.gameObject, "MySpaceNoteItem", "OnMoreBtn");
			Click(row.m_LikeBtn.gameObject, "MySpaceNoteItem", "OnLikeBtn");
			return tab.GetComponent<MySpaceNote>();
		}

		static Text PermissionOption(MySpaceNoteBoardPage board, string words, int permission)
		{
			GameObject button = PChild(board.m_PermissionMenu, words);
			Click(button, "MySpaceNoteBoardPage", "OnClickSetPermission", permission.ToString());
			Text option = PChild(button, "Text", typeof(Text)).GetComponent<Text>();
			option.text = words;
			return option;
		}

		// 6. Share: the share page (share, copy the link, claim the reward for another account).
		public static UIPage SharePrefab()
		{
			ShareUI share = PagePrefab<ShareUI>("ShareUI");
			GameObject link = PChild(share.gameObject, "Link");
			Tab(share.m_TabPage, "LinkTab", link);
			share.m_RewardPopup.gameObject.SetActive(false);
			share.m_RewardPopup.gameObject.AddComponent<UIPopup>();
			Click(PChild(link, "ShareButton"), "ShareUI", "OnShare");
			Click(PChild(link, "CopyButton"), "ShareUI", "OnCopy");
			UIPopup reGet = ReGetShareRewardPrefab();
			OpenButton(PChild(link, "ReGetRewardButton"), null, reGet);
			return share.GetComponent<UIPage>();
		}

		// An input field that shows what is typed in the Text beside it (its text component).
		public class InputText : MonoBehaviour
		{
			void Awake()
			{
				GetComponent<InputField>().onValueChanged.AddListener(delegate (string typed) { GetComponent<Text>().text = typed; });
			}
		}

		public static UIPopup ReGetShareRewardPrefab()
		{
			GameObject popup = Hidden("ReGetShareRewardUI");
			popup.AddComponent<UIPopup>();
			ReGetShareRewardUI ui = popup.AddComponent<ReGetShareRewardUI>();
			foreach (Text field in new Text[] { ui.m_OtherAccountName, ui.m_OtherPhone })
			{
				field.gameObject.AddComponent<InputField>();
				field.gameObject.AddComponent<InputText>();
			}
			Click(PChild(popup, "ConfirmButton"), "ReGetShareRewardUI", "ReGetShareReward");
			return popup.GetComponent<UIPopup>();
		}
	}
}
