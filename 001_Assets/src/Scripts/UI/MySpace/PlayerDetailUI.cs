/*
 * Popup that shows another player's profile, photos and voice intro. SetInfo switches each action
 * button on or off from three things: whether the role is another real player, whether a game
 * scene exists, and how the popup was opened. It then asks the server for detail info. The reply
 * is cached in m_PlayerDetaiInfo and drives UpdatePhoto and UpdatePlayerDetaiInfo. Later page
 * flips, praise clicks and voice playback all read that cache at the page selector's current
 * number. m_LastRoleID holds the shown role for every later request.
 */
using UnityEngine;
using GameMessages;
using System;
using UnityEngine.UI;

// 查看玩家信息界面（和显示照片作为主要信息的界面）
public class PlayerDetailUI : MonoBehaviour
{
		#region member
		public PlayerInfoUI m_PlayerInfo;// 玩家信息

		public PlayerSpaceButton m_PlayerSpaceButton;// 个人空间按钮

		public PlayerSpaceButton m_PhotoSpaceButton;// 相片空间按钮

		public FollowStateItem m_FollowStateItem;// 关注状态状态

		public FlowerButton m_FlowerButton;// 送花按钮

		public UIPageSelector m_UIPageSelector;// 翻页控制
    
		public RemoteTexture m_RemoteTexture;// 相片

		public FollowChat m_FollowChatBtn;// 悄悄话按钮

		public GameObject m_EmptyPhotoText;// 没有照片的提示

		public ShieldChatButton m_ShieldChatButton;//屏蔽聊天按钮

		public TeamInviteButton m_TeamInviteButton;//组队邀请按钮

		public GameObject m_Audio;// 播放audio按钮

		public Text m_AuditionNumTxt;// 播放时长

		public Text m_PlayNumTxt;// 播放次数

		public GameObject m_PersonalitySignPlaceholder;// 个性签名占位符

		public Text m_PersonalitySignTxt;// 个性签名

		public GameObject m_Praised;// 被赞数

		public GameObject m_PrasiedIcon;// 被赞icon

		public Text m_PraisedTxt;// 被赞个数

		public UIStateItem m_WatchStates;//是否显示围观按钮
		/// <summary>
		/// Server detail reply for m_LastRoleID; null until a reply arrives and reset to null when
		/// the role changes, which OnPageChange checks before reading it.
		/// </summary>
		HttpResponsePlayerDetaiInfo m_PlayerDetaiInfo;
		/// <summary>
		/// Role currently shown; used by the detail request, the play report, the witness join, the
		/// self-praise check and the praise request.
		/// </summary>
		uint m_LastRoleID;
		/// <summary>
		/// Set after a play report is sent so one report goes out per playback cycle; OnDisable and
		/// a normally finished playback clear it again.
		/// </summary>
		bool m_AuditionReport;
		/// <summary>
		/// True from the moment a downloaded recording starts playing until it is stopped, ends,
		/// fails or the popup is disabled; while true, a click stops playback instead of starting
		/// it.
		/// </summary>
		bool m_IsAuditionPlaying;
		/// <summary>
		/// Whether the local player already praised the photo on the current page; kept in step
		/// with isPraised for that page.
		/// </summary>
		bool m_IsPraised;
		#endregion

		/// <summary>
		/// Sets the info.查看玩家相关信息（需要在切换到PlayerDetail界面之前调用）
		/// </summary>
		/// <param name="info">玩家信息</param>
		/// <param name="roleID">玩家ID</param>
		/// <param name="isNpc">是否为NPC</param>
		/// <param name="type">打开类型</param>
		public void SetInfo (GameMessages.PlayerPublicInfo info, uint roleID, bool isNpc, OpenPlayerPublicType type = OpenPlayerPublicType.None, int unionID=0,string unionIcon = "", string unionName = "")
		{
				// Only a different role drops the cached detail, so reopening for the same role
				// keeps the earlier reply until the new request returns.
				if (roleID != m_LastRoleID) {
						m_LastRoleID = roleID;
						m_PlayerDetaiInfo = null;
				}
        // Set on/off button
        bool isSelf = roleID != LocalPlayerDatabase.LoginInfo.roleID && !isNpc;
        bool isInGame = InGameScene.Inst != null;

				// isSelf is true only for a real other player: a role id different from the
				// logged-in one and not an NPC. It gates the follow, chat-block, team-invite,
				// flower and space buttons.
				m_FollowStateItem.gameObject.SetActive (isSelf);
				m_FollowStateItem.SetFollowInfo (roleID, info.name, false);

				// Space buttons show only for another player outside a game scene, not when opened
				// for sending flowers, and not while the team connection is open.
				bool showPlayerSpace = isSelf && !isInGame && type != OpenPlayerPublicType.SendFlower && !GameTeamNetManager.Inst.IsConnected;
        
				// 屏蔽聊天按钮
				m_ShieldChatButton.gameObject.SetActive (isSelf && !isInGame && type == OpenPlayerPublicType.ChatStatusTips);
				m_ShieldChatButton.SetShielChatInfo (roleID);
				m_ShieldChatButton.SetShieldButtonState ();

        // 组队邀请按钮
        m_TeamInviteButton.gameObject.SetActive(isSelf && !isInGame && type == OpenPlayerPublicType.ChatStatusTips 
            && LocalPlayerDatabase.PlayerInfo.publicInfo.grade >= LocalPlayerDatabase.Settings.teamplayUnlockGrade);
			// The team-invite button above also needs the local player's grade to reach the
			// team-play unlock grade; its info is set even when it stays hidden.
			m_TeamInviteButton.SetPublicInfo (info, roleID);

				// 悄悄话按钮
				m_FollowChatBtn.SetFollowInfo (roleID, isNpc);
				// Whisper click: reuses the stored conversation with this role or creates an empty
				// one, registers and selects it, closes this popup, then opens relay chat in
				// private mode.
				m_FollowChatBtn.OnClickedBtn = () => {
						PeerConversationData conversation = GameIRCPeerManager.instance.peerConversationStore.peerConversations.Find (x => x.roleID == roleID) ?? new PeerConversationData (roleID, info, new System.Collections.Generic.List<ConversationMessageData> ());
						GameIRCPeerManager.instance.AddPeerConversation (conversation);
						GameIRCPeerManager.instance.selectedPeerConversation = conversation;
						GetComponent<UIPopup> ().GoBack ();
						RelayChatButton.Inst.OnButtonClicked ();
						RelayChatButton.Inst.ChangeChannel (ChannelMode.Private);
				};

				// Flower button: other players only, and either inside a game scene or when opened
				// for sending flowers.
				m_FlowerButton.gameObject.SetActive (isSelf && (isInGame || type == OpenPlayerPublicType.SendFlower));
				m_FlowerButton.SetFlowerInfo (roleID, info.name, false);

				// Set info
				m_PlayerInfo.UseOtherPlayerInfo (info, roleID);
				// Set page button				
				
				m_PlayerSpaceButton.gameObject.SetActive (showPlayerSpace);
				m_PlayerSpaceButton.SetPlayerID (roleID, -1, info);
				// Both space buttons close this popup on click; the photo one first records the
				// current photo index for the photo page.
				m_PlayerSpaceButton.OnClickedSpace = ()=>{OnPlayerSpaceButtonClicked(false);};
				
				m_PhotoSpaceButton.gameObject.SetActive (showPlayerSpace);
				m_PhotoSpaceButton.SetPlayerID (roleID, -1, info);
				m_PhotoSpaceButton.OnClickedSpace = ()=>{OnPlayerSpaceButtonClicked(true);};
				
				// Other
				m_UIPageSelector.gameObject.SetActive (false);
				// Clears paging, photo and empty hint until the detail reply arrives, so the
				// previous player's photo is not left on screen.
				m_RemoteTexture.SetTexture (null, null);
				m_EmptyPhotoText.SetActive (false);

				RequestPlayerDetaiInfo ();
		}
		/// <summary>
		/// 获取玩家附加信息
		/// </summary>
		void RequestPlayerDetaiInfo ()
		{
				// The reply replaces the cache and refreshes photos before text; it is stored
				// without checking that it still matches m_LastRoleID.
				HttpRequestPlayerDetaiInfo request = new HttpRequestPlayerDetaiInfo ();
				request.requestRoleID = m_LastRoleID;
				GameHttpManager.Inst.Send (request, 
                        delegate(HttpResponsePlayerDetaiInfo response) {
					m_PlayerDetaiInfo = response;
					UpdatePhoto ();
					UpdatePlayerDetaiInfo ();
				},null
				);
		}
		/// <summary>
		/// Disabling forgets any playback and hides the audio button, and lets the next opening
		/// send a play report again.
		/// </summary>
		void OnDisable ()
		{
				m_IsAuditionPlaying = false;
				m_AuditionReport = false;
				m_Audio.SetActive (false);
		}
		void OnPlayerSpaceButtonClicked (bool isPhoto)
		{
				if (isPhoto) {
						// The selector counts pages from 1 and the photo page from 0, so page 3
						// becomes index 2.
						MyPhotoUI.TargetSelectedIndex = m_UIPageSelector.CurrentNum - 1;
				}
				GetComponent<UIPopup> ().GoBack ();
		}


		// UpdatePlayerDetaiInfo
		void UpdatePlayerDetaiInfo ()
		{
				// The audio button shows only when an upload URL exists and contains "http"; a
				// null audio entry or a URL without it keeps the button hidden.
				bool auditionState = false;
				if (m_PlayerDetaiInfo.mySpaceAudio != null)
						if (m_PlayerDetaiInfo.mySpaceAudio.uploadUrl != null) {
								if (m_PlayerDetaiInfo.mySpaceAudio.uploadUrl.Contains ("http"))
										auditionState = true;
						}
				if (m_PlayerDetaiInfo.mySpaceAudio != null)
						m_AuditionNumTxt.text = m_PlayerDetaiInfo.mySpaceAudio.timeSec.ToString ();
				// Play count is shown as the localized prefix followed by the number.
				m_PlayNumTxt.text = Localization.PlayNumTxt + m_PlayerDetaiInfo.audioPlayNum.ToString ();
				m_Audio.SetActive (auditionState);
				// The placeholder shows for a null or empty signature; the text is assigned either
				// way.
				m_PersonalitySignPlaceholder.SetActive (m_PlayerDetaiInfo.description == string.Empty || m_PlayerDetaiInfo.description == null);
				m_PersonalitySignTxt.text = m_PlayerDetaiInfo.description;

				// Watch state 0 for single, fever and snake play modes, state 1 for any other mode
				// value.
				if (m_PlayerDetaiInfo.gamePlayMode == (int)GameMessages.GamePlayMode.SINGLE || 
				    m_PlayerDetaiInfo.gamePlayMode == (int)GameMessages.GamePlayMode.FEVER_MODE ||
				    m_PlayerDetaiInfo.gamePlayMode == (int)GameMessages.GamePlayMode.SNAKE)
						m_WatchStates.State = 0;
				else				
						m_WatchStates.State = 1;	
		}

		// UpdatePhoto
		void UpdatePhoto ()
		{
				// Page count comes from iconURL's length. praisedTimes, fullURL and isPraised are
				// read at CurrentNum - 1, so with 3 photos and page 2 each reads entry 1, and each
				// array needs as many entries as iconURL.
				m_UIPageSelector.SetPageNum (1, m_PlayerDetaiInfo.iconURL.Length);
				if (m_PlayerDetaiInfo.iconURL.Length > 0) {
						m_Praised.SetActive(true);
						m_PraisedTxt.text = m_PlayerDetaiInfo.praisedTimes[m_UIPageSelector.CurrentNum - 1].ToString(); 
						m_UIPageSelector.gameObject.SetActive (true);
						m_RemoteTexture.SetTexture (m_PlayerDetaiInfo.fullURL [m_UIPageSelector.CurrentNum - 1], null);
						if (m_PlayerDetaiInfo.isPraised[m_UIPageSelector.CurrentNum - 1]) {
								m_IsPraised = true;
								m_PrasiedIcon.GetComponent<UIStateImage>().State=1;
						} else {
								m_IsPraised = false;
								m_PrasiedIcon.GetComponent<UIStateImage>().State=0;
						}
				} else {
						// No photos: hides the praise count and shows the empty-photo hint.
						m_Praised.SetActive(false);
						m_RemoteTexture.SetTexture (null, null);
						m_EmptyPhotoText.SetActive (true);
				}
				// 只有一张照片时不显示页数
				if(m_PlayerDetaiInfo.iconURL.Length == 1)
						m_UIPageSelector.m_CurPageText.gameObject.SetActive(false);
				else
						m_UIPageSelector.m_CurPageText.gameObject.SetActive(true);
		}

		/// <summary>
		/// Page-change handler; does nothing before the detail reply is cached, then shows the
		/// praise count, photo and praise icon for the new page.
		/// </summary>
		public void OnPageChange ()
		{
				if (m_PlayerDetaiInfo == null)
						return;
				if (m_PlayerDetaiInfo.iconURL.Length > 0) {
						m_PraisedTxt.text = m_PlayerDetaiInfo.praisedTimes[m_UIPageSelector.CurrentNum - 1].ToString(); 
						m_RemoteTexture.SetTexture (m_PlayerDetaiInfo.fullURL [m_UIPageSelector.CurrentNum - 1], null);
						if (m_PlayerDetaiInfo.isPraised[m_UIPageSelector.CurrentNum - 1]) {
								m_IsPraised = true;
								m_PrasiedIcon.GetComponent<UIStateImage>().State=1;
						} else {
								m_IsPraised = false;
								m_PrasiedIcon.GetComponent<UIStateImage>().State=0;
						}
				} else {
						m_RemoteTexture.SetTexture (null, null);
				}
		}

		/// <summary>
		/// 播放玩家的AudioRecord
		/// </summary>
		public void OnAuditionClick ()
		{
				// A click while playing stops the recording and returns without replaying it.
				if (m_IsAuditionPlaying) {// 如果正在播放，则停止播放录音
						m_Audio.GetComponent<SoundRecoder> ().StopPlaying ();
						m_IsAuditionPlaying = false;
						return;
				}

				// Same URL test as in UpdatePlayerDetaiInfo; with no valid URL a click does
				// nothing.
				bool auditionState = false;
				if (m_PlayerDetaiInfo.mySpaceAudio != null)
						if (m_PlayerDetaiInfo.mySpaceAudio.uploadUrl != null) {
								if (m_PlayerDetaiInfo.mySpaceAudio.uploadUrl.Contains ("http"))
										auditionState = true;
						}
				// http地址审核录音抢听
				if (auditionState) {
						// After download, the progress bar is started and the bytes played with
						// two end callbacks and the length in seconds as uint. Each callback acts
						// only while the playing flag is still set, so a manual stop is not
						// undone; only the first also clears the report flag.
						UploadVoiceManager.Inst.DownloadVoice (m_PlayerDetaiInfo.mySpaceAudio.uploadUrl, delegate(byte[] data) {
								m_IsAuditionPlaying = true;
								m_Audio.GetComponent<PlayAudioProgress> ().Init (m_PlayerDetaiInfo.mySpaceAudio.timeSec);
								m_Audio.GetComponent<PlayAudioProgress> ().OnPlay ();
								m_Audio.GetComponent<SoundRecoder> ().PlayRecord (data, true, delegate() {
										if (m_IsAuditionPlaying) {
												m_AuditionReport = false;
												m_IsAuditionPlaying = false;
												m_AuditionNumTxt.text = m_PlayerDetaiInfo.mySpaceAudio.timeSec.ToString ();
												m_Audio.GetComponent<PlayAudioProgress> ().OnStop ();
										}
								}, delegate() {
										if (m_IsAuditionPlaying) {
												m_IsAuditionPlaying = false;
												m_AuditionNumTxt.text = m_PlayerDetaiInfo.mySpaceAudio.timeSec.ToString ();
												m_Audio.GetComponent<PlayAudioProgress> ().OnStop ();
										}
								}, System.Convert.ToUInt32 (m_PlayerDetaiInfo.mySpaceAudio.timeSec));
						},delegate() {
								m_IsAuditionPlaying = false;
								UILobby.Current.ShowTips(Localization.VoiceLoadError);
								m_AuditionNumTxt.text = m_PlayerDetaiInfo.mySpaceAudio.timeSec.ToString ();
								m_Audio.GetComponent<PlayAudioProgress> ().OnStop ();
						});

						// 临时审核专用
						if (!m_AuditionReport) {
								m_AuditionReport = true;
								HttpRequestReportPlayAudio request = new HttpRequestReportPlayAudio ();
								request.audioRoleID = m_LastRoleID;
								GameHttpManager.Inst.SendNoWait<HttpResponseBase> (request);
						}
				}
		}

		//点击进入围观按钮
		public void OnClickWitness ()
		{
				// Joins the shown role's game as a witness.
				EnterMainGame.Inst.StartGame (m_LastRoleID, JoinType.JOIN_WITNESS);
		}

		public void PraisedPhoto ()
		{
				//判断是否为自己
				if (m_LastRoleID == LocalPlayerDatabase.LoginInfo.roleID) {
						UILobby.Current.ShowTips (Localization.TipsPhtotPraisedSelf);
						return;
				}
				//判断是否之前赞过
				if (m_IsPraised) {
						UILobby.Current.ShowTips (Localization.TipsPhotoHadPraised);
						return;
				}
				// 赞客户端
				m_PrasiedIcon.GetComponent<UIStateImage>().State=1;
				int p = (m_PlayerDetaiInfo.praisedTimes[m_UIPageSelector.CurrentNum - 1] += 1);
				m_PraisedTxt.text = p.ToString();
				m_IsPraised = (m_PlayerDetaiInfo.isPraised[m_UIPageSelector.CurrentNum - 1] = true);

				//赞服务器
				SendPhotoOperateMsg (m_PlayerDetaiInfo.id [m_UIPageSelector.CurrentNum - 1], m_LastRoleID, 2, null);
		}

		/// <summary>
		/// Sends the operate request and discards the returned callback handle.
		/// </summary>
		void SendPhotoOperateMsg (int selectedPhotoID, uint playerID, int operateType, Delegates.VoidCallback onSuccess = null)
		{
				SendPhotoOperate (selectedPhotoID, playerID, operateType, onSuccess);
		}

		/// <summary>
		/// The response handler only logs at normal debug level; onSuccess is handed to the HTTP
		/// manager unchanged.
		/// </summary>
		GameAsyncCallback SendPhotoOperate (int stickPhotoId, uint otherPlayerId, int type, Delegates.VoidCallback onSuccess = null)
		{
				HttpRequesrPhotoOperate request = new HttpRequesrPhotoOperate ();
				request.stickPhotoId = stickPhotoId;
				request.otherPlayerId = otherPlayerId;
				request.type = type;
				return GameHttpManager.Inst.Send (request, 
                        delegate(HttpResponsePhotoOperate response) {
					if (Debugger.IsNormalLevel) {
							Debugger.Log ("SendPhotoOperate");
					}
				}, onSuccess
				);
		}

		/// <summary>
		/// 没有时弹出Tips
		/// </summary>
		public void ShowNotInGameTips ()
		{
				UILobby.Current.ShowTips (Localization.TipsNotInGame);
		}
}
