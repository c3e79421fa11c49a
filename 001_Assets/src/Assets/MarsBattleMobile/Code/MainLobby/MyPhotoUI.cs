/*
 * Shows a player's photo album, either the local player's own or another player's, as a row of
 * thumbnail buttons plus a large view of the selected photo. The buttons shown depend on whose
 * album it is and on the photo's review state. UseOtherPlayerInfo marks the page dirty, and Update
 * then sends one photo-list request. Its response is stored in m_PhotoList; UpdateContent rebuilds
 * the thumbnails from it, and OnItemClicked applies the selection to the detail view and the
 * action buttons. Most actions (praise, move first, delete, upload) call MarkDirty on success, so
 * the list is fetched again on a later frame. Static fields carry notification counters, a
 * one-shot selection target and the set of photos already reported as viewed, shared across
 * instances.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MyPhotoUI : MySpaceTabPage
{
	/// <summary>
	/// Per-thumbnail template settings. UpdateContent writes each photo's URL and state markers
	/// into these objects just before cloning m_Template.
	/// </summary>
	[Serializable]
	public struct ItemParams
	{
		public UISelectableButton m_Template;
		public RemoteTexture m_Icon;
		public GameObject m_StateInReview;
		public GameObject m_StateReviewRejected;
		public GameObject m_StateActiveIcon;
	}

	public ItemParams m_ItemParams;
	public Transform m_ItemContainer;

	public GameObject m_Empty;
	public GameObject m_NotEmpty;

	public RemoteTexture m_Photo;
	public GameObject m_StateInReview;

	public GameObject m_StateReviewRejected;
	public GameObject m_StateReviewSetAsIcon;
	public GameObject m_StateActiveIcon;
	public Text m_NumText;
	public GameObject m_AddPhotoButton;

	public GameObject m_TopPanelButton;
	public GameObject m_TopButtonPanel;

	public GameObject m_PrasiedButton;
	public GameObject m_ScanedButtom;

	public GameObject m_PrasiedIcon;
	public GameObject m_PrasiedEffect;

	public GameObject m_SetAsIconButton;
	public GameObject m_AlwaysFirstButton;
	public GameObject m_DeleteButton;
	public GameObject m_ReportButton;

	public GameObject m_Tips;
	public GameObject m_RedPointTips;
	public ReportBoxUI m_ReportBoxUI;

	/// <summary>
	/// Pending notification counts. The next UpdateContent for the local player's own album shows
	/// each positive count as a tip and then resets it to zero.
	/// </summary>
	public static int SomeoneHasBrowsedYourPhotos = 0;
	public static int SomeonePraisedYourPicture = 0;

	public int UploadPhotoLimitSize;

	/// <summary>
	/// OnAddPhotoClicked blocks adding when the list holds more than this minus one. With 20, a
	/// list of 20 photos is refused, so at most 20 can exist.
	/// </summary>
	public int m_PhotoReachedNum = 20;

	/// <summary>
	/// Full URLs of other players' photos for which a view (operate type 1) was sent. Because the
	/// set is static, it is shared by all instances and survives disable, so each photo is reported
	/// once while the set lives.
	/// </summary>
	private static HashSet<string> ViewedPhotos = new HashSet<string>();

	private List<UISelectableButton> m_Items = new List<UISelectableButton>();

	/// <summary>
	/// Index into m_Items and into every parallel array of m_PhotoList. The action handlers below
	/// read it to pick the photo they act on.
	/// </summary>
	private int m_SelectedIndex = 0;
	private int m_SelectedPhotoID = 0;

	/// <summary>
	/// Collapses any number of MarkDirty calls within a frame into a single list request in Update.
	/// </summary>
	private bool m_Dirty = false;
	private bool m_TopButtonOpen = false;

	private bool m_IsPraised = false;

	/// <summary>
	/// One-shot selection for the next rebuild. UpdateContent copies it into m_SelectedIndex and
	/// resets it to -1, meaning "none".
	/// </summary>
	public static int TargetSelectedIndex = -1;

	/// <summary>
	/// After the base call records the player, SetState toggles the owner and visitor buttons, and
	/// MarkDirty schedules the list fetch for the next Update.
	/// </summary>
	public override void UseOtherPlayerInfo(uint id, GameMessages.HttpResponsePlayerInfo info) {
		base.UseOtherPlayerInfo(id, info);
		SetState();
		MarkDirty();
	}

	/// <summary>
	/// Subscribes to both picker events, paired with the unsubscribes in OnDisable so repeated
	/// enabling does not stack handlers.
	/// </summary>
	void OnEnable()
	{
		AndroidImagePicker.OnImageLoad += OnImageLoad;
		IOSImagePicker.OnImageLoad += OnImageLoad;
		SetDefaultState();
	}

	/// <summary>
	/// Destroys all thumbnails. They come back only when a later photo-list response is rebuilt by
	/// UpdateContent.
	/// </summary>
	void OnDisable()
	{
		m_Photo.gameObject.SetActive(false);

		AndroidImagePicker.OnImageLoad -= OnImageLoad;
		IOSImagePicker.OnImageLoad -= OnImageLoad;

		for (int i = 0; i < m_Items.Count; i++)
		{
			UnityEngine.Object.Destroy(m_Items[i].gameObject);
		}

		m_Items.Clear();
	}

	void Update()
	{
		if (m_Dirty)
		{
			RequestPhotoList();
			m_Dirty = false;
		}
	}

	private void MarkDirty()
	{
		m_Dirty = true;
	}

	private void RequestPhotoList()
	{
		// requestRoleID is left at its default when viewing the own album.
		GameMessages.HttpRequestPhotoList msg = new GameMessages.HttpRequestPhotoList();

		if (IsOtherPlayer)
		{
			msg.requestRoleID = m_OtherPlayerID;
		}

		GameHttpManager.Inst.Send<GameMessages.HttpResponsePhotoList>(msg, OnHttpPhotoList);
	}

	private GameMessages.HttpResponsePhotoList m_PhotoList;
	private GameMessages.HttpResponseStartUploadPhoto m_UploadPhotoInfo;

	/// <summary>
	/// Replaces the stored list. Every later index lookup by the action handlers reads this
	/// response.
	/// </summary>
	private void OnHttpPhotoList(GameMessages.HttpResponsePhotoList msg)
	{
		m_PhotoList = msg;
		UpdateContent();
	}

	/// <summary>
	/// Rebuilds the thumbnails from scratch, then reapplies the selection. With no stored list, it
	/// stops after clearing.
	/// </summary>
	private void UpdateContent()
	{
		for (int i = 0; i < m_Items.Count; i++)
		{
			UnityEngine.Object.Destroy(m_Items[i].gameObject);
		}

		m_Items.Clear();

		if (m_PhotoList == null)
		{
			return;
		}

		GameMessages.HttpResponsePlayerInfo playerInfo = IsOtherPlayer ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;
		string icon = IsOtherPlayer ? playerInfo.publicInfo.icon : LocalPlayerDatabase.PlayerInfo.publicInfo.icon;
		// The red-point tip appears only when the album has no photos.
		m_RedPointTips.SetActive(m_PhotoList.iconURL.Length == 0);


		// iconURL, reviewState, id, fullURL, praisedTimes, scanedTimes and isPraised are read as
		// parallel arrays sharing index i.
		for (int i = 0; i < m_PhotoList.iconURL.Length; i++)
		{
			string url = m_PhotoList.iconURL[i];
			int reviewState = m_PhotoList.reviewState[i];

			m_ItemParams.m_Icon.m_URL = url;

			if (m_ItemParams.m_StateInReview != null)
			{
				m_ItemParams.m_StateInReview.SetActive(reviewState == 0);
			}

			if (m_ItemParams.m_StateReviewRejected != null)
			{
				m_ItemParams.m_StateReviewRejected.SetActive(reviewState == 1);
			}

			if (m_ItemParams.m_StateActiveIcon != null)
			{
				m_ItemParams.m_StateActiveIcon.SetActive(url == icon);
			}

			UISelectableButton dup = UnityEngine.Object.Instantiate<UISelectableButton>(m_ItemParams.m_Template);
			// The loop variable is copied so each click lambda captures its own index instead of
			// the shared variable i.
			int idx = i;
			dup.transform.SetParent(m_ItemContainer, false);
			dup.gameObject.SetActive(true);

			dup.onButtonClicked.AddListener(() => OnItemClicked(idx));

			m_Items.Add(dup);
		}


		if (TargetSelectedIndex != -1)
		{
			m_SelectedIndex = TargetSelectedIndex;
			TargetSelectedIndex = -1;
		}


		// The index is clamped after removals. For example, with index 4 selected and a 5-photo
		// list shrinking to 4, it becomes 3. With no items the index is left as is, and
		// OnItemClicked takes the empty branch.
		if (m_Items.Count > 0)
		{
			m_SelectedIndex = Mathf.Clamp(m_SelectedIndex, 0, m_Items.Count - 1);
		}

		// Runs even with zero items, so the empty and not-empty panels are toggled correctly.
		OnItemClicked(m_SelectedIndex);
		if (!IsOtherPlayer)
		{

			if(SomeoneHasBrowsedYourPhotos > 0)
			{
				UILobby.Current.ShowTips(string.Format(Localization.SomeoneHasBrowsedYourPhotos,SomeoneHasBrowsedYourPhotos));
				SomeoneHasBrowsedYourPhotos = 0;
			}
			if (SomeonePraisedYourPicture > 0)
			{
				UILobby.Current.ShowTips(string.Format(Localization.SomeonePraisedYourPhotos, SomeonePraisedYourPicture));
				SomeonePraisedYourPicture = 0;
			}
		}
		
	}


	/// <summary>
	/// Marks one thumbnail selected and fills the detail view, counters and action buttons from
	/// m_PhotoList at idx. Any idx at or beyond the item count shows the empty panel instead.
	/// </summary>
	private void OnItemClicked(int idx)
	{
		GameMessages.HttpResponsePlayerInfo playerInfo = m_OtherPlayerID != 0 ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;

		for (int i = 0; i < m_Items.Count; i++)
		{
			m_Items[i].Select(i == idx);
		}

		

		string icon = m_OtherPlayerID != 0 ? playerInfo.publicInfo.icon : LocalPlayerDatabase.PlayerInfo.publicInfo.icon;

		if (idx < m_Items.Count)
		{
			int reviewState = m_PhotoList.reviewState[idx];
			string url = m_PhotoList.iconURL[idx];
			m_SelectedPhotoID = m_PhotoList.id[idx];

			if (m_StateInReview != null)
			{
				m_StateInReview.SetActive(reviewState == 0);
			}

			if (m_StateReviewRejected != null)
			{
				m_StateReviewRejected.SetActive(reviewState == 1);
			}

			if (m_StateReviewSetAsIcon != null)
			{
				// Review state 0 shows the in-review marker and 1 the rejected marker. The
				// set-as-icon hint appears for state 2 only when the photo is not already the
				// icon.
				m_StateReviewSetAsIcon.SetActive(reviewState == 2 && url != icon);
			}

			if (m_StateActiveIcon != null)
			{
				m_StateActiveIcon.SetActive(url == icon);
			}

			// The position is shown 1-based. For example, idx 0 of 5 items formats with 1 and 5.
			m_NumText.text = string.Format(Localization.PhotoNumFormat, idx + 1, m_Items.Count);

			//是否显示点赞和浏览
			m_PrasiedButton.SetActive(reviewState == 2);
			m_ScanedButtom.SetActive(reviewState == 2);

			// Photos in state 0 or 1 offer only Delete. State 2 photos on the own album offer
			// set-as-icon (if not already the icon), move-first (if not already first) and delete.
			if (reviewState == 1 || reviewState == 0)
			{
				m_SetAsIconButton.SetActive(false);
				m_AlwaysFirstButton.SetActive(false);
				m_DeleteButton.SetActive(true);
			}
			else
			{
				m_SetAsIconButton.SetActive(!IsOtherPlayer && url != icon);
				m_AlwaysFirstButton.SetActive(!IsOtherPlayer && idx > 0);
				m_DeleteButton.SetActive(!IsOtherPlayer);
			}

			if (m_PrasiedButton.activeSelf && m_ScanedButtom.activeSelf)
			{
				m_PrasiedButton.GetComponentInChildren<Text>().text = StringUtility.FormatAmount(m_PhotoList.praisedTimes[idx]);
				// The view count is shown as at least 1, so a server count of 0 displays as 1.
				m_ScanedButtom.GetComponentInChildren<Text>().text = StringUtility.FormatAmount(Mathf.Max(1, m_PhotoList.scanedTimes[idx]));
			}

			if (IsOtherPlayer)
			{
				if (m_PhotoList.isPraised[idx])
				{
					m_IsPraised = true;
					m_PrasiedIcon.GetComponent<UIStateImage>().State = 1;
				}
				else
				{
					m_IsPraised = false;
					m_PrasiedIcon.GetComponent<UIStateImage>().State = 0;
				}
				
			}

			// Sends the view operation only the first time a full URL is seen by this process.
			if (IsOtherPlayer && !ViewedPhotos.Contains(m_PhotoList.fullURL[idx]))
			{
				ViewedPhotos.Add(m_PhotoList.fullURL[idx]);
				SendPhotoOperateMsg(m_SelectedPhotoID, m_OtherPlayerID, 1);
			}
			
			m_Photo.SetTexture(m_PhotoList.fullURL[idx]);
			m_Photo.gameObject.SetActive(true);
			m_NotEmpty.SetActive(true);
			m_Empty.SetActive(false);
		}
		else
		{
			m_NotEmpty.SetActive(false);
			m_Empty.SetActive(true);
		}

		m_SelectedIndex = idx;
	}

	/// <summary>
	/// Crops the picked image, scales the crop to the full-size limit, then scales that result down
	/// to the preview size. Both results are uploaded.
	/// </summary>
	private void OnImageLoad(string imgPath, Texture2D tex)
	{
		Texture2D crop = TextureUtility.CropTexture(tex, 1);
		Texture2D large = TextureUtility.RescaleAndKeepAspect(crop, GameSettings.Inst.m_PhotoMaxResolution);
		Texture2D small = TextureUtility.RescaleAndKeepAspect(large, GameSettings.Inst.m_PhotoPreviewResolution);

		int uploadPhotoSize = Mathf.Max(tex.width, tex.height);
		// Uploads when the longer side of the picked image exceeds UploadPhotoLimitSize. Otherwise
		// a yes/no box offers to pick again through OnAddPhotoClicked.
		if (tex != null && uploadPhotoSize > UploadPhotoLimitSize)
		{
			UploadPhoto(small, large, () => UILobby.Current.ShowTips(Localization.TipsPhotoUploaded));
		}
		else
		{
			//if not reasonable, warn people and ask them if they want to upload
			string sizeAlertMsg = string.Format(Localization.UploadPhotoSizeWarning, UploadPhotoLimitSize, UploadPhotoLimitSize);
			UILobby.Current.ShowMessageBoxYesNo(sizeAlertMsg, Localization.ReUpLoadPhoto, Localization.MsgBoxCancel, Localization.MsgBoxTitle, OnAddPhotoClicked, null, true);
		}
	}

	private void OnError(string err)
	{
		Debugger.LogWarning("ImagePicker:" + err);
	}

	private bool IsOtherPlayer
	{
		get
		{
			// A nonzero m_OtherPlayerID means another player's album. Zero means the local
			// player's.
			return m_OtherPlayerID != 0;
		}
	}

	/// <summary>
	/// Resets the selection and hides all action controls. The top panel is collapsed to scale zero
	/// to match m_TopButtonOpen being false.
	/// </summary>
	private void SetDefaultState()
	{
		m_SelectedPhotoID = 0;
		m_SelectedIndex = 0;

		m_SetAsIconButton.SetActive(false);
		m_AlwaysFirstButton.SetActive(false);
		m_DeleteButton.SetActive(false);
		m_ReportButton.SetActive(false);

		m_TopButtonOpen = false;

		m_ItemParams.m_Template.gameObject.SetActive(false);
		m_NotEmpty.SetActive(false);
		m_Empty.SetActive(false);
		m_AddPhotoButton.SetActive(false);
		m_Tips.SetActive(false);

		m_IsPraised = false;
		m_TopButtonPanel.transform.localScale = Vector3.zero;
		m_PrasiedIcon.GetComponent<UIStateImage>().State = 0;
	}

	private void SetState()
	{
		m_AddPhotoButton.SetActive(!IsOtherPlayer);
		m_ReportButton.SetActive(IsOtherPlayer);
		m_SetAsIconButton.SetActive(!IsOtherPlayer);
		m_AlwaysFirstButton.SetActive(!IsOtherPlayer);
		m_DeleteButton.SetActive(!IsOtherPlayer);
		m_ReportButton.SetActive(IsOtherPlayer);
		m_Tips.SetActive(!IsOtherPlayer);
	}

	/// <summary>
	/// Flips the top panel between shown and hidden with 0.2 s scale and fade tweens. Each action
	/// handler below calls it first.
	/// </summary>
	public void OnClikTopButtonPanel()
	{
		
		if (!m_TopButtonOpen)
		{
			DG.Tweening.ShortcutExtensions.DOScale(m_TopButtonPanel.transform, 1, 0.2f);
			DG.Tweening.ShortcutExtensions46.DOFade(m_TopButtonPanel.GetComponent<CanvasGroup>(), 1, 0.2f);
		}
		else
		{
			DG.Tweening.ShortcutExtensions.DOScale(m_TopButtonPanel.transform, 0, 0.2f);
			DG.Tweening.ShortcutExtensions46.DOFade(m_TopButtonPanel.GetComponent<CanvasGroup>(), 0, 0.2f);

		}
		m_TopButtonOpen = !m_TopButtonOpen;

	}

	public void OnSetAsPlayerIcon()
	{
		OnClikTopButtonPanel();
		ChangeIcon(m_PhotoList.id[m_SelectedIndex], () => UILobby.Current.ShowTips(Localization.TipsIconChanged));
	}

	public void OnDeleteClicked()
	{
		OnClikTopButtonPanel();

		// Chooses a different warning when the photo being deleted is the current player icon.
		string msg = m_PhotoList.iconURL[m_SelectedIndex] == LocalPlayerDatabase.PlayerInfo.publicInfo.icon ? Localization.MsgBoxDeletePhotoAsIcon : Localization.MsgBoxDeletePhoto;

		UILobby.Current.ShowMessageBoxYesNo(
			msg,
			Localization.MsgBoxDelete,
			Localization.MsgBoxCancel,
			Localization.MsgBoxTitle,
			() => DeletePhoto(m_PhotoList.id[m_SelectedIndex], () => UILobby.Current.ShowTips(Localization.TipsPhotoDeleted)),
			null,
			true);
	}

	public void OpenReportBoxUI()
	{
		
		OnClikTopButtonPanel();
		ReportBoxUI.ShowReportBoxUI(m_ReportBoxUI, m_PhotoList.id[m_SelectedIndex], m_PhotoList.fullURL[m_SelectedIndex], m_OtherPlayerID);
	}

	public void SetPhotoAlwaysFirst()
	{
		OnClikTopButtonPanel();

		m_SelectedPhotoID = m_PhotoList.id[m_SelectedIndex];
		// Operate type 0 moves the selected photo to the front. On success, index 0 is set after
		// MarkDirty, so the refetch in a later Update selects the first slot.
		SendPhotoOperateMsg(m_SelectedPhotoID, m_OtherPlayerID, 0, () =>
			{
				MarkDirty();
		m_SelectedIndex = 0;
			});

	}
	/// <summary>
	/// Shows the praise locally first (effect, filled icon, count plus one), then sends operate
	/// type 2 and refetches on success. Praising is refused on the own album or when the photo is
	/// already praised.
	/// </summary>
	public void PraisedPhoto()
	{
		if (!IsOtherPlayer)
		{
			UILobby.Current.ShowTips(Localization.TipsPhtotPraisedSelf);
			return;
		}

		if (m_IsPraised)
		{
			UILobby.Current.ShowTips(Localization.TipsPhotoHadPraised);
			return;
		}

		

		//点赞动画加赞数
		Instantiate<GameObject>(m_PrasiedEffect, m_PrasiedButton.transform, false);
		m_PrasiedIcon.GetComponent<UIStateImage>().State = 1;
		int times = m_PhotoList.praisedTimes[m_SelectedIndex] + 1;
		m_PrasiedButton.GetComponentInChildren<Text>().text = times.ToString();
		m_IsPraised = true;
		SendPhotoOperateMsg(m_SelectedPhotoID, m_OtherPlayerID, 2,MarkDirty);
		
	}

	/// <summary>
	/// Thin wrapper that discards the async handle returned by SendPhotoOperate.
	/// </summary>
	private void SendPhotoOperateMsg(int selectedPhotoID, uint playerID, int operateType, Delegates.VoidCallback onSuccess = null)
	{
		SendPhotoOperate(selectedPhotoID, playerID, operateType, onSuccess);
	}

	/// <summary>
	/// The types used in this class are 0 (move first), 1 (view) and 2 (praise). The response
	/// handler only logs, and onSuccess is handed to the HTTP manager.
	/// </summary>
	private GameMessages.GameAsyncCallback SendPhotoOperate(int stickPhotoId, uint otherPlayerId, int type, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequesrPhotoOperate msg = new GameMessages.HttpRequesrPhotoOperate();
		msg.stickPhotoId = stickPhotoId;//for 0 = setupPhotoFirst
		msg.otherPlayerId = otherPlayerId;
		msg.type = type;

		return GameHttpManager.Inst.Send<GameMessages.HttpResponsePhotoOperate>(msg, (response) =>{
			if(Debugger.IsNormalLevel){
				Debugger.Log("SendPhotoOperate");
			}
		}, onSuccess);
	}


	private GameMessages.GameAsyncCallback ChangeIcon(int id, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.HttpRequestChangePlayerIcon msg = new GameMessages.HttpRequestChangePlayerIcon();
		msg.id = id;

		// On response, OnHttpChangeIcon updates the cached icon and rebuilds the list before
		// onSuccess shows its tip.
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(msg, (response) => OnHttpChangeIcon(id), onSuccess, onFailure);
	}

	/// <summary>
	/// A four-step sequence: start the upload, send the preview JPEG, send the full JPEG, then end
	/// the upload. Each step is a lambda, so m_UploadPhotoInfo is read when that step runs, after
	/// step one has stored it.
	/// </summary>
	private GameMessages.GameAsyncCallback UploadPhoto(Texture2D icon, Texture2D full, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.GameAsyncSequence sequence = new GameMessages.GameAsyncSequence();

		sequence.Add(() => GameHttpManager.Inst.Send<GameMessages.HttpResponseStartUploadPhoto>(new GameMessages.HttpRequestStartUploadPhoto(), (response) => m_UploadPhotoInfo = response));
		sequence.Add(() => GameUploadManager.Inst.Upload(m_UploadPhotoInfo.uploadIconURL, m_UploadPhotoInfo.sign, icon.EncodeToJPG(GameSettings.Inst.m_PhotoQuality)));
		sequence.Add(() => GameUploadManager.Inst.Upload(m_UploadPhotoInfo.uploadFullURL, m_UploadPhotoInfo.sign, full.EncodeToJPG(GameSettings.Inst.m_PhotoQuality)));
		sequence.Add(() =>
			{
				var msg = new GameMessages.HttpRequestEndUploadPhoto();
				msg.id = m_UploadPhotoInfo.id;

				return GameHttpManager.Inst.Send<GameMessages.HttpResponseEndUploadPhoto>(msg, (repsonse) =>
					{
						// Selects the slot after the old last item. For example, with 3 photos the
						// target is index 3, the fourth thumbnail after the refetch.
						TargetSelectedIndex = m_Items.Count;
						MarkDirty();
					});
			});

		return sequence.Run(onSuccess, onFailure);
	}

	private GameMessages.GameAsyncCallback DeletePhoto(int id, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.HttpRequestDeletePhoto msg = new GameMessages.HttpRequestDeletePhoto();
		msg.id = id;

		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(msg, (response) => MarkDirty(), onSuccess, onFailure);
	}

	/// <summary>
	/// Finds the icon URL for id in the stored list. If no entry matches, icon stays null and is
	/// written as such.
	/// </summary>
	private void OnHttpChangeIcon(int id)
	{
		string icon = null;

		for (int i = 0; i < m_PhotoList.id.Length; i++)
		{
			if (m_PhotoList.id[i] == id)
			{
				icon = m_PhotoList.iconURL[i];
				break;
			}
		}

		// The cached icon is updated before UpdateContent so the active-icon markers compare
		// against the new value.
		LocalPlayerDatabase.PlayerInfo.publicInfo.icon = icon;
		UpdateContent();
		Invoke(LocalPlayerDatabase.OnPlayerInfoChanged);

		if (Debugger.IsNormalLevel)
		{
			Debugger.Log("OnHttpChangeIcon");
		}
	}

	/// <summary>
	/// Counts photos in review state 0. Returns 0 when no list has arrived.
	/// </summary>
	private uint GetPhotoInReviewNum()
	{
		uint cnt = 0;

		if (m_PhotoList == null)
		{
			return 0;
		}

		int[] states = m_PhotoList.reviewState;

		for (int i = 0; i < states.Length; i++)
		{
			if (states[i] == 0)
			{
				++cnt;
			}
		}

		return cnt;
	}

	public void OnAddPhotoClicked()
	{

		// Rejects when the current count is at least m_PhotoReachedNum.
		if (m_PhotoList.id.Length > m_PhotoReachedNum - 1)
		{
			UILobby.Current.ShowTips(Localization.TipsPhotoReachedNum);
			return;
		}

		// At most three photos may be waiting in review before a new upload is refused.
		if (GetPhotoInReviewNum() >= 3)
		{
			UILobby.Current.ShowTips(Localization.PhotoReviewNumExceed);
			return;
		}

		AndroidImagePicker.BrowseImage();
	}

	/// <summary>
	/// Calls the callback only when it is non-null.
	/// </summary>
	private void Invoke(Delegates.VoidCallback t)
	{
		if (t != null)
		{
			t();
		}
	}
}
