/*
 * Measures in-game frame rate and network delay and turns them into reported events. Update
 * computes FPS once per interval and converts the largest gap between sync messages into a
 * millisecond delay. A ping loop (SendPing, OnPong, a delayed SendPing) measures round-trip time
 * and asks for a reconnect when a pong is late. Repeating timers count samples with low FPS or
 * high delay. At game over or through TryInGameReport, those counts become percentages of game
 * time and are reset. A one-time UDP diagnostic is reported when sync messages stop while pings
 * still return quickly.
 */
using System.Text;
using Facebook.Unity;
using GameMessages;
using UnityEngine;

public class InGameReport : GameNetBehaviour
{
    private enum NetState
    {
        Yellow = 1,
        Red
    }

    public static InGameReport Inst;
    [HideInInspector] public float m_PingInterval = 1f;
    [HideInInspector] public float m_NetworkStatusInterval = 1f;
    /// <summary>
    /// Millisecond thresholds that Delay is compared against in RecordNetworkStatus.
    /// </summary>
    [HideInInspector] public float m_NetYellowDelay = 200;
    [HideInInspector] public float m_NetRedDelay = 500;
    [HideInInspector] public float f_UpdateInterval = 1.0f;
    [HideInInspector] public float f_FpsRecordInterval = 1.0f;
    [HideInInspector] public float f_LowFps = 30;

    /// <summary>
    /// Realtime start of the current FPS window.
    /// </summary>
    private float f_LastInterval;
    private int i_Frames;
    private int f_Fps;
    private int m_MsgDelay;
    /// <summary>
    /// Largest gap in seconds between sync messages in the current window. Update turns it into
    /// m_MsgDelay and clears it.
    /// </summary>
    private float m_MsgMaxDelta;
    /// <summary>
    /// Zero means no sync message has arrived yet. IsHeadSyncInvalid depends on this.
    /// </summary>
    private float m_LastMsgTime;
    private int m_LowFpsCount;
    private int m_NetYellowCount;
    private int m_NetRedCount;
    private int m_PingDelay;
    /// <summary>
    /// Millisecond timestamp of the ping that is still waiting for a pong.
    /// </summary>
    private long m_PingTime;
    private bool m_PingStarted = false;
    private float m_StartTime;
    private CmdPing m_CmdPing;
    private bool m_HasReportUdpInvalid = false;

    private void Awake()
    {
        Inst = this; 
        m_LowFpsCount = 0;
        m_NetYellowCount = 0;
        m_NetRedCount = 0;
        base.Awake();
    }

    private void Start()
    {
        m_StartTime = Time.time;
        SendPing();
        // The recording timers start 5 s in, and only when reporting is enabled and not in witness
        // mode.
        if (LocalPlayerDatabase.Settings.enableInGameReport && !GameRuntimeMP.WitnessMode)
        {
			InvokeRepeating("RecordNetworkStatus",5f,m_NetworkStatusInterval);
			InvokeRepeating("RecordLowFPS",5f,f_FpsRecordInterval);
        }
    }

    void Update()
    {
        if (InGameScene.Inst == null || InGameScene.Inst.IsGameOver)
            return;
        i_Frames++;
        // Example: 58 frames over 1.02 s gives f_Fps 56 after truncation, and a max gap of 0.35 s
        // gives m_MsgDelay 350.
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            f_Fps = (int)(i_Frames / (Time.realtimeSinceStartup - f_LastInterval));
            m_MsgDelay = Mathf.FloorToInt(m_MsgMaxDelta * 1000f);
            m_MsgMaxDelta = 0f;
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
        }

        // A ping unanswered for over 3000 ms cancels any pending ping and asks for a reconnect.
        // m_PingStarted is cleared only by OnPong or OnReConnected.
        if (m_PingStarted && MathUtility.NowInMillisecond - m_PingTime > 3000L)
        {
            CancelInvoke("SendPing");
            GameNetManager.Inst.TriggerReConnect();
        }	

        // The flag limits the UDP diagnostic to one report for this instance.
        if(!m_HasReportUdpInvalid)
        {
            if(IsInGame && IsHeadSyncInvalid())
            {
                ReportInvalidUDP();
                m_HasReportUdpInvalid = true;
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // Resuming restarts the FPS window, so paused time is not divided into the next frame
            // count.
            f_LastInterval = Time.realtimeSinceStartup;
            i_Frames = 0;
        }
    }

    public override void OnSlitherHeadSync(RpcSlitherHeadSync msg)
    {
        // On the first message the gap becomes 0 and not the time since startup.
        if (m_LastMsgTime == 0)
        {
            m_LastMsgTime = Time.realtimeSinceStartup;
        }

        // Example: messages at 10.00 and 10.40 give a gap of 0.40. The maximum is kept until
        // Update resets it.
        float fDelta = (Time.realtimeSinceStartup - m_LastMsgTime);
        m_LastMsgTime = Time.realtimeSinceStartup;
        m_MsgMaxDelta = Mathf.Max(m_MsgMaxDelta, fDelta);
    }

    /// <summary>
    /// Body sync messages feed the same gap tracking as head sync messages.
    /// </summary>
    public override void OnSlitherBodyFactorsSync_2(RpcSlitherBodyFactorsSync_2 msg)
    {
        if (m_LastMsgTime == 0)
        {
            m_LastMsgTime = Time.realtimeSinceStartup;
        }

        float fDelta = (Time.realtimeSinceStartup - m_LastMsgTime);
        m_LastMsgTime = Time.realtimeSinceStartup;
        m_MsgMaxDelta = Mathf.Max(m_MsgMaxDelta, fDelta);
    }

    public override void OnPong(RpcPong msg)
    {
        m_PingStarted = false;
        // Only one ping is in flight at a time, because the next one is scheduled only after this
        // pong.
        m_PingDelay = (int)(MathUtility.NowInMillisecond - m_PingTime);
        Invoke("SendPing", m_PingInterval);
    }

    public override void OnGameOver(RpcGameOver msg)
    {
        Report();
        this.enabled = false;
    }

    private void Report()
    {
        if (LocalPlayerDatabase.Settings.enableInGameReport)
        {
            ReportNetworkStatus();
            ReportLowFPS();
        }
    }

    /// <summary>
    /// Each report resets its counters, so a later report counts from zero.
    /// </summary>
    public static void TryInGameReport()
    {
        if (Inst != null)
        {
            Inst.Report();
        }
    }

    /// <summary>
    /// After a reconnect, the outstanding ping is dropped and the cycle restarts one interval
    /// later.
    /// </summary>
    public override void OnReConnected()
    {
        m_PingStarted = false;
        CancelInvoke("SendPing");
        Invoke("SendPing", m_PingInterval);
    }

    private void SendPing()
    {
        // When not connected, nothing is sent or scheduled, so the loop resumes only through
        // OnPong or OnReConnected.
        if (GameNetManager.Inst.IsConnected)
        {
            if (m_CmdPing == null)
            {
                m_CmdPing = new CmdPing();
            }
            // A single command object is reused for every ping.
            m_CmdPing.i = 0;
            m_PingTime = MathUtility.NowInMillisecond;
            m_PingStarted = true;
            GameNetManager.Inst.Send(m_CmdPing);
        }
    }

    private void RecordLowFPS()
    {
        // This runs once per f_FpsRecordInterval, so with the default 1 s the count is about the
        // number of seconds below f_LowFps.
        if(IsInGame && f_Fps < f_LowFps)
        {
            m_LowFpsCount ++;
        }
    }
    
    private void ReportLowFPS()
    {
        // Example: 12 low samples over 240 s gives 12*100/240 = "5.0%". The floor of 1 s prevents
        // division by zero.
        float gameTime = Mathf.Max((Time.time - m_StartTime), 1f);

        LocalPlayerDatabase.ReportEvent(GameMessages.Event.LOW_FPS,
        (((m_LowFpsCount * 100)/gameTime).ToString("f1")) + "%",
        string.Empty);

        m_LowFpsCount = 0; 
    }

    private void ReportInvalidUDP()
    {
        // -3 marks any value whose source instance is missing.
        long tcpConnectPassingMS = -3;
        long udpConnectPassingMS = -3;
        long tcpReconnectPassingMS = -3;
        long tcpReconnectedPassingMS = -3;
        long tcpLoginSuccessPassingMS = -3;
        long udpLoginPassingMS = -3;
        long udpLoginSuccessPassingMS = -3;
        long udpReceivePacketPassingMS = -3;
        long unkownMsgServerCount = -3;
        long unkownMsgCount = -3;
        long udpErrorState = -3;

        if(EnterMainGame.Inst)
        {
            udpLoginPassingMS = EnterMainGame.Inst.LoginUdpPassingMS;
            udpLoginSuccessPassingMS = EnterMainGame.Inst.LoginUdpSuccessPassingMS;
            tcpLoginSuccessPassingMS = EnterMainGame.Inst.LoginTcpSuccessPassingMS;
        }
        if(GameNetManager.Inst)
        {
            tcpConnectPassingMS = GameNetManager.Inst.TCPConnectingPassingMS;
            udpConnectPassingMS = GameNetManager.Inst.UDPConnectingPassingMS;
            udpReceivePacketPassingMS = GameNetManager.Inst.UDPReceivePacketPassingMS;
            unkownMsgServerCount = GameNetManager.Inst.UnkownMsgFromServerCount;
            unkownMsgCount = GameNetManager.Inst.UnkownMsgCount;
            udpErrorState = GameNetManager.Inst.UDPLastPacketErrorState;
            tcpReconnectPassingMS = GameNetManager.Inst.TCPLastReconnectPassingMS;
            tcpReconnectedPassingMS = GameNetManager.Inst.TCPLastReconnectedPassingMS;
        }

        int gameDuration = -3;
        if(GameRuntimeMP.SceneInitialize!=null && InGameSceneMP.Inst!=null)
        {
            // Elapsed game seconds, taken as total time minus time left.
            gameDuration = (int)(GameRuntimeMP.SceneInitialize.timeTotal - InGameSceneMP.Inst.TimeLeft);
        }

        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("TCPConnect=").Append(tcpConnectPassingMS)
        .Append(", TCPReconnect=").Append(tcpReconnectPassingMS)
        .Append(", TCPReconnectSuc=").Append(tcpReconnectedPassingMS)
        .Append(", TCPLoginSuc=").Append(tcpLoginSuccessPassingMS)
        .Append(", UDPConnect=").Append(udpConnectPassingMS)
        .Append(", UDPLogin=").Append(udpLoginPassingMS)
        .Append(", UDPLoginSuc=").Append(udpLoginSuccessPassingMS)
        .Append(", UDPRecPack=").Append(udpReceivePacketPassingMS)
        .Append(", UnkownMsgServer=").Append(unkownMsgServerCount)
        .Append(", UnkownMsg=").Append(unkownMsgCount)
        .Append(", UDPError=").Append(udpErrorState)
        .Append(", gameDuration=").Append(gameDuration)
        .Append(", gameMode=").Append(GameRuntimeMP.PlayMode);

        // Any state other than carrier data, including unreachable, is labeled WIFI.
        bool isWifi = (Application.internetReachability!=NetworkReachability.ReachableViaCarrierDataNetwork);

        LocalPlayerDatabase.ReportEvent(GameMessages.Event.UDP_INVALID,
        stringBuilder.ToString(),
        isWifi ? "WIFI" : "4G");
    }

    /// <summary>
    /// While a ping is pending, the elapsed wait counts if it exceeds the last result. Example:
    /// last delay 80, ping sent 300 ms ago, gives 300.
    /// </summary>
    private int GetPingDelay()
    {
        if (m_PingStarted)
        {
            long increace = MathUtility.NowInMillisecond - m_PingTime;
            return (int)((increace > m_PingDelay) ? increace : m_PingDelay);
        }
        return m_PingDelay;
    }

	private void RecordNetworkStatus()
	{
        if(!IsInGame)
            return;

		int delay = Delay;

		// Red is checked first, so each sample falls into only one bucket. For example, 350 ms
		// counts as yellow.
		if (delay > m_NetRedDelay)
		{
			 m_NetRedCount ++;
		}
        else if (delay > m_NetYellowDelay)
		{
			 m_NetYellowCount ++;
		}
	}

    private void ReportNetworkStatus()
    {
        float gameTime = Mathf.Max((Time.time - m_StartTime), 1f);

        // The NetState number goes in the first field and the percentage of game time in the
        // second. Red is reported before yellow.
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.NET_DELAY,
        ((int)NetState.Red).ToString(),
        (((m_NetRedCount * 100)/gameTime).ToString("f1")) + "%");

        m_NetRedCount = 0;

        LocalPlayerDatabase.ReportEvent(GameMessages.Event.NET_DELAY,
        ((int)NetState.Yellow).ToString(),
        (((m_NetYellowCount * 100)/gameTime).ToString("f1")) + "%");

        m_NetYellowCount = 0;
    }

    public int Delay
    {
        get 
        {
            // For the first 2 s after Start the delay reads 0, so early samples never count as
            // yellow or red.
            if (Time.time - m_StartTime < 2f)
            {
                return 0;
            }
            // Half the message gap competes with the ping. Example: ping 120 and message delay 400
            // give max(120, 200) = 200.
            return Mathf.Max(GetPingDelay(), (int)(m_MsgDelay * 0.5f));
        }
    }

    public int MsgDelay
    {
        get { return m_MsgDelay; }
    }

    public int FPS
    {
        get { return f_Fps; }
    }

    private bool IsInGame
    {
        get
        {
            return (InGameScene.Inst != null) && (!InGameScene.Inst.IsGameOver);
        }
    }
    
    /// <summary>
    /// Returns true only when a sync message has been seen, more than 5 s have passed since the
    /// last one, the ping delay is under 200 ms, and LastConnectedPassingMS is above 3.
    /// </summary>
    public bool IsHeadSyncInvalid()
    {
        if(m_LastMsgTime > 0.0001f)
        {
            float fDelta = (Time.realtimeSinceStartup - m_LastMsgTime);
            if(fDelta > 5f)
            {
                if(GetPingDelay() < 200)
                {
                    if(EnterMainGame.Inst.LastConnectedPassingMS > 3)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
