/*
 * Holds the server's module status list (parallel arrays of module type, sub-module ID and status
 * value) and uses it for lobby red points and the login-time popups. RequestModuleStatus fetches
 * the list; its handler stores the response, resets the per-response flags, shows fan, flower and
 * note tips, records reward values, notifies OnModuleStatusRefreshed listeners and starts a chain
 * of popups. Each TryShow step either shows its popup and continues from that popup's close or
 * effect-end callback, or goes straight to the next step, ending in OnFinish, which starts invite
 * polling and runs the caller's callback. GetRedPoint, GetValue, SetValue, ClearStatus and
 * RefreshStatus read or edit the stored response and do nothing useful until the first request has
 * been answered.
 */
using UnityEngine;
using GameMessages;
using UnityEngine.UI;
using DG.Tweening;

public class ModuleStatusTip : MonoBehaviour
{
    /// <summary>
    /// Raised after stored status entries change, with no arguments; listeners re-read through
    /// GetRedPoint or GetValue.
    /// </summary>
    public static Delegates.VoidCallback OnModuleStatusRefreshed;

    /// <summary>
    /// fans notify Text
    /// </summary>
    public GameObject m_FansTipContainer;
    public Text m_FansTipText;
    public GameObject m_FlowerTipContainer;
    public Text m_FlowerTipText;

    /// <summary>
    /// 升级奖励界面
    /// </summary>
    public UIPopup m_LevelRewardUI;
    public UIPopup m_SpecialRewardUI;
    /// <summary>
    /// QQ号码被占用界面
    /// </summary>
    public UIPopup m_QQNameOccupiedUI;
    /// <summary>
    /// 回归福利弹窗
    /// </summary>
    public UIPopup m_BackFlowLetterUI;

    /// <summary>
    /// 福星高照领奖
    /// </summary>
    public UIPopup m_BackFlowLuckyGiftUI;

    /// <summary>
    /// 自己发邀请
    /// </summary>
    public FriendInvitePanel m_FriendInvitePanel;

    /// <summary>
    /// 资源补偿弹窗
    /// </summary>
    public UIPopup m_UpdateRebateUI;
    /// <summary>
    /// 心跳检查丢失的豆子数
    /// </summary>
    public int m_JackpotLoseSugarBean;

    public GameObject m_NewNoteContainer;

    public Text m_NewNoteTipText;

    public DailyMedalAwardButton m_DailyMedalAwardButton;
    public TreasureBox m_TreasureBox;
    public MoneyItem m_MoneyItem;

    public MonthlyAwardButton m_MonthCardAwardButton;

    public GameObject m_GiftContainer;
    public Text m_NewGiftTipText;

    private Delegates.VoidCallback m_OnFinished;

    /// <summary>
    /// Box IDs taken from LEVEL_BOX and SPECIAL_BOX entries; 0 means that box popup is skipped.
    /// </summary>
    private int m_LevelBoxId = 0;
    private int m_SpecialBoxId = 0;

    /// <summary>
    /// Reset on every response and set by matching entries; they decide which popups the chain
    /// shows.
    /// </summary>
    private bool m_HasUpdateRebate;
    private bool m_HasLoginAward;
    private bool m_QQNameOccupied;
    private bool m_HasNewGradeReward;

    /// <summary>
    /// Status of the RECHARGE_VIP entry; any value above 0 makes the chain start with the vip award
    /// panel.
    /// </summary>
    private int m_MonthCardRechargeItemID;

    /// <summary>
    /// Last full response, edited in place by the setters; null until the first RequestModuleStatus
    /// reply, so lookups return false or 0 before that.
    /// </summary>
    private HttpResponseModuleStatus m_ResponseModuleStatus;

    #region static

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one reached through Inst,
    /// including from the RefreshStatus reply.
    /// </summary>
    public static ModuleStatusTip Inst;

    #endregion

    #region Unity Event

    private void Awake()
    {
        Inst = this;
        // The tips start hidden and are only shown by a status response.
        this.m_FansTipContainer.SetActive(false);
        this.m_FlowerTipContainer.SetActive(false);
        this.m_NewNoteContainer.SetActive(false);
    }

    private void Start()
    {
        LocalPlayerDatabase.OnLoginInfoChanged += OnLoginInfoChanged;
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnLoginInfoChanged -= OnLoginInfoChanged;
    }

    #endregion

    #region External

    /// <summary>
    /// Count from the last NEW_NOTES entry shown by ShowNewNotesTips.
    /// </summary>
    public int m_NewNotesNum;

    #endregion

    void OnLoginInfoChanged()
    {
        // Any login info change hides all three tips; a later response can show them again.
        CloseFansTip();
        CloseFlowerTip();
        CloseNewNoteTip();
    }

    #region members

    public void ClearStatus(ModuleType module, int moduleID = 0)
    {
        if (null != this.m_ResponseModuleStatus)
        {
            for (int i = 0; i < this.m_ResponseModuleStatus.module.Length; i++)
            {
                // An entry matches on both module and sub-module ID; only the first match is
                // zeroed and only then is the event raised.
                if (this.m_ResponseModuleStatus.module[i] == (int)module && this.m_ResponseModuleStatus.subModuleID[i] == moduleID)
                {
                    this.m_ResponseModuleStatus.status[i] = 0;
                    if (null != OnModuleStatusRefreshed)
                    {
                        OnModuleStatusRefreshed();
                    }
                    break;
                }
            }
        }
    }

    public bool GetRedPoint(ModuleType module, int subModuleID = 0)
    {
        if (null != this.m_ResponseModuleStatus)
        {
            for (int i = 0; i < this.m_ResponseModuleStatus.module.Length; i++)
            {
                if (this.m_ResponseModuleStatus.module[i] == (int)module && this.m_ResponseModuleStatus.subModuleID[i] == subModuleID)
                {
                    // For POINT_LUCKY_TOY, status 1 always shows a red point, 2 only while
                    // Settings.examineStatus is false, and any other value, such as 3, shows none;
                    // every other module shows one for any nonzero status.
                    if (module == ModuleType.POINT_LUCKY_TOY)
                    {
                        int status = this.m_ResponseModuleStatus.status[i];
                        if (status == 1)
                        {
                            return true;
                        }
                        else if (status == 2 && !LocalPlayerDatabase.Settings.examineStatus)
                        {
                            return true;
                        }
                        return false;
                    }
                    return this.m_ResponseModuleStatus.status[i] != 0;
                }
            }
        }
        return false;
    }

    public int GetValue(ModuleType module, int subModuleID = 0)
    {
        if (null != this.m_ResponseModuleStatus)
        {
            for (int i = 0; i < this.m_ResponseModuleStatus.module.Length; i++)
            {
                if (this.m_ResponseModuleStatus.module[i] == (int)module && this.m_ResponseModuleStatus.subModuleID[i] == subModuleID)
                {
                    // Raw status of the first matching entry; 0 when there is none or no response
                    // yet.
                    return this.m_ResponseModuleStatus.status[i];
                }
            }
        }
        return 0;
    }

    public void RefreshStatus()
    {
        var request = new HttpRequestModuleStatus();
        // The reply zeroes every stored status and then writes the reply's entries through
        // SetValue, so modules absent from the reply end at 0 instead of being removed; each
        // SetValue raises the event, plus once at the end. Nothing happens before the first full
        // response exists.
        GameHttpManager.Inst.SendNoWait(request, (HttpResponseModuleStatus reponse) =>
        {
            if (null == m_ResponseModuleStatus)
            {
                return;
            }
            for (int i = 0; i < m_ResponseModuleStatus.status.Length; i++)
            {
                m_ResponseModuleStatus.status[i] = 0;
            }
            for (int i = 0; i < reponse.module.Length; i++)
            {
                ModuleStatusTip.Inst.SetValue((ModuleType)reponse.module[i], reponse.status[i], reponse.subModuleID[i]);
            }
            if (null != OnModuleStatusRefreshed)
            {
                OnModuleStatusRefreshed();
            }
        });
    }

    public void SetValue(ModuleType module, int value, int subModuleID = 0)
    {
        if (null != this.m_ResponseModuleStatus)
        {
            for (int i = 0; i < this.m_ResponseModuleStatus.module.Length; i++)
            {
                if (this.m_ResponseModuleStatus.module[i] == (int)module && this.m_ResponseModuleStatus.subModuleID[i] == subModuleID)
                {
                    this.m_ResponseModuleStatus.status[i] = value;
                    if (null != OnModuleStatusRefreshed)
                    {
                        OnModuleStatusRefreshed();
                    }
                    return;
                }
            }
            // With no match the three arrays are rebuilt one longer with the new entry appended,
            // keeping them parallel; e.g. 3 entries become 4 with the new one at index 3.
            System.Collections.Generic.List<int> moduleList = new System.Collections.Generic.List<int>(this.m_ResponseModuleStatus.module);
            System.Collections.Generic.List<int> statusList = new System.Collections.Generic.List<int>(this.m_ResponseModuleStatus.status);
            System.Collections.Generic.List<int> subModuleIDList = new System.Collections.Generic.List<int>(this.m_ResponseModuleStatus.subModuleID);
            moduleList.Add((int)module);
            statusList.Add(value);
            subModuleIDList.Add(subModuleID);
            this.m_ResponseModuleStatus.module = moduleList.ToArray();
            this.m_ResponseModuleStatus.status = statusList.ToArray();
            this.m_ResponseModuleStatus.subModuleID = subModuleIDList.ToArray();
            if (null != OnModuleStatusRefreshed)
            {
                OnModuleStatusRefreshed();
            }
        }
    }

    public void RequestModuleStatus(Delegates.VoidCallback onFinished = null)
    {
        // Only the latest callback is kept, so a second call before the chain ends replaces the
        // first.
        m_OnFinished = onFinished;
        // Cleared before the request; ShowNewFansTips sets it again when a FANS entry arrives.
        GameRuntimeMP.NewFansNotificationState = null;

        //向服务器发送请求
        HttpRequestModuleStatus request = new HttpRequestModuleStatus();
        GameHttpManager.Inst.Send(request, OnHttpRequestModuleStatus);
    }

    private void OnHttpRequestModuleStatus(HttpResponseModuleStatus msg)
    {
        // A destroyed Unity component compares equal to null, so a reply arriving after
        // destruction is dropped here.
        if(this == null)
        {
            return;
        }
        this.m_ResponseModuleStatus = msg;
        // Reset so values from an earlier response cannot trigger the same popups again.
        this.m_LevelBoxId = 0;
        this.m_SpecialBoxId = 0;
        this.m_QQNameOccupied = false;
        this.m_JackpotLoseSugarBean = 0;
        this.m_HasUpdateRebate = false;
        this.m_HasLoginAward = false;
        this.m_HasNewGradeReward = false;
        this.m_MonthCardRechargeItemID = 0;

        int[] moduleList = msg.module;
        int[] statusList = msg.status;
        int[] subModuleIDList = msg.subModuleID;
        // Entries are only processed when the module and status arrays have equal length;
        // otherwise nothing is recorded, yet the new response is still stored and the chain still
        // runs.
        if (moduleList.Length == statusList.Length)
        {
            for (int i = 0; i < moduleList.Length; i++)
            {
                ModuleType module = (ModuleType)moduleList[i];
                int status = statusList[i];
                int moduleID = subModuleIDList[i];
                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log(string.Format("module:{0} status:{1},moduleID:{2}", moduleList[i], statusList[i], moduleID));
                }
                // SKINS, POINT_COLLECT_WORD and unlisted types only log or stay in the stored
                // response for red points.
                switch (module)
                {
                    case ModuleType.FANS:
                        ShowNewFansTips(status);
                        Debugger.Log("OnHttpRequestModuleStatus:FANS");
                        break;
                    case ModuleType.FLOWERS:
                        ShowNewFlowersTips(status);
                        break;
                    case ModuleType.SKINS:
                        Debugger.Log("OnHttpRequestModuleStatus:SKINS");
                        break;
                    case ModuleType.LEVEL_BOX:
                        this.m_LevelBoxId = status;
                        Debugger.Log("OnHttpRequestModuleStatus:LEVEL_BOX");
                        break;
                    case ModuleType.QQNAME_OCCUPIED:
                        // Set by the entry's presence alone; its status value is ignored.
                        this.m_QQNameOccupied = true;
                        Debugger.Log("OnHttpRequestModuleStatus:QQNAME_OCCUPIED");
                        break;
                    case ModuleType.SPECIAL_BOX:
                        this.m_SpecialBoxId = status;
                        Debugger.Log("OnHttpRequestModuleStatus:SPECIAL_BOX");
                        break;
                    case ModuleType.UPDATE_REBATE:
                        this.m_HasUpdateRebate = true;
                        Debugger.Log("OnHttpRequestModuleStatus:UPDATE_REBATE");
                        break;
                    case ModuleType.LOGIN_AWARD:
                        this.m_HasLoginAward = true;
                        Debugger.Log("OnHttpRequestModuleStatus:LOGIN_AWARD");
                        break;
                    case ModuleType.JackpotLoseSugarBean:
                        this.m_JackpotLoseSugarBean = status;
                        Debugger.Log("OnHttpRequestModuleStatus:JackpotLoseSugarBean");
                        break;
                    case ModuleType.NEW_NOTES:
                        ShowNewNotesTips(status);
                        if(Debugger.IsNormalLevel)
                            Debugger.Log("OnHttpRequestModuleStatus:NEW_NOTES :" + status);
                        break;

                    case ModuleType.GLORY_REWARD:
                        // Only a positive count turns the grade reward on.
                        if (status > 0)
                            m_HasNewGradeReward = true;
                        if (Debugger.IsNormalLevel)
                            Debugger.Log("OnHttpRequestModuleStatus:GLORY_REWARD :" + status);
                        break;
                    case ModuleType.POINT_COLLECT_WORD:
                        if (Debugger.IsNormalLevel)
                            Debugger.Log("OnHttpRequestModuleStatus:POINT_COLLECT_WORD :" + status);
                        break;

                    case ModuleType.RECHARGE_VIP:
                        m_MonthCardRechargeItemID = status;
                        break;

                    case ModuleType.HAS_NEW_PLAYAUDIO:
                        MySpaceHome.SomeoneListenedToYourVoice = status;
                        break;
                    case ModuleType.HAS_NEW_LOOKUP_PHOTO:
                        MyPhotoUI.SomeoneHasBrowsedYourPhotos = status;
                        break;
                    case ModuleType.HAS_NEW_SUPPORT_PHOTO:
                        MyPhotoUI.SomeonePraisedYourPicture = status;
                        break;
                }
            }
        }

        if (null != OnModuleStatusRefreshed)
        {
            OnModuleStatusRefreshed();
        }

        // Chain order: vip award, jackpot result, update rebate, special box, level box, login
        // award, grade reward, flying box, daily medal, weekend ad, month card, occupied name,
        // then OnFinish.
        TryShowVipAward();
    }

    void TryShowVipAward()
    {
        if (this.m_MonthCardRechargeItemID > 0 && this.m_MonthCardAwardButton != null)
        {
            // Vip info is loaded first when missing, and the panel is shown from that load's
            // callback.
            if (LocalPlayerDatabase.MyVipInfo == null)
            {
                LocalPlayerDatabase.GetMyVipInfo(delegate()
                {
                    this.m_MonthCardAwardButton.ShowVipAwardPanel(m_MonthCardRechargeItemID, TryShowJackpotLoseSugarBean);
                });
            }
            else
            {
                this.m_MonthCardAwardButton.ShowVipAwardPanel(m_MonthCardRechargeItemID, TryShowJackpotLoseSugarBean);
            }
        }
        else
        {
            TryShowJackpotLoseSugarBean();
        }
    }

    void TryShowJackpotLoseSugarBean()
    {
        // A positive value shows a win message, a negative one a loss message with the absolute
        // amount (e.g. -500 shows 500 with LastLoseTips), and zero skips straight on.
        if (m_JackpotLoseSugarBean > 0)
        {
            PlayModeInfo playModeInfo = LocalResources.PlayModeTable.Get((int)PlayModeType.Jackpot);
            string text = string.Format(Localization.LastWinTips, playModeInfo.Name, StringUtility.FormatAmount(this.m_JackpotLoseSugarBean), Localization.SugarBean);
            UILobby.Current.ShowMessageBoxOK(text, Localization.MsgBoxOK, Localization.MsgBoxTitle, TryShowUpdateRebate);
        }
        else if (m_JackpotLoseSugarBean < 0)
        {
            PlayModeInfo playModeInfo = LocalResources.PlayModeTable.Get((int)PlayModeType.Jackpot);
            string text = string.Format(Localization.LastLoseTips, playModeInfo.Name, StringUtility.FormatAmount(-this.m_JackpotLoseSugarBean), Localization.SugarBean);
            UILobby.Current.ShowMessageBoxOK(text, Localization.MsgBoxOK, Localization.MsgBoxTitle, TryShowUpdateRebate);
        }
        else
        {
            TryShowUpdateRebate();
        }
    }

    void TryShowUpdateRebate()
    {
        if (m_HasUpdateRebate)
        {
            UILobby.Current.Popup(this.m_UpdateRebateUI);
            // OnCloseOnce is assigned with =, replacing any handler already on that popup.
            UILobby.Current.CurrentPopup().OnCloseOnce = delegate () { TryShowSpecialLevelBox(); };
        }
        else
        {
            TryShowSpecialLevelBox();
        }
    }

    void TryShowSpecialLevelBox()
    {
        if (m_SpecialBoxId != 0)
        {
            UILobby.Current.Popup(this.m_SpecialRewardUI);
            UILobby.Current.CurrentPopup().GetComponent<SpecialRewardUI>().SetReward(this.m_SpecialBoxId);
            UILobby.Current.CurrentPopup().OnCloseOnce = delegate () { TryShowNewLevelBox(); };
        }
        else
        {
            TryShowNewLevelBox();
        }
    }

    void TryShowNewLevelBox()
    {
        if (m_LevelBoxId != 0)
        {
            UILobby.Current.Popup(this.m_LevelRewardUI);
            UILobby.Current.CurrentPopup().GetComponent<LevelRewardUI>().SetReward(this.m_LevelBoxId);
            UILobby.Current.CurrentPopup().OnCloseOnce = delegate () { TryShowLoginAward(); };
        }
        else
        {
            TryShowLoginAward();
        }
    }

    void TryShowLoginAward()
    {
        if (m_HasLoginAward)
        {
            UILobby.Current.Popup(ResourcePrefabsManager.GetUIPopup(OpenModuleType.LoginAward));
            UILobby.Current.CurrentPopup().OnCloseOnce = delegate () { TryShowGradeRaward(); };
        }
        else
        {
            TryShowGradeRaward();
        }
    }

    void TryShowGradeRaward()
    {
        // The grade page also opens when LocalDataCenter.NeedAutoPopupGradeInfoUI is set, even
        // without a GLORY_REWARD entry.
        if (m_HasNewGradeReward || LocalDataCenter.NeedAutoPopupGradeInfoUI)
        {
            UILobby.Current.GoToPage(ResourcePrefabsManager.GetUIPage(OpenModuleType.GradeReward));
            UILobby.Current.CurrentPage().OnCloseOnce = delegate () { TryShowFlyBox(); };
        }
        else
        {
            TryShowFlyBox();
        }
    }

    void TryShowFlyBox()
    {
        // The next step is registered before TryBoxFly; this method does not continue the chain
        // itself, only the effect-end callback does.
        m_TreasureBox.OnBoxFlyEffEnd = TryShowDailyMedalAward;
        m_TreasureBox.TryBoxFly();
    }

    void TryShowFlyCoin()
    {
        m_MoneyItem.OnCoinFlyEffEnd = TryShowQQNameOccupied;
        m_MoneyItem.TryCoinFly();
    }

    void TryShowDailyMedalAward()
    {
        // While IsDailyMedalNotReach the chain waits for the medal effect; otherwise the stored
        // cups are cleared and the chain moves on.
        if (m_DailyMedalAwardButton.IsDailyMedalNotReach)
        {
            m_DailyMedalAwardButton.OnDailyMedalEffEnd = TryShowAdWeekendGifts;
            m_DailyMedalAwardButton.RefreshDailyMedalInfo();
        }
        else
        {
            GameRuntimeMP.DailyMedalCups.Clear();
            TryShowAdWeekendGifts();
        }
    }

    void TryShowAdWeekendGifts()
    {
        ADdataInfo info = LocalPlayerDatabase.GetADdataInfo(ADawardType.AD_WEEKEND_GOLD);
        // The weekend ad offer is only checked when adCntTdy is positive; confirm, cancel and
        // no-ad all continue to TryShowBuyMonthCard.
        if (info.adCntTdy > 0)
        {
            AdSDKManager.Inst.CheckHasAd(
                ()=>{
                    LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)GameMessages.Event.FX_CLICKTYPE_AD_WEEKEND_BUTTON).ToString(), Application.identifier);
                    ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.AdWeekendGifts, null, ()=>{
                        TryShowBuyMonthCard();
                    }, ()=>{
                        TryShowBuyMonthCard();
                    }, null);
                },
                ()=>{
                    TryShowBuyMonthCard();
                });
        }
        else
        {
            TryShowBuyMonthCard();
        }
    }

    void TryShowBuyMonthCard()
    {
        // TryTriggerPlay receives the next step as its callback.
        m_MonthCardAwardButton.TryTriggerPlay(TryShowQQNameOccupied);
    }

    void TryShowQQNameOccupied()
    {
        if (this.m_QQNameOccupied)
        {
            // SetOldPlayer runs before the popup opens.
            ChangeAccountNameButton.SetOldPlayer();
            UILobby.Current.Popup(this.m_QQNameOccupiedUI);
            UILobby.Current.CurrentPopup().OnCloseOnce = OnFinish;
        }
        else
        {
            OnFinish();
        }
    }

    void OnFinish()
    {
        // Invite polling starts only here, after the whole chain has finished.
        StartPollingQuery();
        if (m_OnFinished != null)
        {
            m_OnFinished();
        }
    }

    void StartPollingQuery()
    {
        this.m_FriendInvitePanel.StartPollingQuery();
    }

    void ShowNewFansTips(int fansNum)
    {
        // Relation counts and the follow list are refreshed before the tip shows the count.
        LocalPlayerDatabase.RefreshRelationCount();
        LocalPlayerDatabase.RefreshFollowList();
        this.m_FansTipText.text = string.Format(Localization.NewFansFormat, StringUtility.FormatAmount(fansNum));
        this.m_FansTipContainer.SetActive(true);
        this.m_FansTipContainer.transform.localScale = Vector3.zero;
        // Scaling from 0 to 1 over 0.4 seconds with OutBack makes the tip pop in with a slight
        // overshoot; the flower and note tips use the same animation.
        this.m_FansTipContainer.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
        // Stores an array created from the fan count and true.
        GameRuntimeMP.NewFansNotificationState = ArrayUtility.Create<bool>(fansNum, true);
    }

    void ShowNewFlowersTips(int flowersNum)
    {
        LocalPlayerDatabase.RefreshRelationCount();
        this.m_FlowerTipText.text = string.Format(Localization.NewFlowersFormat, StringUtility.FormatAmount(flowersNum));
        this.m_FlowerTipContainer.SetActive(true);
        this.m_FlowerTipContainer.transform.localScale = Vector3.zero;
        this.m_FlowerTipContainer.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
    }

    void ShowNewNotesTips(int newNotesNum)
    {
        this.m_NewNoteTipText.text = string.Format(Localization.SpaceNoteNewFormat, StringUtility.FormatAmount(newNotesNum));
        this.m_NewNoteContainer.SetActive(true);
        this.m_NewNoteContainer.transform.localScale = Vector3.zero;
        this.m_NewNoteContainer.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
        this.m_NewNotesNum = newNotesNum;
    }

    public void CloseFansTip()
    {
        this.m_FansTipContainer.SetActive(false);
    }

    public void CloseFlowerTip()
    {
        this.m_FlowerTipContainer.SetActive(false);
    }

    public void CloseNewNoteTip()
    {
        this.m_NewNoteContainer.SetActive(false);
    }

    public void CloseNewGiftTips()
    {
        this.m_GiftContainer.SetActive(false);
    }

    #endregion
}
