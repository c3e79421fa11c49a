// The player's scene table (scenes are not files here): each scene by name, its root objects, their
// components and the inspector values the scene sets. The order is the build order (IntroUI loads index + 1).
// Whatever a component's serialized fields still lack is filled by the engine's prefab rule.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		public const string Intro = "Intro";
		public const string Loading = "Loading";
		public const string Lobby = "Lobby";

		// serverUrl: the game server the loading scene's URL fields point at.
		public static void Register(string serverUrl)
		{
			PlayerLoopHost.RegisterScene(Intro, BuildIntro);
			PlayerLoopHost.RegisterScene(Loading, delegate { BuildLoading(serverUrl); });
			PlayerLoopHost.RegisterScene(Lobby, BuildLobby);
			PlayerLoopHost.RegisterScene("InGameMP", BuildInGameMP);
			PlayerLoopHost.RegisterScene("InGameSP", BuildInGameSP);
			PlayerLoopHost.RegisterScene("Guide", BuildInGameSP);
			// The offline game's prefabs: its settings and the snakes' and beans' objects.
			PlayerLoopHost.RegisterResource("InGameSP/Settings", delegate
			{
				InGameSceneSPSettings settings = new GameObject("InGameSceneSPSettings").AddComponent<InGameSceneSPSettings>();
				settings.m_SceneParams.scoreWidth = new AnimationCurve();
				settings.m_SceneParams.scoreLength = new AnimationCurve();
				settings.m_SceneParams.widthRotateNormal = new AnimationCurve();
				settings.m_SceneParams.widthRotateFast = new AnimationCurve();
				LocalServerSP.AIRatio ratio = new LocalServerSP.AIRatio();
				ratio.configs = new float[] { 1f, 1f };
				settings.m_ServerParams.aiRatio = new LocalServerSP.AIRatio[] { ratio };
				return settings.gameObject;
			});
			PlayerLoopHost.RegisterResource("InGameSP/BeanManager", delegate { return new GameObject("BeanManager", typeof(BeanManager)); });
			PlayerLoopHost.RegisterResource("InGameSP/Slither", delegate { return new GameObject("Slither", typeof(SlitherBody), typeof(Slither)); });
		}

		static GameObject UI(string name, params Type[] components)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			GameObject go = UI(name, components);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		// More of the prefab than the rule gives: the components that sit beside one it made.
		static void Add(Component beside, params Type[] components)
		{
			foreach (Type t in components) beside.gameObject.AddComponent(t);
		}

		// The tips line's template shows its words.
		static void Tips(UILobby lobby)
		{
			lobby.m_TipsBox.m_TipsItemTemplate.AddComponent<Text>();
		}

		static void BuildIntro()
		{
			IntroUI intro = UI("IntroUI", typeof(IntroUI)).GetComponent<IntroUI>();
			CanvasGroup logo = Child(intro.gameObject, "Logo", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
			intro.m_Steps = new IntroUI.StepParam[] { new IntroUI.StepParam { canvas = logo, showTime = 0.5f } };
		}

		static void BuildInGameSP()
		{
			InGameSceneSP scene = UI("InGameSceneSP", typeof(InGameSceneSP), typeof(InGameBackToLobbyUI)).GetComponent<InGameSceneSP>();
			scene.m_SettingsPrefab.m_Path = "InGameSP/Settings";
			scene.m_BeanManager.m_Path = "InGameSP/BeanManager";
			scene.m_PlayerPrefab.m_Path = "InGameSP/Slither";
			scene.m_OtherPrefab.m_Path = "InGameSP/Slither";
			scene.m_WidthToView = new AnimationCurve();
			InGameSPParts(scene);
		}

		// The asset bundles' host (the player's own stand-in), or null: the game server's.
		public static string UpdateURL;

		static void BuildLoading(string serverUrl)
		{
			LoadingUI loading = UI("LoadingUI", typeof(UILobby), typeof(AssetBundleUpdater), typeof(LoadingUI)).GetComponent<LoadingUI>();
			Tips(loading.GetComponent<UILobby>());
			loading.m_LoadingScene = Loading;
			loading.m_LobbyScene = Lobby;
			loading.GetComponent<AssetBundleUpdater>().m_UpdateURL = UpdateURL ?? serverUrl;
			loading.m_ReleaseURL = serverUrl;
			loading.m_AndroidDevelopURL = serverUrl;
			loading.m_IOSDevelopURL = serverUrl;
			loading.m_ProgressInterplation = 1f;
			loading.m_GuideId1 = 1;
			loading.m_GuideId2 = 3;
			Add(loading.m_LoadingSlither, typeof(ShapeSampler), typeof(MeshFilter), typeof(MeshRenderer));

			// The managers that keep themselves (Inst in Awake, DontDestroyOnLoad).
			new GameObject("GameHttpManager").AddComponent<GameHttpManager>().m_ReloginScene = Loading;
			new GameObject("GameNetManager").AddComponent<GameNetManager>();
			new GameObject("EnterMainGame").AddComponent<EnterMainGame>();
			new GameObject("HeadIcons").AddComponent<HeadIcons>().list.Add(new Texture2D(1, 1));
			ConfirmCtrl confirm = new GameObject("ConfirmCtrl").AddComponent<ConfirmCtrl>();
			Add(confirm.m_OffLineLogin_UI, typeof(OffLineLoginUI));
			// The battle-buff offer before an infinite game: its ad, gold and cancel buttons.
			Add(confirm.m_AdCompetitionStrengtheningUI, typeof(AdCompetitionStrengtheningUI));
			foreach (string method in new string[] { "OnConfirmAD", "OnConfirm", "OnCancel" })
				Child(confirm.m_AdCompetitionStrengtheningUI.gameObject, method + "Button", typeof(Button), typeof(ClickSendsUp)).GetComponent<ClickSendsUp>().m_Method = method;
			// Its popups are prefabs: hidden until UILobby pops up a copy.
			foreach (FieldInfo f in typeof(ConfirmCtrl).GetFields())
			{
				object v = f.GetValue(confirm);
				if (v is Component) ((Component)v).gameObject.SetActive(false);
				if (v is GameObject) ((GameObject)v).SetActive(false);
			}
			GameSettings settings = new GameObject("GameSettings").AddComponent<GameSettings>();
			settings.m_SkinTexSize = settings.m_GlowTexSize = settings.m_RopeTexSize = 1024;
			foreach (FieldInfo f in typeof(GameSettings).GetFields())
			{
				if (f.FieldType != typeof(DynamicTextAsset)) continue;
				DynamicTextAsset table = new DynamicTextAsset();
				table.m_Initial = Resources.Load<TextAsset>("Tables/" + f.Name.Substring(2));
				f.SetValue(settings, table);
			}
		}

		static void BuildLobby()
		{
			GameObject root = UI("UILobby", typeof(UILobby), typeof(GameLobbyUI));
			GameLobbyUI lobby = root.GetComponent<GameLobbyUI>();
			Tips(root.GetComponent<UILobby>());
			DailyMedalAwardButton medals = Child(root, "ModuleStatusTip", typeof(ModuleStatusTip)).GetComponent<ModuleStatusTip>().m_DailyMedalAwardButton;
			medals.m_maxMedals = 10;
			Child(root, "BeanManager", typeof(BeanManager)); // the skill preview's beans
			medals.m_progressImage.m_ItemTemplate = Child(medals.m_progressImage.gameObject, "Medal", typeof(UIStateItem)).GetComponent<UIStateItem>();
			Add(root.GetComponent<UILobby>().m_Home, typeof(PlayerInfoUI));
			GradeItem grade = root.GetComponent<UILobby>().m_Home.GetComponent<PlayerInfoUI>().m_Grade;
			grade.m_GodlyGrade.AddComponent<Image>();
			grade.m_GradeStars.m_ItemTemplate = Child(grade.m_GradeStars.gameObject, "Star", typeof(UIStateItem)).GetComponent<UIStateItem>();
			// The lobby's buttons, and what the two start buttons call.
			foreach (FieldInfo f in typeof(GameLobbyUI).GetFields())
				if (f.FieldType == typeof(GameObject) && f.Name.EndsWith("Button")) ((GameObject)f.GetValue(lobby)).AddComponent<Button>();
			Add(lobby.m_Menu, typeof(UITweenScale));
			foreach (GameObject button in new GameObject[] { lobby.m_RandomStoreButton, lobby.m_LuckyToyButton, lobby.m_EvolutionButton, lobby.m_UnionButton })
				button.AddComponent<ButtonEffectAppearAndDrop>();
			foreach (Component button in new Component[] { lobby.m_TeamPlayStartButton, lobby.m_MessStartButton })
			{
				ButtonEffectUnLock unlock = button.gameObject.AddComponent<ButtonEffectUnLock>();
				button.gameObject.AddComponent<UIStateItem>();
				unlock.m_LockRoot.gameObject.AddComponent<Text>();
			}
			lobby.m_FreeModeButton.GetComponent<Button>().onClick.AddListener(lobby.OnStartGameClicked);
			lobby.m_InfiniteButton.GetComponent<Button>().onClick.AddListener(lobby.OnStartInfiniteClicked);
			LobbyParts(lobby);
			SettingsParts(lobby);
			WardrobeParts(lobby);
			StoreParts(lobby);
			ActivityParts(lobby);
			SocialParts(lobby);
			UnionParts(lobby);
			RankParts(lobby);
			ScreenParts(lobby);
		}

		// Each page group's prefabs and lobby buttons, in its own Scenes.<Part>.cs.
		static partial void SettingsParts(GameLobbyUI lobby);
		static partial void WardrobeParts(GameLobbyUI lobby);
		static partial void StoreParts(GameLobbyUI lobby);
		static partial void ActivityParts(GameLobbyUI lobby);
		static partial void SocialParts(GameLobbyUI lobby);
		static partial void UnionParts(GameLobbyUI lobby);
		static partial void RankParts(GameLobbyUI lobby);
		static partial void ScreenParts(GameLobbyUI lobby);
	}
}
