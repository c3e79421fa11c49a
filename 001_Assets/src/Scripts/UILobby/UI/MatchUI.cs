/*
 * Main match screen. It shows the preliminary and final dates, the daily open hours, the player's
 * beans and ranks, the top four players, and a start button whose state follows the match calendar
 * and the summary status. OnEnterUI requests the summary and marks ranks dirty, so the next Update
 * sends one rank request. The summary handler stores the result in the static m_MatchSummaryInfo
 * and may open a result popup. While enabled, UpdateTimerState runs every half second. Starting
 * joins a match, or opens the witness popup, only after the date check passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchUI : UIEventListener
{
    [System.Serializable]
    public class MyInfoItem
    {
        public Text m_Rank;
        public Text m_Bean;
    }

    public Text m_PreDate;
    public Text m_FinalDate;
    public Text m_OpenHour;

    public MyInfoItem m_MyInfoTop;
    public MyInfoItem m_MyInfoDay;
    public MyInfoItem m_MyInfoAll;

    public UITimeText m_TimeCountdown;
    public UITimeText m_Timedown;
    public GameObject m_LeftPanel;
    public Transform  m_TopRankContent;
    public MatchTopRankItem m_TopRankItemTemplate;
    public UITabPage m_RankTabPage;
    public UIStateItem m_RankInfo;
    public UIStateItem m_StartButton;
    public GameObject m_EffectFxPre;
    public GameObject m_EffectFxFinal;
    public UIPopup m_MatchSummaryUI;
    public DynamicPrefab m_WitnessUI;
    /// <summary>
    /// Seconds before the open hour when the countdown appears; 10 * 60 gives 600.
    /// </summary>
    public int m_PreOpenTime =10 * 60;
    /// <summary>
    /// Static, so the last summary outlives this instance; SetMyInfo and UpdateTimerState read its
    /// status.
    /// </summary>
    static public GameMessages.HttpResponseMatchSummary m_MatchSummaryInfo;

    /// <summary>
    /// Set when ranks need reloading; Update sends one request and clears it.
    /// </summary>
    bool m_RankDirty;
    System.Collections.Generic.List<MatchTopRankItem> m_Items = new System.Collections.Generic.List<MatchTopRankItem>();

    void Start() {
        m_TopRankItemTemplate.gameObject.SetActive(false);
        m_StartButton.gameObject.SetActive(false);
		m_LeftPanel.SetActive(false);
        m_EffectFxPre.SetActive(false);
        m_EffectFxFinal.SetActive(false);
    }

    void OnEnable()
    {
        // Polling runs only while enabled; OnDisable cancels it.
        InvokeRepeating("UpdateTimerState", 0.5f, 0.5f);
    }

    void OnDisable()
    {
        CancelInvoke("UpdateTimerState");
    }

	void Update()
    {
        if (m_RankDirty)
        {
            var msg = new GameMessages.HttpRequestMatchRankInfo();
            GameHttpManager.Inst.Send(msg, UpdateRankInfo);
            m_RankDirty = false;
        }
    }

	public override void OnEnterUI(int param = 0)
    {
        m_RankInfo.State = 0;
        m_RankDirty = true;
        var msg = new GameMessages.HttpRequestMatchSummary();
        GameHttpManager.Inst.Send(msg, OnMatchSummary);
    }
    
    void OnMatchSummary(GameMessages.HttpResponseMatchSummary info) 
    {
        m_MatchSummaryInfo = info;
        UpdateContent();
        // The popup opens only when statusShow is set and status is nonzero. Its state is status -
        // 1, so statuses 1 to 4 map to states 0 to 3.
        if (info != null && info.statusShow && info.status != 0)
        {
            UILobby.Current.Popup(m_MatchSummaryUI);
            var ui = UILobby.Current.CurrentPopup().GetComponent<MatchSummaryUI>();
            ui.m_State.State = info.status - 1;
            ui.m_BeansNum.text = info.totalBeans.ToString();
            ui.m_CoinsNum.text = info.coinsReward.ToString();
        }
    }

    void UpdateContent()
    {
        var info = LocalPlayerDatabase.MatchInfo;
        if (info != null) {
            m_PreDate.text = string.Format("{0}-{1}", FormatDate(info.preStartDate), FormatDate(info.preEndDate));
            m_FinalDate.text = FormatDate(info.finalDate);
            // Open hours use the same -18000 offset as FormatDate.
            m_OpenHour.text = string.Format("{0:HH:mm}-{1:HH:mm}", UtcTimeStamp.GetDate(info.openHour, -18000), UtcTimeStamp.GetDate(info.closeHour, -18000));
            // UpdateTimerState reads MatchInfo without a null check; here it is reached only after
            // the check above.
            UpdateTimerState ();
        }
    }

    void UpdateRankInfo(GameMessages.HttpResponseMatchRankInfo msg) {
        // With no top ranks the whole left panel is hidden, the player's own figures too.
        if (msg.topRanks == null || msg.topRanks.Length == 0) {
            m_LeftPanel.SetActive(false);
        } else {
            m_LeftPanel.SetActive(true);
            // The top and day entries both get the daily values; only the all-time entry uses
            // totals and passes daily as false.
            SetMyInfo(m_MyInfoTop, msg.beansToday, msg.rankToday, msg.maxRankToday, true);
            SetMyInfo(m_MyInfoDay, msg.beansToday, msg.rankToday, msg.maxRankToday, true);
            SetMyInfo(m_MyInfoAll, msg.beansTotal, msg.rankTotal, msg.maxRank, false);
            UpdateTopRanks(msg.topRanks);
        }
        Debugger.Log(this.name + ":UpdateRankInfo");
    }

    void SetMyInfo(MyInfoItem item, int bean, int rank, int maxRank, bool daily)
    {
        item.m_Bean.text = bean.ToString();
        // A plain rank shows when there is no summary, for the all-time entry, or at status 0.
        // Rank 0 means out of ranking and shows MatchOutOfRank with maxRank.
        if (m_MatchSummaryInfo == null || !daily || m_MatchSummaryInfo.status == 0)
        {
            item.m_Rank.text = rank == 0 ? string.Format(Localization.MatchOutOfRank, maxRank) : rank.ToString();
        }
        else
        {
            // Statuses 2 and 3 show the rank after the preliminaries end and the enter-final text
            // before that. Status 1 shows the fail text and 4 the end text; other values leave the
            // text as it was.
            switch (m_MatchSummaryInfo.status)
            {
                case 2:
                case 3:
                    if (UtcTimeStamp.Now > LocalPlayerDatabase.MatchInfo.preEndDate) {
                        item.m_Rank.text = rank == 0 ? string.Format(Localization.MatchOutOfRank, maxRank) : rank.ToString();
                    } else {
                        item.m_Rank.text = Localization.MatchEnterFinal;
                    }
                    break;
                case 1:
                    item.m_Rank.text = Localization.MatchFailFinal;
                    break;
                case 4:
                    item.m_Rank.text = Localization.MatchEnd;
                    break;
            }
        }
    }

    void UpdateTopRanks(GameMessages.MatchTopRankInfo[] topRanks)
    {
        // Old entries are destroyed and rebuilt on every update, and at most four are made.
        for (int i = 0; i < m_Items.Count; ++i)
        {
            Destroy(m_Items[i].gameObject);
        }
        m_Items.Clear();
        for (int i = 0; i < topRanks.Length && i < 4; ++i)
        {
            var item = Instantiate(m_TopRankItemTemplate);
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_TopRankContent, false);
            item.SetInfo(i, topRanks[i].roleID, topRanks[i]);
            m_Items.Add(item);
        }
    }

    string FormatDate(int timeStamp)
    {
        var date = UtcTimeStamp.GetDate(timeStamp, -18000);
        // Two-digit month and day, for example month 3 day 7 gives "03.07".
        return string.Format("{0:00}.{1:00}", date.Month, date.Day);
    }

    /// <summary>
    /// Start button states: 0 before the preliminaries start and 2 after the final date. Between
    /// them, status null, 0, 2 or 3 gives 4 before the open hour, 1 inside the window, showing
    /// attempts used of total, and 5 after closing. Status 1 gives 3 and status 4 gives 2. The
    /// effects mark the preliminary phase until preEndDate, then the finals phase.
    /// </summary>
    void UpdateTimerState()
    {
        m_StartButton.gameObject.SetActive(true);
        var info = LocalPlayerDatabase.MatchInfo;
        int now = UtcTimeStamp.Now;
        if (info.preStartDate > now)
        {
            m_StartButton.State = 0;
            m_EffectFxPre.SetActive(false);
            m_EffectFxFinal.SetActive(false);
        }
        else if (info.finalDate > now)
        {
            if (info.preEndDate > now)
            {
                m_EffectFxPre.SetActive(true);
                m_EffectFxFinal.SetActive(false);
            }
            else
            {
                m_EffectFxPre.SetActive(false);
                m_EffectFxFinal.SetActive(true);
            }
            if (m_MatchSummaryInfo == null || m_MatchSummaryInfo.status == 0 || m_MatchSummaryInfo.status == 2 || m_MatchSummaryInfo.status == 3)
            {
                if (now < info.openHour)
                {
                    m_StartButton.State = 4;
                    int sec = info.openHour - now;
                    // Example: opening in 300 seconds is under 600, so the countdown shows; 1200
                    // seconds hides it.
                    if (sec < m_PreOpenTime)
                    {
                        m_Timedown.SetTime(sec);
                        m_Timedown.gameObject.SetActive(true);
                        m_Timedown.gameObject.GetComponent<Text>().text += Localization.MatchTimeBeforeStr;
                    }
                    else
                    {
                        m_Timedown.gameObject.SetActive(false);
                    }
                }
                else if (now > info.closeHour)
                {
                    m_StartButton.State = 5;
                    m_TimeCountdown.gameObject.GetComponent<Text>().text = string.Format(Localization.MatchTimes, info.matchTimes, info.matchTimesTotal);
                    m_Timedown.gameObject.SetActive(false);
                }
                else
                {
                    m_StartButton.State = 1;
                    m_TimeCountdown.gameObject.GetComponent<Text>().text = string.Format(Localization.MatchTimes, info.matchTimes, info.matchTimesTotal);
                    m_Timedown.gameObject.SetActive(false);
                }
            }
            else if (m_MatchSummaryInfo.status == 1)
            {
                m_StartButton.State = 3;
            }
            else if (m_MatchSummaryInfo.status == 4)
            {
                m_StartButton.State = 2;
            }
        }
        else
        {
            m_StartButton.State = 2;
            m_EffectFxPre.SetActive(false);
            m_EffectFxFinal.SetActive(false);
        }
    }

    public void OnStartGameClicked(bool witness)
    {
        // Nothing happens when the date check fails.
        if (LocalPlayerDatabase.CheckMatchDateTime())
        {
            if (witness)
            {
                UILobby.Current.Popup(m_WitnessUI.gameObject.GetComponent<UIPopup>());
            }
            else if (GameLobbyUI.Inst != null)
            {
                // Ingame status is refreshed first so TryContinueIngame can resume a running game,
                // or else start a new MATCH game whose callback is OnMatchEntered.
                LocalPlayerDatabase.RefreshIngameStatus(delegate
                {
                    GameLobbyUI.TryContinueIngame(GameMessages.GamePlayMode.MATCH, delegate
                    {
                        EnterMainGame.Inst.StartGame(0, GameMessages.JoinType.NONE, null, 0, 0, GameMessages.GamePlayMode.MATCH, OnMatchEntered);
                    }, GameLobbyUI.OnAutoStartGame);
                });
            }
        }
    }

    void OnMatchEntered()
    {
        GameRuntimeMP.EnteredGameFromMatch = true;
    }

    /// <summary>
    /// Expanding shows the full rank view, reselects the default tab and clears the items of each
    /// tab's RankViewUI.
    /// </summary>
    public void OnExpandClicked() {
        m_RankInfo.State = 1;
        m_RankTabPage.SetSelectedTabIndex(m_RankTabPage.m_DefaultTabIndex);
        for (int i = 0; i < m_RankTabPage.m_Buttons.Count; ++i) {
            var ctl = m_RankTabPage.m_Buttons[i].m_TabContent.GetComponent<RankViewUI>();
            ctl.ClearItems();
        }
    }

    /// <summary>
    /// Shrinking returns to the compact view and marks ranks dirty so the next Update reloads them.
    /// </summary>
    public void OnShrinkClicked() {
        m_RankInfo.State = 0;
        m_RankDirty = true;
    }
}
