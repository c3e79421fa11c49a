/*
 * Drives the paged end-of-game summary. Awake hides every page, decides whether one-time notice
 * pages show, and picks the first visible page. OnEnable waits for an optional fade-in, then shows
 * that page. After that, forward and back calls move between visible pages. Each page is matched
 * to a State by its offset from m_StartState. The lobby, continue and arrow buttons follow the
 * current page, and a page can hold them back until its ready callback fires. Reaching m_EndState
 * refreshes the player info once. In jackpot mode this can queue a benefit popup, and leaving the
 * screen waits until that popup has opened.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGameSummaryUI : MonoBehaviour
{
    /// <summary>
    /// Values have gaps so that each mode's pages form a run starting at its own base. Page index =
    /// state − m_StartState, so with m_StartState = ShowTeamRank (10), page 2 is ShowTeamSummary
    /// (12).
    /// </summary>
    [System.Serializable]
    public enum State
    {
        ///<summary> 评级 </summary>
        ShowGrade,
        ///<summary> 成就和龙杰 </summary>
        ShowBestAndTopScorer,
        ///<summary> 自己数据分析 </summary>
        ShowSelfAnalysis,
        ///<summary> 排行榜 </summary>
        ShowRanks,
        ///<summary> 组队战排行榜 </summary>
        ShowTeamRank=10,
        ///<summary>组队战抽奖结算页</summary>
        ShowTeamLottery=11,
        ///<summary>组队战队员个人战况总结（奖励百分比等）页面</summary>
        ShowTeamSummary=12,
        ShowMatchRank = 20,
        ShowJackpotRank = 30,
    }

    public State m_StartState;
    public State m_EndState;

    public Button m_LeftButton;
    public Button m_RightButton;
    public Button m_AnyPlaceButton;

    public GameObject m_FreeFlower;
    public Text m_FreeFlowerText;

    public InGameSummaryPageUI[] m_Pages;

    public GameObject m_GoBackLobbyButton;
    public GameObject m_ContinueButton;

    public CommonRewardPopupUI m_RewardPopup;

    bool m_IsShowedBoxAnimation;
    /// <summary>
    /// -1 means no page has been shown yet, so NextIdx returns the first visible page.
    /// </summary>
    int m_CurrentIdx = -1;

    bool m_PlayInfoRefreshed;

    State m_CurrentState;
    InGameSummaryPageUI CurrentPage { get { return m_Pages[(int)m_CurrentState - (int)m_StartState]; } }

    /// <summary>
    /// Set in Awake, so it points to whichever instance woke last.
    /// </summary>
    public static InGameSummaryUI Inst = null;

    void Awake()
    {
        Inst = this;

        // With a single page (start equals end), the surrounding buttons are left as they are in
        // the scene.
        if (m_StartState != m_EndState)
        {
            SetAroundButtonVisible(false);
        }

        for (int i = 0; i < m_Pages.Length; i++)
        {
            m_Pages[i].gameObject.SetActive(false);
        }

        // The first page then shows only on the first summary per device. A stored 0 makes it
        // visible and writes 1, so every later summary skips it.
        if (GameRuntimeMP.MessMode && !GameRuntimeMP.WitnessMode)
        {
            bool showed = PlayerPrefs.GetInt("ShowMessModeCannotGradeUp", 0) == 0;
            m_Pages[0].m_Visible = showed;
            if (showed)
            {
                PlayerPrefs.SetInt("ShowMessModeCannotGradeUp", 1);
            }
        }
        else if (GameRuntimeMP.SingleMode && !GameRuntimeMP.WitnessMode &&GameRuntimeMP.GameRewards != null && GameRuntimeMP.GameRewards.gradeUpLockedInEvening)
        {
            bool showed = PlayerPrefs.GetInt("ShowGradeLockedInEvening", 0) == 0;
            m_Pages[0].m_Visible = showed;
            if (showed)
            {
                PlayerPrefs.SetInt("ShowGradeLockedInEvening", 1);
            }
        }

        if (m_GoBackLobbyButton != null)
        {
            m_GoBackLobbyButton.SetActive(false);
        }
        if (m_ContinueButton != null)
        {
            m_ContinueButton.SetActive(false);
        }

        // This must come after the m_Visible changes above, because NextIdx reads each page's
        // CanVisible. The page is only shown later, by StartShowSummary.
        m_CurrentIdx = NextIdx;
    }

    void Start()
    {
        StatisticsReport.Inst.ActiveStat("InGameUI_Summary");
        // Keeps the player session alive with a heartbeat every 30 seconds while the summary is
        // open.
        InvokeRepeating("TimerHeartbeat", 30, 30);
        ConfirmCtrl.ValidateLocalOwnedSkin();

        Debugger.Log("OnSummary " + gameObject.name);
    }

    void OnEnable()
    {
        // When a fade-in tween is present, pages appear only after it finishes. OnEnable runs on
        // every enable, so the current page is shown again each time.
        UITweenAlpha tweenAlpha = GetComponent<UITweenAlpha>();
        if (tweenAlpha != null)
        {
            Invoke("StartShowSummary", tweenAlpha.Duration(true));
        }
        else
        {
            StartShowSummary();
        }
    }

    public void StartShowSummary()
    {
        SetAroundButtonVisible(true);
        GotoPage( m_CurrentIdx);

        if (GameRuntimeMP.PlayMode == GameMessages.GamePlayMode.TEAM && TeamplayRoomContext.instance != null&&!GameRuntimeMP.WitnessMode)
        {
            // In team mode, the team room context is re-initialised first and the room is
            // re-entered from its completion callback.
            TeamplayRoomContext.instance.Reinitiate(() => { TeamplayRoomContext.instance.ReEnterTeamRoomFromSummary(); });
        }
    }

    public void OnGoFoward()
    {
        int nextIdx = NextIdx;
        if (nextIdx >= 0)
        {
            GotoPage(nextIdx);
        }
    }

    public void OnGoBack()
    {
        int nextIdx = PreIdx;
        if (nextIdx >= 0)
        {
            GotoPage(nextIdx);
        }
    }

    /// <summary>
    /// Negative indexes are ignored. Otherwise this sets the state, activates only the chosen page,
    /// and shows the next buttons now or when the page reports it is ready.
    /// </summary>
    void GotoPage( int nextIdx)
    {
        if (nextIdx < 0)
        {
            return;
        }
        State nextState = (State)(nextIdx + (int)m_StartState);
        m_CurrentState = nextState;
        m_CurrentIdx = nextIdx;
        for (int i = 0; i < m_Pages.Length; i++)
        {
            m_Pages[i].gameObject.SetActive(m_CurrentIdx == i);
        }

        if (m_FreeFlower != null)
        {
            m_FreeFlower.SetActive(CurrentPage.m_ShowFreeFlower);
        }

        if (CurrentPage.ReadyShowNextButton)
        {
            ShowNextButton(true);
        }
        else
        {
            ShowNextButton(false);
            // The callback is replaced on every visit, so only the latest page visit reacts when
            // the page becomes ready.
            CurrentPage.m_ReadyShowNextButtonCallback = delegate ()
            {
                ShowNextButton(true);
            };
        }

        // m_PlayInfoRefreshed is set only inside the callback, and OnJackpotContinue relies on it
        // to skip a second refresh.
        if (m_CurrentState == m_EndState && !m_PlayInfoRefreshed)
        {

            LocalPlayerDatabase.RefreshPlayerInfo(delegate ()
            {
                m_PlayInfoRefreshed = true;

                if (GameRuntimeMP.JackpotMode
                    && !GameRuntimeMP.WitnessMode
                    && m_RewardPopup != null
                    && LocalPlayerDatabase.JackpotBenefitAvailable)
                {
                    // The one-second delay keeps BackToLobdy and OnContinue blocked through
                    // IsInvoking until the benefit request has been made.
                    Invoke("DelayTryGetJackpotBenefit", 1);
                }

                Debugger.Log("Refresh PlayerInfo success.");
            });
        }
    }

    /// <summary>
    /// The lobby button shows only on the last visible page. Continue shows only at m_EndState
    /// outside team and witness modes. Each arrow shows only when there is a page in its direction.
    /// </summary>
    void ShowNextButton(bool show = true)
    {
        if (m_GoBackLobbyButton != null)
        {
            m_GoBackLobbyButton.SetActive(show && NextIdx < 0);
        }
        if (m_ContinueButton != null)
        {
            m_ContinueButton.SetActive( show && GameRuntimeMP.PlayMode != GameMessages.GamePlayMode.TEAM &&
                                        m_CurrentState == m_EndState && !GameRuntimeMP.WitnessMode);
        }

        if (m_LeftButton != null)
        {
            m_LeftButton.gameObject.SetActive(show && PreIdx >= 0);
        }

        if (m_RightButton != null)
        {
            m_RightButton.gameObject.SetActive(show && NextIdx >= 0);
        }
    }

    void DelayTryGetJackpotBenefit()
    {
        JackpotRoomsUI.TryGetBenefit(m_RewardPopup);
    }

    /// <summary>
    /// Has an effect only for summaries with more than one state.
    /// </summary>
    void SetAroundButtonVisible(bool visible)
    {
        if (m_StartState != m_EndState)
        {
            if (m_AnyPlaceButton != null)
            {
                m_AnyPlaceButton.gameObject.SetActive(visible);
            }

            if (m_LeftButton != null)
            {
                m_LeftButton.gameObject.SetActive( visible);
            }

            if (m_RightButton != null)
            {
                m_RightButton.gameObject.SetActive(visible);
            }
        }
    }

    void TimerHeartbeat()
    {
        LocalPlayerDatabase.HeartBeat();
    }

    public void BackToLobdy()
    {
        // Leaving is refused while the jackpot benefit popup is still pending.
        if (IsInvoking("DelayTryGetJackpotBenefit"))
        {
            return;
        }

        GameRuntimeMP.Reset(true);

        InGameScene.Inst.BackToLobby();
    }

    public void OnContinue()
    {
        if (IsInvoking("DelayTryGetJackpotBenefit"))
        {
            return;
        }

        PotentialFriends potentialFriends = GameObject.FindObjectOfType<PotentialFriends>();
        if (potentialFriends)
        {
            potentialFriends.Clear();
        }

        // The reset happens before PlayMode and JackportGameOverSummary are read below, so the
        // branch sees whatever the reset leaves in them.
        GameRuntimeMP.Reset(true);

        if (GameRuntimeMP.PlayMode == GameMessages.GamePlayMode.JACKPOT
            && GameRuntimeMP.JackportGameOverSummary != null)
        {
            OnJackpotContinue();
        }
        else
        {
            // Any other mode starts a new game straight away with the same play mode.
            EnterMainGame.Inst.StartGame(0, GameMessages.JoinType.NONE, null, 0, 0, GameRuntimeMP.PlayMode);
        }
    }

    void OnJackpotContinue()
    {
        // Jackpot info is fetched only when none is cached. Player info is refreshed first unless
        // the end page has already refreshed it.
        Delegates.VoidCallback tryOpenRoom = delegate ()
        {
            if (LocalPlayerDatabase.JackpotInfo == null)
            {
                LocalPlayerDatabase.RefreshJackpotInfo(delegate ()
                {
                    OnTryOpenJackpotRoom();
                }, null);
            }
            else
            {
                OnTryOpenJackpotRoom();
            }
        };

        if (m_PlayInfoRefreshed)
        {
            tryOpenRoom();
        }
        else
        {
            LocalPlayerDatabase.RefreshPlayerInfo(delegate ()
            {
                tryOpenRoom();
            });
        }
    }

    void OnTryOpenJackpotRoom()
    {
        // On success, the chosen room id is stored as the continue level before returning to the
        // lobby. The second callback returns to the lobby without setting it.
        JackpotRoomsUI.TryOpenRoom(GameRuntimeMP.JackportGameOverSummary.jackpotLevel, delegate (JackpotRoomInfo roomInfo)
        {
            GameRuntimeMP.JackpotContinueLevel = roomInfo.Id;
            BackToLobdy();
        }, BackToLobdy);
    }

    public void OnSendFlowerSuccess()
    {
        // The counter never drops below zero, and the label changes only when the count does.
        if (GameRuntimeMP.GameOverFreeFlowerCnt > 0)
        {
            GameRuntimeMP.GameOverFreeFlowerCnt--;
            if (m_FreeFlowerText != null)
            {
                m_FreeFlowerText.text = GameRuntimeMP.GameOverFreeFlowerCnt.ToString();
            }
        }
    }

    /// <summary>
    /// Returns the first index after the current one whose page CanVisible, or -1 if there is none.
    /// Example: current 0, page 1 hidden, page 2 visible gives 2.
    /// </summary>
    int NextIdx
    {
        get
        {
            for (int i = 0; i < m_Pages.Length; i++)
            {
                if (i > m_CurrentIdx && m_Pages[i].CanVisible)
                {
                    return i;
                }
            }
            return -1;
        }
    }
    /// <summary>
    /// Returns the nearest lower visible page that also allows returning to it, or -1 if there is
    /// none. Hidden or non-returnable pages are skipped, not stopped at.
    /// </summary>
    int PreIdx
    {
        get
        {
            for (int i = m_Pages.Length - 1; i >= 0; i--)
            {
                if (i < m_CurrentIdx && m_Pages[i].CanVisible && m_Pages[i].m_CanReturn)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    public void OnClickSomeButton()
    {
        InGameSummaryPageUI page = CurrentPage;
        if (page != null)
        {
            page.OnClickSomeButton();
        }
    }
}
