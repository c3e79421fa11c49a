/*
 * Shows medal and cup standings in single and mess modes, alternating on timers between a compact
 * rank view and a larger self-rank panel. HideMedalRank schedules ShowMedalRank and vice versa, so
 * the two views cycle until the player toggles them with Tab or OnRankClicked. Medal data arrives
 * through OnMedalInfo after periodic CmdWantMedalInfo requests. It is stored and redrawn into
 * whichever item list is current, while OnRankSync patches the score medal from the live rank
 * list. Static callbacks notify listeners when the panel opens or closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InGameMedalInfoUI : GameNetBehaviour
{
    /// <summary>
    /// 排名界面打开的委托回调
    /// </summary>
    public static Delegates.VoidCallback OnOpenMedalPanelCallback;

    /// <summary>
    /// 排名界面关闭的委托回调
    /// </summary>
    public static Delegates.VoidCallback OnCloseMedalPanelCallback;

    public Text m_TxtReturnRank;
    /// <summary>
    /// Seconds between medal info requests, which is also the minimum gap TryRequestMedalInfo
    /// enforces between sends.
    /// </summary>
    public int m_RefreshInterval = 5;
    public Transform m_Top;
    public Transform m_Show;
    public float m_ShowMedalRankTime = 15f;     // 下次显示小奖杯间隔
    public float m_ShowMedalRankDuration = 10f;     // 显示大奖杯持续时间
    public List<InGameMedalItem> m_MedalLayoutRank;
    /// <summary>
    /// One item list is kept per view. m_MedalLayout points at the current one, and UpdateContent
    /// writes only into it.
    /// </summary>
    public List<InGameMedalItem> m_MedalLayoutSelfRank;
    /// <summary>
    /// Indexed by the player's position in the rank sync top list to choose a cup, so it needs an
    /// entry for every position the server can send.
    /// </summary>
    public List<byte> m_Rank2CupConfigs; 
    private bool m_Showing;         // 奖杯大奖杯开启

    private bool m_PlayerDead;      // 死亡状态是否展示排名字符
    private GameMessages.RpcMedalInfo m_MedalInfo;
    private float lastRefreshTime;
    private List<InGameMedalItem> m_MedalLayout;
    private float m_StartShowRankTime;
    /// <summary>
    /// -1 forces the countdown text to be written on the first frame after the panel opens.
    /// </summary>
    private int m_LastRemainedHideSec = -1;
    static public InGameMedalInfoUI Inst;

    protected override void Awake()
    {
        base.Awake();
        Inst = this;
    }

    void Start()
    {
        // Medals apply only to single and mess modes. In other modes the object disables itself
        // before subscribing or scheduling anything.
        if (!GameRuntimeMP.SingleMode && !GameRuntimeMP.MessMode)
        {
            gameObject.SetActive(false);
            return;
        }

        lastRefreshTime = 0;
        PlayerController.OnPlayerRespawn += this.OnPlayerRespawn;
        InvokeRepeating("TryRequestMedalInfo", m_RefreshInterval, m_RefreshInterval);
        // Starts the cycle in the compact view, which also schedules the first automatic
        // ShowMedalRank.
        HideMedalRank();
    }

    void OnDestroy()
    {
        PlayerController.OnPlayerRespawn -= this.OnPlayerRespawn;
        CancelInvoke();
    }

    void Update()
    {
        if (InGameSceneMP.Inst != null && InGameSceneMP.Inst.IsGameOver)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            OnRankClicked();
        }

        // The panel counts as open when m_Show is at full scale. The countdown text is refreshed
        // only when the number of whole seconds left changes.
        if (m_Show.localScale == Vector3.one)
        {
            int sec = GetRemainedHideSecs();
            if (m_LastRemainedHideSec != sec)
            {
                m_TxtReturnRank.text = string.Format(Localization.TipsMedalRankReturn, sec);
                m_LastRemainedHideSec = sec;
            }
        }
    }

    void OnPlayerRespawn()
    {
        m_PlayerDead = false;
    }

    public void OnRankClicked()
    {
        if (!m_Showing)
        {
            ShowMedalRank();
        }
        else
        {
            // While the player is marked dead, a click cannot close the panel.
            if (!m_PlayerDead)
            {
                HideMedalRank();
            }
        }
    }

    void UpdateContent(GameMessages.RpcMedalInfo msg)
    {
        m_MedalInfo = msg;
        for (int i = 0; i < m_MedalInfo.medalCurInfos.Length && i < m_MedalLayout.Count; ++i)
        {
            GameMessages.MedalCurInfo info = m_MedalInfo.medalCurInfos[i];
            InGameMedalItem item = m_MedalLayout[i];
            if (item != null)
            {
                // While dead, the score medal is drawn with cup 0 and value 20 instead of the
                // server's values.
                if (m_PlayerDead && info.medalType == (int)GameMessages.MedalType.MEDAL_TYPE_SLITHER_SCORE)
                {   // 死亡状态下需要清除对最高分奖杯的显示
                    info.cup = 0;
                    info.value = 20;
                }
                item.SetInfo(info);
            }
        }
    }

    void ShowMedalRank()
    {
        // The layout is switched before UpdateContent, so the stored data is redrawn into the
        // self-rank items.
        m_MedalLayout = m_MedalLayoutSelfRank;

        // A manual open cancels the pending automatic open so it does not fire again while the
        // panel is shown.
        if (IsInvoking("ShowMedalRank"))
        {
            CancelInvoke("ShowMedalRank");
        }

        if (OnOpenMedalPanelCallback != null)
        {
            OnOpenMedalPanelCallback();
        }

        HideRankObject();
        m_StartShowRankTime = Time.realtimeSinceStartup;
        m_LastRemainedHideSec = -1;
        if (m_MedalInfo != null)
        {
            UpdateContent(m_MedalInfo);
        }
        // The panel closes itself after m_ShowMedalRankDuration, unless a click closes it earlier,
        // because HideMedalRank cancels this call.
        Invoke("HideMedalRank", m_ShowMedalRankDuration);
        m_Showing = true;
    }

    void HideMedalRank()
    {
        m_MedalLayout = m_MedalLayoutRank;
        m_Showing = false;
        if (IsInvoking("HideMedalRank"))
        {
            CancelInvoke("HideMedalRank");
        }
        // Each close schedules the next automatic open after m_ShowMedalRankTime, so with default
        // values the views alternate 15 s compact and 10 s panel.
        Invoke("ShowMedalRank", m_ShowMedalRankTime);
        if (m_MedalInfo != null)
        {
            UpdateContent(m_MedalInfo);
        }

        ShowRankObject();

        if (OnCloseMedalPanelCallback != null)
        {
            OnCloseMedalPanelCallback();
        }
    }

    /// <summary>
    /// The views are toggled by scale rather than active state, so both stay active and Update
    /// reads m_Show's scale to tell which view is showing.
    /// </summary>
    void HideRankObject()
    {
        m_Top.localScale = Vector3.zero;
        m_Show.localScale = Vector3.one;
    }

    void ShowRankObject()
    {
        m_Top.localScale = Vector3.one;
        m_Show.localScale = Vector3.zero;
    }

    void TryRequestMedalInfo()
    {
        if (InGameSceneMP.Inst != null && InGameSceneMP.Inst.IsGameOver)
        {
            CancelInvoke();
            return;
        }

        // A request is sent once at least m_RefreshInterval of real time has passed since the last
        // send, or at any tick while the player is marked dead. Because lastRefreshTime starts at
        // 0, the first tick sends.
        if (Time.realtimeSinceStartup - lastRefreshTime >= m_RefreshInterval || m_PlayerDead)
        {
            GameNetManager.Inst.Send(new GameMessages.CmdWantMedalInfo());
            lastRefreshTime = Time.realtimeSinceStartup;
        }
    }

    public override void OnMedalInfo(GameMessages.RpcMedalInfo msg)
    {
        UpdateContent(msg);
    }

    public override void OnRankSync(GameMessages.RpcRankSync msg)
    {
        if (!GameRuntimeMP.SingleMode && !GameRuntimeMP.MessMode)
        {
            return;
        }

        if (m_MedalInfo == null)
        {
            return;
        }

        // The player's index i in topRanks gives the rank i + 1 and, through m_Rank2CupConfigs,
        // the cup, so index 0 becomes rank 1 with the first configured cup. Only the score medal
        // entry is edited, and then the stored message is redrawn. If the player is not in the
        // list, nothing changes.
        for (int i = 0; i < msg.topRanks.Length; ++i)
        {
            if (msg.topRanks[i].id == InGameScene.Inst.PlayerID)
            {
                for (int j = 0; j < m_MedalInfo.medalCurInfos.Length && j < m_MedalLayout.Count; ++j)
                {
                    GameMessages.MedalCurInfo info = m_MedalInfo.medalCurInfos[j];
                    if (info.medalType == (int)GameMessages.MedalType.MEDAL_TYPE_SLITHER_SCORE)
                    {
                        info.cup = m_Rank2CupConfigs[i];
                        info.value = (int)msg.topRanks[i].score;
                        info.rank = (byte)(i + 1);
                        UpdateContent(m_MedalInfo);
                        break;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns the whole seconds until the panel auto-closes, clamped to the range 0 to
    /// m_ShowMedalRankDuration. With a duration of 10 and 3.4 s since opening, 6.6 s remain and 6
    /// is returned.
    /// </summary>
    int GetRemainedHideSecs()
    {
        float hidePassed = Time.realtimeSinceStartup - m_StartShowRankTime;
        hidePassed = m_ShowMedalRankDuration - hidePassed;
        if (hidePassed < 0)
        {
            return 0;
        }
        else if (hidePassed > m_ShowMedalRankDuration)
        {
            return (int)m_ShowMedalRankDuration;
        }
        else
        {
            return (int)hidePassed;
        }
    }

    /// <summary>
    /// Forwards the popup to the lobby's current UI.
    /// </summary>
    public void Popup(UIPopup popup)
    {
        UILobby.Current.Popup(popup);
    }

}
