// The offline in-game scene's UI and state machine, as the scene "InGameSP" (and the guide's, "Guide") sets them
// (stands in for the scene data): the UI root the pages go to, the screen fade, the infinite mode's score and time, its
// result page, the player's snake prefab with its controller, and the scene's PlayMaker machine starting the player's
// snake and, on its death, calling InGameSceneSP.OnDie.
// The online in-game scene "InGameMP" likewise: InGameSceneMP with its snakes' prefabs and camera, the UI root with the
// respawn panel (shown by the machine's dead state), the rank list, the mini map, the kill counts, the custom and quick
// bullet-screen words (and the flower button), the bullet screen the room's words fly across, the flowers given
// (InGameFlowerPanel), the voice message (InGameVoiceMessageUI), the result entry (InGameOverEntry going to the free
// mode's InGameOverEntryUI page: InGameSummaryUI with its self-analysis page (medals, coins with the double-gold offer,
// the box won, its unlock popup and opened-box page) and its length-rank page, the arrows between them and its
// back-to-lobby button; the match, team, battle royale and jackpot result pages), the skill slots, the team commands
// (InGameTeamCmdUI) with the system words and slogans that show them and the guide arrows, the result rows' flower
// buttons with their confirm popup, the scene's PotentialFriends with the social part's proposed friends page, and the
// scene machine's game-over state: the game's rewards asked for, then the result entry.
using GameActions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		// The game's camera (PlayerCamera: orthographic, looking down z, following the player's head) and the in-game UI's root.
		static GameObject InGameRoot(InGameScene scene)
		{
			// Camera.main only finds a camera tagged "MainCamera", so the tag must be set.
			scene.m_Camera = new GameObject("Main Camera", typeof(Camera), typeof(PlayerCamera)).GetComponent<Camera>();
			scene.m_Camera.tag = "MainCamera";
			scene.m_Camera.orthographic = true;
			scene.m_LoadingGameTips.gameObject.SetActive(false); // the fade to the lobby: a prefab, copied on the way back
			GameObject root = UI("InGameUI", typeof(UILobby), typeof(InGameUI));
			Tips(root.GetComponent<UILobby>());
			Add(root.GetComponent<UILobby>().m_Dimmer, typeof(Button));
			return root;
		}

		static void InGameSPParts(InGameSceneSP scene)
		{
			// The snakes (the game's SlitherNodeBody, whose meshes make a dying snake visible): Slither before the body (whose
			// Awake hides the object), head and tail sprites, the body's mesh objects; the player's has its controller.
			PlayerLoopHost.RegisterResource("InGameSP/Player", delegate { return SnakePrefab("Player", typeof(PlayerController)); });
			PlayerLoopHost.RegisterResource("InGameSP/Other", delegate { return SnakePrefab("Other"); });
			scene.m_PlayerPrefab.m_Path = "InGameSP/Player";
			scene.m_OtherPrefab.m_Path = "InGameSP/Other";

			GameObject root = InGameRoot(scene);
			InGameInfiniteUI infinite = Child(root, "InGameInfiniteUI", typeof(InGameInfiniteUI)).GetComponent<InGameInfiniteUI>();
			infinite.m_Score.text = "0";

			// The result page: hidden until OnDie goes to it.
			UIPage end = Child(root, "InGameOverInfiniteUI", typeof(UIPage), typeof(InGameOverInfiniteUI)).GetComponent<UIPage>();
			InGameOverInfiniteUI over = end.GetComponent<InGameOverInfiniteUI>();
			Add(over.m_ScoreText, typeof(UINumberEffect));
			end.gameObject.SetActive(false);
			scene.m_InGameInfinteEndUI = end;

			scene.gameObject.AddComponent<PlayMakerFSM>();
			SceneManager.sceneLoaded -= OnInGameSPLoaded;
			SceneManager.sceneLoaded += OnInGameSPLoaded;
			PlayerController.OnPlayerDead -= OnPlayerDeadSP;
			PlayerController.OnPlayerDead += OnPlayerDeadSP;
		}

		// The machine's first state, once the scene is awake: the player's snake.
		static void OnInGameSPLoaded(Scene loaded, LoadSceneMode mode)
		{
			if ((loaded.name == "InGameSP" || loaded.name == "Guide") && InGameSceneSP.Inst != null)
				InGameSceneSP.Inst.GetComponent<PlayMakerFSM>().StartAction(new CreatePlayerSlitherSP { firstInCenter = true });
		}

		static GameObject SnakePrefab(string name, params System.Type[] more)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Slither>();
			SlitherNodeBody body = go.AddComponent<SlitherNodeBody>();
			body.m_Head.gameObject.AddComponent<SpriteRenderer>();
			body.m_Tail.gameObject.AddComponent<SpriteRenderer>();
			body.m_HangWidgetPrefabs = new[] { HangWidgetPrefab() }; // the worn pendant's rope (the wardrobe part's recipe)
			foreach (GameObject mesh in new GameObject[] { body.m_BodyObject, body.m_GlowObject, body.m_FXObject })
			{
				mesh.AddComponent<MeshFilter>();
				mesh.AddComponent<MeshRenderer>();
			}
			foreach (System.Type t in more) go.AddComponent(t);
			return go;
		}

		static void OnPlayerDeadSP()
		{
			if (InGameSceneSP.Inst != null && InGameScene.Inst == InGameSceneSP.Inst) InGameSceneSP.Inst.OnDie();
		}

		// The online machine's dead state: the player's respawn panel (the cause of death) shows until the new snake hides it.
		static void OnPlayerDeadMP()
		{
			if (InGameReSpawnUI.Inst != null && InGameScene.Inst == InGameSceneMP.Inst && !GameRuntimeMP.WitnessMode) InGameReSpawnUI.Inst.m_Container.SetActive(true);
		}

		// A button as its prefab wires it to the summary's back-to-lobby (the engine copies no persistent listeners).
		public class SummaryBackButton : MonoBehaviour
		{
			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(GetComponentInParent<InGameSummaryUI>().BackToLobdy);
			}
		}

		// The words confirm popup's button as its prefab wires it.
		public class CustomWordsConfirmButton : MonoBehaviour
		{
			void Awake()
			{
				GetComponentInChildren<Button>(true).onClick.AddListener(GetComponent<CustomWordsConfirmUI>().OnConfirmedClicked);
			}
		}

		static void BuildInGameMP()
		{
			InGameSceneMP scene = UI("InGameSceneMP", typeof(InGameSceneMP), typeof(InGameBackToLobbyUI)).GetComponent<InGameSceneMP>();
			PlayerLoopHost.RegisterResource("InGameMP/Player", delegate { return SnakePrefab("Player", typeof(PlayerController)); });
			PlayerLoopHost.RegisterResource("InGameMP/Other", delegate { return SnakePrefab("Other"); });
			scene.m_BeanManager.m_Path = "InGameSP/BeanManager";
			scene.m_PlayerPrefab.m_Path = "InGameMP/Player";
			scene.m_OtherPrefab.m_Path = "InGameMP/Other";
			// Unity's Evaluate gives 0 for any time on a curve with no keys, so this curve maps
			// every width to 0.
			scene.m_WidthToView = new AnimationCurve();
			GameObject root = InGameRoot(scene);
			InGameReSpawnUI respawn = Child(root, "InGameReSpawnUI", typeof(InGameReSpawnUI)).GetComponent<InGameReSpawnUI>();
			respawn.m_Container.AddComponent<CanvasGroup>();
			respawn.m_ReSpawnButton.transform.SetParent(respawn.m_Container.transform, false);
			respawn.m_KillerTips.transform.SetParent(respawn.m_Container.transform, false);
			respawn.m_Container.SetActive(false);
			PlayerController.OnPlayerDead -= OnPlayerDeadMP;
			PlayerController.OnPlayerDead += OnPlayerDeadMP;
			InGameRankUI rank = Child(root, "InGameRankUI", typeof(InGameRankUI)).GetComponent<InGameRankUI>();
			rank.m_RankColorConfigs = new System.Collections.Generic.List<Color>();
			for (int i = 0; i < 10; i++) rank.m_RankColorConfigs.Add(Color.white);
			// A row's rank text, deeper than the fill rule goes.
			InGameRankText rankText = rank.m_RankItemPrefab.m_Rank;
			rankText.m_Text = Child(rankText.gameObject, "m_Text", typeof(Text)).GetComponent<Text>();
			rankText.m_Image = Child(rankText.gameObject, "m_Image", typeof(Image)).GetComponent<Image>();
			rankText.m_MyImage = Child(rankText.gameObject, "m_MyImage", typeof(Image)).GetComponent<Image>();
			// The medal sprites of the first three ranks (blank art).
			rankText.m_RankSprites = new System.Collections.Generic.List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
			rank.m_RankSpriteConfigs = new System.Collections.Generic.List<int> { 0, 1, 2 };

			// The mini map; its dead player's mark fades.
			Child(root, "InGameMiniMap", typeof(InGameMiniMap)).GetComponent<InGameMiniMap>().m_MiniDeadPlayer.AddComponent<CanvasGroup>();
			// The kill counts and their effects: the combo, revenge and reversal fades, four combo effects, their frame counts.
			InGameKillUI kill = Child(root, "InGameKillUI", typeof(InGameKillUI)).GetComponent<InGameKillUI>();
			foreach (GameObject fx in new GameObject[] { kill.m_ComboPrefab, kill.m_RevengePrefab, kill.m_ReversalPrefab })
			{
				fx.AddComponent<CanvasGroup>();
				fx.SetActive(false);
			}
			UIStateItem comboFx = kill.m_ComboFxPos.AddComponent<UIStateItem>();
			comboFx.m_Items = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 4; i++) comboFx.m_Items.Add(Child(kill.m_ComboFxPos, "Fx" + i));
			kill.m_ComboFrameCount = kill.m_SerialKillFrameCount = 100;

			// The custom bullet-screen words: the input field, its send button, the coin cost's fly-up, the confirm popup.
			InGameCustomWordsPanel words = Child(root, "InGameCustomWordsPanel", typeof(InGameCustomWordsPanel)).GetComponent<InGameCustomWordsPanel>();
			Child(words.gameObject, "SendButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(words.OnClickSendWords);
			words.m_CoinCost.AddComponent<Text>();
			words.m_CustomWordsConfirmUI.gameObject.SetActive(false);
			Add(words.m_CustomWordsConfirmUI, typeof(CustomWordsConfirmUI), typeof(CustomWordsConfirmButton));
			Child(words.m_CustomWordsConfirmUI.gameObject, "ConfirmButton", typeof(Button));

			// The quick words: the button that opens them and the click-away panel sit outside the panel (it hides itself),
			// a word row has its text; the flower button (its button, its confirm popup, the coin cost's text).
			InGameWordsPanel quick = Child(root, "InGameWordsPanel", typeof(InGameWordsPanel)).GetComponent<InGameWordsPanel>();
			quick.m_BulletScreen.transform.SetParent(root.transform, false);
			quick.m_BulletScreen.name = "BulletScreenButton";
			quick.m_BulletScreen.AddComponent<Button>();
			quick.m_ClickPanel.transform.SetParent(root.transform, false);
			quick.m_InGameWordItem.AddComponent<InGameWordsItem>();
			Child(quick.m_InGameWordItem, "Text", typeof(Text));
			Child(quick.m_SendFlowers, "Button", typeof(Button));
			FlowerButton flower = quick.m_SendFlowers.AddComponent<FlowerButton>();
			// DestroyImmediate removes the old popup at once. Destroy would leave it in place
			// until the end of the frame, alongside its replacement.
			UnityEngine.Object.DestroyImmediate(flower.m_FlowerConfirmUI.gameObject);
			flower.m_FlowerConfirmUI = FlowerConfirmPrefab();
			flower.m_CoinCost.AddComponent<Text>();

			// The bullet screen (its BulletData keeps the room's words and flowers): a screen wide, its word item (its text,
			// flying left) copied for each.
			InGameBulletScreenArea bullets = Child(root, "InGameBulletScreenArea", typeof(InGameBulletScreenArea)).GetComponent<InGameBulletScreenArea>();
			((RectTransform)bullets.transform).sizeDelta = new Vector2(Screen.width, 300f);
			bullets.m_InGameBulletSreenItem.AddComponent<InGameBulletSreenItem>();
			Child(bullets.m_InGameBulletSreenItem, "Text", typeof(Text));

			// The flowers given to the player: a sender's count shows once it passes the few first (a row's name and number),
			// the rows past the shown ones wait hidden.
			InGameFlowerPanel flowers = Child(root, "InGameFlowerPanel", typeof(InGameFlowerPanel)).GetComponent<InGameFlowerPanel>();
			flowers.m_FlowerItem.AddComponent<InGameFlowerItem>();
			flowers.m_HideContent.gameObject.SetActive(false);

			SkillSlots(root);
			TeamCommand(root);
			VoiceMessage(root);
			InGameScreenParts(root);

			// The scene's potential friends: the players met, whose page (the social part's) the lobby opens after the game.
			GameObject potential = new GameObject("PotentialFriends");
			// Unity only calls PotentialFriends' Awake once the object is activated. Keeping it
			// inactive lets the page field be swapped first.
			potential.SetActive(false);
			PotentialFriends friends = potential.AddComponent<PotentialFriends>();
			// If the field's name changes, GetField gives null and the next line throws.
			System.Reflection.FieldInfo page = typeof(PotentialFriends).GetField("m_PagePrefab", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			UnityEngine.Object.DestroyImmediate(((Component)page.GetValue(friends)).gameObject);
			// (a prefab outlives the scene: the lobby opens it)
			UIPage proposed = ProposedFriendsPrefab();
			// DontDestroyOnLoad only works on a root object, so the prefab's root is passed rather
			// than the page itself.
			UnityEngine.Object.DontDestroyOnLoad(proposed.transform.root.gameObject);
			page.SetValue(friends, proposed.GetComponent<ProposedFriendsUI>());
			potential.SetActive(true);

			InGameOverEntry entry = Child(root, "InGameOverEntry", typeof(InGameOverEntry)).GetComponent<InGameOverEntry>();
			entry.m_Entrys = new InGameOverEntryUI[] { ResultPage(root), MatchResultPage(root), BattleRoyaleResultPage(root), TeamResultPage(root), JackpotResultPage(root) };
			entry.gameObject.SetActive(false);
			scene.OnGameEnd.AddListener(delegate
			{
				GameRuntimeMP.RequestGameRewards(GameRuntimeMP.PlayMode, delegate { entry.gameObject.SetActive(true); });
			});
		}

		// The free mode's result page (a prefab, hidden): the summary with two pages, the self analysis then the length
		// ranks, and its arrows between them.
		static InGameOverEntryUI ResultPage(GameObject parent)
		{
			GameObject page = Child(parent, "InGameOverSingle", typeof(UIPage), typeof(InGameOverEntryUI));
			page.SetActive(false);
			page.GetComponent<InGameOverEntryUI>().m_PlayMode = GameMessages.GamePlayMode.SINGLE;
			GameObject analysis = SelfAnalysisPage(page);
			GameObject ranks = Child(page, "LengthRank", typeof(InGameSummaryPageUI), typeof(InGameSummaryRankUI));
			InGameSummaryRankUI rankUI = ranks.GetComponent<InGameSummaryRankUI>();
			rankUI.m_RankType = InGameSummaryRankUI.RankType.LengthRank;
			ResultRow(rankUI.m_ResultItemTemplate);
			ResultRow(rankUI.m_SelfRank);
			rankUI.m_ResultItemTemplate.gameObject.SetActive(false);
			InGameSummaryUI summary = page.AddComponent<InGameSummaryUI>();
			summary.m_StartState = InGameSummaryUI.State.ShowSelfAnalysis;
			summary.m_EndState = InGameSummaryUI.State.ShowRanks;
			summary.m_Pages = new InGameSummaryPageUI[] { analysis.GetComponent<InGameSummaryPageUI>(), ranks.GetComponent<InGameSummaryPageUI>() };
			summary.m_GoBackLobbyButton.AddComponent<Button>();
			summary.m_GoBackLobbyButton.AddComponent<SummaryBackButton>();
			RankWire(summary.m_LeftButton.gameObject, summary, "OnGoBack");
			RankWire(summary.m_RightButton.gameObject, summary, "OnGoFoward");
			RankWire(summary.m_AnyPlaceButton.gameObject, summary, "OnClickSomeButton");
			return page.GetComponent<InGameOverEntryUI>();
		}

		// The summary's self-analysis page: the coins won with the double-gold offer (its ad button, its multiple's words),
		// the box won in its frame, and the four medals of the game (final length,
		// eaten, kills, destroyed) each with its cup's states (none, gold, silver, bronze: a cup's rank in its words), its
		// value's and best tag's states, its rank frame's.
		static GameObject SelfAnalysisPage(GameObject parent)
		{
			GameObject page = Child(parent, "SelfAnalysis", typeof(InGameSummaryPageUI), typeof(InGameSelfAnalysisUI));
			InGameSelfAnalysisUI analysis = page.GetComponent<InGameSelfAnalysisUI>();
			InGameSummaryCoinItem coins = analysis.m_CoinItem;
			RankWire(coins.m_AdButton, coins, "ShowAd");
			UnityEngine.Object.DestroyImmediate(analysis.m_BoxItem.gameObject);
			analysis.m_BoxItem = SummaryBox(Child(page, "BoxFrame"));
			analysis.m_ShareButton.gameObject.SetActive(false);
			analysis.m_PreviewUI.gameObject.SetActive(false);
			for (int type = 1; type <= 4; type++)
			{
				InGameAnalysisItem item = Child(analysis.m_CupsLayout.gameObject, "Medal" + type, typeof(InGameAnalysisItem)).GetComponent<InGameAnalysisItem>();
				item.m_MedalType = (GameMessages.MedalType)type;
				UIStateItem cups = item.medalItem.m_CupItem;
				cups.gameObject.AddComponent<CanvasGroup>();
				cups.gameObject.AddComponent<TweenAlpha>();
				cups.gameObject.AddComponent<TweenScale>();
				cups.m_Items = new System.Collections.Generic.List<GameObject>();
				for (int i = 0; i < 4; i++) cups.m_Items.Add(Child(cups.gameObject, "Cup" + i));
				for (int i = 1; i < 4; i++) Child(cups.m_Items[i], "Rank", typeof(Text));
				foreach (UIStateItem state in new UIStateItem[] { item.m_CurValue, item.m_BestTag, item.m_RankItem })
				{
					state.m_Items = new System.Collections.Generic.List<GameObject> { Child(state.gameObject, "State0", typeof(Text)), Child(state.gameObject, "State1", typeof(Text)) };
				}
				item.m_AnimationBg.SetActive(false);
			}
			return page;
		}

		// The summary's box won (the game's rewards): pressed, its unlock popup (unlock, or open once unlocked), and the page
		// the opened box's items show on, with its close button; both prefabs (hidden).
		static InGameSummaryBoxItem SummaryBox(GameObject page)
		{
			InGameSummaryBoxItem box = Child(page, "BoxItem", typeof(InGameSummaryBoxItem)).GetComponent<InGameSummaryBoxItem>();
			RankWire(box.gameObject, box, "ShowBoxInfo");
			BoxUnLockUI unlock = box.m_BoxUnLockInfoUI.gameObject.AddComponent<BoxUnLockUI>();
			RankWire(unlock.m_UnlockButton, unlock, "OnUnlockClicked");
			RankWire(unlock.m_OpenButton, unlock, "OnOpenClicked");
			BoxOpenUI open = box.m_BoxOpenUI.gameObject.AddComponent<BoxOpenUI>();
			open.m_ItemTemplate.gameObject.SetActive(false);
			RankWire(Child(open.gameObject, "CloseButton"), open, "OnClose");
			unlock.m_BoxOpenUI = open;
			foreach (Component prefab in new Component[] { box.m_BoxUnLockInfoUI, box.m_BoxOpenUI })
			{
				prefab.gameObject.SetActive(false);
				prefab.transform.SetParent(null, false);
			}
			return box;
		}

		// The match game's result page (a prefab, hidden): the player's rank; its continue button goes back to the lobby.
		static InGameOverEntryUI MatchResultPage(GameObject parent)
		{
			GameObject page = Child(parent, "InGameOverMatch", typeof(UIPage), typeof(InGameOverEntryUI));
			page.SetActive(false);
			page.GetComponent<InGameOverEntryUI>().m_PlayMode = GameMessages.GamePlayMode.MATCH;
			InGameMatchOver over = page.AddComponent<InGameMatchOver>();
			over.m_ContinueButton.gameObject.AddComponent<MatchContinueButton>();
			return page.GetComponent<InGameOverEntryUI>();
		}

		// The skill modes' skill slots: one skill button (its icon), the cool-down button with its seconds, the skill count
		// under its own frame (hidden outside battle royale), the range effect and the first-use guide (hidden).
		static void SkillSlots(GameObject root)
		{
			InGameActiveSkillSlots slots = Child(root, "InGameActiveSkillSlots", typeof(InGameActiveSkillSlots)).GetComponent<InGameActiveSkillSlots>();
			GameObject item = Child(slots.m_Container.gameObject, "SkillItem", typeof(InGameActiveSkillItem));
			slots.m_SkillItems = new InGameActiveSkillItem[] { item.GetComponent<InGameActiveSkillItem>() };
			slots.m_CdButton.m_Button.transform.SetParent(slots.m_CdButton.transform, false);
			slots.m_TotalSkillCountTxt.transform.SetParent(Child(slots.gameObject, "SkillCount").transform, false);
			slots.m_UseSkillGuide.SetActive(false);
			slots.m_SkillRangeEffect.gameObject.SetActive(false);
		}

		// The team commands: the gather button (its state image the team's colour) and an attack button for each of the
		// three teams, each pressed sending its command; the system words that show a command (their text fading in a
		// canvas group, the icon of its kind), the team game's slogans for it (art items: 32 gather, 33 attack) and a new
		// player's kill slogan (its title and content), the mini map's command mark, and the guide arrows (an arrow item
		// with its direction maths and a colour a team).
		static void TeamCommand(GameObject root)
		{
			InGameTeamCmdUI teamCmd = Child(root, "InGameTeamCmdUI", typeof(InGameTeamCmdUI)).GetComponent<InGameTeamCmdUI>();
			teamCmd.m_CdButtons = new UICdButton[4];
			for (int i = 0; i < teamCmd.m_CdButtons.Length; i++)
			{
				UICdButton cd = Child(teamCmd.m_BtnPanel.gameObject, i == 0 ? "GatherButton" : "AttackButton" + i, typeof(UICdButton)).GetComponent<UICdButton>();
				// A C# for loop shares one variable across its iterations. Without this copy,
				// every button would send the loop's final value, 4.
				int param = i;
				cd.m_Button.gameObject.AddComponent<Button>().onClick.AddListener(delegate { teamCmd.OnCmdButtonClick(param); });
				if (i == 0) Child(cd.gameObject, "Team", typeof(UIStateImage));
				teamCmd.m_CdButtons[i] = cd;
			}

			InGameSysInfo sysInfo = Child(root, "InGameSysInfo", typeof(InGameSysInfo)).GetComponent<InGameSysInfo>();
			sysInfo.m_Content.AddComponent<CanvasGroup>();
			Child(sysInfo.m_Content, "Text", typeof(Text));
			InGameSlogans slogans = sysInfo.m_InGameSlogans;
			slogans.m_TeamModeTopSlogans = new InGameSlogans.SloganStruct[]
			{
				new InGameSlogans.SloganStruct { msgID = 32, msgSprite = new Sprite { name = "TeamGather" } },
				new InGameSlogans.SloganStruct { msgID = 33, msgSprite = new Sprite { name = "TeamAttack" } },
			};
			foreach (GameObject prefab in new GameObject[] { slogans.m_TeamModeTopSloganPrefab, slogans.m_TopSloganPrefab })
			{
				prefab.AddComponent<Image>();
				prefab.SetActive(false);
			}
			slogans.m_BottomSloganPrefabe.AddComponent<InGameSlogonBottom>();
			slogans.m_BottomSloganPrefabe.SetActive(false);

			InGameMiniMap miniMap = root.GetComponentInChildren<InGameMiniMap>();
			miniMap.m_TeamCommandObj.AddComponent<UIStateImage>();

			InGameGuideArrowUI arrows = Child(root, "InGameGuideArrowUI", typeof(InGameGuideArrowUI)).GetComponent<InGameGuideArrowUI>();
			InGameGuideArrowItem arrow = arrows.m_ArrowPrefab;
			if (arrow.m_Math != null) UnityEngine.Object.DestroyImmediate(arrow.m_Math.gameObject);
			arrow.m_Math = arrow.GetComponent<InGameDirectionMath>();
			arrow.m_Colors = new Color[] { Color.red, Color.green, Color.yellow, Color.white };
		}

		// The voice message: on its record pane the record button (its off and on states) and the speaking countdown
		// (hidden), the volume bar's steps, the coin cost's fly-up (a prefab: its text), the playback pane with the speaker's
		// name and the mute button (hidden).
		static void VoiceMessage(GameObject root)
		{
			InGameVoiceMessageUI voice = Child(root, "InGameVoiceMessageUI", typeof(InGameVoiceMessageUI)).GetComponent<InGameVoiceMessageUI>();
			Transform pane = (Transform)GetField(voice, "m_RecordPane");
			foreach (string name in new string[] { "m_RecordButton", "m_MutePlayerButton" })
			{
				UIStateItem state = ((Component)GetField(voice, name)).gameObject.AddComponent<UIStateItem>();
				state.m_Items = new System.Collections.Generic.List<GameObject> { Child(state.gameObject, "Off"), Child(state.gameObject, "On") };
			}
			((Component)GetField(voice, "m_RecordButton")).transform.SetParent(pane, false);
			Text countdown = (Text)GetField(voice, "m_CountdownLabel");
			countdown.transform.SetParent(pane, false);
			countdown.gameObject.SetActive(false);
			Image volume = (Image)GetField(voice, "m_VolumeBar");
			for (int i = 0; i < 5; i++) Child(volume.gameObject, "Step" + i);
			Animator cost = (Animator)GetField(voice, "m_CostFX");
			cost.transform.SetParent(null, false);
			Child(cost.gameObject, "Text", typeof(Text));
			Transform playback = (Transform)GetField(voice, "m_PlaybackPane");
			((Component)GetField(voice, "m_PlayerNameLabel")).transform.SetParent(playback, false);
			((Component)GetField(voice, "m_MutePlayerButton")).transform.SetParent(playback, false);
			playback.gameObject.SetActive(false);
		}

		// The battle royale's result page (a prefab, hidden): the rank, kills, score; its pages (grade, ranks) hidden until
		// continued; the play-again row and the other award's tips each in their own frame; the player's row; its button back.
		static InGameOverEntryUI BattleRoyaleResultPage(GameObject parent)
		{
			GameObject page = Child(parent, "InGameBattleRoyaleOver", typeof(UIPage), typeof(InGameOverEntryUI));
			page.SetActive(false);
			page.GetComponent<InGameOverEntryUI>().m_PlayMode = GameMessages.GamePlayMode.BATTLEROYALE;
			InGameBattleRoyaleOver over = page.AddComponent<InGameBattleRoyaleOver>();
			UIStateItem rankEffect = over.m_RankTextFirst8.gameObject.AddComponent<UIStateItem>();
			rankEffect.m_Items = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 4; i++) rankEffect.m_Items.Add(Child(rankEffect.gameObject, "Effect" + i));
			over.m_PlayAgain.transform.SetParent(Child(page, "Buttons").transform, false);
			over.m_OtherAwardTips.transform.SetParent(Child(page, "OtherAward").transform, false);
			over.m_OtherAwardTips.m_Items = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 3; i++) over.m_OtherAwardTips.m_Items.Add(Child(over.m_OtherAwardTips.gameObject, "Tips" + i));
			over.m_GradeUpPage.AddComponent<InGameSummaryPageUI>();
			ResultRow(over.m_ResultItem);
			// The award box's rooms popup (its mode words the condition) and the play-again match popup: the lobby's.
			over.m_BoxAwardItem.m_MessRoomsUI = MessRoomsPrefab();
			over.m_MatchUI = over.m_BoxAwardItem.m_MessRoomsUI.GetComponent<MessRoomsUI>().m_BattleRoyaleMatchUI;
			RankWire(Child(page, "BackButton"), over, "BackToLobdy");
			return page.GetComponent<InGameOverEntryUI>();
		}

		// The jackpot game's result page (a prefab, hidden): the summary with its one page, the jackpot's ranks (four rows,
		// each the player's head (its grade icon whole) and name, the beans won or lost or else the notice, the tip behind its info button), the
		// base chip and multiplier; its button back to the lobby.
		static InGameOverEntryUI JackpotResultPage(GameObject parent)
		{
			GameObject page = Child(parent, "InGameJackpotOver", typeof(UIPage), typeof(InGameOverEntryUI), typeof(InGameJackpotOver));
			page.SetActive(false);
			page.GetComponent<InGameOverEntryUI>().m_PlayMode = GameMessages.GamePlayMode.JACKPOT;
			GameObject ranks = Child(page, "JackpotRanks", typeof(InGameSummaryPageUI), typeof(InGameJackpotSummaryPageUI));
			InGameJackpotResultItem[] items = new InGameJackpotResultItem[4];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = Child(ranks, "Rank" + (i + 1), typeof(InGameJackpotResultItem)).GetComponent<InGameJackpotResultItem>();
				Child(items[i].tip.gameObject, "Text", typeof(Text));
				HeadGrade(items[i].avatar);
				items[i].skillInfoItems = new TalentedSkillInfoItem[0];
			}
			SetField(ranks.GetComponent<InGameJackpotSummaryPageUI>(), "m_Items", items);
			InGameSummaryUI summary = page.AddComponent<InGameSummaryUI>();
			summary.m_StartState = summary.m_EndState = InGameSummaryUI.State.ShowJackpotRank;
			summary.m_Pages = new InGameSummaryPageUI[] { ranks.GetComponent<InGameSummaryPageUI>() };
			summary.m_GoBackLobbyButton.AddComponent<Button>();
			summary.m_GoBackLobbyButton.AddComponent<SummaryBackButton>();
			RankWire(summary.m_AnyPlaceButton.gameObject, summary, "OnClickSomeButton");
			return page.GetComponent<InGameOverEntryUI>();
		}

		// The team game's result page (a prefab, hidden): the team's rank cup (one state a rank), its continue button back.
		static InGameOverEntryUI TeamResultPage(GameObject parent)
		{
			GameObject page = Child(parent, "InGameTeamOver", typeof(UIPage), typeof(InGameOverEntryUI));
			page.SetActive(false);
			page.GetComponent<InGameOverEntryUI>().m_PlayMode = GameMessages.GamePlayMode.TEAM;
			InGameTeamOver over = page.AddComponent<InGameTeamOver>();
			over.m_SelfRank.SetActive(false);
			over.m_CupImage.transform.SetParent(over.m_SelfRank.transform, false);
			over.m_CupImage.m_Items = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 10; i++) over.m_CupImage.m_Items.Add(Child(over.m_CupImage.gameObject, "Rank" + (i + 1), typeof(Text)));
			for (int i = 0; i < 10; i++) over.m_CupImage.m_Items[i].GetComponent<Text>().text = (i + 1).ToString();
			Child(page, "ContinueButton", typeof(Button), typeof(MatchContinueButton));
			return page.GetComponent<InGameOverEntryUI>();
		}

		public class MatchContinueButton : MonoBehaviour
		{
			void Awake()
			{
				GetComponent<Button>().onClick.AddListener(delegate { InGameScene.Inst.BackToLobby(); });
			}
		}

		// A rank row: its cup's states (none, gold, silver, bronze), its flower button's button, no team flag in free mode.
		static void ResultRow(InGameOtherResultItem row)
		{
			// (deeper than the fill rule goes)
			UIStateItem cups = Child(row.m_MedalItem.gameObject, "m_CupItem", typeof(UIStateItem)).GetComponent<UIStateItem>();
			row.m_MedalItem.m_CupItem = cups;
			cups.m_Items = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 4; i++) cups.m_Items.Add(Child(cups.gameObject, "Cup" + i));
			Child(row.m_FlowerButton.gameObject, "Button", typeof(Button));
			// DestroyImmediate removes the old popup at once, before the prefab takes its field.
			if (row.m_FlowerButton.m_FlowerConfirmUI != null) UnityEngine.Object.DestroyImmediate(row.m_FlowerButton.m_FlowerConfirmUI.gameObject);
			row.m_FlowerButton.m_FlowerConfirmUI = FlowerConfirmPrefab();
			UnityEngine.Object.DestroyImmediate(row.m_TeamFlag.gameObject);
			row.m_TeamFlag = null;
		}
	}
}
