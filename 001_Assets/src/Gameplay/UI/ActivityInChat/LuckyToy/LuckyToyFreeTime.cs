/*
 * Shows the free coin-draw panel for the first lucky-toy theme. The panel holds the remaining free
 * chances when a draw is due, a per-second countdown when the next one is pending, and nothing
 * when none remain. Data changes and re-enables only set m_Dirty, and Update applies that once per
 * frame through UpdateContent, which picks one of the three states and starts or stops the
 * CountDown repeat. An ad route opens a box after a rewarded ad, then lowers the local count of
 * ads left today.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LuckyToyFreeTime : MonoBehaviour {
    public Text m_FreeTimeText;
    public GameObject m_Panel;
    public Text m_CoinPriceText;
    public GameObject m_CoinRedPoint;
    public GameObject m_AdButton;
    public BoxOpenUI m_BoxOpenUI;

    private int m_TimeSpan;
    private GameMessages.LuckyToyInfo m_CurTheme;
    /// <summary>
    /// Merges several change events into a single UpdateContent call on the next Update.
    /// </summary>
    private bool m_Dirty;

    void Start()
    {
        LocalPlayerDatabase.OnLuckyToyInfoChanged += MarkDirty;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnLuckyToyInfoChanged -= MarkDirty;
    }

    void OnEnable()
    {
        MarkDirty();
    }

    void OnDisable()
    {
        // Stops the countdown; OnEnable marks the panel dirty, so UpdateContent starts it again if
        // still needed.
        CancelInvoke();
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
        if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }
    }

    void UpdateContent()
    {
        // Until the info arrives nothing changes, and the panel keeps its previous state.
        if(LocalPlayerDatabase.LuckyToyInfo == null)
        {
            return;
        }
        m_CurTheme = LocalPlayerDatabase.LuckyToyInfo.infos[0];    
        // Seconds until the next free draw; zero or negative once it is due.
        m_TimeSpan = m_CurTheme.coinFreeTime - UtcTimeStamp.Now;
        Debug.Log(UtcTimeStamp.GetDate(m_CurTheme.coinFreeTime, -18000) + "/" + m_CurTheme.coinFreeReaminCount);
        if (m_AdButton != null)
        {
            m_AdButton.SetActive(false);
        }
        if (m_CurTheme.coinFreeReaminCount > 0)
        {
            // A free draw is available now: the price label shows the free text and no countdown
            // runs.
            if (UtcTimeStamp.Now >= m_CurTheme.coinFreeTime)
            {
                m_Panel.SetActive(true);
                m_FreeTimeText.text = string.Format(Localization.FreeRemainChances, m_CurTheme.coinFreeReaminCount);
                m_CoinRedPoint.SetActive(true);
                m_CoinPriceText.text = Localization.FreeRefresh;
                CancelInvoke("CountDown");
            }
            else
            {
                m_Panel.SetActive(true);
                m_CoinRedPoint.SetActive(false);
                m_CoinPriceText.text = m_CurTheme.coinPrice.ToString();
                // Cancelling first means repeated updates never stack two CountDown repeats; the
                // first tick runs immediately.
                CancelInvoke("CountDown");
                InvokeRepeating("CountDown", 0.0f, 1.0f);
            }
        }
        else
        {
            // No free chances left, so the panel is hidden and the plain coin price shown.
            m_Panel.SetActive(false);
            m_CoinRedPoint.SetActive(false);
            m_CoinPriceText.text = m_CurTheme.coinPrice.ToString();
            CancelInvoke("CountDown");
        }
    }

    void CountDown()
    {
        if (m_TimeSpan > 0)
        {
            // Decrements before formatting and shows only the minutes and seconds parts: 125
            // becomes 124, shown as 2 and 4.
            m_TimeSpan--;
            var span = new TimeSpan(0, 0, m_TimeSpan);
            m_FreeTimeText.text = string.Format(Localization.FreeAfterTimeFormat, span.Minutes, span.Seconds);
        }
        else
        {
            // At zero it asks for fresh info, and it repeats this every tick until UpdateContent
            // cancels the repeat.
            LocalPlayerDatabase.RefreshLuckyToyInfo(null);
        }
    }

    private bool IsCoinFree()
    {
        if (m_CurTheme != null)
        {
            return m_CurTheme.coinFreeReaminCount > 0 && UtcTimeStamp.Now >= m_CurTheme.coinFreeTime;
        }
        else
        {
            return false;
        }
    }

    // 要配广告的调用该方法
    private void ShowAdButton()
    {
        GameMessages.ADdataInfo serverADdataInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_LUCKYTOY);
        // Needs m_CurTheme from an earlier UpdateContent; the button shows only while ads remain
        // today and the free draw is still pending, and then only if the ad SDK reports an ad.
        if (serverADdataInfo.adCntTdy > 0 && UtcTimeStamp.Now < m_CurTheme.coinFreeTime)
        {
            // 每天观看激励视频中入口按钮显示总次数（限100）
            LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 23.ToString(), Application.identifier);
            if (m_AdButton != null)
            {
                AdSDKManager.Inst.CheckHasAd(() =>
                {
                    m_AdButton.SetActive(true);
                },()=> 
                {
                    m_AdButton.SetActive(false);
                });
                
            }
        }
        else if (m_AdButton != null)
        {
            m_AdButton.SetActive(false);
        }
    }

    // 试手气按钮 FreeTimeAdButton中配此方法的回调 已配
    public void OnAd()
    {
        // 如果离线
        if (OfflineManager.Inst.IsOffline)
        {
            // 则弹离线UI
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, null);
            return;
        }
        // Offline returns early; online, the box opens only in the ad's success callback, and no
        // failure handler is passed.
        AdSDKManager.Inst.ShowAd(GameMessages.AdScene.LUCKYTOYAD, () =>
        {
            // 每天观看激励视频次数（非限制）
            LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 13.ToString(), Application.identifier);
            BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, 100404, GameMessages.BoxType.LuckyToy, OnOpenComplete);
        }, null);
    }

    // 当开启宝箱结束时调用
    private void OnOpenComplete()
    {
        GameMessages.ADdataInfo serverADdataInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_LUCKYTOY);
        // The local copy of today's ad count goes down by one but never below zero, then assets
        // are refreshed.
        if (LocalPlayerDatabase.BoxListInfo != null && serverADdataInfo.adCntTdy > 0)
        {
            serverADdataInfo.adCntTdy--;
        }
        LocalPlayerDatabase.RefreshAssetsInfo();
    }
}
