/*
 * Lobby page that lists jackpot rooms. On start it binds each JackpotRoomsTable row to a child of
 * m_Container. On each entry it refreshes the jackpot schedule when needed and shows the opening
 * hours, and the first refresh of an entry runs the guide reward and then the benefit claim. A
 * room click must pass the throttle that JackpotMatchUI sets after a cancel. TryOpenRoom then
 * checks the opening window and the player's sugar bean against the room, and may redirect to
 * another room or offer a top-up. An accepted room passes an in-game status check before the
 * start-game HTTP request, and the response opens the match page and goes to JackpotMatchUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class JackpotRoomsUI : UIEventListener
{
    public Transform m_Container;
    public Text m_OpeningTimeTxt;
    public UIPage m_MatchUI;
    public CommonRewardPopupUI m_RewardPopup;
    public GameObject m_GuideEffect;
    public int m_GuideID;
    public UITabPage m_RankTabPage;
    public int m_BackgroundIndex;

    private double m_LastSugarBean;
    private bool m_FirstEnter;
    
    private void Awake()
    {
        m_GuideEffect.SetActive(false);
        // Subscriptions last for the object's lifetime, not only while the page is shown, and
        // OnDestroy removes them.
        LocalPlayerDatabase.OnJackpotInfoChanged += OnRefreshJackpotInfoSuccess;
        LocalPlayerDatabase.OnPlayerInfoChanged += OnPlayerInfoChanged;
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnJackpotInfoChanged -= OnRefreshJackpotInfoSuccess;
        LocalPlayerDatabase.OnPlayerInfoChanged -= OnPlayerInfoChanged;
    }

    void Start()
    {
        InitRooms();
    }

    public override void OnEnterUI(int param = 0)
    {
        base.OnEnterUI();

        // Arms the one-time guide and benefit flow for this entry. When a refresh is started,
        // OnRefreshJackpotInfoSuccess is left to the OnJackpotInfoChanged subscription. Otherwise
        // it runs directly on the cached info.
        m_FirstEnter = true;
        if (!TryRefreshJackpotInfo())
        {
            OnRefreshJackpotInfoSuccess();
        }

        m_RankTabPage.SetSelectedTabIndex(m_RankTabPage.m_DefaultTabIndex);
        ChangeBackGround.Inst.ChangeResidentBackGround(m_BackgroundIndex, true);
        // Baseline for OnPlayerInfoChanged, which resets the bean rank only when this value
        // changes.
        m_LastSugarBean = LocalPlayerDatabase.PlayerInfo.sugarBean;
    }

    public override void OnExitUI()
    {
        base.OnExitUI();
        // Leaving the page restores resident background 0.
        ChangeBackGround.Inst.ChangeResidentBackGround(0, true);
    }

    public void OnGoBack()
    {
        UILobby.Current.GoHome();
    }
    //引导弹奖励界面
    private void TryGuide(Delegates.VoidCallback onFinish)
    {
        // While the guide is incomplete, the server is asked for the initial benefit. A positive
        // amount shows a reward popup whose close callback turns on the guide effect. A zero
        // amount turns the effect on and continues with onFinish. A completed guide goes straight
        // to onFinish.
        if (!LocalPlayerDatabase.IsGuideComplete(m_GuideID))
        {
            GameHttpManager.Inst.Send(new GameMessages.HttpRequestJackpotInitialBenefit(),
                delegate(GameMessages.HttpResponseJackpotInitialBenefit res)
                {
                    if (res.benefit > 0)
                    {
                        var rewardPopup = CommonRewardPopupUI.Show(m_RewardPopup, delegate
                        {
                            m_GuideEffect.SetActive(true);
                        });

                        var diamond = LocalResources.DropItemTable.Get((int)DropItemType.DIAMOND_VOUCHER);
                        rewardPopup.AddItem(diamond, res.benefit);
                        rewardPopup.SetTips(string.Format(Localization.JackpotInitialBenefitTips, res.benefit));
                    }
                    else
                    {
                        m_GuideEffect.SetActive(true);
                        onFinish();
                    }
                });
            
        }
        else
        {
            onFinish();
        }
    }

    /// <summary>
    /// Returns true when a refresh was requested, either because no info is cached or because
    /// IsCrossDay reports a day change from the cached beginTime to now. False means the cached
    /// info is used as it is.
    /// </summary>
    private bool TryRefreshJackpotInfo()
    {
        if (LocalPlayerDatabase.JackpotInfo == null)
        {
            LocalPlayerDatabase.RefreshJackpotInfo();
            return true;
        }

        if (UtcTimeStamp.IsCrossDay(LocalPlayerDatabase.JackpotInfo.beginTime, UtcTimeStamp.Now, 1))
        {
            LocalPlayerDatabase.RefreshJackpotInfo();
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Null-safe helper for the optional callbacks.
    /// </summary>
    private static void Invoke(Delegates.VoidCallback action)
    {
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Static so other pages can trigger the claim. When no benefit is available, it only calls
    /// onFailed.
    /// </summary>
    public static void TryGetBenefit(CommonRewardPopupUI commonRewardPopup, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailed = null , AudioItem audio = null)
    {
        if (LocalPlayerDatabase.JackpotBenefitAvailable)
        {
            LocalPlayerDatabase.GetJackpotBenefit(delegate (GameMessages.HttpResponseJackpotBenefit res)
            {
                // A zero benefit is treated as an error: the used count is logged and player info
                // is refreshed.
                if (res.benefit == 0)
                {
                    Debugger.LogError("GetJackpotBenefit error usedCnt = " + res.benefitUsedCnt);
                    LocalPlayerDatabase.RefreshPlayerInfo();
                }
                else
                {
                    string tips;
                    // The VIP wording applies only when an extra amount was granted and the player
                    // is VIP; it names VIP config row 1.
                    if (res.benefitExtra > 0 && LocalPlayerDatabase.IsVip(LocalPlayerDatabase.PlayerInfo.publicInfo))
                    {
                        var vipInfo = LocalResources.VipConfigsTable.Get(1);
                        tips = string.Format(Localization.JackpotBenefitVipTips, res.benefit, res.benefitExtra, vipInfo.Name, res.benefitUsedCnt, LocalPlayerDatabase.JackpotInfo.benefitTotalCnt);
                    }
                    else
                    {
                        tips = string.Format(Localization.JackpotBenefitTips, res.benefit, res.benefitUsedCnt, LocalPlayerDatabase.JackpotInfo.benefitTotalCnt);
                    }

                    var rewardPopup = CommonRewardPopupUI.Show(commonRewardPopup);
                    var diamond = LocalResources.DropItemTable.Get((int)DropItemType.DIAMOND_VOUCHER);
                    // The popup shows the combined amount: a benefit of 500 plus an extra of 100
                    // displays 600 diamond vouchers.
                    rewardPopup.AddItem(diamond, res.benefit + res.benefitExtra);
                    rewardPopup.SetTips(tips);
                }

            },
                delegate
                {
                    // This callback refreshes player info and then calls onSuccess.
                    LocalPlayerDatabase.RefreshPlayerInfo(onSuccess);
                },
                onFailed);
        }
        else
        {
            Invoke(onFailed);
        }
    }

    private void OnRefreshJackpotInfoSuccess()
    {
        var info = LocalPlayerDatabase.JackpotInfo;
        // Opening hours are shown as start and end times of day from FormatDate.
        m_OpeningTimeTxt.text = FormatDate(info.beginTime) + "--" + FormatDate(info.endTime);

        // m_FirstEnter is cleared right after this, so later info changes while the page is open
        // only update the opening text.
        if (m_FirstEnter)
        {
            TryGuide(delegate
            {
                TryGetBenefit(m_RewardPopup);
            });
            
            m_FirstEnter = false;
        }
    }

    private void OnPlayerInfoChanged()
    {
        // Only a change in sugar bean resets the views; other player info changes are ignored.
        if (m_LastSugarBean != LocalPlayerDatabase.PlayerInfo.sugarBean)
        {
            m_LastSugarBean = LocalPlayerDatabase.PlayerInfo.sugarBean;
            for (int i = 0; i < m_RankTabPage.m_Buttons.Count; i++)
            {
                RankViewUI rankView = m_RankTabPage.m_Buttons[i].m_TabContent.GetComponent<RankViewUI>();
                // Only tab contents whose RankViewUI shows JACKPOT_BEAN_RANK are reset.
                if (rankView != null && rankView.m_RankType == GameMessages.RankType.JACKPOT_BEAN_RANK)
                    rankView.Reset();
            }
        }
    }

    private void InitRooms()
    {
        // Pairs table rows with container children by index and stops when either runs out; extra
        // children are not touched.
        for (int index = 0; index < LocalResources.JackpotRoomsTable.Count && index < m_Container.childCount; ++index)
        {
            JackpotRoomInfo roomInfo = LocalResources.JackpotRoomsTable[index];
            RoomItem roomItem = m_Container.GetChild(index).GetComponent<RoomItem>();
            if (roomItem == null)
            {
                Debugger.LogError("Cannot find jackpot roomItem " + index);
                continue;
            }

            roomItem.SetInfo(roomInfo);
            roomItem.gameObject.SetActive(true);

            var btn = roomItem.GetComponentInChildren<Button>(true);
            if (btn != null)
            {
                // roomInfo is declared inside the loop, so each listener captures its own row.
                btn.onClick.AddListener(delegate
                {
                    OnRoomClicked(roomInfo);
                });
            }
        }
    }

    private void OnRoomClicked(JackpotRoomInfo roomInfo)
    {
        Debugger.Log("OnClick Room " + roomInfo.RoomName + " , id = " + roomInfo.Id);
        // Clicks within 1.5 seconds of a cancel (see JackpotMatchUI.OnJackPotCancelled) are
        // refused. A click that gets through resets the stamp to 0.
        if (Time.time > GameRuntimeMP.JackpotCancelledTime)
        {
            GameRuntimeMP.JackpotCancelledTime = 0;
            TryOpenRoom(roomInfo.Id, delegate (JackpotRoomInfo room)
            {
                StartJackpotRoom(room);
            });
        }
        else
        {
            UILobby.Current.ShowTips(Localization.YouOperateTooFast);
        }
    }

    /// <summary>
    /// Returns the first room whose bean range fits the player. If none fits, the loop leaves the
    /// last row, and an empty table gives null.
    /// </summary>
    private static JackpotRoomInfo GetAdviceRoom()
    {
        JackpotRoomInfo roomInfo = null;
        for (int i = 0; i < LocalResources.JackpotRoomsTable.Count; i++)
        {
            roomInfo = LocalResources.JackpotRoomsTable[i];
            if (roomInfo.CompareSugarBean(LocalPlayerDatabase.PlayerInfo.sugarBean) == 0)
            {
                break;
            }
        }

        return roomInfo;
    }

    public static void TryOpenRoom(int roomID,
        Delegates.ObjectCallback<JackpotRoomInfo> onSuccess = null,
        Delegates.VoidCallback OnFailed = null)
    {
        var roomInfo = LocalResources.JackpotRoomsTable.Get(roomID);
        if (roomInfo != null)
        {
            // The sign of CompareSugarBean picks the branch: positive means too many beans,
            // negative too few, zero a fit. The opening window is checked before that, and
            // JackpotInfo must already be loaded.
            int result = roomInfo.CompareSugarBean(LocalPlayerDatabase.PlayerInfo.sugarBean);
            if (UtcTimeStamp.Now < LocalPlayerDatabase.JackpotInfo.beginTime || UtcTimeStamp.Now > LocalPlayerDatabase.JackpotInfo.endTime)
            {
                Debugger.Log("Jackpot beginTime = " + LocalPlayerDatabase.JackpotInfo.beginTime);
                Debugger.Log("Jackpot endTime = " + LocalPlayerDatabase.JackpotInfo.endTime);
                string tips = string.Format(Localization.OpeningTimeFormat, roomInfo.RoomName,
                    FormatDate(LocalPlayerDatabase.JackpotInfo.beginTime) + "--" + FormatDate(LocalPlayerDatabase.JackpotInfo.endTime));
                UILobby.Current.ShowTips(tips);
                Invoke(OnFailed);
            }
            else if (result > 0)
            {
                // With too many beans, the Yes choice opens the advised room instead of the
                // clicked one.
                var adviceRoomInfo = GetAdviceRoom();
                string strMsgBox = string.Format(Localization.TooManySugarBeanTips, StringUtility.FormatAmount(LocalPlayerDatabase.PlayerInfo.sugarBean));
                UILobby.Current.ShowMessageBoxYesNo(strMsgBox, Localization.QuickStart, Localization.MsgBoxCancel, Localization.MsgBoxTitle,
                    delegate
                    {
                        if (onSuccess != null)
                        {
                            onSuccess(adviceRoomInfo);
                        }
                    }, OnFailed);
            }
            else if (result < 0)
            {
                // The shortfall to the room minimum: a minimum of 10000 with 7500 beans gives
                // 2500. On confirm, player info is refreshed and the clicked room opens without
                // checking the balance again.
                long diff = (long)(roomInfo.MinSugarBean - LocalPlayerDatabase.PlayerInfo.sugarBean);
                ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.SugarBeanNotenough, diff,
                    delegate
                    {
                        LocalPlayerDatabase.RefreshPlayerInfo(delegate
                        {
                            if (onSuccess != null)
                            {
                                onSuccess(roomInfo);
                            }
                        });
                    }, OnFailed);
            }
            else
            {
                if (onSuccess != null)
                {
                    onSuccess(roomInfo);
                }
            }
        }
        else
        {
            Invoke(OnFailed);
        }
    }
    //启动匹配界面并开始Socket连接
    private void StartJackpotRoom(JackpotRoomInfo roomInfo)
    {
        // Ingame status is refreshed first, and GameLobbyUI.TryContinueIngame receives three
        // callbacks. The first sends the start-game request for this room; the auto-start and
        // auto-match handlers are the other two.
        LocalPlayerDatabase.RefreshIngameStatus(
            delegate
            {
                GameLobbyUI.TryContinueIngame(GameMessages.GamePlayMode.NONE,
                    delegate
                    {
                        var req = new GameMessages.HttpRequestJackpotStartGame();
                        req.jackpotLevel = roomInfo.Id;
                        GameHttpManager.Inst.Send<GameMessages.HttpResponseJackpotStartGame>(req, OnHttpJackpotStartGame);
                    },
                    GameLobbyUI.OnAutoStartGame
                    ,GameLobbyUI.OnAutoMatch);
            });
    }

    private void OnHttpJackpotStartGame(GameMessages.HttpResponseJackpotStartGame res)
    {
        // Starting a room marks the guide done and hides its effect once that is saved.
        if (!LocalPlayerDatabase.IsGuideComplete(m_GuideID))
        {
            LocalPlayerDatabase.SetGuide(m_GuideID, delegate
            {
                m_GuideEffect.SetActive(false);
            });
        }
        UILobby.Current.GoToPage(m_MatchUI);
        // Relies on GoToPage having made the match page current, so that its JackpotMatchUI
        // receives the response and begins connecting.
        UILobby.Current.CurrentPage().GetComponent<JackpotMatchUI>().SetJackpotStartGameResponse(res);
    }
    
    private static string FormatDate(int timeStamp)
    {
        // Converts with a -18000 second offset and keeps only hours and minutes, so 9:05 becomes
        // 09:05; the date part is dropped.
        var date = UtcTimeStamp.GetDate(timeStamp, -18000);
        return string.Format("{0:D2}:{1:D2}", date.Hour, date.Minute);
    }
}
