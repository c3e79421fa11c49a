/*
 * Runs the matchmaking screen: it connects to the match server given by SetServer, sends a start
 * command once connected, shows elapsed time while matching, and leaves the screen on success,
 * cancel, error or timeout. Control runs SetServer, Connect, OnConnected, StartMatching, then the
 * server's OnTeamMatchStart, which starts the OnMatching coroutine and sets m_Matching so Update
 * begins sending heartbeats. The connect, heartbeat and cancel timeouts and the cancel-button
 * delay are all Invoke timers on this component, and Clear cancels every one. OnGoBack(true) puts
 * a team back into its room, while OnGoHome leaves for the lobby home.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using System.Collections;
using System.Collections.Generic;
using GameMessages;

public class TeamplayMatchUI : GameTeamMatchNetBehaviour
{
    GameMessages.CmdTeamMatchStart m_MatchCmd = new GameMessages.CmdTeamMatchStart();
    GameMessages.CmdTeamMatchCancel m_CancelCmd = new GameMessages.CmdTeamMatchCancel();
    GameMessages.CmdTeamMatchHeartbeat m_HeartbeatCmd = new GameMessages.CmdTeamMatchHeartbeat();
    public Text m_Timer;
    public UIBlockBatching m_Batching;
    public TeamplayMatchItem m_MatchItemPrefab;
    public UIPage m_TeamplayRoomUI;
    public Button m_CancelBtn;
    UIPopup m_UIPopup;
    private Coroutine m_MatchCoroutine;
    MatchType m_Type;

    //心跳包超时次数上限
    [SerializeField, Range(1, 10)]
    private int m_HeartBeatTimeoutCount = 3;

    //心跳包发送间隔
    [SerializeField, Range(5, 30)]
    private int m_HeartbeatInterval = 10;


    //连接超时
    [SerializeField, Range(5, 30)]
    private int m_ConnectTimeout = 10;

    //远程接服务器心跳超时
    [SerializeField, Range(30, 120)]
    private int m_RpcHeartBeatTimeout = 30;


    //匹配超时
    [SerializeField, Range(120, 500)]
    private int m_MatchTimeout = 300;
    /// <summary>
    /// 心跳包超时次数
    /// </summary>
    int m_HeartBeatCount = 0;
    /// <summary>
    /// Time at which Update sends the next heartbeat; Clear sets it to 0, so the first heartbeat
    /// goes out on the first frame of matching.
    /// </summary>
    float m_NextHeartbeatTime;
    /// <summary>
    /// True only between OnTeamMatchStart and StopMatching; it gates heartbeats in Update and the
    /// resend guard in StartMatching.
    /// </summary>
    bool m_Matching = false;
    /// <summary>
    /// Lets OnDisconnected tell a drop made by Disconnect from a lost connection.
    /// </summary>
    bool m_InitiativeDisconnect = false;
    /// <summary>
    /// Non-null while a match session holds a server, which SetServer refuses to overwrite.
    /// </summary>
    private GameMessages.HttpResponseTeamMatchServer m_Server;

    private GameTeamMatchNetManager m_NetClient
    {
        get { return GameTeamMatchNetManager.Inst; }
    }

    void Awake()
    {
        base.Awake();
        m_MatchItemPrefab.gameObject.SetActive(false);
        m_UIPopup = GetComponent<UIPopup>();
        m_CancelBtn.onClick.AddListener(OnCancelClick);


        m_CancelBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaving the screen drops any open match connection and resets timers and state for the next
    /// SetServer.
    /// </summary>
    void OnDisable()
    {
        Disconnect();
        Clear();
    }

    void Update()
    {
        //发送心跳包
        if (m_Matching && Time.time >= m_NextHeartbeatTime)
        {
            Heartbeat();
        }
    }
    /// <summary>
    /// Only team matches have a room to dismiss before going home.
    /// </summary>
    void OnGoHome()
    {
        Debug.Log("OnGoHome");
        if (TeamplayRoomContext.instance != null && m_Type == MatchType.Team)
        {
            TeamplayRoomContext.instance.Dismiss();
        }
        UILobby.Current.GoHome();
    }

    /// <summary>
    /// With needReconnectRoom in a team match, the room context reinitiates, then re-enters the
    /// room and marks it ready; otherwise only the popup closes.
    /// </summary>
    void OnGoBack(bool needReconnectRoom = false)
    {
        Debug.Log("OnGoBack:" + needReconnectRoom);

        if (m_UIPopup != null)
        {
            m_UIPopup.GoBack();
        }

        if (needReconnectRoom && TeamplayRoomContext.instance != null && m_Type == MatchType.Team)
        {
            TeamplayRoomContext.instance.Reinitiate(() =>
            {
                TeamplayRoomContext.instance.ReEnterTeamRoom();
                TeamplayRoomContext.instance.ReadyFinished();
            });
        }
    }

    /// <summary>
    /// CancelInvoke with no name stops every pending timer on this component. matchMode -1 marks
    /// the player as not matching.
    /// </summary>
    void Clear()
    {
        Debug.Log("Clear");
        CancelInvoke();
        m_Server = null;
        m_Timer.text = Localization.MatchReady;
        m_HeartBeatCount = 0;
        m_Batching.Clear();
        StopMatching();
        m_CancelBtn.gameObject.SetActive(false);
        m_NextHeartbeatTime = 0;

        LocalPlayerDatabase.PlayerInfo.matchMode = -1;
        m_InitiativeDisconnect = false;
    }

    void ShowCancelBtn()
    {
        m_CancelBtn.gameObject.SetActive(true);
    }

    class TeamMatchMemberInfo
    {
        public uint leaderRoleId;
        public uint roleId;
        public GameMessages.PlayerPublicInfo publicInfo;
        public int positon;
    }

    /// <summary>
    /// A single match shows only the local player, with leader 0; a team match copies every room
    /// member and sorts by seat, so positions 2, 0, 1 become 0, 1, 2.
    /// </summary>
    void LoadMembers(MatchType type)
    {
        List<TeamMatchMemberInfo> memberList = new List<TeamMatchMemberInfo>();
        if (type == MatchType.Single)
        {
            TeamMatchMemberInfo member = new TeamMatchMemberInfo();
            member.leaderRoleId = 0;
            member.roleId = LocalPlayerDatabase.LoginInfo.roleID;
            member.publicInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
            memberList.Add(member);
        }
        else
        {
            foreach (KeyValuePair<uint, TeamplayRoomContext.TeamMemberRoleInfo> item in TeamplayRoomContext.instance.memberLookup)
            {
                memberList.Add(new TeamMatchMemberInfo()
                {
                    leaderRoleId = TeamplayRoomContext.instance.leaderRoleID,
                    roleId = item.Key,
                    publicInfo = item.Value.info,
                    positon = item.Value.position
                });
            }
            memberList.Sort((a, b) => a.positon.CompareTo(b.positon));
        }
        CreateMatchItems(memberList.ToArray());
    }

    /// <summary>
    /// Items are indexed by member, so Arrange's list is used as one object per member in order.
    /// </summary>
    void CreateMatchItems(TeamMatchMemberInfo[] members)
    {
        List<GameObject> items = m_Batching.Arrange(members.Length, m_MatchItemPrefab.gameObject);
        for (int i = 0; i < members.Length; i++)
        {
            TeamplayMatchItem teamplayItem = items[i].GetComponent<TeamplayMatchItem>();
            teamplayItem.SetInfo(members[i].leaderRoleId, members[i].roleId, members[i].publicInfo);
        }
    }

    /// <summary>
    /// teamID 0 selects a single match. A call while a server is set or the client is still
    /// connected is refused and sends the player back. m_Server must be assigned before SetMatchCmd
    /// and Connect, which both read it.
    /// </summary>
    public void SetServer(GameMessages.HttpResponseTeamMatchServer server, int teamID, int teamMemberNum)
    {
        Debug.Log("----------开始连匹配服----------");
        if (m_Server != null || m_NetClient.IsConnected)
        {
            Debug.LogError("匹配服未断开");
            UILobby.Current.ShowTips("connect status is error.");
            OnGoBack(true);
            return;
        }
        Debug.Log(string.Format("set server ip:{0} prot:{1} authKey:{2}", server.ip, server.port, server.authKey));
        m_Server = server;
        m_Type = teamID == 0 ? MatchType.Single : MatchType.Team;
        LoadMembers(m_Type);
        SetMatchCmd(teamID, teamMemberNum);
        Connect();
        Invoke("ShowCancelBtn", 5);
    }

    /// <summary>
    /// ConnectTimeout fires after m_ConnectTimeout seconds (10 by default) unless OnConnected
    /// cancels it; cancelling first leaves only one pending.
    /// </summary>
    void Connect()
    {
        if (m_Server == null)
        {
            Debug.LogError("m_Server == null");
            UILobby.Current.ShowTips("IP is null");
            OnGoBack();
            return;
        }
        m_NetClient.Connect(m_Server.ip, m_Server.port, 0);
        CancelInvoke("ConnectTimeout");
        Invoke("ConnectTimeout", m_ConnectTimeout);
    }
    void ConnectTimeout()
    {
        Debug.Log("ConnectTimeout");
        UILobby.Current.ShowTips(Localization.TimeoutTips);
        OnGoBack(true);
    }
    /// <summary>
    /// The flag is set before disconnecting so OnDisconnected skips its tip and back-navigation.
    /// </summary>
    void Disconnect()
    {

        m_InitiativeDisconnect = true;
        if (m_NetClient.IsConnected)
        {
            Debug.Log("Disconnect");
            m_NetClient.Disconnect();
        }
    }


    /// <summary>
    /// Grade, score and auth key come from the server response; the area is chosen when this runs.
    /// </summary>
    void SetMatchCmd(int teamID, int teamMemberNum)
    {
        m_MatchCmd.roleID = LocalPlayerDatabase.LoginInfo.roleID;
        m_MatchCmd.teamID = teamID;
        m_MatchCmd.teamMemberNum = teamMemberNum;
        m_MatchCmd.grade = m_Server.grade;
        m_MatchCmd.score = m_Server.score;
        m_MatchCmd.authKey = m_Server.authKey;
        m_MatchCmd.areaID = AreaPings.FindBestAreaID();
    }

    /// <summary>
    /// m_Matching turns true only when the server answers in OnTeamMatchStart, not here.
    /// </summary>
    void StartMatching()
    {
        if (!m_Matching)
        {
            Debug.Log("StartMatching");
            m_NetClient.Send(m_MatchCmd);
        }
        else
        {
            Debug.Log("已经开始匹配了");
        }
    }
    void StopMatching()
    {
        if (m_MatchCoroutine != null)
        {
            StopCoroutine(m_MatchCoroutine);
            m_MatchCoroutine = null;
        }
        m_Matching = false;
    }

    /// <summary>
    /// Counts from the server's start timestamp, so a start 40 seconds ago with the default
    /// 300-second limit shows 40 seconds and ticks 260 more times; a future timestamp clamps to 0.
    /// At the limit the client leaves on its own.
    /// </summary>
    IEnumerator OnMatching(int startMatchTimestamp)
    {
        WaitForSeconds one = Yielders.GetWaitForSeconds(1);
        int sec = UtcTimeStamp.Now - startMatchTimestamp;
        sec = (sec > 0) ? sec : 0;
        System.DateTime timer = (sec > 0) ? UtcTimeStamp.GetDate(sec) : new System.DateTime(1, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        while (sec < m_MatchTimeout)
        {
            m_Timer.text = string.Format(Localization.MatchNow, timer, timer);
            yield return one;
            sec++;
            timer = timer.AddSeconds(1);
        }

        //按设计,超时客户端要主动退出
        Debug.Log("超时返回");
        UILobby.Current.ShowTips(Localization.TipsMatchTimeout);
        OnGoBack(true);
    }
    /// <summary>
    /// Sends cancel only when connected but always arms the 3-second fallback; a result with ret 1
    /// cancels it.
    /// </summary>
    void OnCancelClick()
    {
        if (m_NetClient.IsConnected)
        {
            Debug.Log("CancelMatching");
            m_NetClient.Send(m_CancelCmd);
        }
        CancelInvoke("OnCancelTimeout");
        Invoke("OnCancelTimeout", 3);
    }
    /// <summary>
    /// With no server reply in time, single players go home and team players return to their room.
    /// </summary>
    void OnCancelTimeout()
    {
        Debug.Log("取消匹配超时,主动推出");
        if (m_Type == MatchType.Single)
        {
            OnGoHome();
        }
        else
        {
            OnGoBack(true);
        }
    }
    /// <summary>
    /// Passes a callback that clears the room instance and disconnects the team room connection,
    /// plus OnGoHome as a further callback.
    /// </summary>
    void OnJoinGame()
    {

        Debug.Log("OnJoinGame");
        EnterMainGame.Inst.StartGame(0, JoinType.NONE, null, 0, 0, GameMessages.GamePlayMode.TEAM, () =>
        {
            Debug.Log("加入战斗...");
            if (TeamplayRoomContext.instance != null)
            {
                TeamplayRoomContext.instance.roomInstance = null;
            }

            GameTeamNetManager.Inst.Disconnect();
        }, OnGoHome);
    }
    /// <summary>
    /// Each call counts one unanswered heartbeat and arms a single HeartBeatTimeout check;
    /// OnTeamHeartBeat resets both. With defaults and no replies, heartbeats at 0, 10 and 20
    /// seconds bring the count to 3 when the check runs at 30, meeting the limit.
    /// </summary>
    void Heartbeat()
    {
        if (m_NetClient.IsConnected)
        {
            Debug.Log("send heartbeat:" + UtcTimeStamp.Now);
            m_NetClient.Send(m_HeartbeatCmd);
        }

        m_NextHeartbeatTime = Time.time + m_HeartbeatInterval;
        m_HeartBeatCount++;

        if (!IsInvoking("HeartBeatTimeout"))
        {
            Invoke("HeartBeatTimeout", m_RpcHeartBeatTimeout);
        }
    }
    /// <summary>
    /// Below the limit it only logs; the next Heartbeat arms a new check.
    /// </summary>
    void HeartBeatTimeout()
    {
        if (m_HeartBeatCount >= m_HeartBeatTimeoutCount)
        {
            Debug.Log("心跳包丢失超过次数，退出!" + m_HeartBeatCount);
            UILobby.Current.ShowTips(Localization.TimeoutTips);
            OnGoHome();
        }
        else
        {
            Debug.Log("超时次数:" + m_HeartBeatCount + " / " + UtcTimeStamp.Now);
        }
    }
    /// <summary>
    /// StopMatching clears m_Matching, so the flag is set after the new countdown starts. The
    /// cancel button delay restarts at 5 seconds.
    /// </summary>
    public override void OnTeamMatchStart(RpcTeamMatchStart msg)
    {
        Debug.Log("OnTeamStartMatch now = " + UtcTimeStamp.Now + " , startMatchTimestamp = " + msg.startMatchTimestamp);
        StopMatching();
        m_MatchCoroutine = StartCoroutine(OnMatching(msg.startMatchTimestamp));
        m_Matching = true;


        CancelInvoke("ShowCancelBtn");
        Invoke("ShowCancelBtn", 5);
    }

    /// <summary>
    /// Local player comes from the database, others from the room; null when the role is not in the
    /// room.
    /// </summary>
    GameMessages.PlayerPublicInfo GetMatchPlayerInfo(uint roleID)
    {

        GameMessages.PlayerPublicInfo info = null;
        if (roleID == LocalPlayerDatabase.LoginInfo.roleID)
        {
            info = LocalPlayerDatabase.PlayerInfo.publicInfo;
        }
        else
        {
            TeamplayRoomContext.TeamMemberRoleInfo roleInfo;
            if (TeamplayRoomContext.instance.memberLookup.TryGetValue(roleID, out roleInfo))
            {
                info = roleInfo.info;
            }
        }
        return info;

    }
    /// <summary>
    /// Any result ends heartbeat checks and the countdown. ret 0 joins the game without
    /// reconnecting the room; 1 to 3 show a tip and return the team to its room; other values do
    /// nothing more.
    /// </summary>
    public override void OnTeamMatchResult(RpcTeamMatchResult msg)
    {
        Debug.Log("OnTeamMatchResult ret " + msg.ret + " roleID " + msg.roleID);
        CancelInvoke("HeartBeatTimeout");
        StopMatching();
        switch (msg.ret)
        {
            case 0:
                {
                    m_Timer.text = Localization.MatchSucceed;
                    OnJoinGame();
                    OnGoBack(false);
                }
                break;
            //退出
            case 1:
                {
                    CancelInvoke("OnCancelTimeout");
                    //找退出的名字
                    var info = GetMatchPlayerInfo(msg.roleID);
                    if (info != null)
                    {
                        UILobby.Current.ShowTips(string.Format(Localization.TipsMatchPlayerCancelFormat, info.name));
                    }
                    OnGoBack(true);
                }
                break;
            //被清除
            case 2:
                {
                    var info = GetMatchPlayerInfo(msg.roleID);
                    if (info != null)
                    {
                        UILobby.Current.ShowTips(string.Format(Localization.TipsMatchPlayerGoneFormat, info.name));
                    }
                    OnGoBack(true);
                }
                break;
            //等待超时
            case 3:
                {
                    UILobby.Current.ShowTips(Localization.TipsMatchTimeout);
                    OnGoBack(true);
                }
                break;
        }
    }

    public override void OnTeamHeartBeat(RpcTeamMatchHeartBeat msg)
    {
        Debug.Log("OnTeamHeartBeat:" + UtcTimeStamp.Now);
        CancelInvoke("HeartBeatTimeout");
        m_HeartBeatCount = 0;
    }


    /// <summary>
    /// errorState 40 takes the same path as a successful match; other codes show their error-table
    /// text when found and return the team to its room.
    /// </summary>
    public override void OnRemoteError(RpcError msg)
    {
        Debug.LogWarning("OnRemoteError " + msg.errorState);
        if (msg.errorState == 40)
        {
            OnJoinGame();
            OnGoBack(false);
        }
        else
        {
            ErrorInfo errorInfo = LocalResources.ErrorTable.Get(msg.errorState);
            if (errorInfo != null)
            {
                UILobby.Current.ShowTips(errorInfo.Error);
            }
            OnGoBack(true);
        }
    }

    public override void OnConnected()
    {
        Debug.Log("OnConnected " + UtcTimeStamp.Now);
        base.OnConnected();
        CancelInvoke("ConnectTimeout");
        StartMatching();
    }
    public override void OnDisconnected()
    {
        Debug.Log("OnDisconnected " + UtcTimeStamp.Now);
        base.OnDisconnected();
        if (!m_InitiativeDisconnect)
        {
            UILobby.Current.ShowTips(Localization.TipsDisconnected);
            OnGoBack(true);
        }
    }

    public override void OnReConnected()
    {
        Debug.Log("OnReConnected " + UtcTimeStamp.Now);
        base.OnReConnected();
    }

    /// <summary>
    /// Unlike remote errors, this goes back without reconnecting the room.
    /// </summary>
    public override void OnSystemError(int code)
    {
        Debug.LogError("OnSystemError " + code);
        base.OnSystemError(code);
        ErrorInfo errorInfo = LocalResources.ErrorTable.Get(code);
        if (errorInfo != null)
        {
            UILobby.Current.ShowTips(errorInfo.Error);
        }
        OnGoBack();
    }

    public enum MatchType
    {
        Single,
        Team
    }
}
