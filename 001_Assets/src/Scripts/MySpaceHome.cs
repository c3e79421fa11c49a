/*
 * Drives the home tab of a player's space, showing either the local player's own data
 * (m_OtherPlayerID 0) or a viewed player's info set through UseOtherPlayerInfo. Changes only set a
 * dirty flag, and Update rebuilds every widget from the chosen info once per dirty frame. The skin
 * preview is animated every frame regardless. OnEnable subscribes MarkDirty to
 * LocalPlayerDatabase.OnPlayerInfoChanged, and OnDisable removes it. Button handlers start games,
 * copy text, play the uploaded voice clip, change the description or send union invites, and some
 * of them re-mark the page dirty from their HTTP callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MySpaceHome : MySpaceTabPage
{
	// Head
	public UIPage m_HeadPanel;
	public Text m_Follow;
	public Text m_Fans;
	public Text m_FlowersTotal;
	public Text m_FlowersWeek;
	public PlayerInfoUI m_PlayerInfoUI;

	// Account
	public GameObject m_RedPointAccount;
	public GameObject m_AccountButton;
	
	// Chat
	public GameObject m_ChatButton;

	// Follow and Flower
	public FollowStateItem m_FollowStatus;
	public FlowerButton m_FlowerButton;

	// Play, Watch and Join
	public UIStateItem	m_Watch;
	public UIStateItem	m_Join;

	// Description
	public InputField m_Description;

	// Flower
	public MySpaceFlower m_FlowerPanel;
	public GameObject m_FlowerTrends;

	// Account Manage
	public UIPage m_AccountManageUI;
	public UIPopup m_ChangeAccountNameUI;

	// Change Account Name
	public ChangeAccountNameButton m_ChangeAccountNameButton;

	// Record
	public Image m_AddIcon;
	public GameObject m_RecordBtn;
	public GameObject m_RecordRedPoint;

	// Audition
	public GameObject m_AuditionBtn;
	public Text       m_AuditionNumTxt;

	// Today Visit Num
	public Text       m_VisitNumTxt;
	// Play Num
	public Text       m_PlayNumTxt;

	// New Head Box Tip related code
	private const string HasNewHeadBoxTips = "HasNewHeadBoxTips";
	public GameObject m_HasNewHeadBoxTips;

	// Preview
	public DynamicPrefab m_SlitherPreviewPrefab;
	public Transform m_SlitherPreviewTransform;
	private SlitherPreview m_SlitherPreview;

	// Union
	public int m_OpenUnionGrade = 70;
	public GameObject m_UnionInfo;
	public Image m_UnionIcon;
	public Text m_UnionName;
	public GameObject m_InviteJoinUnionBtn;

	/// <summary>
	/// Set by MarkDirty and cleared by Update after one UpdateContent pass, so several changes in
	/// one frame cost a single rebuild.
	/// </summary>
	private bool m_Dirty;
	/// <summary>
	/// Running animation time in seconds for the preview, grown by Time.deltaTime each frame and
	/// never reset here.
	/// </summary>
	private float m_PreviewAnimatingTime;

	private int m_SkinID;
	private int m_HangWidgetID;
	private int m_DecorationID;
	private int m_TailPipeID;
	private int m_WingsID;

	/// <summary>
	/// Ensures a listen report for another player's voice is sent at most once until OnEnable or a
	/// finished playback clears it.
	/// </summary>
	private bool m_AuditionReport;

	/// <summary>
	/// Static count shared by all instances; when positive, the next own-space refresh shows it in
	/// a tip and resets it to zero.
	/// </summary>
	public static int SomeoneListenedToYourVoice = 0;

	/// <summary>
	/// Makes OnAuditionClick a toggle: true while a downloaded clip plays, so the next click stops
	/// it instead of starting another.
	/// </summary>
	private bool m_IsAuditionPlaying = false;
	
	private void MarkDirty()
	{
		m_Dirty = true;
	}

	private void Update()
	{
		if (m_Dirty)
		{
			UpdateContent();
			ShowHasNewHeadBox();

			m_Dirty = false;
		}

		// update preview regardless of dirty flag
		UpdatePreview();
	}

	/// <summary>
	/// Shows the new head box tip when any owned head box id is absent from the ids saved in
	/// PlayerPrefs. It only reads the saved string; OnClickHeadIcon is what stores the current
	/// list, so the tip stays until that click.
	/// </summary>
	private void ShowHasNewHeadBox()
	{
		m_HasNewHeadBoxTips.SetActive (false);

		String headBoxIds = PlayerPrefs.GetString (LocalPlayerDatabase.LoginInfo.roleID + HasNewHeadBoxTips);
		bool hasNewHeadBox = false;
		String currentHeadBoxIds = string.Empty;
		foreach (var box in LocalPlayerDatabase.PlayerInfo.headBoxesOwned) {
			currentHeadBoxIds += box.id.ToString () + "|";
			if (!headBoxIds.Contains (box.id.ToString ())) {
				hasNewHeadBox = true;
			}
		}
		
		if (hasNewHeadBox) {
			m_HasNewHeadBoxTips.SetActive (true);
		} 
	}

	/// <summary>
	/// Instantiates the preview prefab under m_SlitherPreviewTransform once per component and keeps
	/// it across disable and enable. UpdateContent dereferences m_SlitherPreview, so this must run
	/// before the first dirty Update, which OnEnable ensures.
	/// </summary>
	private void InitializeSlitherPreview()
	{
		if (m_SlitherPreview == null)
		{
			GameObject slitherPreviewObject = Instantiate(m_SlitherPreviewPrefab.gameObject);
			slitherPreviewObject.SetActive(true);
			slitherPreviewObject.transform.SetParent(m_SlitherPreviewTransform, false);
			m_SlitherPreview = slitherPreviewObject.GetComponent<SlitherPreview>();
		}
	}

	private void UpdatePreview()
	{
		if (m_SlitherPreview != null)
		{
			m_SlitherPreview.SetSkinID(m_SkinID, m_PreviewAnimatingTime);
			m_PreviewAnimatingTime += Time.deltaTime;
		}
	}

	private void OnEnable()
	{
		// Marking dirty first makes the first Update after enabling rebuild the page, even when no
		// info change arrives.
		MarkDirty();
		LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
		InitializeSlitherPreview();

		m_AuditionReport = false;
		m_IsAuditionPlaying = false;
		m_SlitherPreviewTransform.gameObject.SetActive (true);
	}

	private void Start()
	{
		m_UnionInfo.gameObject.SetActive(false);
		m_InviteJoinUnionBtn.SetActive(false);
	}

	private void OnDisable()
	{
		LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
		m_IsAuditionPlaying = false;
	}

	/// <summary>
	/// Rebuilds every widget from one info object: the viewed player's when m_OtherPlayerID is
	/// non-zero, otherwise LocalPlayerDatabase.PlayerInfo. Controls for acting on another player
	/// are hidden for the local player, and own-space controls are hidden for others.
	/// </summary>
	private void UpdateContent()
	{
		GameMessages.HttpResponsePlayerInfo info = (m_OtherPlayerID != 0) ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;
		bool isLocalPlayer = (m_OtherPlayerID == 0);

		// Record
		bool showUploadAudio = ((info.mySpaceAudio != null) && (info.mySpaceAudio.uploadUrl != null) && (info.mySpaceAudio.uploadUrl.Contains("http")));

		m_AddIcon.gameObject.SetActive(isLocalPlayer);

		m_RecordBtn.SetActive(isLocalPlayer);
		// The red point tracks only whether audio exists, independent of isLocalPlayer.
		m_RecordRedPoint.SetActive(!showUploadAudio);

		// Update audition
		if (info.mySpaceAudio != null)
			m_AuditionNumTxt.text = info.mySpaceAudio.timeSec.ToString ();
		m_AuditionBtn.SetActive (showUploadAudio);

		// Skin
		GameMessages.SkinInfo skin = info.currentSkin;
		// The skin relation supplies the pendant, ornament, tail pipe and wing ids. The ornament
		// id is mapped through DropItemTable to its TypeId before it reaches the preview.
		GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(skin.skinID, info);
		m_HangWidgetID = skinRelation.pendantID;
		m_DecorationID = LocalResources.DropItemTable.Get(skinRelation.ornamentID).TypeId;
		m_SkinID = skin.skinID;
		m_TailPipeID = skinRelation.tailPipeID;
		m_WingsID = skinRelation.wingsID;
		// Update Preview
		m_SlitherPreview.SetSkinID(m_SkinID, m_PreviewAnimatingTime);
		m_SlitherPreview.SlitherBody.SetHangWidget(m_HangWidgetID);
		m_SlitherPreview.SlitherBody.SetDecorationID(m_DecorationID);
		m_SlitherPreview.SlitherBody.SetTailPipeID(m_TailPipeID);
		m_SlitherPreview.SlitherBody.SetWingsID(m_WingsID);

		// Head
		m_Follow.text = StringUtility.FormatAmount(info.followNum);
		m_Fans.text = StringUtility.FormatAmount(info.fansNum);
		m_FlowersWeek.text = StringUtility.FormatAmount(info.flowerWeekNum);
		m_FlowersTotal.text = StringUtility.FormatAmount(info.flowerTotalNum);

		// Description
		m_Description.text = info.description;
		m_Description.interactable = isLocalPlayer;

		m_PlayNumTxt.text = Localization.PlayNumTxt + info.audioPlayNum.ToString ();
		m_VisitNumTxt.text = info.todaySpaceVisitorNum.ToString ();

		// Play, Watch, Join state
		int state = ((info.inGamePlayMode >= 0) && (info.inGamePlayMode != (int)GameMessages.GamePlayMode.JACKPOT)) ? 1 : 0;

		// Watch
		if (m_Watch != null)
		{
			m_Watch.gameObject.SetActive(!isLocalPlayer);
			m_Watch.State = state;
		}

		// Join
		if (m_Join != null)
		{
			m_Join.gameObject.SetActive(!isLocalPlayer);
			m_Join.State = state;
		}

		// Follow
		if (m_FollowStatus != null)
		{
			m_FollowStatus.gameObject.SetActive(!isLocalPlayer);
			// Handlers are reassigned on every rebuild, so each button holds one callback.
			// Following or sending a flower re-fetches relation counts, and only a flower also
			// refreshes the flower rank.
			m_FollowStatus.OnFollowStateChanged = () => UpdateRelationCount(false);
			m_FollowStatus.SetFollowInfo(m_OtherPlayerID, info.publicInfo.name);
		}

		// Flower
		if (m_FlowerButton != null)
		{
			m_FlowerButton.OnFlowerSent = () => UpdateRelationCount(true);
			m_FlowerButton.SetFlowerInfo(m_OtherPlayerID, info.publicInfo.name);
		}

		// Chat
		if (m_ChatButton != null)
		{
			m_ChatButton.SetActive(false);
		}

		// Red point for link account
		if (m_RedPointAccount != null)
		{
			m_RedPointAccount.gameObject.SetActive(false);
			// Shown only for logins on the DEMO_XSG platform whose local grade reaches the
			// settings limit. It always checks the local player, even when another player's space
			// is shown.
			if (LocalPlayerDatabase.LoginPlatformID == GameMessages.PlatformID.DEMO_XSG && 
				(LocalPlayerDatabase.PlayerInfo.publicInfo.grade >= LocalPlayerDatabase.Settings.redPointAccountGradeLimit))
			{
				m_RedPointAccount.gameObject.SetActive(true);
			}
		}
		
		// Account settings
		if (m_ChangeAccountNameButton != null)
		{
			m_ChangeAccountNameButton.gameObject.SetActive(isLocalPlayer);
			// activeSelf is true exactly when isLocalPlayer, so Show runs only on the own space.
			if (m_ChangeAccountNameButton.gameObject.activeSelf)
			{
				m_ChangeAccountNameButton.Show();
			}
		}

		// Account manage
		if (m_AccountButton != null)
		{
			// The account button needs both the own space and the DisableAccountAll bit being
			// clear in the settings.
			m_AccountButton.SetActive(isLocalPlayer && !TestFlag(GameMessages.AccountShowStatus.DisableAccountAll));
		}

		// Union
		int unionID = info.curUnionID;
		// Union info appears only when the shown player is in a union and their bestGrade reaches
		// m_OpenUnionGrade. For example, with curUnionID 5 and bestGrade 80 against 70, it shows.
		if (unionID > 0 && info.bestGrade >= m_OpenUnionGrade)
		{
			m_UnionIcon.sprite = SpriteSource.Inst.FindSprite( "UnionIcon_" + info.curUnionIcon );
			m_UnionName.text = info.curUnionName;
			m_UnionInfo.gameObject.SetActive(true);
			m_InviteJoinUnionBtn.gameObject.SetActive(false);
		}
		else
		{
			m_UnionInfo.gameObject.SetActive(false);
		}

		// The invite button needs the viewed player outside any union while the local player is in
		// one. On the own space, info is the local info, so unionID 0 and a local union can't both
		// hold, and the button stays hidden.
		if (unionID == 0 && LocalPlayerDatabase.PlayerInfo.curUnionID > 0 && info.bestGrade >= m_OpenUnionGrade)
		{
			m_InviteJoinUnionBtn.gameObject.SetActive(true);
		}
		else
		{
			m_InviteJoinUnionBtn.gameObject.SetActive(false);
		}

		// Report that the own space was opened
		if (isLocalPlayer)
		{
			// Sent without waiting on every own-space rebuild, including rebuilds caused by player
			// info changes, not only on first open.
			GameMessages.HttpRequestOpenMySpace httpRequest = new GameMessages.HttpRequestOpenMySpace();
			GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase>(httpRequest);
			
			// SomeoneListenedToYourVoice
			if (MySpaceHome.SomeoneListenedToYourVoice > 0)
			{
				UILobby.Current.ShowTips(string.Format(Localization.SomeoneListenedToYourVoice, MySpaceHome.SomeoneListenedToYourVoice));
				MySpaceHome.SomeoneListenedToYourVoice = 0;
			}
		}
	}

	/// <summary>
	/// True when any bit of status is set in the settings mask; for example, a mask of 5 and a flag
	/// value of 4 gives 5 &amp; 4 = 4, so the result is true.
	/// </summary>
	private bool TestFlag(GameMessages.AccountShowStatus status)
	{
		return !((LocalPlayerDatabase.Settings.accountShowStatus & (int)status) == 0);
	}

	/// <summary>
	/// For another player, it fetches fresh counts, copies them into m_OtherPlayerInfo and re-marks
	/// the page dirty to redraw. For the local player, it asks LocalPlayerDatabase to refresh and
	/// only marks the flower panel, leaving this page's redraw to other triggers such as
	/// OnPlayerInfoChanged.
	/// </summary>
	private void UpdateRelationCount(bool updateFlowerRank)
	{
		if (m_OtherPlayerID != 0)
		{
			GameMessages.HttpRequestRelationCount httpRequestRelationCount = new GameMessages.HttpRequestRelationCount();
			httpRequestRelationCount.requestRoleID = m_OtherPlayerID;
			GameHttpManager.Inst.Send(httpRequestRelationCount, (GameMessages.HttpResponseRelationCount response) =>
			{
				m_OtherPlayerInfo.fansNum = response.fansNum;
				m_OtherPlayerInfo.followNum = response.followNum;
				m_OtherPlayerInfo.flowerTotalNum = response.flowerTotalNum;
				m_OtherPlayerInfo.flowerWeekNum = response.flowerWeekNum;
				m_OtherPlayerInfo.flowerSenderNum = response.flowerSenderNum;
				m_OtherPlayerInfo.flowerSenderWeekNum = response.flowerSenderWeekNum;

				if(updateFlowerRank)
				{ 
					m_FlowerPanel.MarkDirty();
				}
				MarkDirty();
			});
		}
		else
		{
			LocalPlayerDatabase.RefreshRelationCount(() => 
				{
					if(updateFlowerRank)
					{
						m_FlowerPanel.MarkDirty();
					}
				});
		}
	}

	/// <summary>
	/// The base stores id and info first, because UpdateContent and the handlers read
	/// m_OtherPlayerID and m_OtherPlayerInfo. It then pushes the player to the head and flower
	/// widgets and shows flower trends only on the own space (id 0).
	/// </summary>
	public override void UseOtherPlayerInfo(uint id, GameMessages.HttpResponsePlayerInfo info)
	{
		base.UseOtherPlayerInfo(id, info);
		m_PlayerInfoUI.UseOtherPlayerInfo((info != null) ? info.publicInfo : null, id);
		m_FlowerPanel.UseOtherPlayerInfo(id, info);
		m_FlowerPanel.OnFlowerRankChanged = () => UpdateRelationCount(false);
		m_FlowerTrends.SetActive(id == 0);
		MarkDirty();
	}

	public void CopyPlayerName()
	{
		GameMessages.HttpResponsePlayerInfo info = (m_OtherPlayerID != 0) ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;
		ClipboardTool.CopyToSystemClipboard(info.publicInfo.name);
		UILobby.Current.ShowTips(Localization.CopySuccess);
	}

	public void CopyPlayerRoleID()
	{
		// Id 0 falls back to the local login's role id, matching the own-space convention.
		ClipboardTool.CopyToSystemClipboard(((m_OtherPlayerID != 0) ? m_OtherPlayerID : LocalPlayerDatabase.LoginInfo.roleID).ToString());
		UILobby.Current.ShowTips(Localization.CopySuccess);
	}

	public void OnClickWitness()
	{
		ReportEnterFromEvent(GameMessages.Event.WITNESS);
		EnterMainGame.Inst.StartGame(m_OtherPlayerID, GameMessages.JoinType.JOIN_WITNESS);
	}

	public void OnClickJoinRoom()
	{
		ReportEnterFromEvent(GameMessages.Event.JOIN_ROOM);
		GameMessages.JoinType joinType = GameMessages.JoinType.JOIN_NORMAL;
		EnterMainGame.Inst.StartGame(m_OtherPlayerID, joinType);
	}

	public void ShowNotInGameTips()
	{
		GameMessages.HttpResponsePlayerInfo info = (m_OtherPlayerID != 0) ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;
		if(info != null && info.inGamePlayMode == (int)GameMessages.GamePlayMode.JACKPOT)
		{
			UILobby.Current.ShowTips(Localization.JackpotCantWatch);
		}
		else
		{
			UILobby.Current.ShowTips(Localization.TipsNotInGame);
		}
	}

	public void OnChangeDescription()
	{
		GameMessages.HttpResponsePlayerInfo info = (m_OtherPlayerID != 0) ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;
		// Only a changed text is sent. The callback writes info.description back into the field,
		// so the field ends up showing whatever the stored description holds when the callback
		// runs.
		if (info.description != m_Description.text)
		{
			LocalPlayerDatabase.ChangeDescription(m_Description.text, () =>
			{
				m_Description.text = info.description;
			});
		}
	}

	public void OnChangeAccountName()
	{
		if(m_ChangeAccountNameUI != null)
		{
			UILobby.Current.Popup (m_ChangeAccountNameUI);
		}
	}

	public void OnAccountManageClicked()
	{
		if (m_AccountManageUI != null)
		{
			UILobby.Current.GoToPage (m_AccountManageUI);
		}
	}

	/// <summary>
	/// Logs where the player came from, based on the component on the top page: social, ranks or
	/// witness pages each map to one flag. Any other page, or no page, reports nothing.
	/// </summary>
	private void ReportEnterFromEvent(GameMessages.Event e)
	{
		UIPage currentUIPage = UILobby.Current.GetTopStateCurrentPage();
		if(currentUIPage == null)
		{
			return;
		}
		if(currentUIPage.GetComponent<SocialUI>() != null)
		{
			LocalPlayerDatabase.ReportEvent(e, ((int)GameMessages.MyspaceFlag.FROM_FANSORFOLLOW).ToString(), string.Empty);
		}
		else if(currentUIPage.GetComponent<RanksUI>() != null)
		{
			LocalPlayerDatabase.ReportEvent(e, ((int)GameMessages.MyspaceFlag.FROM_RANK).ToString(), string.Empty);
		}
		else if(currentUIPage.GetComponent<WitnessUI>() != null)
		{
			LocalPlayerDatabase.ReportEvent(e, ((int)GameMessages.MyspaceFlag.FROM_VIEWER).ToString(), string.Empty);
		}
	}

	public void OnClickHeadIcon()
	{
		// Only the own space opens the head panel. If any owned head box is unseen, it saves all
		// owned ids as the seen list, for example "3|7|" for boxes 3 and 7, and switches the
		// current page's tab control to index 1.
		if (m_OtherPlayerID == 0) {
			UILobby.Current.GoToPage (m_HeadPanel);

			String headBoxIds = PlayerPrefs.GetString (LocalPlayerDatabase.LoginInfo.roleID + HasNewHeadBoxTips);
			bool hasNewHeadBox = false;
			String currentHeadBoxIds = string.Empty;
			foreach (var box in LocalPlayerDatabase.PlayerInfo.headBoxesOwned) {
				currentHeadBoxIds += box.id.ToString () + "|";
				if (!headBoxIds.Contains (box.id.ToString ())) {
					hasNewHeadBox = true;
				}
			}
			
			if (hasNewHeadBox) {
				PlayerPrefs.SetString (LocalPlayerDatabase.LoginInfo.roleID + HasNewHeadBoxTips, currentHeadBoxIds);

				UILobby.Current.CurrentPage().GetComponentInChildren<UITabPage>().SetSelectedTabIndex(1);
			} 
		}
	}

	/// <summary>
	/// record button clicked
	/// </summary>
	public void OnRecordClick()
	{
		bool isLocalPlayer = (m_OtherPlayerID == 0);
		if (isLocalPlayer) {
			ConfirmCtrl.Inst.ShowConfirmUI (GameMessages.ConfirmType.Recording, null, () => LocalPlayerDatabase.RefreshAssetsInfo());
		}
	}

	/// <summary>
	/// Auditions the click.
	/// </summary>
	public void OnAuditionClick()
	{
		// A second click while playing stops playback and returns without downloading again.
		if (m_IsAuditionPlaying) {
			m_AuditionBtn.GetComponent<SoundRecoder> ().StopPlaying ();
			m_IsAuditionPlaying = false;
			return;
		}  

		GameMessages.HttpResponsePlayerInfo info = (m_OtherPlayerID != 0) ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;
		bool showUploadAudio = ((info.mySpaceAudio != null) && (info.mySpaceAudio.uploadUrl != null) && (info.mySpaceAudio.uploadUrl.Contains("http")));
		if (showUploadAudio) {
			// Downloads the clip, then starts playback with a progress bar set to timeSec. Both
			// completion callbacks act only if playback is still flagged, so a manual stop won't
			// also reset the UI. Only the first callback clears m_AuditionReport, allowing another
			// report later.
			UploadVoiceManager.Inst.DownloadVoice (info.mySpaceAudio.uploadUrl, (byte[] data) =>
				{

					m_IsAuditionPlaying = true;
					m_AuditionBtn.GetComponent<PlayAudioProgress> ().Init (info.mySpaceAudio.timeSec);
					m_AuditionBtn.GetComponent<PlayAudioProgress> ().OnPlay ();
					m_AuditionBtn.GetComponent<SoundRecoder> ().PlayRecord (data, true, () => 
						{
							if (m_IsAuditionPlaying) {
								m_AuditionReport = false;
								m_IsAuditionPlaying = false;
								m_AuditionNumTxt.text = info.mySpaceAudio.timeSec.ToString ();
								m_AuditionBtn.GetComponent<PlayAudioProgress> ().OnStop ();
							}
						}, () =>
						{
							if (m_IsAuditionPlaying) {
								m_IsAuditionPlaying = false;
								m_AuditionNumTxt.text = info.mySpaceAudio.timeSec.ToString ();
								m_AuditionBtn.GetComponent<PlayAudioProgress> ().OnStop ();
							}
						}
						, Convert.ToUInt32 (info.mySpaceAudio.timeSec));

				}, () => 
				{
					m_AuditionNumTxt.text = info.mySpaceAudio.timeSec.ToString ();
					m_IsAuditionPlaying = false;
					UILobby.Current.ShowTips (Localization.VoiceLoadError);
				});

			// The report goes out right after the download starts, whether or not it succeeds, and
			// only for other players.
			if (m_OtherPlayerID != 0 && !m_AuditionReport) {
				m_AuditionReport = true;
				GameMessages.HttpRequestReportPlayAudio httpRequestPendantClick = new GameMessages.HttpRequestReportPlayAudio ();
				httpRequestPendantClick.audioRoleID = m_OtherPlayerID;
				GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase> (httpRequestPendantClick);
			}
		}
	}

	public void OnClickInviteJoinUnion()
	{
		// Sends the invite without waiting for a response and shows the success tip at once.
		if(m_OtherPlayerID != 0) // can't invite yourself
		{
			var request = new GameMessages.HttpRequestInviteJoinUnion ();
			request.playerID = m_OtherPlayerID;
			GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseInviteJoinUnion> (request);

			UILobby.Current.ShowTips (Localization.TipsUnionInviteSuccess);
		}
	}

}
