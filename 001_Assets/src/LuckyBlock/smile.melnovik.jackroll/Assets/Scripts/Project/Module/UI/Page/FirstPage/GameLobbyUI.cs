/*
 * Runs the lobby screen. Awake sends the player back to the Loading scene when there is no login,
 * hides level-gated buttons and subscribes to player, login, music and random-store events, which
 * OnDestroy removes again. Start branches on offline state and on the game mode the player
 * returned from, opens the matching page or popup, and hands each a callback that leads to
 * TryPopupDialogs; that runs the real-name prompt, then the module-status request, then the button
 * unlock effects. Repeating timers check timed skins and pendants, send heartbeats and refresh red
 * dots. The start-game click handlers refresh the in-game status and pass through
 * TryContinueIngame, which either offers to resume an existing match or game or starts a new one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using System.Collections;
using GameMessages;
using System.Collections.Generic;

public class GameLobbyUI : GameNetBehaviour
{
    /// <summary>
    /// Set in Awake to the newest instance. The static handlers OnAutoMatch and TryContinueIngame
    /// reach lobby fields through it, and TryContinueIngame returns without doing anything while it
    /// is null.
    /// </summary>
    public static GameLobbyUI Inst;
    /// <summary>
    /// Static, so it survives lobby scene reloads within one run. Start shows the graphic notice
    /// only while it is true and then clears it, so the notice appears on the first lobby entry
    /// only.
    /// </summary>
    private static bool m_FristJoin = true;

    public UIPopup m_LegacyNoticeUI;
    public UIPopup m_GraphicNoticeUI;
    public UIPage m_GradeSummaryUI;
    public UIPage m_JackpotMatchUI;
    public UIPage m_JackptRoomUI;
    public UIPopup m_MessRoomsUI;
    public UIStateItem m_StartPanel;
    public GameObject m_ButtonsPanel;
    public GameObject m_SkinPanel;
    public GameObject m_SharingButton;
    public GameObject m_GradeButton;
    public GameObject m_WitnessButton;
    public GameObject m_MatchButton;
    public GameObject m_CarnivalButton;
    public GameObject m_FreeModeButton;
    public GameObject m_TeamButton;
    public GameObject m_InfiniteButton;
    public GameObject m_TreasureButton;
    public GameObject m_HangWidgetGiftButton;
    public Button m_Menu;
    public GameObject m_MenuRedPoint;
    public GameObject m_MailRedPoint;
    public GameObject m_TestingPhaseIcon;
    public GameObject m_RandomStoreRedPoint;
    public GameObject m_StartGameTips;
    public GameObject m_EndLessGameTips;
    public TeamplayStartButton m_TeamPlayStartButton;
    public GameObject m_RandomStoreButton;
    public GameObject m_LuckyToyButton;
    public BoxActivityButton m_BoxActivityButton;
    public MessStartButton m_MessStartButton;
    public GameObject m_EvolutionButton;
    public GameObject m_GradeRewardButton;
    public GameObject m_MailButton;
    public GameObject m_UnionButton;
    public UIStateItem m_OnLineState;
    public float m_MaxPauseTime = 600f;

    /// <summary>
    /// UILobby on the same GameObject, fetched in Awake and used for page and popup navigation and
    /// message boxes.
    /// </summary>
    private UILobby m_Lobby;
    private long m_PingTime;
    /// <summary>
    /// Guard for the expired-current-skin handling in ValidateLocalOwned. It stays true from the
    /// ChangeSkin request until ResetSkinExpireValidation runs as its callback, so the
    /// once-per-second check does not reshow the message or resend the change while the request is
    /// pending.
    /// </summary>
    private bool m_ValidatingSkinExpire;

    #region MonoBehaviour Methods
    private void Awake()
    {
        // Assigned before the login check, so Inst points at this component even when the method
        // returns early.
        Inst = this;

        // Without login info the lobby cannot work, so it loads the Loading scene and returns
        // before base.Awake and before any event subscription.
        if (LocalPlayerDatabase.LoginInfo == null)
        {
            SceneManager.LoadScene("Loading");
            return;
        }

        m_Lobby = GetComponent<UILobby>();

        // These start hidden. When online, Start calls OnPlayerInfoChanged, which shows carnival
        // and match again by unlock level; CheckMailStatus sets the mail red point, and
        // CheckUIStatus copies it to the menu red point.
        m_CarnivalButton.SetActive(false);
        m_MatchButton.SetActive(false);
        m_MenuRedPoint.SetActive(false);
        m_MailRedPoint.SetActive(false);

        m_TeamButton.SetActive(false);

        if (m_TestingPhaseIcon != null) m_TestingPhaseIcon.gameObject.SetActive(LocalPlayerDatabase.TestingPhase);

        // Each subscription here has a matching removal in OnDestroy. Without it, the static
        // LocalPlayerDatabase events would still call handlers on a destroyed lobby.
        LocalPlayerDatabase.OnPlayerInfoChanged += OnPlayerInfoChanged;
        LocalPlayerDatabase.OnLoginInfoChanged += OnLoginInfoChanged;

        if (GameSettings.Inst != null) GameSettings.Inst.OnMusicChanged += UpdateSettings;

        LocalPlayerDatabase.OnRandomStoreUpdated += CheckRandomStore;

        SetGuideState();

        base.Awake();

        // A nonzero value holds the Time.time at which the scene load began, so the load duration
        // is reported once. For example, a start of 12.3 and a current time of 15.0 reports "2.7".
        // Both counters are reset at the end so a later lobby entry does not report again.
        if (LocalPlayerDatabase.loadSceneTimeConsuming > 0)
        {
            if (!OfflineManager.Inst.IsOffline)
            {
                LocalPlayerDatabase.ReportEvent(GameMessages.Event.LOAD_LOBBY_SCENE, (Time.time - LocalPlayerDatabase.loadSceneTimeConsuming).ToString("f1"), LocalPlayerDatabase.CountryCode);

                // Sends one ping event per route, carrying that route's url and measured ping
                // time.
                foreach (var b in GameMessageRoute.Inst.Pings)
                {
                    LocalPlayerDatabase.ReportEvent(GameMessages.Event.CHECK_PING_GLOBAL_ACCELERATION, b.url, b.ping.time.ToString());
                }
                LocalPlayerDatabase.ReportEvent(GameMessages.Event.CHECK_LOGIN_PHP_NET_ERROR, GameHttpError.HttpErrorCount.ToString(), string.Empty); 
            }

            LocalPlayerDatabase.TrackEvent("p3yjer");

            // Resetting here means the next HTTP error count, which RefreshIngame reports, starts
            // from zero.
            GameHttpError.HttpErrorCount = 0;
            LocalPlayerDatabase.loadSceneTimeConsuming = 0;
        }
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= OnPlayerInfoChanged;
        LocalPlayerDatabase.OnLoginInfoChanged -= OnLoginInfoChanged;

        if (GameSettings.Inst != null) GameSettings.Inst.OnMusicChanged -= UpdateSettings;

        LocalPlayerDatabase.OnRandomStoreUpdated -= CheckRandomStore;
    }

    private void OnLoginInfoChanged()
    {
        // UpdateMail is called by name 0.2 s later, so renaming that method would silently stop
        // this call.
        Invoke("UpdateMail", 0.2f);
    }

    private void UpdateMail()
    {
        // Clears the cached parcel first, so the mail red dot reflects the newly logged-in account
        // and not the previous one.
        LocalPlayerDatabase.MailParcel = null;
        LocalPlayerDatabase.RefreshMailParcel(CheckMailStatus);
        LocalPlayerDatabase.RefreshFollowList();

        LocalPlayerDatabase.RequestRandomStore(CheckRandomStore);
    }

    private void UpdateSettings()
    {
        // BGMCtrl is optional. SetPlay is called only when the playing state differs from the
        // setting, which avoids restarting music that is already in the right state.
        BGMCtrl bkm = GetComponent<BGMCtrl>();
        if (bkm != null && bkm.IsPlaying != GameSettings.Inst.MusicEnable)
            bkm.SetPlay(GameSettings.Inst.MusicEnable);

        SoundManager.Enable(GameSettings.Inst.SoundEnable);
    }

    private void Start()
    {
        
        if (m_FristJoin)
        {
            UILobby.Current.Popup(m_GraphicNoticeUI);
            m_FristJoin = false;
        }

        // Offline path: it may show the offline-login prompt, marks the state as offline (0),
        // hides the loading tips and returns. This skips player info, timers and every server
        // request below.
        if (OfflineManager.Inst.IsOffline)
        {
            if (OfflineManager.Inst.CanRemindLogin)
            {
                // 离线模式下按无限次数
                OfflineManager.Inst.m_PlayInfiniteCount = 10000;

                ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.OffLineLogin, false);
            }

            m_OnLineState.State = 0;

            if (LoadingGameTips.Inst != null) LoadingGameTips.Inst.HideAndDestroy();

            return;
        }

        // Online: marks the state as online and applies the unlock gating at once, because Awake
        // left some buttons hidden.
        m_OnLineState.State = 1;
        OnPlayerInfoChanged();

        // Opens the menu by simulating a click, then calls CompleteUI on the menu's scale tween.
        m_Menu.onClick.Invoke();
        m_Menu.GetComponentInChildren<UITweenScale>().CompleteUI(false);

        // Only the first matching branch runs. When coming from the loading scene, the grade
        // summary is shown first, then TryContinueIngame with NONE, so any match or game record
        // asks to resume. Yes calls OnAutoStartGame or OnAutoMatch; No, or having no record at
        // all, goes to TryPopupDialogs.
        if (GameRuntimeMP.LoadFromLoading)
        {
            TryGradeSummary(delegate
            {
                TryContinueIngame
                (
                   GamePlayMode.NONE
                   ,  TryPopupDialogs
                   ,  OnAutoStartGame
                   ,  OnAutoMatch
                   ,  TryPopupDialogs
                   ,  TryPopupDialogs
                );
            });

            // Cleared so the next lobby entry after a game uses the mode branches below.
            GameRuntimeMP.LoadFromLoading = false;
        }
        else if (GameRuntimeMP.WitnessMode)
        {
            TryPopupDialogs();
        }
        else if (GameRuntimeMP.SingleMode)
        {
            TryGoToPotentialFriends(TryPopupDialogs);
        }
        else if (GameRuntimeMP.TeamMode)
        {
            TryGoToTeamPage(TryPopupDialogs);
        }
        else if (m_MatchButton.activeSelf &&
            GameRuntimeMP.EnteredGameFromMatch &&
            !GameRuntimeMP.EnteredGameFromInfinite)
        {
            // Simulates a click on the match button and then chains TryPopupDialogs to whatever
            // page is current afterwards. This relies on the click having opened that page
            // synchronously.
            m_MatchButton.GetComponentInChildren<Button>().onClick.Invoke();
            m_Lobby.CurrentPage().OnCloseOnce = TryPopupDialogs;
        }
        else if (GameRuntimeMP.JackpotMode)
        {
            TryGoToJackpotPage(TryPopupDialogs);
        }
        else if (GameRuntimeMP.MessMode || GameRuntimeMP.BattleRoyaleMode)
        {
            // Runs as a coroutine because TryGoToMessPage waits 0.2 s before opening the popup.
            StartCoroutine(TryGoToMessPage(TryPopupDialogs));
        }
        else
            TryPopupDialogs();

        // These refreshes run on every online branch, whatever page was opened above.
        LocalPlayerDatabase.RefreshFollowList(null);
        LocalPlayerDatabase.RefreshMailParcel(CheckMailStatus);
        LocalPlayerDatabase.RequestRandomStore(CheckRandomStore);
        if (LoadingGameTips.Inst != null) LoadingGameTips.Inst.HideAndDestroy();

        if (CameraSnapshotManager.Inst != null)
        {
            // The QR code address is built from the share icon URL plus "QrCode/", the application
            // identifier and "/QRCode.png".
            CameraSnapshotManager.Inst.SetRemoteQrCode(LocalPlayerDatabase.Settings.shareInfo.iconURL + "QrCode/" + Application.identifier + "/QRCode.png");
        }

        UpdateSettings();
        // Must run before the ValidateLocalOwned timer, which starts with zero delay. Loading the
        // warned-ID list from PlayerPrefs first keeps items already warned about from being
        // announced again.
        RecoverSoonExpiredList();
        // These repeating timers are started by method name and stop when the component is
        // destroyed. Heartbeats begin after 30 s and repeat every 30 s.
        InvokeRepeating("ValidateLocalOwned", 0, 1);

        InvokeRepeating("TimerHeartbeat", 30, 30);

        InvokeRepeating("CheckUIStatus", 1, 1);

        StatisticsReport.Inst.LossStat("GameLobbyUI");
        StatisticsReport.Inst.ActiveStat("GameLobbyUI");

        // Passes 0 or 1 to the Android adapter, depending on whether interstitial ads may be
        // shown.
        if (!LocalPlayerDatabase.CanShowInterstitialAd())
        {
            AndroidSDKAdapter.Instance.SetInterstitialAd(0);
        }
        else
        {
            AndroidSDKAdapter.Instance.SetInterstitialAd(1);
        }
    }

    private void OnPlayerInfoChanged()
    {
		// Player level gates most buttons, and grade gates the mail button. For the buttons with
		// effect components, the threshold is handed to the component, which decides visibility
		// and animation itself.
		int playerLevel = LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level;
		int playerGrade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;

		m_SharingButton.SetActive(LocalPlayerDatabase.EnableSharing || LocalPlayerDatabase.Settings.enableExchange);
		// The comparison is inclusive: at level 5 with gradeUnlockLevel 5 the button is shown.
		m_GradeButton.SetActive(playerLevel >= LocalPlayerDatabase.Settings.gradeUnlockLevel);
		m_WitnessButton.SetActive(playerLevel >= LocalPlayerDatabase.Settings.witnessUnlockLevel);
		m_MatchButton.SetActive(playerLevel >= LocalPlayerDatabase.Settings.matchUnlockLevel);
		m_CarnivalButton.SetActive(playerLevel >= LocalPlayerDatabase.Settings.carnivalUnlockLevel);
		m_InfiniteButton.SetActive(playerLevel >= LocalPlayerDatabase.Settings.infiniteUnlockLevel);
		m_TreasureButton.SetActive(playerLevel >= LocalPlayerDatabase.Settings.boxUnlockLevel);

		m_RandomStoreButton.GetComponent<ButtonEffectAppearAndDrop>().SetUnlockLevel(LocalPlayerDatabase.Settings.randomStoreUnlockLevel);
		m_LuckyToyButton.GetComponent<ButtonEffectAppearAndDrop>().SetUnlockLevel(LocalPlayerDatabase.Settings.luckyToyUnlockLevel);

		m_TeamPlayStartButton.GetComponent<ButtonEffectUnLock>().SetUnlockGrade(LocalPlayerDatabase.Settings.teamplayUnlockGrade);
		m_MessStartButton.GetComponent<ButtonEffectUnLock>().SetUnlockGrade(LocalPlayerDatabase.Settings.messUnlockGrade);
		m_EvolutionButton.GetComponent<ButtonEffectAppearAndDrop>().SetUnlockGrade(LocalPlayerDatabase.Settings.openEvolutionGrade);

		m_UnionButton.GetComponent<ButtonEffectAppearAndDrop>().SetUnlockGrade(LocalPlayerDatabase.Settings.unionUnlockGrade);

		m_MailButton.SetActive(playerGrade >= LocalPlayerDatabase.Settings.mailUnlockGrade);
		m_BoxActivityButton.TryShowButton();
		m_HangWidgetGiftButton.SetActive(LocalPlayerDatabase.IsHangWidgetGiftSelling);
		m_GradeRewardButton.SetActive(LocalPlayerDatabase.Settings.isOpenGloryRoad || LocalPlayerDatabase.Settings.isOpenGradeActivity);
    }

    private void SetGuideState()
    {
        // The key combines the device ID with "endlessGuide". GetInt returns 0 for a missing key,
        // so the endless-mode tips show until a nonzero value has been stored.
        int EndLessGameGuide = PlayerPrefs.GetInt(VirtualUniqueDeviceID.ID + "endlessGuide");
        m_EndLessGameTips.SetActive(EndLessGameGuide == 0);
        m_ButtonsPanel.SetActive(true);
        m_SkinPanel.SetActive(true);
        m_StartPanel.State = 0;
      
    }

    /// <summary>
    /// Runs every second. The menu red dot mirrors the mail red dot, and the random store dot is
    /// re-evaluated each tick, so the store's refresh deadline is noticed without a server event.
    /// </summary>
    private void CheckUIStatus()
    {
        m_MenuRedPoint.SetActive(m_MailRedPoint.activeSelf);

        CheckRandomStore();
    }

    /// <summary>
    /// Runs as the callback of the module-status request, so the unlock animations play after that
    /// request completes.
    /// </summary>
    private void TryPlayButtonEffects()
    {
        m_RandomStoreButton.GetComponent<ButtonEffectAppearAndDrop>().TryTriggerPlay();

        m_TeamPlayStartButton.GetComponent<ButtonEffectUnLock>().TryTriggerPlay();

        m_MessStartButton.GetComponent<ButtonEffectUnLock>().TryTriggerPlay();
        m_EvolutionButton.GetComponent<ButtonEffectAppearAndDrop>().TryTriggerPlay();
        m_UnionButton.GetComponent<ButtonEffectAppearAndDrop>().TryTriggerPlay();
    }

    /// <summary>
    /// Opens the PotentialFriends page only when its game is over and it has at least one entry,
    /// and hands onFinished to that page. In every other case it dismisses any PotentialFriends
    /// object and calls onFinished directly.
    /// </summary>
    private void TryGoToPotentialFriends(Delegates.VoidCallback onFinished)
    {
        var potentialFriends = FindObjectOfType<PotentialFriends>();

        if (potentialFriends != null)
        {
            if (potentialFriends.gameOver && potentialFriends.count > 0)
            {
                potentialFriends.OpenPage(onFinished);
            }
            else
            {
                potentialFriends.Dismiss();

                onFinished();
            }
        }
        else
            onFinished();
    }
    
    private void TryGoToTeamPage(Delegates.VoidCallback onFinished)
    {
        if (TeamplayRoomContext.instance != null)
        {
            // If the local role is no longer in the room's member lookup, the player was kicked. A
            // message box is shown, the old room context is dismissed on OK, and only then does
            // the flow continue.
            if (!TeamplayRoomContext.instance.memberLookup.ContainsKey(LocalPlayerDatabase.LoginInfo.roleID))
            {
                // Kicked
                UILobby.Current.ShowMessageBoxOK(Localization.TeamplayKickNotification, Localization.MsgBoxOK, Localization.MsgBoxTitle, () =>
                {
                    // Clear previous room context before entering a new one
                    if (TeamplayRoomContext.instance != null) TeamplayRoomContext.instance.Dismiss(0);

                    onFinished();
                }
                , true);

                return;
            }

            // Reports the finished teamplay. If a room UI comes back, onFinished is added to its
            // close event with += so other close handlers are kept; otherwise the flow continues
            // immediately.
            TeamplayRoomContext.instance.SubmitTeamplayFinished((TeamplayRoomUI roomUI) =>
            {
                if (roomUI != null)
                    roomUI.page.OnCloseOnce += onFinished;
                else
                    onFinished();
            }
            );
        }
        else if (m_TeamPlayStartButton != null)
        {
            // With no room context, it opens the team popup and continues when that popup closes.
            // Using = here replaces any earlier close callback on it.
            m_TeamPlayStartButton.ShowPopup();

            m_Lobby.CurrentPopup().OnCloseOnce = onFinished;
        }
        else
        {
            Debugger.LogError("Missing team play start button");
            onFinished();
        }
    }

    private void TryGoToJackpotPage(Delegates.VoidCallback onFinished)
    {
        if (Debugger.IsNormalLevel) 
            Debugger.Log("TryGoToJackpotPage " + GameRuntimeMP.JackpotContinueLevel);

        // A nonzero continue level opens the match page and requests a jackpot start; that
        // request's callback calls OnGoBack, and leaving the page fires onFinished. Zero opens the
        // room page instead.
        if (GameRuntimeMP.JackpotContinueLevel != 0)
        {
            UILobby.Current.GoToPage(m_JackpotMatchUI);

            UILobby.Current.CurrentPage().OnCloseOnce = onFinished;

            JackpotMatchUI matchUI = UILobby.Current.CurrentPage().GetComponent<JackpotMatchUI>();

            matchUI.RequestJackpotStartGame(
                delegate
                {
                    matchUI.OnGoBack();
                } );
        }
        else
        {
            UILobby.Current.GoToPage(m_JackptRoomUI);

            UILobby.Current.CurrentPage().OnCloseOnce = onFinished;
        }
    }

    private IEnumerator TryGoToMessPage(Delegates.VoidCallback onFinished)
    {
        // Waits 0.2 s before opening the popup; the popup's close then continues the chain.
        yield return Yielders.GetWaitForSeconds(0.2f);
        UILobby.Current.Popup(m_MessRoomsUI);
        UILobby.Current.CurrentPopup().OnCloseOnce = onFinished;

    }
    private void TryPopupDialogs()
    {
        // Cached box, wardrobe and reward data is refreshed before any dialog, and the requests
        // are fired without callbacks.
        RefreshGameCacheData();

        int playerLevel = LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level;

        // 本地记录的实名认证奖励活动期数
        int oldRealNameRegisterVersion = PlayerPrefs.GetInt(LocalPlayerDatabase.LoginInfo.roleID + "_realNameRegisterVersion");

        if (LocalPlayerDatabase.PlayerInfo.isRealName)
        {
            TryPopupNotice();
        }
        else
        {
            int currentRealNameRegisterVersion = LocalPlayerDatabase.Settings.realNameRegisterVersion;
            // Because && binds tighter than ||, a version of -1 always prompts, and a positive
            // version prompts only when it differs from the stored one. Example: stored 2, current
            // 3 prompts; stored 3, current 3 does not; current 0 never prompts. A missing key
            // reads as 0.
            bool hadRealNameRegister = currentRealNameRegisterVersion == -1 || currentRealNameRegisterVersion > 0 && oldRealNameRegisterVersion != currentRealNameRegisterVersion;
            if (playerLevel >= LocalPlayerDatabase.Settings.realNameRegisterLevel && hadRealNameRegister)
            {
                // The version is saved before the dialog shows, so a given version prompts only
                // once per role even if the app closes during the dialog.
                PlayerPrefs.SetInt(LocalPlayerDatabase.LoginInfo.roleID + "_realNameRegisterVersion", currentRealNameRegisterVersion);
                PlayerPrefs.Save();
                // Both confirming and cancelling continue to TryPopupNotice, so the chain goes on
                // either way.
                ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.RealNameRegister, null, TryPopupNotice, TryPopupNotice, null);
            }
            else
            {
                TryPopupNotice();
            }
        }
    }

    private void TryPopupNotice()
    {
        StartModuleStatusRequest();
    }

    private void TryGradeSummary(Delegates.VoidCallback onFinished)
    {
        // A valid summary is shown once: isValid is cleared before the page opens and the flow
        // continues when the page closes. Without a valid summary, the grade button's own check
        // runs when that button exists and is active; otherwise the flow continues immediately.
        var responseGradeSummary = LocalPlayerDatabase.GradeSummaryInfo;
        if (responseGradeSummary != null && responseGradeSummary.isValid != 0)
        {
            responseGradeSummary.isValid = 0;
            m_Lobby.GoToPage(m_GradeSummaryUI);

            m_Lobby.CurrentPage().OnCloseOnce = onFinished;
        }
        else
        {
            GradeButton gradeButton = m_GradeButton.GetComponent<GradeButton>();
            if (gradeButton == null || !m_GradeButton.activeSelf)
            {
                onFinished.Invoke();
                return;
            }

            gradeButton.TryGradeButton(onFinished);
        }
    }
    
    private void RefreshGameCacheData()
    {
        LocalPlayerDatabase.RefreshBoxList(null);

        LocalPlayerDatabase.RefreshWardrobeNewObtain(null);

        // 加载游戏完成之后更新玩家激励领取的资格
        LocalPlayerDatabase.RefreshResidenceAwardStatus(null);
    }

    private void StartModuleStatusRequest()
    {
        // TryPlayButtonEffects is passed as the completion callback, so unlock animations start
        // after the module statuses arrive.
        ModuleStatusTip.Inst.RequestModuleStatus(TryPlayButtonEffects);
    }

    private void TimerHeartbeat()
    {
        LocalPlayerDatabase.HeartBeat();
    }

    private void RecoverSoonExpiredList()
    {
        StoreData.SoonExpiredList.Clear();

        // The saved format is IDs each followed by "|". For example, "12|40|" splits into "12",
        // "40" and an empty string; the length check skips the empty one and adds 12 and 40.
        // int.Parse throws on any entry that is not a number.
        string savedSoonExpiredList = PlayerPrefs.GetString(LocalPlayerDatabase.LoginInfo.roleID + "_SoonExpired");

        if (savedSoonExpiredList != null)
        {
            string[] safeIDList = savedSoonExpiredList.Split('|');

            foreach (string id in safeIDList)
            {
                if (id.Length > 0)
                {
                    StoreData.SoonExpiredList.Add(int.Parse(id));
                }
            }
        }
    }

    /// <summary>
    /// 验证已拥有的时间性商品
    /// 如果时间过期，弹框显示，并重新设置玩偶皮肤
    /// </summary>
    private void ValidateLocalOwned()
    {
        // Skips the whole check while any page or popup is open, so expiry dialogs do not stack
        // over other UI. The 1 s timer retries until the lobby is bare.
        if (UILobby.Current.CurrentPopup() != null || UILobby.Current.CurrentPage() != null) return;

        HttpResponsePlayerInfo playerInfo = LocalPlayerDatabase.PlayerInfo;
        if (playerInfo == null) return;

        // 是否发生过期或快到期变化，发生变化就要保存
        bool expiredListHasChanged = false;

        // 皮肤到期兑现
        List<int> localSkinIDList = LocalPlayerDatabase.ValidateLocalOwnedSkin();

        // 验证皮肤
        foreach (int skinID in localSkinIDList)
        {
            // 服务器显示过期
            var skinInfo = LocalPlayerDatabase.FindSkinsOwnedItemInfo(skinID);
            if (skinInfo == null)
            {
                //【商品到期】提示（2.6）
                ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.Expire, skinID);

                if (StoreData.SoonExpiredList.Contains(skinID))
                    StoreData.SoonExpiredList.Remove(skinID);

                expiredListHasChanged = true;

                continue;
            }

            // 即将到期还未提示过
            if (!StoreData.SoonExpiredList.Contains(skinID))
            {
                //【商品到期】提示（2.6）
                ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.SoonExpire, skinID);
                
                StoreData.SoonExpiredList.Add(skinID);
                expiredListHasChanged = true;
            }
        }

        // 验证饰品
        var pendantsOwned = LocalPlayerDatabase.PlayerInfo.pendants;
        // Pendants share the same ID list. A pendant at zero time left that is not listed gets one
        // expiry dialog and is added. A listed pendant that has time left again is removed, so a
        // later expiry warns again.
        foreach (var pendant in pendantsOwned)
        {
            if (!StoreData.SoonExpiredList.Contains(pendant.pendantID) && pendant.expiredTimeLeft == 0)
            {
                //【商品到期】提示（2.6）
                ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.PendantExpire, pendant.pendantID);
                StoreData.SoonExpiredList.Add(pendant.pendantID);

                expiredListHasChanged = true;
            }
            else if (StoreData.SoonExpiredList.Contains(pendant.pendantID) && pendant.expiredTimeLeft > 0)
            {
                StoreData.SoonExpiredList.Remove(pendant.pendantID);
                expiredListHasChanged = true;
            }
        }

        // 保存过期和快到期列表
        if (expiredListHasChanged)
        {
            // Rebuilds the string as "id|" pieces, the same format RecoverSoonExpiredList parses,
            // and stores it under a key per role ID.
            string soonExpiredList = string.Empty;
            foreach (int id in StoreData.SoonExpiredList)
            {
                soonExpiredList += id.ToString() + '|';
            }

            PlayerPrefs.SetString(LocalPlayerDatabase.LoginInfo.roleID + "_SoonExpired", soonExpiredList);
            PlayerPrefs.Save();
        }

        // 如果当前皮肤过期，设置为第一个皮肤
        if (!m_ValidatingSkinExpire && playerInfo.currentSkin.expiredTimeLeft == 0 && playerInfo.skinsOwned.Length > 0)
        {
            m_ValidatingSkinExpire = true;

            string tips = string.Format(Localization.MsgBoxSkinExpired, LocalResources.SkinTable.Get(playerInfo.currentSkin.skinID).Name);
            UILobby.Current.ShowMessageBoxOK(tips, Localization.MsgBoxOK, Localization.MsgBoxTitle, null, true);

            LocalPlayerDatabase.ChangeSkin(playerInfo.skinsOwned[0].skinID, ResetSkinExpireValidation);
        }
    }

    private void ResetSkinExpireValidation()
    {
        m_ValidatingSkinExpire = false;
    }

    private void CheckMailStatus()
    {
        // 切换场景后，可能还没有及时切换状态？
        if (this ==null)
        {
            return;
        }
            m_MailRedPoint.SetActive(LocalPlayerDatabase.CheckExistsUnreadMail());
    }

    private void CheckRandomStore()
    {
        // 切换场景后，可能还没有及时切换状态？
        if (this == null)
        {
            return;
        }
        int playerLevel = LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level;
        // Below the unlock level it returns without touching the dot, so the dot keeps its
        // previous state.
        if (playerLevel < LocalPlayerDatabase.Settings.randomStoreUnlockLevel)
        {
            return;
        }
        if (LocalPlayerDatabase.RandomStoreInfo != null)
        {
            HttpResponseRandomStore httpResponseRandomStore = LocalPlayerDatabase.RandomStoreInfo;
            // The dot lights when the current time is past the next refresh time, or when the
            // locally recorded refresh time differs from the server's. Example: with
            // nextRefreshTime 1000, a time of 1001 lights it even when both refresh times match.
            if (UtcTimeStamp.Now > httpResponseRandomStore.nextRefreshTime
                || httpResponseRandomStore.localLastRefreshTime != httpResponseRandomStore.refreshTime)
            {
                m_RandomStoreRedPoint.SetActive(true);
            }
            else
            {
                m_RandomStoreRedPoint.SetActive(false);
            }
        }
        else
        {
            m_RandomStoreRedPoint.SetActive(false);
        }
    }

    public void RefreshOverDayInfo()
    {
        // Offline there is nothing to refresh. Online, data is refetched, the over-day timer
        // restarts only after player info returns, and some refreshes run only when their button
        // is visible.
        if (OfflineManager.Inst.IsOffline)
        {
            return;
        }

        LocalPlayerDatabase.RefreshPlayerInfo(() => { OverDayChecker.Inst.StartTimer(); }, null);
        LocalPlayerDatabase.InitStoreInfoData();
        LocalPlayerDatabase.RefreshBoxList(null);
        if (m_GradeRewardButton != null && m_GradeRewardButton.activeSelf)
        {
            LocalPlayerDatabase.RefreshGradeActivityInfo();
        }
        if (m_BoxActivityButton != null && m_BoxActivityButton.gameObject.activeSelf)
        {
            LocalPlayerDatabase.RefreshBoxActivityInfo();
        }

        LocalPlayerDatabase.GetMyVipInfo();

        if (m_MatchButton.activeSelf)
        {
            LocalPlayerDatabase.RefreshMatchInfo();
        }

        if (m_MessStartButton.gameObject.activeSelf)
        {
            LocalPlayerDatabase.RefreshMessInfo(0);
        }

        if (LocalPlayerDatabase.DailyMedalsInfo != null && LocalPlayerDatabase.DailyMedalsInfo.hadReceive == true)
        {
            LocalPlayerDatabase.RefreshDailyMedalInfo();
        }

        // These caches are cleared so the next time their pages open they fetch fresh data for the
        // new day.
        LocalPlayerDatabase.GloryRoadInfo = null;

        LocalPlayerDatabase.GradeActivityInfo = null;

        LocalPlayerDatabase.LoginAwardInfo = null;

        // Gift data is dropped only once the configured sale end time has passed.
        if (LocalPlayerDatabase.HangWidgetGiftsInfo != null && UtcTimeStamp.Now > LocalPlayerDatabase.Settings.HangWidgetGiftEndTime)  
        {
            LocalPlayerDatabase.HangWidgetGiftsInfo = null;
        }

        if (LocalPlayerDatabase.PlayerInfo.curUnionID > 0)
        {
            LocalPlayerDatabase.RefreshPlayerUnionInfo();
        }

        // Re-runs the dialog chain so the new day's prompts and module status are checked.
        TryPopupDialogs();
    }
    #endregion

    #region Action Methods
    public void OnStartInfiniteClicked()
    {   
        //点击，进入 ' 无限模式 ' 按钮总数（1.9）
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 30.ToString(), Application.identifier);

        var adInfo = LocalPlayerDatabase.GetADdataInfo(ADawardType.AD_BATTLE_BUFF);
        // With ad views left today and an ad available, a confirm dialog is shown. Either choice,
        // the no-ad callback and the no-views case all end in StartInfinite with the player's
        // name.
        if (adInfo.adCntTdy > 0)
        {
            AdSDKManager.Inst.CheckHasAd(() =>
            {
                //无限模式点击增强确认的总数（1.9）
                LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 114.ToString(), Application.identifier);
                ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.AdCompetitionStrengthening, null, () =>
                {
                    EnterMainGame.Inst.StartInfinite(LocalPlayerDatabase.PlayerInfo.publicInfo.name);
                }, () =>
                {
                    EnterMainGame.Inst.StartInfinite(LocalPlayerDatabase.PlayerInfo.publicInfo.name);
                });
            }, () =>
            {
                EnterMainGame.Inst.StartInfinite(LocalPlayerDatabase.PlayerInfo.publicInfo.name);
            });
        }
        else
        {
            EnterMainGame.Inst.StartInfinite(LocalPlayerDatabase.PlayerInfo.publicInfo.name);
        }
    }

    public void OnStartGameClicked()
    {
        // Offline, only the offline-login prompt is shown. Without a best area, the network prompt
        // offers either the free mode (confirm) or infinite mode (the other choice).
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.OffLineLogin);
            return;
        }

        if (AreaPings.HasBestAreaID())
        {
            TryFreeSkinFromAD();
        }
        else 
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.FreeModeNetPrompt, null, TryFreeSkinFromAD, OnStartInfiniteClicked);
    }

    void TryFreeSkinFromAD()
    {
        // Same pattern as the infinite start, but with the free-mode skin ad type and adInfo
        // passed to the confirm dialog. Every path reaches RefreshIngame.
        var adInfo = LocalPlayerDatabase.GetADdataInfo(ADawardType.AD_FREEMODE_SKIN);

        if (adInfo.adCntTdy > 0)
        {
            AdSDKManager.Inst.CheckHasAd(ADawardType.AD_FREEMODE_SKIN, () =>
            {
                ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.GetFreeSkinAD, adInfo, () =>
                {
                    RefreshIngame();
                }, () =>
                {
                    RefreshIngame();
                });
            }, () =>
            {
                RefreshIngame();
            });
        }
        else
        {
            RefreshIngame();
        }
    }

    void RefreshIngame()
    {
        //免费模式点击增强确认的总数（1.9）
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 31.ToString(), Application.identifier);
        // The in-game status is refreshed before TryContinueIngame, so the match and in-game
        // records it reads are current. The HTTP error count for that request is reported and
        // reset inside the callback.
        LocalPlayerDatabase.RefreshIngameStatus(delegate
        {
            //统计#进入免费模式接口，http访问失败次数（1.9）
            LocalPlayerDatabase.ReportEvent(GameMessages.Event.CHECK_PHP_NET_ERROR, GameHttpError.HttpErrorCount.ToString(), string.Empty);
            GameHttpError.HttpErrorCount = 0;

            // No decline callbacks are passed, so declining a resume prompt starts no game.
            TryContinueIngame(
                GamePlayMode.SINGLE,
                () =>
                {
                    EnterMainGame.Inst.StartGame(0u, JoinType.NONE, null, 0, 0, GamePlayMode.SINGLE);
                },
                OnAutoStartGame,
                OnAutoMatch
            );
        }
        );
    }

    public void OnStartMessGameClicked()
    {
        // Same flow as RefreshIngame, but for the mess mode and without event reporting.
        LocalPlayerDatabase.RefreshIngameStatus(delegate {
            TryContinueIngame(
                        GamePlayMode.MESS,
                        () => {
                            EnterMainGame.Inst.StartGame(0u, JoinType.NONE, null, 0, 0, GamePlayMode.MESS);
                        },
                        OnAutoStartGame,
                        OnAutoMatch
                    );
        }
        );
    }

    public void OnStartBattleRoyaleClicked()
    {
        // Same flow as the mess start, for battle royale.
        LocalPlayerDatabase.RefreshIngameStatus(delegate {
            TryContinueIngame(
                GamePlayMode.BATTLEROYALE,
                () => {
                    EnterMainGame.Inst.StartGame(0u, JoinType.NONE, null, 0, 0, GamePlayMode.BATTLEROYALE);
                },
                OnAutoStartGame,
                OnAutoMatch
            );
        }
        );
    }

    public static void OnStartGameTimeOut(GamePlayMode mode, int roomID = 0)
    {
        // Only jackpot and battle royale timeouts prompt; any other mode is ignored. Retry
        // reissues StartGame with this method as its timeout handler, so each new timeout prompts
        // again.
        if (mode == GamePlayMode.JACKPOT || mode == GamePlayMode.BATTLEROYALE)
        {
            UILobby.Current.ShowMessageBoxYesNo(Localization.TimeoutTips, Localization.MsgBoxRetry, Localization.MsgBoxCancel, Localization.MsgBoxTitle
                , () =>
                {
                    EnterMainGame.Inst.StartGame(0u, JoinType.NONE, null, 0, 0, mode, null, () => { OnStartGameTimeOut(mode); }, roomID);
                }
                , () =>
                {
                    // Cancel leaves the game scene when one exists, otherwise goes to the lobby
                    // home.
                    if (InGameScene.Inst != null)
                        InGameScene.Inst.BackToLobby();
                    else
                        UILobby.Current.GoHome();
                }
                , true);
        }
    }

    public static void OnAutoMatch()
    {
        // A jackpot match record first asks the server whether a game exists. If it does, the game
        // starts; if not, the match page opens with the response, but only while a lobby instance
        // exists. Any other match mode starts directly.
        if ((GamePlayMode)LocalPlayerDatabase.PlayerInfo.matchMode == GamePlayMode.JACKPOT)
        {
            HttpRequestJackpotStartGame httpRequestJackpotStartGame = new HttpRequestJackpotStartGame();
            GameHttpManager.Inst.Send(httpRequestJackpotStartGame, (HttpResponseJackpotStartGame response) =>
            {
                if (response.existGame)
                {
                    EnterMainGame.Inst.StartGame(0u, JoinType.NONE, null, 0, 0, GamePlayMode.JACKPOT, null, () => { OnStartGameTimeOut(GamePlayMode.JACKPOT); });
                }
                else if (Inst != null)
                {
                    UILobby.Current.GoToPage(Inst.m_JackpotMatchUI);
                    UILobby.Current.CurrentPage().GetComponent<JackpotMatchUI>().SetJackpotStartGameResponse(response);
                }
            }, null, null, true);
        }
        else
        {
            GamePlayMode mode = (GamePlayMode)LocalPlayerDatabase.PlayerInfo.matchMode;
            EnterMainGame.Inst.StartGame(0u, JoinType.NONE, null, 0, 0, mode, null, () => { OnStartGameTimeOut(mode); });
        }
    }

    public static void OnAutoStartGame()
    {
        // Resumes the mode stored as the player's in-game mode, with the timeout prompt as
        // fallback.
        GamePlayMode mode = (GamePlayMode)LocalPlayerDatabase.PlayerInfo.inGamePlayMode;
        EnterMainGame.Inst.StartGame(0u, JoinType.NONE, null, 0, 0, mode, null, () => { OnStartGameTimeOut(mode); });
    }

    public static void TryContinueIngame(GamePlayMode gamePlayMode, Delegates.VoidCallback OnNoIngame, Delegates.VoidCallback OnPopupYes = null, Delegates.VoidCallback OnMatchPopupYes = null, Delegates.VoidCallback OnPopupNo = null, Delegates.VoidCallback OnMatchPopupNo = null)
    {
        if (Inst == null) return;

        // Both records are stored as ints and cast to the enum. NONE means there is no record.
        GamePlayMode matchMode = (GamePlayMode)LocalPlayerDatabase.PlayerInfo.matchMode;
        GamePlayMode inGameMode = (GamePlayMode)LocalPlayerDatabase.PlayerInfo.inGamePlayMode;

        if (Debugger.IsNormalLevel) Debugger.Log("TryContinueIngame matchMode = " + matchMode + " , inGameMode = " + inGameMode);

        // A match record takes priority over an in-game record. A record of the same mode as the
        // one requested is ignored, so the caller goes on to OnNoIngame. Example: asking for
        // SINGLE with matchMode MESS prompts using MESS's tip text.
        if (matchMode != GamePlayMode.NONE && gamePlayMode != matchMode) // 有匹配中记录
        {
            PlayModeInfo matchModeInfo = LocalResources.PlayModeTable.Get((int)matchMode);

            // Jackpot records skip the prompt and call the yes callback directly, when one is
            // given.
            if (matchMode != GamePlayMode.JACKPOT) // 狂欢赛 直接跳转
                Inst.m_Lobby.ShowMessageBoxYesNo(matchModeInfo.AlreadyInGameTips, Localization.MsgBoxEnterInGame, Localization.MsgBoxCancel, Localization.MsgBoxTitle, OnMatchPopupYes, OnMatchPopupNo, true);
            else if (OnMatchPopupYes != null) OnMatchPopupYes();
        }

        else if (inGameMode != GamePlayMode.NONE && gamePlayMode != inGameMode) // 有游戏记录
        {
            PlayModeInfo modeInfo = LocalResources.PlayModeTable.Get((int)inGameMode);

            if (inGameMode != GamePlayMode.JACKPOT) // 狂欢赛 直接跳转
                Inst.m_Lobby.ShowMessageBoxYesNo(modeInfo.AlreadyInGameTips, Localization.MsgBoxEnterInGame, Localization.MsgBoxCancel, Localization.MsgBoxTitle, OnPopupYes, OnPopupNo, true);
            else if (OnPopupYes != null) OnPopupYes();
        }

        else // 无游戏记录
        {
            // Reached when neither record differs from the requested mode, including when both are
            // NONE.
            OnNoIngame();
        }
    }
    #endregion
}
