/*
 * Shows a connection quality icon during multiplayer matches, chosen by comparing the reported
 * delay with ascending thresholds. Carrier or Wi-Fi sprites are used depending on the reachability
 * seen at Start or on reconnect. A button toggles a detail text with FPS, delays and area. When
 * debug info is enabled in settings, opening the detail also starts a UDP ping to the current
 * area's server, and closing it stops the ping. A wait indicator copies the icon when the
 * connection is poor.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameNetworkStatus : GameNetBehaviour
{
    public Image m_NetworkImg;
    public int[] m_Threshold;
    public Sprite[] m_NetworkStatesWifi;
    public Sprite[] m_NetworkStatesGPS;
    public Button m_DetailToggle;
    public Text m_DetailText;
    public GameObject m_Wait;
    public Image m_WaitImage;
    NetworkReachability m_InternetReachability;
    bool m_ShowDetail;
    float m_StartTime;
    UdpPingBehaviour m_UdpPing;

    void Start()
    {
        m_NetworkImg.enabled = false;
        m_InternetReachability = Application.internetReachability;
        m_StartTime = Time.time;
        m_DetailToggle.onClick.AddListener(OnToggleDetailClicked);
        m_UdpPing = GetComponent<UdpPingBehaviour>();
        UpdatePingDetail();
    }

    int m_LastFPS;
    int m_LastDelay;

    void Update()
    {
        // Outside a match or after game over, the icon, the wait indicator and the detail text are
        // all hidden.
        if (InGameSceneMP.Inst == null || InGameSceneMP.Inst.IsGameOver)
        {
            m_NetworkImg.enabled = false;
            if (m_Wait != null)
            {
                m_Wait.SetActive(false);
            }
            m_DetailText.gameObject.SetActive(false);
            return;
        }

        m_NetworkImg.enabled = true;

        int idx = 0;
        int delay = InGameReport.Inst.Delay;
        // idx ends at the first threshold the delay is below, or at m_Threshold.Length if there is
        // none. With thresholds 100, 200 and 300, a delay of 150 gives 1 and a delay of 350 gives
        // 3, so each sprite array needs m_Threshold.Length + 1 entries.
        for (idx = 0; idx < m_Threshold.Length; ++idx)
        {
            if (delay < m_Threshold[idx])
            {
                break;
            }
        }

        if (m_InternetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            m_NetworkImg.sprite = m_NetworkStatesGPS[idx];
        }
        else
        {
            m_NetworkImg.sprite = m_NetworkStatesWifi[idx];
        }

        if (m_Wait != null)
        {
            // The wait indicator shows from the third level up, but not during the first two
            // seconds after Start.
            bool status =  idx > 1 && Time.time - m_StartTime > 2.0f;
            m_Wait.SetActive(status);
            if (m_WaitImage != null)
            {
                m_WaitImage.sprite = m_NetworkImg.sprite;
            }
        }

        if (m_ShowDetail)
        {
            int fps = InGameReport.Inst.FPS;
            // The text is rebuilt only when FPS or delay changes, so the other values shown are
            // refreshed only on those changes.
            if (m_LastFPS != fps || m_LastDelay != delay)
            {
                m_DetailText.text = string.Format(Localization.PingDetailFormat, fps, delay,
                    InGameReport.Inst.MsgDelay, UdpPingBehaviour.Delay, GameRuntimeMP.AreaID);
                m_LastFPS = fps;
                m_LastDelay = delay;
            }
        }
    }

    void OnToggleDetailClicked()
    {
        m_ShowDetail = !m_ShowDetail;
        UpdatePingDetail();
    }

    void UpdatePingDetail()
    {
        // The ping is only started or stopped when debug info is on, while the detail text toggles
        // either way.
        m_DetailText.gameObject.SetActive(m_ShowDetail);
        if (LocalPlayerDatabase.Settings.showDebugInfo)
        {
            if (m_ShowDetail)
            {
                StartUdpPing();
            }
            else
            {
                StopUdpPing();
            }
        }
    }

    void StartUdpPing()
    {
        // Nothing is pinged if the area has no known IP or this object has no UdpPingBehaviour.
        GameMessages.AreaIP ip = AreaPings.FindAreaIP(GameRuntimeMP.AreaID);
        if (m_UdpPing != null && ip != null)
        {
            m_UdpPing.StartPing(ip.ip);
        }
    }

    void StopUdpPing()
    {
        if (m_UdpPing != null)
        {
            m_UdpPing.StopPing();
        }
    }

    public override void OnReConnected()
    {
        // Reachability is sampled only at Start and here, so the icon set does not follow network
        // changes in between.
        m_InternetReachability = Application.internetReachability;
    }

}
