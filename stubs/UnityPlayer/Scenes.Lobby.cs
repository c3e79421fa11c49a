// The lobby scene's parts for its notices, marquee, mail and module jumps: what the scene and its
// prefabs hold beside GameLobbyUI, built as tests/Game.Tests/LobbyTests.cs builds them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		// A mail row's toggle as its prefab wires it (the engine copies no persistent listeners on Instantiate).
		public class MailEntryToggle : MonoBehaviour
		{
			void Awake()
			{
				GetComponent<Toggle>().onValueChanged.AddListener(GetComponent<MailEntry>().OnToggleValueChanged);
			}
		}

		static void LobbyParts(GameLobbyUI lobby)
		{
			new GameObject("JumpModuleManager").AddComponent<JumpModuleManager>();
			ModulePrefabs();
			if (lobby.m_GraphicNoticeUI != null) UnityEngine.Object.DestroyImmediate(lobby.m_GraphicNoticeUI.gameObject);
			lobby.m_GraphicNoticeUI = NoticePrefab();
			Marquee();
			UIPage mail = MailPrefab();
			lobby.m_MailButton.GetComponent<Button>().onClick.AddListener(delegate { UILobby.Current.GoToPage(mail); });
		}

		// Each module the ResourcePrefab table names: a ResourcePrefab pointing at a popup.
		static void ModulePrefabs()
		{
			if (LocalResources.ResourcePrefabs == null) return;
			foreach (ResourcePrefabInfo info in LocalResources.ResourcePrefabs)
			{
				string name = info.Name;
				PlayerLoopHost.RegisterResource(ResourcePrefabsManager.GetPath(info), delegate
				{
					GameObject popup = UI(name);
					popup.SetActive(false);
					popup.AddComponent<UIPopup>();
					ResourcePrefab handle = new GameObject(name).AddComponent<ResourcePrefab>();
					handle.m_Prefab = new DynamicPrefab { m_Initial = popup };
					return handle;
				});
			}
		}

		public static UIPopup NoticePrefab()
		{
			GameObject prefab = UI("GraphicNoticeUI");
			// The prefab stays inactive, so the components added below get no Awake call until a
			// copy is activated, and they are complete by then.
			prefab.SetActive(false);
			prefab.AddComponent<UIPopup>();
			prefab.AddComponent<NoticeUI>().m_Type = NoticeUI.NoticeType.Center;
			NoticeCenterPanel center = prefab.AddComponent<NoticeCenterPanel>();
			center.m_MainTabBtnBatching.gameObject.AddComponent<UITabPage>();
			center.m_MainTabBtnPrefab.AddComponent<UITabButton>();
			NoticePageBlock block = center.m_PageBlockPrefab.AddComponent<NoticePageBlock>();
			block.m_PageBatching.gameObject.AddComponent<UITabPage>();
			block.m_SecondTabBtnPrefab.AddComponent<UITabButton>();
			GameObject text = Child(block.m_PagePrefab.m_State.gameObject, "Text");
			GameObject content = Child(Child(Child(text, "ScrollView"), "Viewport"), "Content");
			Child(content, "Title", typeof(Text));
			Child(content, "Text", typeof(Text));
			Child(block.m_PagePrefab.m_OpenBtn.gameObject, "Text", typeof(Text));
			return prefab.GetComponent<UIPopup>();
		}

		static void Marquee()
		{
			GameObject go = UI("MarqueeManager");
			go.SetActive(false);
			MarqueeManager marquee = go.AddComponent<MarqueeManager>();
			foreach (MarqueeChannel channel in new[] { marquee.m_NormalChannel, marquee.m_SpecialChannel })
			{
				channel.m_UIMask.AddComponent<RectTransform>();
				GameObject line = channel.m_ContentPre;
				line.AddComponent<RectTransform>();
				line.AddComponent<Text>();
				line.AddComponent<Button>();
				line.AddComponent<MarQueeItem>();
				Child(line, "Image", typeof(SimpleGraphics));
			}
			// Activating only now lets MarqueeManager's Awake run after every channel's mask and
			// line template have their parts.
			go.SetActive(true);
		}

		static UIPage MailPrefab()
		{
			GameObject page = UI("MailUI");
			page.SetActive(false);
			page.AddComponent<UIPage>();
			page.AddComponent<MailUI>();
			MailListUI list = page.AddComponent<MailListUI>();
			MailContentUI mailContent = Child(page, "MailContent", typeof(MailContentUI)).GetComponent<MailContentUI>();
			mailContent.m_ItemsGroupContent.gameObject.AddComponent<UIBlockBatching>();
			mailContent.m_CollectButton.gameObject.AddComponent<UIStateItem>().m_Items = new List<GameObject> { UI("Collect"), UI("Collected") };
			CommonRewardPopupUI reward = mailContent.m_RewardPopup;
			reward.gameObject.SetActive(false);
			reward.gameObject.AddComponent<UIPopup>();
			reward.m_ItemTemplate.gameObject.AddComponent<TweenScale>();
			reward.m_ItemTemplate.gameObject.AddComponent<CommonRewardDropItem>();
			mailContent.m_StaticItemPre.AddComponent<DropItemUI>();
			mailContent.m_StaticItemPre.AddComponent<MailStaticItem>();
			Child(mailContent.m_StaticItemPre, "Elements");
			GameObject rows = Child(list.m_ScrollRect.gameObject, "Content", typeof(UIBlockBatching));
			list.m_ScrollRect.content = (RectTransform)rows.transform;
			GameObject entry = Child(page, "MailEntry", typeof(MailEntry));
			entry.AddComponent<Toggle>();
			entry.AddComponent<MailEntryToggle>();
			Child(entry, "Elements");
			MailEntry mailEntry = entry.GetComponent<MailEntry>();
			// The placeholder content object is destroyed immediately, so it is gone before the
			// field points at the shared MailContentUI.
			UnityEngine.Object.DestroyImmediate(mailEntry.m_MailContent.gameObject);
			mailEntry.m_MailContent = mailContent;
			list.m_EntryTemplate = entry;
			return page.GetComponent<UIPage>();
		}
	}
}
