/*
 * Drives the turntable lottery page. A cost button checks diamonds, OnLottery checks the activity
 * window and sends the spin, and OnLotteryResponse blocks input and spins the wheel to the
 * returned grid. OnTurnTableComplete schedules the highlight after 0.1 s and DoLotteryResult after
 * 0.7 s, which unblocks input and opens a reward popup; when that popup completes, the reward
 * pages restart and the lucky coin effect plays. Fields carry state between these steps: the last
 * wheel info and spin response, the selected grid and whether lucky coins came up. Event handlers
 * are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using GameMessages;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class TurnTableActivityUI : UIEventListener
{
    public AudioItem m_ClickLotteryAudio;
    public AudioItem m_WheelStopAudio;
    public Button m_BlockButton;

    /// <summary>
    /// Reward item ID that DoLotteryResult treats as a lucky coin.
    /// </summary>
    public int m_LuckyCoinId = 11;

    /// <summary>
    /// Diamond thresholds checked before each paid spin; the request itself carries only the wheel
    /// type.
    /// </summary>
    public int m_SingleLotteryDiamonds = 30;
    public int m_SingleLotteryHalfDiamonds = 15;
    public int m_MultiLotteryDiamonds = 300;

    public Transform m_FXGroup;
    public GameObject m_LuckyCoinFx;
    public AudioItem m_LuckyCopinFxSound;
    public GameObject m_EffectIdle;
    public GameObject m_EffectStart;
    public GameObject m_EffectStop;
    public UIPage m_DiamondsStore;
    public CommonRewardPopupUI m_RewardPopupUI;
    public MultiCommonRewardPopupUI m_MultiRewardPopupUI;
    public UIPopup m_MultiLotteryConfirmUI;
    public UIPage m_LuckyStore;
    public TurnMyRewardPage m_MyRewardPage;
    public GameObject m_NewHangWidgetTips;
    public Text m_ActivityTime;
    public Text m_AwardTime;
    public Text m_JackPotDiamonds;
    public Text m_PlayerDiamonds;
    public UINumberGrow m_LuckyCoins;

    public TurnTable m_TurnTable;
    public UIStateItem m_SingleLotteryBtn;
    public UITabPage m_TabPage;
    public TurnTableRewardPageUI[] m_RewardPages;
    public UIPopup m_DiamondsNoEnoughUI;

    private HttpResponseWheelInfo m_WheelInfo;
    private HttpResponseWheelTurn m_WheelResponse;

    /// <summary>
    /// Grid highlighted by the last spin; OnLotteryResponse clears its highlight before storing the
    /// new grid.
    /// </summary>
    private int m_SelectedGrid;

    private const string m_EnterStoreTipsKey = "HasEnteredLuckyStore";

    public TurnTable.TableType m_TurnType = TurnTable.TableType.Activity;

    /// <summary>
    /// Lucky coin total from the last wheel info; the counter grows to it after the reward popup,
    /// and it is passed to the lucky store.
    /// </summary>
    private int m_LuckyCoinNum;

    /// <summary>
    /// True when the latest results include lucky coins; it holds back SetLuckyCoinsText so player
    /// info changes do not move the counter before ShowLuckyCoinFx grows it.
    /// </summary>
    private bool m_HaveLuckCoins;

    /// <summary>
    /// PlayerPrefs key; any nonzero value skips the multi-spin confirmation.
    /// </summary>
    private string m_Key = "TURNTABLECONFIRM";

    public override void OnEnterUI(int param)
    {
        SetEffectActive(true);
        ShowStopEffect(false);
        SetBlockBtn(false);
        m_TabPage.SetSelectedTabIndex(0);

        LocalPlayerDatabase.RefreshCarnivalInfo(() =>
        {
            m_LuckyCoins.SetNumberPure(LocalPlayerDatabase.CarnivalInfo.luckyCoin);
        });

        m_PlayerDiamonds.text = LocalPlayerDatabase.PlayerInfo.diamonds.ToString();

        LocalPlayerDatabase.ReportClickEvent(((int)ReportButtonName.LOTTERY).ToString(), string.Empty);

        // The new tag shows while the activity's begin time is later than the time stored when the
        // lucky store was last opened; with nothing stored (0), it shows.
        int tipsTime = LocalPlayerDatabase.GetPrefValueInt(m_EnterStoreTipsKey, 0);
        //游戏商店的new标签
        m_NewHangWidgetTips.SetActive(LocalPlayerDatabase.Settings.turnTableTime.beginDate > tipsTime);
    }

    // Use this for initialization
    void Start()
    {
        m_TurnTable.LoadTurnTable(m_TurnType);

        LocalPlayerDatabase.OnCarnivalInfoChanged += OnTurnTableInfoChanged;
        LocalPlayerDatabase.OnPlayerInfoChanged += SetDiamondsText;
        LocalPlayerDatabase.OnPlayerInfoChanged += SetLuckyCoinsText;
    }

    void OnDisable()
    {
        m_HaveLuckCoins = false;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnCarnivalInfoChanged -= OnTurnTableInfoChanged;
        LocalPlayerDatabase.OnPlayerInfoChanged -= SetDiamondsText;
        LocalPlayerDatabase.OnPlayerInfoChanged -= SetLuckyCoinsText;
    }

    public void OnTabChanged()
    {
        if (m_TabPage.GetSelectedTabIndex() == 1)
        {
            m_MyRewardPage.RefreshMyRewardList();
        }
    }

    public void OnTurnTableInfoChanged()
    {
        m_WheelInfo = LocalPlayerDatabase.CarnivalInfo;

        m_LuckyCoinNum = m_WheelInfo.luckyCoin;

        // Wheel types 1, 2 and 3 select button states 0, 1 and 2; other values keep the current
        // state. Only type 1 allows the free spin.
        if (m_WheelInfo.type == 1)
        {
            m_SingleLotteryBtn.State = 0;
        }
        else if (m_WheelInfo.type == 2)
        {
            m_SingleLotteryBtn.State = 1;
        }
        else if (m_WheelInfo.type == 3)
        {
            m_SingleLotteryBtn.State = 2;
        }

        if (m_ActivityTime != null)
        {
            // All four times use the same offset in UtcTimeStamp.GetDate and are written as "M.d
            // HH:mm".
            string beginTime = SetTimeFormat(UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.turnTableTime.beginDate, -18000));
            string endTime = SetTimeFormat(UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.turnTableTime.endDate, -18000));
            m_ActivityTime.text = string.Format("{0}-{1}", beginTime, endTime);
        }
        if (m_AwardTime != null)
        {
            string beginTime = SetTimeFormat(UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.turnTableAwardTime.beginDate, -18000));
            string endTime = SetTimeFormat(UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.turnTableAwardTime.endDate, -18000));

            m_AwardTime.text = string.Format("{0}-{1}", beginTime, endTime);
        }
    }

    private string SetTimeFormat(System.DateTime dt)
    {
        return dt.ToString("M.d HH:mm");
    }

    public void OnClickSingleLotteryForFreeBtn()
    {
        if (m_WheelInfo.type == 1)
        {
            OnLottery(1);
        }

        else
        {
            UILobby.Current.ShowTips(Localization.LotteryTimesEmptyTips);
        }
    }

    public void OnClickSingleLotteryHalfCost()
    {
        if (LocalPlayerDatabase.PlayerInfo.diamonds >= m_SingleLotteryHalfDiamonds)
        {
            OnLottery(1);
            // Paid single spins also clear the TURNTABLE status behind the lobby button's red
            // point.
            ModuleStatusTip.Inst.ClearStatus(GameMessages.ModuleType.TURNTABLE);
        }
        else
        {
            UILobby.Current.Popup(m_DiamondsNoEnoughUI);
        }
    }

    public void OnClickSingleLotteryBtn()
    {
        if (LocalPlayerDatabase.PlayerInfo.diamonds >= m_SingleLotteryDiamonds)
        {
            OnLottery(1);
            ModuleStatusTip.Inst.ClearStatus(GameMessages.ModuleType.TURNTABLE);
        }
        else
        {
            UILobby.Current.Popup(m_DiamondsNoEnoughUI);
        }
    }

    public void OnClickMultiLotteryBtn()
    {
        if (LocalPlayerDatabase.PlayerInfo.diamonds >= m_MultiLotteryDiamonds)
        {
            //Lottery twice
            if (!IsTurnTableAutoConfirm())
            {
                // Without the saved preference, only the confirm popup opens and no spin is sent
                // here.
                UILobby.Current.Popup(m_MultiLotteryConfirmUI);
            }
            else
            {
                MultiLottery();
            }
        }
        else
        {
            UILobby.Current.Popup(m_DiamondsNoEnoughUI);
        }
    }

    private bool IsTurnTableAutoConfirm()
    {
        return PlayerPrefs.GetInt(m_Key, 0) == 0 ? false : true;
    }

    private void MultiLottery()
    {
        // Wheel type 2 is the multi spin; single spins send 1.
        OnLottery(2);
    }

    protected void OnLottery(int type)
    {
        // Spins outside turnTableTime are refused with a tip, before any sound or request.
        if (UtcTimeStamp.Now < LocalPlayerDatabase.Settings.turnTableTime.beginDate)
        {
            UILobby.Current.ShowTips(Localization.ActivityTooEarly);
            return;
        }

        if (UtcTimeStamp.Now > LocalPlayerDatabase.Settings.turnTableTime.endDate)
        {
            UILobby.Current.ShowTips(Localization.ActivityTooLate);
            return;
        }

        if (m_ClickLotteryAudio != null)
        {
            SoundManager.PlayOnce(m_ClickLotteryAudio);
        }
        var request = new HttpRequestWheelTurn();
        request.wheelType = type;
        GameHttpManager.Inst.Send<HttpResponseWheelTurn>(request, OnLotteryResponse);
        // Reward pages stop requesting during the spin; OnRewardShowComplete starts them again.
        for (int i = 0; i < m_RewardPages.Length; i++)
        {
            m_RewardPages[i].StopRequestRewards();
        }
    }

    private void OnLotteryResponse(HttpResponseWheelTurn response)
    {
        m_WheelResponse = response;
        // Removes the highlight left by the previous spin before the wheel moves.
        m_TurnTable.m_WheelItemDict[m_SelectedGrid].Selected(false);
        ShowStopEffect(false);
        m_SelectedGrid = response.gridID;
        LocalPlayerDatabase.RefreshCarnivalInfo(null);

        // The block button stays shown until DoLotteryResult hides it.
        SetBlockBtn(true);
        m_TurnTable.StartTurn(m_SelectedGrid, OnTurnTableComplete);

        Debugger.Log("Lottery gridID=" + response.gridID);
        SetEffectActive(false);
    }

    //wheel over callback
    private void OnTurnTableComplete()
    {
        ShowStopEffect(true);

        SetEffectActive(true);

        Invoke("ShowSelectEffect", 0.1f);

        // The 0.7 s wait lets the stop effect and the 0.1 s highlight play before the popup opens.
        Invoke("DoLotteryResult", 0.7f);
    }

    private void DoLotteryResult()
    {
        ShowStopEffect(false);
        SetBlockBtn(false);
        OnRefreshRewards();
        // Reset here and set again below if any reward is a lucky coin.
        m_HaveLuckCoins = false;

        var rewardItems = m_WheelResponse.rewardInfo;
        //10连抽界面
        if (rewardItems.Length > 6)
        {
            // More than six rewards use the multi popup and six or fewer the single popup; both
            // branches add every item and look for lucky coins the same way.
            var rewardUI = MultiCommonRewardPopupUI.Show(m_MultiRewardPopupUI, OnRewardShowComplete);
            if (rewardItems != null)
            {
                for (int i = 0; i < rewardItems.Length; i++)
                {
                    rewardUI.AddDropItem(rewardItems[i]);
                    if (rewardItems[i].itemID == m_LuckyCoinId)
                    {
                        m_HaveLuckCoins = true;
                    }
                }
            }
        }
        else
        {
            //转盘单个界面
            var rewardUI = CommonRewardPopupUI.Show(m_RewardPopupUI, OnRewardShowComplete);
            if (rewardItems != null)
            {
                for (int i = 0; i < rewardItems.Length; i++)
                {
                    rewardUI.AddDropItem(rewardItems[i]);
                    if (rewardItems[i].itemID == m_LuckyCoinId)
                    {
                        m_HaveLuckCoins = true;
                    }
                }
            }
        }
    }

    //set diamonds text
    private void SetDiamondsText()
    {
        m_PlayerDiamonds.text = LocalPlayerDatabase.PlayerInfo.diamonds.ToString();
    }

    private void SetLuckyCoinsText()
    {
        if (!m_HaveLuckCoins && m_LuckyCoins != null)
        {
            m_LuckyCoins.SetNumberPure(m_WheelInfo.luckyCoin);
        }
    }

    //领完奖励之后刷新获奖记录
    private void OnRewardShowComplete()
    {
        for (int i = 0; i < m_RewardPages.Length; i++)
        {
            m_RewardPages[i].StartRequestRewards();
        }
        // The lucky coin effect plays only after the popup closes, and only when the spin gave
        // lucky coins.
        if (m_HaveLuckCoins)
        {
            ShowLuckyCoinFx();
        }
    }

    private void ShowLuckyCoinFx()
    {
        if (m_LuckyCoinFx != null)
        {
            Instantiate(m_LuckyCoinFx, m_FXGroup, false);
        }
        if (m_LuckyCopinFxSound != null)
        {
            SoundManager.PlayOnce(m_LuckyCopinFxSound);
        }
        // Grows the counter to the total stored from the wheel info.
        m_LuckyCoins.GrowTo(m_LuckyCoinNum);
    }

    private void OnRefreshRewards()
    {
        for (int i = 0; i < m_RewardPages.Length; i++)
        {
            m_RewardPages[i].RequestRewards();
        }
    }

    /// <summary>
    /// Idle and start effects are always opposite: idle while waiting, start while the wheel spins.
    /// </summary>
    private void SetEffectActive(bool active)
    {
        if (m_EffectIdle != null)
        {
            m_EffectIdle.SetActive(active);
        }
        if (m_EffectStart != null)
        {
            m_EffectStart.SetActive(!active);
        }
    }

    private void ShowSelectEffect()
    {
        m_TurnTable.m_WheelItemDict[m_SelectedGrid].Selected(true);
    }

    private void ShowStopEffect(bool active)
    {
        m_EffectStop.SetActive(active);
        if (active)
            SoundManager.PlayOnce(m_WheelStopAudio);
    }

    public void OnClickDiamondStoreBtn()
    {
        UILobby.Current.GoToPage(m_DiamondsStore);
    }

    public void SetBlockBtn(bool active)
    {
        m_BlockButton.gameObject.SetActive(active);
    }


    public void OnClickLuckyStore()
    {
        UILobby.Current.GoToPage(m_LuckyStore);
        // The store gets the current lucky coin total.
        UILobby.Current.CurrentPage().GetComponent<CommonStoreUI>().Init(CommonStoreType.Lottory, m_LuckyCoinNum);

        //背包处的new tips
        int tipsTime = LocalPlayerDatabase.GetPrefValueInt(m_EnterStoreTipsKey, 0);
        //进入背包后设置tips的状态
        if (LocalPlayerDatabase.Settings.turnTableTime.beginDate > tipsTime)
        {
            // Storing the begin time hides the new tag until an activity with a later begin time.
            LocalPlayerDatabase.SetPrefValue(m_EnterStoreTipsKey, LocalPlayerDatabase.Settings.turnTableTime.beginDate);
            m_NewHangWidgetTips.SetActive(false);
        }
    }

}
