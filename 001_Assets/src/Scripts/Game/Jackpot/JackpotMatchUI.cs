/*
 * Drives the jackpot matchmaking page. It takes the start-game HTTP response and connects a socket
 * to the returned ip and port. On connect it sends the enter command and keeps the link alive with
 * heartbeats, while server RPCs deliver skills, match success, cancellation or errors. The arrival
 * of skills sets a start timestamp, which Update uses to show the elapsed matching seconds and,
 * once the server's cancelable time has passed, the cancel button. Disconnect is the common exit:
 * it closes the socket, cancels all Invoke timers and calls Clear, and most failure paths then
 * return to the room page through OnGoBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class JackpotMatchUI : GameJackpotNetBehaviour
{
    public JackpotMatchSuccess m_JackpotMatchSuccess;
    public GashaponMachine m_GashaponMachine;
    public JackpotSkillsUI m_JackpotSkillsUI;
    public UIStateImage m_JackpotLevelImg;
    public Text m_MatchingTips;
    public GameObject m_MatchingTipsPanel;
    public Button m_CancelBtn;
    public Text m_CostTipsTxt;
    public GameObject m_MatchingEffect;
    public UIPage m_JackpotRoomUI;
    /// <summary>
    /// Number of unanswered heartbeats tolerated. HeartBeatTimeout reconnects while
    /// m_HeartBeatCount is below this and gives up once the count reaches it.
    /// </summary>
    public int m_HeartBeatTimeoutCount = 3;
    private bool m_SkillsGotten;
    /// <summary>
    /// Server cancelable time plus one; Update reveals the cancel button only after it.
    /// </summary>
    private int m_CancelableTimestamp;
    /// <summary>
    /// Time at which the matching panel appears. Zero means no matching is running, which keeps
    /// Update idle.
    /// </summary>
    private int m_FakeStartMatchTimestamp;
    private int m_MatchSecs;
    /// <summary>
    /// Heartbeats sent since the last heartbeat reply from the server.
    /// </summary>
    private int m_HeartBeatCount;

    /// <summary>
    /// Kept for connecting, for the enter command and for the cost tips; it stays null until
    /// SetJackpotStartGameResponse runs.
    /// </summary>
    private GameMessages.HttpResponseJackpotStartGame m_JackpotStartGameResponse;

    protected override void Awake()
    {
        base.Awake();
        // Matching widgets stay hidden until a skill RPC schedules them. EnableCostTips(false)
        // does not read the response, which is still null here.
        m_MatchingTipsPanel.SetActive(false);
        m_CancelBtn.gameObject.SetActive(false);
        EnableCostTips(false);
    }

    private void Update()
    {
        int now = UtcTimeStamp.Now;
        int elapsed = now - m_FakeStartMatchTimestamp;
        // Runs only while a start time is set and has been reached. Example: a full-gold roll at
        // now 1000 sets 1011. At 1011 the panel shows with the seconds text hidden; at 1012 the
        // text reads one second.
        if (elapsed >= 0 && m_FakeStartMatchTimestamp > 0)
        {
            m_MatchingTipsPanel.SetActive(true);
            m_MatchingTips.gameObject.SetActive(elapsed > 0);
            // The text is rebuilt only when the whole-second count changes, not every frame.
            if (elapsed != m_MatchSecs)
            {
                m_MatchSecs = elapsed;
                m_MatchingTips.text = string.Format("({0}{1})", m_MatchSecs, Localization.Second);
            }

            // cancelable
            if (now > m_CancelableTimestamp && !m_CancelBtn.gameObject.activeSelf)
            {
                // Because the stored timestamp already has one added and the comparison is strict,
                // the button shows two seconds after the server's cancelable time at the earliest.
                // The activeSelf check stops this from running every frame and from undoing the
                // locked state that OnCancel sets.
                EnableCancelButton();
            }
        }
    }

    /// <summary>
    /// Entry point from the room page and from RequestJackpotStartGame. It stores the response,
    /// sets the level badge and connects. JackpotInfo is loaded first when it is missing, because
    /// TryDisableSkillBall later reads its newbie rounds.
    /// </summary>
    public void SetJackpotStartGameResponse(GameMessages.HttpResponseJackpotStartGame res)
    {
        m_JackpotSkillsUI.SetNewBieCount(res.newbieCount);
        m_JackpotMatchSuccess.gameObject.SetActive(false);
        m_JackpotStartGameResponse = res;
        JackpotRoomInfo roomInfo = LocalResources.JackpotRoomsTable.Get(res.jackpotLevel);
        if (roomInfo != null)
        {
            // Quality is 1-based and image states are 0-based, so quality 1 shows state 0.
            m_JackpotLevelImg.State = roomInfo.Quality - 1;
        }
        if (LocalPlayerDatabase.JackpotInfo == null)
        {
            LocalPlayerDatabase.RefreshJackpotInfo(OnJackpotConnect);
        }
        else
        {
            OnJackpotConnect();
        }
    }

    /// <summary>
    /// Requests a new start game for GameRuntimeMP.JackpotContinueLevel. A success goes to
    /// SetJackpotStartGameResponse, so the whole connect flow repeats.
    /// </summary>
    public void RequestJackpotStartGame(Delegates.VoidCallback onFailure)
    {
        var req = new GameMessages.HttpRequestJackpotStartGame();
        req.jackpotLevel = GameRuntimeMP.JackpotContinueLevel;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseJackpotStartGame>(req, SetJackpotStartGameResponse, null, onFailure,true);
    }

    public override void OnJackpotSkill(GameMessages.RpcJackpotSkill msg)
    {
        Debugger.Log("JackpotMatchUI OnJackpotSkill " + msg.skillIDs.Length + " , now = " + UtcTimeStamp.Now + " , startMatchTimestamp = " + msg.startMatchTimestamp);
        // Stored one second later than the server value; Update then compares it with a strict
        // greater-than.
        m_CancelableTimestamp = msg.cancelableTimestamp+1;
        
        // Only the first skill RPC after a Clear plays the reveal; later RPCs just refresh the
        // icons.
        if (!m_SkillsGotten)
        {
            // In match mode 4 the skills show at once. In other modes the cost tips appear and the
            // icons stay hidden while the gashapon machine runs, and then the skill animation
            // starts.
            if (LocalPlayerDatabase.PlayerInfo.matchMode == 4)
            {
                m_JackpotSkillsUI.SetSkillsInfo(msg.skillIDs);
            }
            else
            {
                EnableCostTips(true);
                m_JackpotSkillsUI.SetSkillsInfo(msg.skillIDs, true);
                m_GashaponMachine.StartGashaponMachine(msg.skillIDs.Length, delegate
                {
                    m_JackpotSkillsUI.StartAnimation();
                });
            }

            m_SkillsGotten = true;
        }
        else
        {
            m_JackpotSkillsUI.SetSkillsInfo(msg.skillIDs);
        }

        // Mode 4 uses the server's start time. Other modes start the matching panel 9 seconds from
        // now, or 11 when SetSkillsInfo just flagged every slot as gold.
        if (LocalPlayerDatabase.PlayerInfo.matchMode == 4)
        {
            m_FakeStartMatchTimestamp = msg.startMatchTimestamp;
        }
        else
        {
            m_FakeStartMatchTimestamp = UtcTimeStamp.Now + (m_JackpotSkillsUI.m_IsFullGold ? 11 : 9);
        }
    }

    public override void OnJackpotMatchSuccess(GameMessages.RpcJackpotMatchSuccess msg)
    {
        Debugger.Log("JackpotMatchUI OnJackpotMatchSuccess");
        // Disconnect runs first so heartbeats and timers stop before the success view replaces the
        // matching effect and the skill panel.
        Disconnect();
        m_JackpotMatchSuccess.gameObject.SetActive(true);
        m_JackpotMatchSuccess.SetInfo(msg.partners);
        m_MatchingEffect.SetActive(false);
        m_JackpotSkillsUI.gameObject.SetActive(false);
    }

    public override void OnJackPotHeartBeat(GameMessages.RpcJackpotHeartBeat msg)
    {
        // Any server heartbeat cancels the pending timeout and resets the unanswered count.
        CancelInvoke("HeartBeatTimeout");
        m_HeartBeatCount = 0;
    }

    public override void OnJackPotCancelled(GameMessages.RpcJackpotCancelled msg)
    {
        Debugger.Log("JackpotMatchUI OnJackPotCancelled " + (msg.ret == 0 ? "success" : "server timeout cancelled"));
        // Blocks room clicks on JackpotRoomsUI for 1.5 seconds of game time; OnRoomClicked
        // compares Time.time against this value.
        GameRuntimeMP.JackpotCancelledTime = Time.time + 1.5f;
        Disconnect();
        OnGoBack();
        // A ret of 0 is a requested cancel; any other value is shown as a server timeout.
        if (msg.ret == 0)
            UILobby.Current.ShowTips(Localization.MatchCancelledTips);
        else
            UILobby.Current.ShowTips(Localization.MatchingTimeoutTips);
    }

    public override void OnRemoteError(GameMessages.RpcError msg)
    {
        Debugger.LogWarning("JackpotMatchUI RemoteError " + msg.errorState);
        Disconnect();
        // An insufficient start balance does not return to the room page. It hands off to
        // EnterMainGame.StartGame in jackpot mode and reports a timeout through GameLobbyUI if
        // that fails.
        if (msg.errorState == (int)GameMessages.ErrorCode.START_BALANCE_NOT_ENOUGH)
        {
            EnterMainGame.Inst.StartGame(0, GameMessages.JoinType.NONE, null, 0, 0, GameMessages.GamePlayMode.JACKPOT, onFailure: delegate
            {
                GameLobbyUI.OnStartGameTimeOut(GameMessages.GamePlayMode.JACKPOT, 0);
            });
            return;
        }

        // Unknown error codes show no tip but still leave the page.
        ErrorInfo error = LocalResources.ErrorTable.Get(msg.errorState);
        if (error != null)
        {
            UILobby.Current.ShowTips(error.Error);
        }
        OnGoBack();
    }

    /// <summary>
    /// Used for the first connect and by HeartBeatTimeout to reconnect; both reuse the address from
    /// the stored response.
    /// </summary>
    private void OnJackpotConnect()
    {
        if (string.IsNullOrEmpty(m_JackpotStartGameResponse.ip))
        {
            UILobby.Current.ShowTips("IP cannot be null");
            OnGoBack();
            return;
        }

        Debugger.Log("JackpotConnect ip = " + m_JackpotStartGameResponse.ip + " , port = " + m_JackpotStartGameResponse.port);
        GameJackpotNetManager.Inst.Connect(m_JackpotStartGameResponse.ip, m_JackpotStartGameResponse.port);
    }

    /// <summary>
    /// Sent on every connect and reconnect. It copies the auth key, time, sugar bean, ticket and
    /// fail count from the start-game response, and takes the area from AreaPings.
    /// </summary>
    private void OnStartMatching()
    {
        var msg = new GameMessages.CmdJackpotEnter();
        msg.areaID = AreaPings.FindBestAreaID();
        msg.jackpotLevel = m_JackpotStartGameResponse.jackpotLevel;
        msg.roleID = LocalPlayerDatabase.LoginInfo.roleID;
        msg.info = LocalPlayerDatabase.PlayerInfo.publicInfo;
        msg.authKey = m_JackpotStartGameResponse.roomAuthKey;
        msg.time = m_JackpotStartGameResponse.time;
        msg.sugarBean = m_JackpotStartGameResponse.sugarBean;
        msg.jackpotTicket = m_JackpotStartGameResponse.jackpotTicket;
        msg.failTimes = m_JackpotStartGameResponse.failTimes;
        GameJackpotNetManager.Inst.Send(msg);
    }

    /// <summary>
    /// Asks the server to cancel and locks the button. If no cancel RPC arrives within 3 seconds,
    /// OnCancelTimeout asks the player what to do. Any Disconnect removes this timer through
    /// CancelInvoke.
    /// </summary>
    public void OnCancel()
    {
        GameJackpotNetManager.Inst.Send(new GameMessages.CmdJackpotWantCancel());
        m_CancelBtn.interactable = false;
        m_CancelBtn.GetComponentInChildren<Text>().text = Localization.CancellingMatchTips;
        Invoke("OnCancelTimeout", 3.0f);
    }

    /// <summary>
    /// Each send arms a 3-second timeout and counts one unanswered beat; OnJackPotHeartBeat sets
    /// the count back to zero.
    /// </summary>
    private void OnHeartBeat()
    {
        GameJackpotNetManager.Inst.Send(new GameMessages.CmdJackpotHeartBeat());
        ResetHeartBeatTimeoutChecker();
        ++m_HeartBeatCount;
    }

    private void Disconnect()
    {
        GameJackpotNetManager.Inst.Disconnect();
        CancelInvoke();
        Clear();
    }

    /// <summary>
    /// Yes abandons the match locally. No re-enables the cancel button so the player can try again.
    /// </summary>
    private void OnCancelTimeout()
    {
        UILobby.Current.ShowMessageBoxYesNo(Localization.CancelMatchTimeoutTips, Localization.MsgBoxConfirm, Localization.MsgBoxCancel, Localization.MsgBoxTitle,
            () =>
            {
                Disconnect();
                OnGoBack();
            },
            EnableCancelButton);
    }

    private void EnableCancelButton()
    {
        m_CancelBtn.gameObject.SetActive(true);
        m_CancelBtn.interactable = true;
        m_CancelBtn.GetComponentInChildren<Text>().text = Localization.CancelMatchTips;
    }

    private void EnableCostTips(bool enable)
    {
        // Toggles the text's parent container. The ticket amount is read only when enabling, so
        // the response must be set by then.
        m_CostTipsTxt.transform.parent.gameObject.SetActive(enable);
        if (enable) m_CostTipsTxt.text = StringUtility.FormatAmount(m_JackpotStartGameResponse.jackpotTicket);
    }

    private void StartHeartBeat()
    {
        CancelInvoke("OnHeartBeat");
        // Restarts the 10-second repeating heartbeat, with the first beat sent immediately.
        // Cancelling first avoids stacked repeats after a reconnect.
        InvokeRepeating("OnHeartBeat", 0, 10f);
    }

    private void ResetHeartBeatTimeoutChecker()
    {
        CancelInvoke("HeartBeatTimeout");
        Invoke("HeartBeatTimeout", 3f);
    }

    /// <summary>
    /// The count is not reset by a reconnect. With the default limit of 3, the first two unanswered
    /// beats each cause a disconnect and reconnect, and the third ends matching with a timeout tip.
    /// </summary>
    private void HeartBeatTimeout()
    {
        if (m_HeartBeatCount >= m_HeartBeatTimeoutCount)
        {
            UILobby.Current.ShowTips(Localization.TimeoutTips);
            Disconnect();
            OnGoBack();
            Debugger.LogError("JackpotMatchUI HeartBeat timeout " + m_HeartBeatTimeoutCount + " times!");
            return;
        }

        // Below the limit only the socket is dropped, not the UI state, so the matching timer and
        // the skills stay in place while it reconnects.
        GameJackpotNetManager.Inst.Disconnect();
        Debugger.Log("CheckDisconnected ReConnectJackpot " + UtcTimeStamp.Now);
        OnJackpotConnect();
    }

    public void OnGoBack()
    {
        UILobby.Current.GoToPage(m_JackpotRoomUI);
    }

    private void Clear()
    {
        m_HeartBeatCount = 0;
        m_MatchSecs = 0;
        m_FakeStartMatchTimestamp = 0;
        m_SkillsGotten = false;
        m_MatchingTipsPanel.SetActive(false);
        m_CancelBtn.gameObject.SetActive(false);
        EnableCostTips(false);
        // Resets matchMode to -1 so the next session does not inherit mode 4 handling.
        LocalPlayerDatabase.PlayerInfo.matchMode = -1;
        CancelInvoke();
        m_GashaponMachine.Reset();
        m_JackpotSkillsUI.Clear();
    }
    /// <summary>
    /// A fresh connection sends the enter command and restarts heartbeats, whereas OnReConnected
    /// only sends the enter command again.
    /// </summary>
    public override void OnConnected()
    {
        Debugger.Log("JackpotNetManager OnConnected  " + UtcTimeStamp.Now);
        base.OnConnected();
        OnStartMatching();
        StartHeartBeat();
    }

    public override void OnDisconnected()
    {
        Debugger.Log("JackpotNetManager OnDisconnected  " + UtcTimeStamp.Now);
        base.OnDisconnected();
    }

    public override void OnReConnected()
    {
        Debugger.Log("JackpotNetManager OnReConnected  " + UtcTimeStamp.Now);
        base.OnReConnected();
        OnStartMatching();
    }

    public override void OnSystemError(int code)
    {
        base.OnSystemError(code);
        Debugger.LogWarning("JackpotNetManager OnSystemError " + code);
        Disconnect();
        ErrorInfo error = LocalResources.ErrorTable.Get(code);
        if (error != null)
        {
            UILobby.Current.ShowTips(error.Error);
        }
        OnGoBack();
    }
}
