/*
 * Runs the battle royale HUD: a survivor-count pop-up with sound and particles, a two-line event
 * feed, a kills and survivors line, and a floating length-loss number. Start hides the pop-ups,
 * caches the pop-up's particle systems, and spawns the slogan after one second. Survivor syncs
 * update the count and feed. Kill-count syncs refresh the summary text. Timed hiding uses Invoke,
 * with CancelInvoke first so each new event restarts its timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameBattleRoyaleRankUI : GameNetBehaviour
{
    public Animation m_SurvivalTipsFx;
    public Text m_SurvivalTips;
    public Text m_DropBlood;
    public Text m_DynamicState1;
    public Text m_DynamicState2;
    public Text m_SurvivalNumber;
    public GameObject m_Slogan;
    public AudioItem m_Audio;
    /// <summary>
    /// Last survivor count received; starts at 0, which marks the first sync.
    /// </summary>
    private int m_LastCount;
    private int m_LastKillCount;     //上次总共杀敌数

    private ParticleSystem[] m_PSs;
    void Start()
    {
        HideSurvivalTips();
        HideDropBloodTips();
        m_DynamicState1.gameObject.SetActive(false);
        m_DynamicState2.gameObject.SetActive(false);
        m_PSs = m_SurvivalTipsFx.GetComponentsInChildren<ParticleSystem>(true);
        Invoke("ShowSlogan", 1f);
    }

    public override void OnRpcSurvivalSync(GameMessages.RpcSurvivalSync msg)
    {
        if (m_LastCount != msg.count)
        {
            // On the first nonzero sync the pop-up waits 3 seconds. Later changes play it at once,
            // unless a delayed play is still pending.
            bool isChangeTo = m_LastCount <= 0;
            m_LastCount = msg.count;
            if (!isChangeTo)
            {
                if (!IsInvoking("PlaySurvivalFx"))
                {
                    PlaySurvivalFx();
                }
            }
            else
            {
                Invoke("PlaySurvivalFx", 3f);
            }

            // A word ID of 0 adds no line to the feed.
            if (msg.wordID != 0)
            {
                // A null parameter list is swapped for an empty array before it is passed to
                // string.Format.
                string[] paramList = msg.paramList == null ? new string[0] : msg.paramList;
                string info = string.Format(LocalResources.BulletScreenTable.Get(msg.wordID).ContentOther, paramList);
                if (!m_DynamicState1.gameObject.activeSelf)
                {
                    m_DynamicState1.text = info;
                    m_DynamicState1.gameObject.SetActive(true);
                }
                else if (!m_DynamicState2.gameObject.activeSelf)
                {
                    m_DynamicState2.text = info;
                    m_DynamicState2.gameObject.SetActive(true);
                }
                else
                {
                    m_DynamicState1.text = m_DynamicState2.text;
                    m_DynamicState2.text = info;
                }
            }
        }
    }

    public override void OnPlayerInfoSync(GameMessages.RpcPlayerInfoSync msg)
    {
        if (msg.playerInfo.totalKillCount != m_LastKillCount)
        {
            // The summary text is refreshed only when the total kill count changes.
            m_LastKillCount = msg.playerInfo.totalKillCount;
            SetSurvivalNumber();
        }
    }

    void ShowSlogan()
    {
        PoolSpawner.Spawn(m_Slogan, transform);
    }

    private void SetSurvivalNumber()
    {
        if (InGameScene.Inst != null)
        {
            // The format gets the kill count first, then the survivor count; nothing is updated
            // while InGameScene.Inst is null.
            m_SurvivalNumber.text = string.Format(Localization.BattleRoyaleKillTips, m_LastKillCount, m_LastCount);
            m_SurvivalTips.text = m_LastCount.ToString();
        }
    }
    void PlaySurvivalFx()
    {
        SoundManager.PlayOnce(m_Audio);
        SetSurvivalNumber();
        m_SurvivalTipsFx.gameObject.SetActive(true);
        // Stopping before playing restarts the animation and particles from the beginning if they
        // are already running.
        m_SurvivalTipsFx.Stop();
        m_SurvivalTipsFx.Play();
        if (m_PSs != null)
        {
            for (int i = 0; i < m_PSs.Length; i++)
            {
                m_PSs[i].Stop();
                m_PSs[i].Play();
            }
        }
        // Cancelling first makes the 3-second hide count from the latest play.
        CancelInvoke("HideSurvivalTips");
        Invoke("HideSurvivalTips", 3f);
    }

    void HideSurvivalTips()
    {
        m_SurvivalTipsFx.gameObject.SetActive(false);
    }

    public override void OnBattleRoyaleLength(GameMessages.RpcBattleRoyaleLength msg)
    {
        m_DropBlood.gameObject.SetActive(true);
        m_DropBlood.text = "-" + msg.length;
        CancelInvoke("HideDropBloodTips");
        Invoke("HideDropBloodTips", 1.4f);

        RectTransform rect = m_DropBlood.GetComponent<RectTransform>();
        // Each loss starts from the same spot, and DOKill(false) stops any running move without
        // completing it. The text then rises 50 units over 0.8 seconds and hides after 1.4
        // seconds.
        rect.anchoredPosition = new Vector3(0, -245.5f, 0);
        rect.DOKill(false);
        rect.DOLocalMoveY(rect.localPosition.y + 50f, 0.8f);
    }

    public void Popup(UIPopup popup)
    {
        UILobby.Current.Popup(popup);
    }

    void HideDropBloodTips()
    {
        m_DropBlood.gameObject.SetActive(false);
    }
}
